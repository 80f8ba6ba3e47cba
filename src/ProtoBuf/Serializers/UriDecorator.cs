/*
 * Stores a Uri as text by wrapping a string serializer, Tail. Write sends AbsoluteUri through
 * Tail, and Read turns the string Tail returns back into a Uri.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    internal sealed class UriDecorator : ProtoDecoratorBase
    {
        private static readonly Type expectedType = typeof(Uri);

        public UriDecorator(TypeModel model, IProtoSerializer tail) : base(tail)
        {
        }

        public override Type ExpectedType
        {
            get { return expectedType; }
        }

        public override bool RequiresOldValue
        {
            get { return false; }
        }

        public override bool ReturnsValue
        {
            get { return true; }
        }

        public override void Write(object value, ProtoWriter dest)
        {
            Tail.Write(((Uri)value).AbsoluteUri, dest);
        }

        public override object Read(object value, ProtoReader source)
        {
            string text = (string)Tail.Read(null, source);
            // An empty string reads back as null, not a Uri. A non-empty string that is not an
            // absolute URI makes the Uri constructor throw.
            return text.Length == 0 ? null : new Uri(text);
        }
    }
}
