/*
 * Protobuf serializer for uint. Read returns the number decoded by ReadUInt32 and ignores the
 * value passed in. Write hands the unboxed value to WriteUInt32.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    internal sealed class UInt32Serializer : IProtoSerializer
    {
        private static readonly Type expectedType = typeof(uint);

        public UInt32Serializer(TypeModel model)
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

        public object Read(object value, ProtoReader source)
        {
            return source.ReadUInt32();
        }

        public void Write(object value, ProtoWriter dest)
        {
            // The value must be a boxed uint. Unboxing a boxed int or any other type throws
            // InvalidCastException.
            ProtoWriter.WriteUInt32((uint)value, dest);
        }
    }
}
