/*
 * Response reporting a code, coin and diamond amounts, and a list of CS_Kapai entries. The three
 * ints are optional and omitted when 0; the list under tag 4 is repeated and get-only, so it is
 * filled in place during decoding.
 */
namespace gprotocol.logic
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    [ProtoContract(Name="ResTreasuryBattleEndMessage")]
    [Serializable]
    public class ResTreasuryBattleEndMessage : IExtensible
    {
        private int _code;
        private int _coin;
        private int _diamond;
        private IExtension extensionObject;
        private readonly List<CS_Kapai> _kapais = new List<CS_Kapai>();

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

        /// <summary>
        /// Declared ahead of coin but tagged 3, so coin (tag 2) precedes it on the wire. Reordering
        /// properties in source leaves the encoding unchanged, while changing a tag number changes
        /// what existing readers see.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="diamond", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int diamond
        {
            get
            {
                return this._diamond;
            }
            set
            {
                this._diamond = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="coin", DataFormat=DataFormat.TwosComplement)]
        public int coin
        {
            get
            {
                return this._coin;
            }
            set
            {
                this._coin = value;
            }
        }

        /// <summary>
        /// Each CS_Kapai is written as a separate length-delimited tag-4 entry, in list order; an
        /// empty list writes nothing.
        /// </summary>
        [ProtoMember(4, Name="kapais", DataFormat=DataFormat.Default)]
        public List<CS_Kapai> kapais
        {
            get
            {
                return this._kapais;
            }
        }

        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
