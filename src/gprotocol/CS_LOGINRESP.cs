/*
 * Protobuf contract for a login result made of an int code and a tips string. Both fields are
 * marked required, so protobuf-net writes them on every serialization, even when code is 0.
 */
namespace gprotocol
{
    using ProtoBuf;
    using System;

    [ProtoContract(Name="CS_LOGINRESP")]
    [Serializable]
    public class CS_LOGINRESP : IExtensible
    {
        private int _code;
        private string _tips;
        private IExtension extensionObject;

        /// <summary>
        /// TwosComplement writes the int as a plain varint, so a negative code such as -1 is
        /// sign-extended and costs ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="code", DataFormat=DataFormat.TwosComplement)]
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

        /// <summary>
        /// Length-delimited under key 0x12 (tag 2, wire type 2); a two-character ASCII tips is
        /// written as 0x12, length 2, then its UTF-8 bytes.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="tips", DataFormat=DataFormat.Default)]
        public string tips
        {
            get
            {
                return this._tips;
            }
            set
            {
                this._tips = value;
            }
        }

        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
