/*
 * Declares protobuf-net contracts for a list of Fuben records, a battle-end request with one
 * integer code, and a battle-end response with integer and float fields. ResFubenListMessage wraps
 * any number of Fuben entries under repeated tag 1, and each Fuben carries ten optional numeric
 * fields under tags 1 to 10. The request and response are separate types that share no state.
 * Every class holds its own extension object, so unknown tags are kept across a decode and
 * re-encode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
namespace gprotocol
{
    [Serializable, ProtoContract(Name=@"ResFubenListMessage")]
    public class ResFubenListMessage : IExtensible
    {
        public ResFubenListMessage() {}
        
        /// <summary>
        /// Getter-only and created with the object, so the serializer fills this instance in place;
        /// with no entries, tag 1 is simply absent and decoding gives an empty list.
        /// </summary>
        private readonly System.Collections.Generic.List<gprotocol.Fuben> _fubens = new System.Collections.Generic.List<gprotocol.Fuben>();
        [ProtoMember(1, Name=@"fubens", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<gprotocol.Fuben> fubens
        {
            get { return _fubens; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [Serializable, ProtoContract(Name=@"Fuben")]
    public class Fuben : IExtensible
    {
        public Fuben() {}
        
        /// <summary>
        /// Ids are longs encoded as varints; a value such as 1001 needs two bytes, and an id of
        /// zero is omitted because it equals the default.
        /// </summary>
        private long _fuben_id;
        [ProtoMember(1, IsRequired = false, Name=@"fuben_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long fuben_id
        {
            get { return _fuben_id; }
            set { _fuben_id = value; }
        }
        private long _player_id;
        [ProtoMember(2, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// The properties from here to tag 10 are plain ints with no range checks in their setters,
        /// so any value the peer sends, including negatives, is stored as received; a negative int
        /// is sign-extended and takes ten bytes.
        /// </summary>
        private int _fuben_isopen;
        [ProtoMember(3, IsRequired = false, Name=@"fuben_isopen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fuben_isopen
        {
            get { return _fuben_isopen; }
            set { _fuben_isopen = value; }
        }
        private int _fuben_level;
        [ProtoMember(4, IsRequired = false, Name=@"fuben_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fuben_level
        {
            get { return _fuben_level; }
            set { _fuben_level = value; }
        }
        /// <summary>
        /// Win and lose counts sit under adjacent tags 5 and 6; reordering the properties in this
        /// file is harmless, but swapping their tag numbers would silently exchange the two values
        /// on a peer using the current layout.
        /// </summary>
        private int _fuben_win_num;
        [ProtoMember(5, IsRequired = false, Name=@"fuben_win_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fuben_win_num
        {
            get { return _fuben_win_num; }
            set { _fuben_win_num = value; }
        }
        private int _fuben_lose_num;
        [ProtoMember(6, IsRequired = false, Name=@"fuben_lose_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fuben_lose_num
        {
            get { return _fuben_lose_num; }
            set { _fuben_lose_num = value; }
        }
        private int _fuben_reward;
        [ProtoMember(7, IsRequired = false, Name=@"fuben_reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fuben_reward
        {
            get { return _fuben_reward; }
            set { _fuben_reward = value; }
        }
        private int _fuben_canfight;
        [ProtoMember(8, IsRequired = false, Name=@"fuben_canfight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fuben_canfight
        {
            get { return _fuben_canfight; }
            set { _fuben_canfight = value; }
        }
        private int _fuben_reward_type;
        [ProtoMember(9, IsRequired = false, Name=@"fuben_reward_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fuben_reward_type
        {
            get { return _fuben_reward_type; }
            set { _fuben_reward_type = value; }
        }
        /// <summary>
        /// Tag 10 is the last Fuben field. A new field needs an unused tag such as 11, so that
        /// peers built against this layout either skip it or keep it in their extension object.
        /// </summary>
        private int _fuben_daojishi;
        [ProtoMember(10, IsRequired = false, Name=@"fuben_daojishi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fuben_daojishi
        {
            get { return _fuben_daojishi; }
            set { _fuben_daojishi = value; }
        }
        /// <summary>
        /// The extension store is created lazily: GetExtensionObject with createIfMissing false can
        /// return null when no unknown fields were read.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [Serializable, ProtoContract(Name=@"ReqBattleEndMessage")]
    public class ReqBattleEndMessage : IExtensible
    {
        public ReqBattleEndMessage() {}
        
        /// <summary>
        /// The request body is a single optional int, so a code of 0 produces an empty message.
        /// </summary>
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
    
    [Serializable, ProtoContract(Name=@"ResBattleEndMessage")]
    public class ResBattleEndMessage : IExtensible
    {
        public ResBattleEndMessage() {}
        
        private int _code;
        [ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// money1 and bonus_points are independent varint ints under tags 2 and 3; a response that
        /// sets only one of them omits the other, which then decodes as 0.
        /// </summary>
        private int _money1;
        [ProtoMember(2, IsRequired = false, Name=@"money1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int money1
        {
            get { return _money1; }
            set { _money1 = value; }
        }
        private int _bonus_points;
        [ProtoMember(3, IsRequired = false, Name=@"bonus_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bonus_points
        {
            get { return _bonus_points; }
            set { _bonus_points = value; }
        }
        private int _jiacheng_type;
        [ProtoMember(4, IsRequired = false, Name=@"jiacheng_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int jiacheng_type
        {
            get { return _jiacheng_type; }
            set { _jiacheng_type = value; }
        }
        /// <summary>
        /// FixedSize makes this float a 4-byte fixed32 field, so its size does not vary with the
        /// value: 1.5 and 0.25 each take four bytes plus the tag byte, and 0 is omitted as the
        /// default.
        /// </summary>
        private float _jiachengzhi;
        [ProtoMember(5, IsRequired = false, Name=@"jiachengzhi", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(float))]
        public float jiachengzhi
        {
            get { return _jiachengzhi; }
            set { _jiachengzhi = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
