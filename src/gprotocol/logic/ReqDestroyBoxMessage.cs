/*
 * Request carrying a single optional index. An index of 0 matches the declared default, so it is
 * left off the wire; a receiver that finds no field 1 reads index as 0, so 0 and absent cannot be
 * told apart.
 */
namespace gprotocol.logic
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="ReqDestroyBoxMessage")]
    [Serializable]
    public class ReqDestroyBoxMessage : IExtensible
    {
        private int _index;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="index", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int index
        {
            get
            {
                return this._index;
            }
            set
            {
                this._index = value;
            }
        }

        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
