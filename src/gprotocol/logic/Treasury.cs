/*
 * Flat record of one treasury: three long ids, a treasuryLevel, five numbered slots each with a
 * level and an HP, five reward triples of diamond, coin and card, and five pinzhi strings. Field
 * numbers run 1 through 34 with no gaps, grouped by kind rather than by slot, so slot 1's values
 * sit at tags 5, 10, 15, 16, 17 and 30. Every member is optional with a zero or empty default, so
 * an all-default Treasury encodes to zero bytes and absent fields read back as those defaults.
 */
namespace gprotocol.logic
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="Treasury")]
    [Serializable]
    public class Treasury : IExtensible
    {
        /// <summary>
        /// Backing fields for the three 64-bit identifiers at tags 1, 2 and 3, each encoded as a
        /// plain varint of up to ten bytes.
        /// </summary>
        private long _player_id;
        private long _treasury_id;
        private long _id;
        private int _treasuryLevel;
        /// <summary>
        /// Slot levels; slot n's level lives at tag 4+n, so level1 is tag 5 and level5 is tag 9.
        /// </summary>
        private int _level1;
        private int _level2;
        private int _level3;
        private int _level4;
        private int _level5;
        /// <summary>
        /// Slot HP values; slot n's HP is at tag 9+n, exactly five tags after its level, so level3
        /// (tag 7) pairs with level3HP (tag 12).
        /// </summary>
        private int _level1HP;
        private int _level2HP;
        private int _level3HP;
        private int _level4HP;
        private int _level5HP;
        /// <summary>
        /// Reward triples; slot n's diamond, coin and card use tags 12+3n, 13+3n and 14+3n, so slot
        /// 2 gives 18, 19 and 20, and slot 5 gives 27, 28 and 29.
        /// </summary>
        private int _diamond1;
        private int _coin1;
        private int _card1;
        private int _diamond2;
        private int _coin2;
        private int _card2;
        private int _diamond3;
        private int _coin3;
        private int _card3;
        private int _diamond4;
        private int _coin4;
        private int _card4;
        private int _diamond5;
        private int _coin5;
        private int _card5;
        private IExtension extensionObject;
        /// <summary>
        /// Initialized to empty so that a Treasury built with new, or decoded without these tags,
        /// returns an empty string rather than null; the setters still accept null.
        /// </summary>
        private string _card1_pinzhi = string.Empty;
        private string _card2_pinzhi = string.Empty;
        private string _card3_pinzhi = string.Empty;
        private string _card4_pinzhi = string.Empty;
        private string _card5_pinzhi = string.Empty;

        /// <summary>
        /// Tag 1 uses key 0x08; a player_id of 0 is skipped, so to a reader an unassigned id and an
        /// id of 0 look the same.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="player_id", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public long player_id
        {
            get
            {
                return this._player_id;
            }
            set
            {
                this._player_id = value;
            }
        }

        /// <summary>
        /// Same encoding as player_id under key 0x10; values beyond the int range still fit,
        /// because the varint grows to at most ten bytes.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="treasury_id", DataFormat=DataFormat.TwosComplement)]
        public long treasury_id
        {
            get
            {
                return this._treasury_id;
            }
            set
            {
                this._treasury_id = value;
            }
        }

        /// <summary>
        /// Tag 3 with key 0x18; like the other two ids it is omitted when 0.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public long id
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

        /// <summary>
        /// A plain int separate from the five slot levels; with TwosComplement, a level of 1
        /// encodes as the bytes 0x20 0x01 and 0 is not written.
        /// </summary>
        [DefaultValue(0), ProtoMember(4, IsRequired=false, Name="treasuryLevel", DataFormat=DataFormat.TwosComplement)]
        public int treasuryLevel
        {
            get
            {
                return this._treasuryLevel;
            }
            set
            {
                this._treasuryLevel = value;
            }
        }

        /// <summary>
        /// First of five slot levels at consecutive tags 5 to 9; a reader sees a missing level1 and
        /// a level1 of 0 identically.
        /// </summary>
        [DefaultValue(0), ProtoMember(5, IsRequired=false, Name="level1", DataFormat=DataFormat.TwosComplement)]
        public int level1
        {
            get
            {
                return this._level1;
            }
            set
            {
                this._level1 = value;
            }
        }

        [ProtoMember(6, IsRequired=false, Name="level2", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int level2
        {
            get
            {
                return this._level2;
            }
            set
            {
                this._level2 = value;
            }
        }

        [DefaultValue(0), ProtoMember(7, IsRequired=false, Name="level3", DataFormat=DataFormat.TwosComplement)]
        public int level3
        {
            get
            {
                return this._level3;
            }
            set
            {
                this._level3 = value;
            }
        }

        [ProtoMember(8, IsRequired=false, Name="level4", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int level4
        {
            get
            {
                return this._level4;
            }
            set
            {
                this._level4 = value;
            }
        }

        [DefaultValue(0), ProtoMember(9, IsRequired=false, Name="level5", DataFormat=DataFormat.TwosComplement)]
        public int level5
        {
            get
            {
                return this._level5;
            }
            set
            {
                this._level5 = value;
            }
        }

        /// <summary>
        /// Tag 10 gives key 0x50, so an HP of 1000 is written as 0x50 followed by the varint 0xE8
        /// 0x07.
        /// </summary>
        [ProtoMember(10, IsRequired=false, Name="level1HP", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int level1HP
        {
            get
            {
                return this._level1HP;
            }
            set
            {
                this._level1HP = value;
            }
        }

        [ProtoMember(11, IsRequired=false, Name="level2HP", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int level2HP
        {
            get
            {
                return this._level2HP;
            }
            set
            {
                this._level2HP = value;
            }
        }

        [DefaultValue(0), ProtoMember(12, IsRequired=false, Name="level3HP", DataFormat=DataFormat.TwosComplement)]
        public int level3HP
        {
            get
            {
                return this._level3HP;
            }
            set
            {
                this._level3HP = value;
            }
        }

        [DefaultValue(0), ProtoMember(13, IsRequired=false, Name="level4HP", DataFormat=DataFormat.TwosComplement)]
        public int level4HP
        {
            get
            {
                return this._level4HP;
            }
            set
            {
                this._level4HP = value;
            }
        }

        /// <summary>
        /// Last HP field at tag 14; a negative HP would be sign-extended to ten bytes because
        /// TwosComplement does not zigzag-encode.
        /// </summary>
        [DefaultValue(0), ProtoMember(14, IsRequired=false, Name="level5HP", DataFormat=DataFormat.TwosComplement)]
        public int level5HP
        {
            get
            {
                return this._level5HP;
            }
            set
            {
                this._level5HP = value;
            }
        }

        /// <summary>
        /// Tag 15 is the last field whose key fits in one byte (15 shifted left 3 is 120). Every
        /// member from coin1 at tag 16 onward needs a two-byte key.
        /// </summary>
        [ProtoMember(15, IsRequired=false, Name="diamond1", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int diamond1
        {
            get
            {
                return this._diamond1;
            }
            set
            {
                this._diamond1 = value;
            }
        }

        /// <summary>
        /// 0x10 is 16, so the key is 128, written as the varint 0x80 0x01, before the coin value.
        /// </summary>
        [ProtoMember(0x10, IsRequired=false, Name="coin1", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int coin1
        {
            get
            {
                return this._coin1;
            }
            set
            {
                this._coin1 = value;
            }
        }

        /// <summary>
        /// An int value at tag 17, separate from the card1_pinzhi string at tag 30 for the same
        /// slot.
        /// </summary>
        [ProtoMember(0x11, IsRequired=false, Name="card1", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int card1
        {
            get
            {
                return this._card1;
            }
            set
            {
                this._card1 = value;
            }
        }

        [ProtoMember(0x12, IsRequired=false, Name="diamond2", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int diamond2
        {
            get
            {
                return this._diamond2;
            }
            set
            {
                this._diamond2 = value;
            }
        }

        [DefaultValue(0), ProtoMember(0x13, IsRequired=false, Name="coin2", DataFormat=DataFormat.TwosComplement)]
        public int coin2
        {
            get
            {
                return this._coin2;
            }
            set
            {
                this._coin2 = value;
            }
        }

        /// <summary>
        /// Written as decimal 20 while its neighbours use hex; 0x13 is 19 and 0x15 is 21, so the
        /// tags stay contiguous.
        /// </summary>
        [DefaultValue(0), ProtoMember(20, IsRequired=false, Name="card2", DataFormat=DataFormat.TwosComplement)]
        public int card2
        {
            get
            {
                return this._card2;
            }
            set
            {
                this._card2 = value;
            }
        }

        [ProtoMember(0x15, IsRequired=false, Name="diamond3", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int diamond3
        {
            get
            {
                return this._diamond3;
            }
            set
            {
                this._diamond3 = value;
            }
        }

        [ProtoMember(0x16, IsRequired=false, Name="coin3", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int coin3
        {
            get
            {
                return this._coin3;
            }
            set
            {
                this._coin3 = value;
            }
        }

        [DefaultValue(0), ProtoMember(0x17, IsRequired=false, Name="card3", DataFormat=DataFormat.TwosComplement)]
        public int card3
        {
            get
            {
                return this._card3;
            }
            set
            {
                this._card3 = value;
            }
        }

        [ProtoMember(0x18, IsRequired=false, Name="diamond4", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int diamond4
        {
            get
            {
                return this._diamond4;
            }
            set
            {
                this._diamond4 = value;
            }
        }

        [DefaultValue(0), ProtoMember(0x19, IsRequired=false, Name="coin4", DataFormat=DataFormat.TwosComplement)]
        public int coin4
        {
            get
            {
                return this._coin4;
            }
            set
            {
                this._coin4 = value;
            }
        }

        [ProtoMember(0x1a, IsRequired=false, Name="card4", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int card4
        {
            get
            {
                return this._card4;
            }
            set
            {
                this._card4 = value;
            }
        }

        [ProtoMember(0x1b, IsRequired=false, Name="diamond5", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int diamond5
        {
            get
            {
                return this._diamond5;
            }
            set
            {
                this._diamond5 = value;
            }
        }

        [DefaultValue(0), ProtoMember(0x1c, IsRequired=false, Name="coin5", DataFormat=DataFormat.TwosComplement)]
        public int coin5
        {
            get
            {
                return this._coin5;
            }
            set
            {
                this._coin5 = value;
            }
        }

        /// <summary>
        /// Tag 29 (0x1d) ends the numeric block; the strings continue directly at 30.
        /// </summary>
        [DefaultValue(0), ProtoMember(0x1d, IsRequired=false, Name="card5", DataFormat=DataFormat.TwosComplement)]
        public int card5
        {
            get
            {
                return this._card5;
            }
            set
            {
                this._card5 = value;
            }
        }

        /// <summary>
        /// Tag 30 is decimal, while slots 2 to 5 follow at 0x1f to 0x22 (31 to 34). An empty string
        /// equals the DefaultValue and is not written, so omitting it and sending it empty decode
        /// the same.
        /// </summary>
        [ProtoMember(30, IsRequired=false, Name="card1_pinzhi", DataFormat=DataFormat.Default), DefaultValue("")]
        public string card1_pinzhi
        {
            get
            {
                return this._card1_pinzhi;
            }
            set
            {
                this._card1_pinzhi = value;
            }
        }

        [ProtoMember(0x1f, IsRequired=false, Name="card2_pinzhi", DataFormat=DataFormat.Default), DefaultValue("")]
        public string card2_pinzhi
        {
            get
            {
                return this._card2_pinzhi;
            }
            set
            {
                this._card2_pinzhi = value;
            }
        }

        [ProtoMember(0x20, IsRequired=false, Name="card3_pinzhi", DataFormat=DataFormat.Default), DefaultValue("")]
        public string card3_pinzhi
        {
            get
            {
                return this._card3_pinzhi;
            }
            set
            {
                this._card3_pinzhi = value;
            }
        }

        [DefaultValue(""), ProtoMember(0x21, IsRequired=false, Name="card4_pinzhi", DataFormat=DataFormat.Default)]
        public string card4_pinzhi
        {
            get
            {
                return this._card4_pinzhi;
            }
            set
            {
                this._card4_pinzhi = value;
            }
        }

        [DefaultValue(""), ProtoMember(0x22, IsRequired=false, Name="card5_pinzhi", DataFormat=DataFormat.Default)]
        public string card5_pinzhi
        {
            get
            {
                return this._card5_pinzhi;
            }
            set
            {
                this._card5_pinzhi = value;
            }
        }

        /// <summary>
        /// Unknown fields read from the wire are stored in this object, created on demand when
        /// createIfMissing is true, and written back out when the Treasury is serialized again.
        /// </summary>
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
