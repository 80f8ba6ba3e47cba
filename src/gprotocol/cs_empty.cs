/*
 * Message with one optional int id. Because 0 is the declared default and the field is not
 * required, an id of 0 is omitted, the encoded message is zero bytes long, and a reader decodes
 * that back to id 0.
 */
namespace gprotocol
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="cs_empty")]
    [Serializable]
    public class cs_empty : IExtensible
    {
        private int _id;
        private IExtension extensionObject;

        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
