/*
 * Request with one optional int code. TwosComplement sign-extends a negative code to a ten-byte
 * varint, and a code of 0 is not written at all since it equals the DefaultValue, so readers must
 * treat absence as 0.
 */
namespace gprotocol.logic
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="ReqTreasuryaddkeyMessage")]
    [Serializable]
    public class ReqTreasuryaddkeyMessage : IExtensible
    {
        private int _code;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="code", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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
