/*
 * Wraps any number of CS_PACKET messages into one protobuf message, writing each packet as a
 * separate repeated field 1 entry in list order.
 */
namespace gprotocol
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [ProtoContract(Name="CS_CombineMessage")]
    [Serializable]
    public class CS_CombineMessage : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Readonly and exposed without a setter, so protobuf-net fills this same list when
        /// decoding; merging into an existing instance appends to it rather than replacing it.
        /// </summary>
        private readonly List<CS_PACKET> _list = new List<CS_PACKET>();

        [ProtoMember(1, Name="list", DataFormat=DataFormat.Default)]
        public List<CS_PACKET> list
        {
            get
            {
                return this._list;
            }
        }

        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
