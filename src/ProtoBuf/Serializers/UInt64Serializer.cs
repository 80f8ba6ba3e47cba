/*
 * Protobuf serializer for ulong. Read returns the ReadUInt64 result and Write passes the unboxed
 * value to WriteUInt64.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    internal sealed class UInt64Serializer : IProtoSerializer
    {
        private static readonly Type expectedType = typeof(ulong);

        public UInt64Serializer(TypeModel model)
        {
        }

        public Type ExpectedType
        {
            get { return expectedType; }
        }

        bool IProtoSerializer.RequiresOldValue
        {
            get { return false; }
        }

        bool IProtoSerializer.ReturnsValue
        {
            get { return true; }
        }

        /// <summary>
        /// The incoming value is ignored. Because ReturnsValue is true, the caller takes the
        /// decoded number as the result.
        /// </summary>
        public object Read(object value, ProtoReader source)
        {
            return source.ReadUInt64();
        }

        public void Write(object value, ProtoWriter dest)
        {
            ProtoWriter.WriteUInt64((ulong)value, dest);
        }
    }
}
