/*
 * Defines the protobuf-net contract for one card record with seventeen optional numbered members:
 * thirteen ints travel as varints and four floats as fixed four-byte values. Any member equal to
 * its zero default is left out when written, so a reader cannot tell a stat that is 0 from one
 * that was never sent. ResRankTeamMessage carries these records in its kapais and kapais_enemy
 * lists. IExtensible lets fields unknown to this class pass through a read and a later write.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace gprotocol.logic
{
    /// <summary>
    /// One card. kapai_id is the card's own id and bingzhong its CRAZY_INFO row; the last three
    /// are floats because they are copied into CRAZY_INFO float fields.
    /// </summary>
    [Serializable, ProtoContract(Name=@"CS_Kapai")]
    public class CS_Kapai : IExtensible
    {
        /// <summary>
        /// protobuf-net creates the card through this parameterless constructor before setting
        /// members from the stream.
        /// </summary>
        public CS_Kapai() {}
        
        /// <summary>
        /// Members are numbered 1 to 17 in declaration order here, but the number alone, not the
        /// order or the name, fixes which property a value lands in when read.
        /// </summary>
        private int _kapai_id;
        [ProtoMember(1, IsRequired = false, Name=@"kapai_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int kapai_id
        {
            get { return _kapai_id; }
            set { _kapai_id = value; }
        }
        private int _id;
        [ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _bingzhong;
        [ProtoMember(3, IsRequired = false, Name=@"bingzhong", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bingzhong
        {
            get { return _bingzhong; }
            set { _bingzhong = value; }
        }
        private int _dalei;
        [ProtoMember(4, IsRequired = false, Name=@"dalei", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dalei
        {
            get { return _dalei; }
            set { _dalei = value; }
        }
        private int _pinzhi;
        [ProtoMember(5, IsRequired = false, Name=@"pinzhi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pinzhi
        {
            get { return _pinzhi; }
            set { _pinzhi = value; }
        }
        private int _xingji;
        [ProtoMember(6, IsRequired = false, Name=@"xingji", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int xingji
        {
            get { return _xingji; }
            set { _xingji = value; }
        }
        private int _s_dengji;
        [ProtoMember(7, IsRequired = false, Name=@"s_dengji", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int s_dengji
        {
            get { return _s_dengji; }
            set { _s_dengji = value; }
        }
        private int _jingyan;
        [ProtoMember(8, IsRequired = false, Name=@"jingyan", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int jingyan
        {
            get { return _jingyan; }
            set { _jingyan = value; }
        }
        private int _jingyan_shangxian;
        [ProtoMember(9, IsRequired = false, Name=@"jingyan_shangxian", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int jingyan_shangxian
        {
            get { return _jingyan_shangxian; }
            set { _jingyan_shangxian = value; }
        }
        private int _jiachengzhonglei;
        [ProtoMember(10, IsRequired = false, Name=@"jiachengzhonglei", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int jiachengzhonglei
        {
            get { return _jiachengzhonglei; }
            set { _jiachengzhonglei = value; }
        }
        private float _jiachengbi;
        /// <summary>
        /// A fraction (0.25 shows as +25%), written as a 32-bit float.
        /// </summary>
        [ProtoMember(11, IsRequired = false, Name=@"jiachengbi", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(float))]
        public float jiachengbi
        {
            get { return _jiachengbi; }
            set { _jiachengbi = value; }
        }
        /// <summary>
        /// Negative ints are sign-extended, so a shengming of -1 would take ten bytes; 0 takes
        /// none, since it equals the default.
        /// </summary>
        private int _shengming;
        [ProtoMember(12, IsRequired = false, Name=@"shengming", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int shengming
        {
            get { return _shengming; }
            set { _shengming = value; }
        }
        private int _gongji;
        [ProtoMember(13, IsRequired = false, Name=@"gongji", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gongji
        {
            get { return _gongji; }
            set { _gongji = value; }
        }
        private int _zhiliao;
        [ProtoMember(14, IsRequired = false, Name=@"zhiliao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int zhiliao
        {
            get { return _zhiliao; }
            set { _zhiliao = value; }
        }
        /// <summary>
        /// A float always uses the protobuf fixed32 wire type, and FixedSize just states it: 1.5f
        /// and 1000f both cost four bytes after the tag, and only 0 is skipped.
        /// </summary>
        private float _speed;
        [ProtoMember(15, IsRequired = false, Name=@"speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(float))]
        public float speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
        /// <summary>
        /// From field 16 on, the tag itself needs two varint bytes, since (16 &lt;&lt; 3) | 5 = 133
        /// exceeds 127; fields 1 to 15 fit their tag in one byte.
        /// </summary>
        private float _fanwei;
        [ProtoMember(16, IsRequired = false, Name=@"fanwei", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(float))]
        public float fanwei
        {
            get { return _fanwei; }
            set { _fanwei = value; }
        }
        private float _jingzun;
        [ProtoMember(17, IsRequired = false, Name=@"jingzun", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(float))]
        public float jingzun
        {
            get { return _jingzun; }
            set { _jingzun = value; }
        }
        /// <summary>
        /// Null until an unknown field is read or a caller requests the store with createIfMissing
        /// true; Extensible.GetExtensionObject then fills it through the ref.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
