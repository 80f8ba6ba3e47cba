/*
 * Lets a type expose the underlying IProtoSerializer that does its serialization.
 */
namespace ProtoBuf.Serializers
{
    internal interface ISerializerProxy
    {
        IProtoSerializer Serializer { get; }
    }
}
