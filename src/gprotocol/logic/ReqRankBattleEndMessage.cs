/*
 * Request holding one optional int code under tag 1. A code of 5 encodes as the two bytes 0x08
 * 0x05, while a code of 0 produces an empty message because 0 is the declared default.
 */
namespace gprotocol.logic
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="ReqRankBattleEndMessage")]
    [Serializable]
    public class ReqRankBattleEndMessage : IExtensible
    {
        private int _code;
        private IExtension extensionObject;

        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="code", DataFormat=DataFormat.TwosComplement)]
        public int code
        {
            get
            {
                return this._code;
            }
            set
            {
                this._code = value;
            }
        }

        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
