/*
 * Response with three optional ints: code (tag 1), money1 (tag 2) and bonus_points (tag 3). Each
 * defaults to 0 and is skipped when 0, so a message whose only nonzero value is code carries a
 * single key-value pair.
 */
namespace gprotocol.logic
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="ResRankBattleEndMessage")]
    [Serializable]
    public class ResRankBattleEndMessage : IExtensible
    {
        private int _code;
        private int _money1;
        private int _bonus_points;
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

        /// <summary>
        /// Declared before money1 but tagged 3, so it follows money1 in the encoded order; a
        /// bonus_points of 300 is written as key 0x18, then the varint 0xAC 0x02.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="bonus_points", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int bonus_points
        {
            get
            {
                return this._bonus_points;
            }
            set
            {
                this._bonus_points = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="money1", DataFormat=DataFormat.TwosComplement)]
        public int money1
        {
            get
            {
                return this._money1;
            }
            set
            {
                this._money1 = value;
            }
        }

        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
