/*
 * Defines the protobuf-net contracts for a player record and a small name exchange. The two Req
 * classes hold only a name, the name-check and rename replies hold an int code (the rename reply
 * also holds a name), and ResPlayerMessage nests a Player beside a team id. On the wire each
 * member is known only by its ProtoMember number, so renaming a C# property keeps compatibility,
 * while renumbering a member or reusing a number breaks it. Every member is optional: protobuf-net
 * writes it only when it differs from its DefaultValue, and a reader leaves absent members at
 * their field initializers. Each class implements IExtensible, which keeps fields it cannot map so
 * they are written back out after a read.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace gprotocol
{
    /// <summary>
    /// The player record. Every field is optional with a zero or empty default, so a value the
    /// server leaves at zero arrives absent and reads back as zero.
    /// </summary>
    [Serializable, ProtoContract(Name=@"Player")]
    public class Player : IExtensible
    {
        /// <summary>
        /// protobuf-net needs this parameterless constructor to create the object before it fills
        /// members from the stream.
        /// </summary>
        public Player() {}
        
        private long _player_id;
        /// <summary>
        /// TwosComplement on a long is a plain varint: an id up to 127 takes one byte and 300 takes
        /// two, but any negative id takes ten, because its sign bits run through all 64 bits.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private int _serverId;
        [ProtoMember(2, IsRequired = false, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int serverId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }
        /// <summary>
        /// Starting at "" keeps the property non-null after a read that lacks field 3. Assigning
        /// null makes protobuf-net skip the field, so the reader sees "" rather than null.
        /// </summary>
        private string _name = "";
        [ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _money1;
        /// <summary>
        /// For an int the varint is sign-extended to 64 bits, so money1 = -1 is written as ten
        /// bytes while 100 fits in one.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"money1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int money1
        {
            get { return _money1; }
            set { _money1 = value; }
        }
        private int _money2;
        [ProtoMember(5, IsRequired = false, Name=@"money2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int money2
        {
            get { return _money2; }
            set { _money2 = value; }
        }
        private int _bonus_points;
        [ProtoMember(6, IsRequired = false, Name=@"bonus_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bonus_points
        {
            get { return _bonus_points; }
            set { _bonus_points = value; }
        }
        private int _treasuryLevel;
        [ProtoMember(7, IsRequired = false, Name=@"treasuryLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int treasuryLevel
        {
            get { return _treasuryLevel; }
            set { _treasuryLevel = value; }
        }
        private int _treasuryLevelProgress;
        [ProtoMember(8, IsRequired = false, Name=@"treasuryLevelProgress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int treasuryLevelProgress
        {
            get { return _treasuryLevelProgress; }
            set { _treasuryLevelProgress = value; }
        }
        private int _maxTreasuryLevel;
        [ProtoMember(9, IsRequired = false, Name=@"maxTreasuryLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int maxTreasuryLevel
        {
            get { return _maxTreasuryLevel; }
            set { _maxTreasuryLevel = value; }
        }
        private int _rank;
        [ProtoMember(10, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private int _keyNum;
        [ProtoMember(11, IsRequired = false, Name=@"keyNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int keyNum
        {
            get { return _keyNum; }
            set { _keyNum = value; }
        }
        /// <summary>
        /// Field 12 is a 64-bit varint, so a value above int.MaxValue, such as 3000000000, arrives
        /// intact in this property.
        /// </summary>
        private long _now;
        /// <summary>
        /// A long; PlayerManager casts it to int.
        /// </summary>
        [ProtoMember(12, IsRequired = false, Name=@"now", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long now
        {
            get { return _now; }
            set { _now = value; }
        }
        private int _is_rename;
        [ProtoMember(13, IsRequired = false, Name=@"is_rename", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int is_rename
        {
            get { return _is_rename; }
            set { _is_rename = value; }
        }
        /// <summary>
        /// Stays null until protobuf-net meets a field number this class does not declare, or a
        /// caller asks with createIfMissing true. Extensible.GetExtensionObject then creates the
        /// store and writes it back through the ref, so later calls reuse it.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IExtensible reference;
        /// protobuf-net calls it while reading and writing.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Nests the Player as field 1 and adds a team id as field 2.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ResPlayerMessage")]
    public class ResPlayerMessage : IExtensible
    {
        public ResPlayerMessage() {}
        
        /// <summary>
        /// The player is written as a length-prefixed sub-message holding the Player's own numbered
        /// fields; when the property is null, protobuf-net writes nothing for field 1.
        /// </summary>
        private Player _player;
        /// <summary>
        /// Left null when the reply carries no player.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public Player player
        {
            get { return _player; }
            set { _player = value; }
        }
        private int _teamId;
        [ProtoMember(2, IsRequired = false, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int teamId
        {
            get { return _teamId; }
            set { _teamId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// When code is 0 nothing is written at all, so the reply serializes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ResPlayerNameCheckMessage")]
    public class ResPlayerNameCheckMessage : IExtensible
    {
        public ResPlayerNameCheckMessage() {}
        
        private int _code;
        [ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int code
        {
            get { return _code; }
            set { _code = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Pairs a code (field 1) with a name (field 2); each is left out of the bytes when it equals
    /// its default, 0 or "".
    /// </summary>
    [Serializable, ProtoContract(Name=@"ResPlayerRenameMessage")]
    public class ResPlayerRenameMessage : IExtensible
    {
        public ResPlayerRenameMessage() {}
        
        private int _code;
        [ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int code
        {
            get { return _code; }
            set { _code = value; }
        }
        private string _name = "";
        [ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Holds one name under field 1, the same layout as ReqPlayerRenameCheckMessage. For the same
    /// name the two messages give identical bytes, so nothing inside the message tells them apart.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ReqPlayerRenameMessage")]
    public class ReqPlayerRenameMessage : IExtensible
    {
        public ReqPlayerRenameMessage() {}
        
        private string _name = "";
        [ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Differs from ReqPlayerRenameMessage only by its contract name, which the wire format does
    /// not carry.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ReqPlayerRenameCheckMessage")]
    public class ReqPlayerRenameCheckMessage : IExtensible
    {
        public ReqPlayerRenameCheckMessage() {}
        
        private string _name = "";
        [ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
