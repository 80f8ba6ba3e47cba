/*
 * Protobuf contract for a login request holding a long accountId and a password string, both
 * required. protobuf-net writes members by tag number, so accountId (tag 1) comes before password
 * (tag 2) on the wire, whatever order the properties are declared in.
 */
namespace gprotocol
{
    using ProtoBuf;
    using System;

    [ProtoContract(Name="CS_LOGINSERVER")]
    [Serializable]
    public class CS_LOGINSERVER : IExtensible
    {
        private long _accountId;
        private string _password;
        private IExtension extensionObject;

        [ProtoMember(2, IsRequired=true, Name="password", DataFormat=DataFormat.Default)]
        public string password
        {
            get
            {
                return this._password;
            }
            set
            {
                this._password = value;
            }
        }

        /// <summary>
        /// A long with TwosComplement is a plain varint: ids 0 to 127 take one byte after the 0x08
        /// key, and 128 takes two.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="accountId", DataFormat=DataFormat.TwosComplement)]
        public long accountId
        {
            get
            {
                return this._accountId;
            }
            set
            {
                this._accountId = value;
            }
        }

        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
