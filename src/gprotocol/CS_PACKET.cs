/*
 * Framed unit of traffic made of two integer selectors, module and cmd, and an opaque byte
 * payload. Tags start at 10, and all three fields are required, so every encoded packet carries
 * module, cmd and body keys even when the numbers are zero.
 */
namespace gprotocol
{
    using ProtoBuf;
    using System;

    [ProtoContract(Name="CS_PACKET")]
    [Serializable]
    public class CS_PACKET : IExtensible
    {
        private int _module;
        private int _cmd;
        private byte[] _body;
        private IExtension extensionObject;

        /// <summary>
        /// Written as-is as a length-delimited field, with no interpretation here; for example, a
        /// 3-byte body becomes key 0x62, length 3, then the three bytes.
        /// </summary>
        [ProtoMember(12, IsRequired=true, Name="body", DataFormat=DataFormat.Default)]
        public byte[] body
        {
            get
            {
                return this._body;
            }
            set
            {
                this._body = value;
            }
        }

        [ProtoMember(11, IsRequired=true, Name="cmd", DataFormat=DataFormat.TwosComplement)]
        public int cmd
        {
            get
            {
                return this._cmd;
            }
            set
            {
                this._cmd = value;
            }
        }

        /// <summary>
        /// Tag 10 gives key 0x50; with cmd at 11 and body at 12, the output order is module, cmd,
        /// body, regardless of declaration order.
        /// </summary>
        [ProtoMember(10, IsRequired=true, Name="module", DataFormat=DataFormat.TwosComplement)]
        public int module
        {
            get
            {
                return this._module;
            }
            set
            {
                this._module = value;
            }
        }

        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
