/*
 * Protobuf serializer for ushort. Read ignores the value passed in and returns the number decoded
 * by ReadUInt16. Write unboxes the value as ushort and passes it to WriteUInt16.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    internal class UInt16Serializer : IProtoSerializer
    {
        private static readonly Type expectedType = typeof(ushort);

        public UInt16Serializer(TypeModel model)
        {
        }

        public virtual Type ExpectedType
        {
            get { return expectedType; }
        }

        /// <summary>
        /// No old value is needed because Read builds and returns a fresh value.
        /// </summary>
        bool IProtoSerializer.RequiresOldValue
        {
            get { return false; }
        }

        bool IProtoSerializer.ReturnsValue
        {
            get { return true; }
        }

        public virtual object Read(object value, ProtoReader source)
        {
            return source.ReadUInt16();
        }

        public virtual void Write(object value, ProtoWriter dest)
        {
            ProtoWriter.WriteUInt16((ushort)value, dest);
        }
    }
}
