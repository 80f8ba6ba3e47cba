/*
 * Defines a protobuf-net message contract named CRAZY_INFO. Each public property wraps a private
 * backing field and maps it to a numbered wire field, 1 through 78. When serialized, ints and the
 * single long are written as varints, floats as fixed four-byte values, bools as varint 0 or 1,
 * and strings and the byte array as length-delimited fields. Only id is marked required; every
 * other member's DefaultValue matches its field initializer, so a value equal to it is left off
 * the wire and a reader that never sees the field keeps the initializer's value. Field numbers
 * this contract doesn't declare are kept in the extension object, so they survive a
 * read-then-write round trip.
 */
namespace cylemex
{
  /// <summary>
  /// The Name here fixes the message name used when a schema is generated from this type, so
  /// renaming the CLR class doesn't change it. Serializable is separate from protobuf and only lets
  /// runtime serializers that require the attribute accept the type.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRAZY_INFO")]
  public class CRAZY_INFO : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net calls this parameterless constructor before it reads any fields, so the
    /// initializers below (zero, false, null or empty string) are the values that fields absent
    /// from the input end up with.
    /// </summary>
    public CRAZY_INFO() {}
    
    /// <summary>
    /// _id has no initializer, so a new instance still starts at 0; it differs from the other
    /// members only in how it is written, not in its starting value.
    /// </summary>
    private int _id;
    /// <summary>
    /// IsRequired = true makes the serializer emit field 1 even when id is 0, which no other member
    /// here does. The tag is (1 &lt;&lt; 3) | 0 = 0x08, so id = 0 costs 0x08 0x00 and id = 300
    /// costs 0x08 0xAC 0x02. A negative id is sign-extended to 64 bits and takes ten varint bytes
    /// after the tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// From this member on, protobuf-net compares each value with its DefaultValue and skips the
    /// field when they are equal. So dengji = 0 produces no bytes at all, while dengji = 5 writes
    /// 0x10 0x05, the tag being (2 &lt;&lt; 3) | 0 = 16.
    /// </summary>
    private int _dengji = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dengji", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dengji
    {
      get { return _dengji; }
      set { _dengji = value; }
    }

    /// <summary>
    /// bingzhong starts null, and protobuf-net doesn't write a null member, so field 3 appears only
    /// once an array is assigned. The getter and setter hand the array reference straight through,
    /// so a caller that changes the returned array changes this instance's data.
    /// </summary>
    private byte[] _bingzhong = default(byte[]);
    /// <summary>
    /// DataFormat.Default on a byte array sends it length-delimited: tag (3 &lt;&lt; 3) | 2 = 0x1A,
    /// a varint byte count, then the raw bytes. A four-byte array therefore costs six bytes on the
    /// wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bingzhong", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(byte[]))]
    public byte[] bingzhong
    {
      get { return _bingzhong; }
      set { _bingzhong = value; }
    }

    /// <summary>
    /// An int whose value is 0 through 127 costs one varint byte after the tag. Values 128 through
    /// 16383 cost two, and so on in seven-bit steps.
    /// </summary>
    private int _shengming_dengji = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"shengming_dengji", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int shengming_dengji
    {
      get { return _shengming_dengji; }
      set { _shengming_dengji = value; }
    }

    /// <summary>
    /// FixedSize on a float gives wire type 5, four little-endian bytes whatever the magnitude. The
    /// tag for field 5 is (5 &lt;&lt; 3) | 5 = 0x2D, so any shengming_pinzhi other than the default
    /// costs five bytes.
    /// </summary>
    private float _shengming_pinzhi = default(float);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"shengming_pinzhi", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float shengming_pinzhi
    {
      get { return _shengming_pinzhi; }
      set { _shengming_pinzhi = value; }
    }

    /// <summary>
    /// As a worked case, gongjili_dengji = 200 is written as tag 0x30 ((6 &lt;&lt; 3) | 0) followed
    /// by 0xC8 0x01. 200 needs eight bits, so it spills into a second varint byte.
    /// </summary>
    private int _gongjili_dengji = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"gongjili_dengji", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gongjili_dengji
    {
      get { return _gongjili_dengji; }
      set { _gongjili_dengji = value; }
    }

    private float _gongjili_pinzhi = default(float);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"gongjili_pinzhi", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float gongjili_pinzhi
    {
      get { return _gongjili_pinzhi; }
      set { _gongjili_pinzhi = value; }
    }

    /// <summary>
    /// Field 8 uses tag (8 &lt;&lt; 3) | 5 = 0x45. A nonzero speed is always five bytes, even for
    /// tiny values like 0.001, because fixed encoding doesn't shrink small numbers.
    /// </summary>
    private float _speed = default(float);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float speed
    {
      get { return _speed; }
      set { _speed = value; }
    }

    private int _zhiliao_dengji = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"zhiliao_dengji", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int zhiliao_dengji
    {
      get { return _zhiliao_dengji; }
      set { _zhiliao_dengji = value; }
    }

    private float _zhiliao_pinzhi = default(float);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"zhiliao_pinzhi", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float zhiliao_pinzhi
    {
      get { return _zhiliao_pinzhi; }
      set { _zhiliao_pinzhi = value; }
    }

    /// <summary>
    /// The *_base members are ints with varint encoding, while the similarly named *_pinzhi members
    /// above are floats with fixed encoding. Changing either type changes the wire type, and data
    /// written under the old type would no longer decode into the same member.
    /// </summary>
    private int _shengming_base = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"shengming_base", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int shengming_base
    {
      get { return _shengming_base; }
      set { _shengming_base = value; }
    }

    private int _gongji_base = default(int);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"gongji_base", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gongji_base
    {
      get { return _gongji_base; }
      set { _gongji_base = value; }
    }

    private int _zhiliao_base = default(int);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"zhiliao_base", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int zhiliao_base
    {
      get { return _zhiliao_base; }
      set { _zhiliao_base = value; }
    }

    private int _dalei = default(int);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"dalei", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dalei
    {
      get { return _dalei; }
      set { _dalei = value; }
    }

    private int _xingji = default(int);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"xingji", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int xingji
    {
      get { return _xingji; }
      set { _xingji = value; }
    }

    /// <summary>
    /// jingyan_shangxian is field 16, the first whose tag no longer fits in one byte. (16 &lt;&lt;
    /// 3) | 0 = 128 encodes as the varint 0x80 0x01, so every member from here through field 78
    /// spends two bytes on its tag.
    /// </summary>
    private int _jingyan_shangxian = default(int);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"jingyan_shangxian", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int jingyan_shangxian
    {
      get { return _jingyan_shangxian; }
      set { _jingyan_shangxian = value; }
    }

    /// <summary>
    /// pinzhi is an int on the wire even though several members with pinzhi in their names are
    /// floats. Code that reads it must not assume fractional values survive.
    /// </summary>
    private int _pinzhi = default(int);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"pinzhi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pinzhi
    {
      get { return _pinzhi; }
      set { _pinzhi = value; }
    }

    private int _pinzhi_zhonglei = default(int);
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"pinzhi_zhonglei", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pinzhi_zhonglei
    {
      get { return _pinzhi_zhonglei; }
      set { _pinzhi_zhonglei = value; }
    }

    /// <summary>
    /// Float fields numbered 16 and above pay the two-byte tag too: field 19 is (19 &lt;&lt; 3) | 5
    /// = 157, written 0x9D 0x01. A nonzero jiacheng_zuidi therefore costs six bytes.
    /// </summary>
    private float _jiacheng_zuidi = default(float);
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"jiacheng_zuidi", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float jiacheng_zuidi
    {
      get { return _jiacheng_zuidi; }
      set { _jiacheng_zuidi = value; }
    }

    private float _jiacheng_zuigao = default(float);
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"jiacheng_zuigao", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float jiacheng_zuigao
    {
      get { return _jiacheng_zuigao; }
      set { _jiacheng_zuigao = value; }
    }

    private float _jiachengbi = default(float);
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"jiachengbi", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float jiachengbi
    {
      get { return _jiachengbi; }
      set { _jiachengbi = value; }
    }

    private int _s_dengji = default(int);
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"s_dengji", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int s_dengji
    {
      get { return _s_dengji; }
      set { _s_dengji = value; }
    }

    private int _jingyan = default(int);
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"jingyan", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int jingyan
    {
      get { return _jingyan; }
      set { _jingyan = value; }
    }

    private int _jingyan_xiaohao = default(int);
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"jingyan_xiaohao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int jingyan_xiaohao
    {
      get { return _jingyan_xiaohao; }
      set { _jingyan_xiaohao = value; }
    }

    private int _jinbi_xiaohao = default(int);
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"jinbi_xiaohao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int jinbi_xiaohao
    {
      get { return _jinbi_xiaohao; }
      set { _jinbi_xiaohao = value; }
    }

    private int _jinbi_chushou = default(int);
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"jinbi_chushou", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int jinbi_chushou
    {
      get { return _jinbi_chushou; }
      set { _jinbi_chushou = value; }
    }

    /// <summary>
    /// The initializer "" and DefaultValue("") agree, so an empty yulantu is omitted from the
    /// output. Assigning null is also not written, and a reader that sees no field 27 leaves "" in
    /// place, so null comes back as "" after a round trip.
    /// </summary>
    private string _yulantu = "";
    /// <summary>
    /// Strings are written length-delimited as UTF-8: tag (27 &lt;&lt; 3) | 2 = 218 becomes 0xDA
    /// 0x01, then the byte count, then the bytes. "ab" costs five bytes, and the count is in bytes
    /// rather than characters, so non-ASCII text costs more than its length suggests.
    /// </summary>
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"yulantu", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string yulantu
    {
      get { return _yulantu; }
      set { _yulantu = value; }
    }

    private int _shangxian = default(int);
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"shangxian", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int shangxian
    {
      get { return _shangxian; }
      set { _shangxian = value; }
    }

    private float _a_fanweishanghai = default(float);
    [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"a_fanweishanghai", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_fanweishanghai
    {
      get { return _a_fanweishanghai; }
      set { _a_fanweishanghai = value; }
    }

    private float _a_gongjifudong = default(float);
    [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"a_gongjifudong", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_gongjifudong
    {
      get { return _a_gongjifudong; }
      set { _a_gongjifudong = value; }
    }

    private float _a_gongjijiange = default(float);
    [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"a_gongjijiange", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_gongjijiange
    {
      get { return _a_gongjijiange; }
      set { _a_gongjijiange = value; }
    }

    private float _a_gongjijiange_huifuzhi = default(float);
    [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"a_gongjijiange_huifuzhi", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_gongjijiange_huifuzhi
    {
      get { return _a_gongjijiange_huifuzhi; }
      set { _a_gongjijiange_huifuzhi = value; }
    }

    /// <summary>
    /// Setters store any float, including negatives or NaN. Nothing in this type checks one member
    /// against another, so any relation between paired members such as u_shengmingzhi and
    /// u_shengmingzhi_max is up to the code that fills them.
    /// </summary>
    private float _u_shengmingzhi = default(float);
    [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"u_shengmingzhi", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float u_shengmingzhi
    {
      get { return _u_shengmingzhi; }
      set { _u_shengmingzhi = value; }
    }

    private float _u_shengmingzhi_max = default(float);
    [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"u_shengmingzhi_max", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float u_shengmingzhi_max
    {
      get { return _u_shengmingzhi_max; }
      set { _u_shengmingzhi_max = value; }
    }

    private float _a_gongjili = default(float);
    [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name=@"a_gongjili", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_gongjili
    {
      get { return _a_gongjili; }
      set { _a_gongjili = value; }
    }

    private float _a_gongjili_huifuzhi = default(float);
    [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"a_gongjili_huifuzhi", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_gongjili_huifuzhi
    {
      get { return _a_gongjili_huifuzhi; }
      set { _a_gongjili_huifuzhi = value; }
    }

    private float _a_gongjiqianyao = default(float);
    [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name=@"a_gongjiqianyao", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_gongjiqianyao
    {
      get { return _a_gongjiqianyao; }
      set { _a_gongjiqianyao = value; }
    }

    private float _a_gongjiqianyao_huifuzhi = default(float);
    [global::ProtoBuf.ProtoMember(38, IsRequired = false, Name=@"a_gongjiqianyao_huifuzhi", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_gongjiqianyao_huifuzhi
    {
      get { return _a_gongjiqianyao_huifuzhi; }
      set { _a_gongjiqianyao_huifuzhi = value; }
    }

    /// <summary>
    /// a_guanchuangesu sits among float members but is an int with varint encoding. Its tag is (39
    /// &lt;&lt; 3) | 0 = 312, written 0xB8 0x02, and its value costs one byte while it stays under
    /// 128.
    /// </summary>
    private int _a_guanchuangesu = default(int);
    [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name=@"a_guanchuangesu", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int a_guanchuangesu
    {
      get { return _a_guanchuangesu; }
      set { _a_guanchuangesu = value; }
    }

    private float _a_jiansu = default(float);
    [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name=@"a_jiansu", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_jiansu
    {
      get { return _a_jiansu; }
      set { _a_jiansu = value; }
    }

    private float _a_jiansu_shijian = default(float);
    [global::ProtoBuf.ProtoMember(41, IsRequired = false, Name=@"a_jiansu_shijian", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_jiansu_shijian
    {
      get { return _a_jiansu_shijian; }
      set { _a_jiansu_shijian = value; }
    }

    private float _a_jingzhundu = default(float);
    [global::ProtoBuf.ProtoMember(42, IsRequired = false, Name=@"a_jingzhundu", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_jingzhundu
    {
      get { return _a_jingzhundu; }
      set { _a_jingzhundu = value; }
    }

    private float _a_jitui = default(float);
    [global::ProtoBuf.ProtoMember(43, IsRequired = false, Name=@"a_jitui", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_jitui
    {
      get { return _a_jitui; }
      set { _a_jitui = value; }
    }

    private int _a_jitui_zhiliang = default(int);
    [global::ProtoBuf.ProtoMember(44, IsRequired = false, Name=@"a_jitui_zhiliang", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int a_jitui_zhiliang
    {
      get { return _a_jitui_zhiliang; }
      set { _a_jitui_zhiliang = value; }
    }

    /// <summary>
    /// a_leixing is a plain int; this type maps no enum onto it and doesn't check its range, so any
    /// int round-trips unchanged.
    /// </summary>
    private int _a_leixing = default(int);
    [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name=@"a_leixing", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int a_leixing
    {
      get { return _a_leixing; }
      set { _a_leixing = value; }
    }

    private float _a_shecheng = default(float);
    [global::ProtoBuf.ProtoMember(46, IsRequired = false, Name=@"a_shecheng", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_shecheng
    {
      get { return _a_shecheng; }
      set { _a_shecheng = value; }
    }

    /// <summary>
    /// Like the other strings, a_shoujipandingmoxing defaults to "", so a reader that meets no
    /// field 47 yields an empty string rather than null. Callers can usually skip a null check
    /// after deserialization, but a value set to null in code stays null until it is serialized and
    /// read back.
    /// </summary>
    private string _a_shoujipandingmoxing = "";
    [global::ProtoBuf.ProtoMember(47, IsRequired = false, Name=@"a_shoujipandingmoxing", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string a_shoujipandingmoxing
    {
      get { return _a_shoujipandingmoxing; }
      set { _a_shoujipandingmoxing = value; }
    }

    private float _a_xuanyun = default(float);
    [global::ProtoBuf.ProtoMember(48, IsRequired = false, Name=@"a_xuanyun", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_xuanyun
    {
      get { return _a_xuanyun; }
      set { _a_xuanyun = value; }
    }

    private float _a_zhonglipaoshe = default(float);
    [global::ProtoBuf.ProtoMember(49, IsRequired = false, Name=@"a_zhonglipaoshe", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_zhonglipaoshe
    {
      get { return _a_zhonglipaoshe; }
      set { _a_zhonglipaoshe = value; }
    }

    private float _a_zidanhudubilv = default(float);
    [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name=@"a_zidanhudubilv", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_zidanhudubilv
    {
      get { return _a_zidanhudubilv; }
      set { _a_zidanhudubilv = value; }
    }

    private string _a_zidanmoxing = "";
    [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name=@"a_zidanmoxing", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string a_zidanmoxing
    {
      get { return _a_zidanmoxing; }
      set { _a_zidanmoxing = value; }
    }

    private float _a_zidansudu = default(float);
    [global::ProtoBuf.ProtoMember(52, IsRequired = false, Name=@"a_zidansudu", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_zidansudu
    {
      get { return _a_zidansudu; }
      set { _a_zidansudu = value; }
    }

    /// <summary>
    /// A bool uses DataFormat.Default, which is varint 0 or 1. Because the default is false, only
    /// true is written: tag (53 &lt;&lt; 3) | 0 = 424 as 0xA8 0x03, then 0x01, three bytes in all.
    /// </summary>
    private bool _a_zidao = default(bool);
    [global::ProtoBuf.ProtoMember(53, IsRequired = false, Name=@"a_zidao", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool a_zidao
    {
      get { return _a_zidao; }
      set { _a_zidao = value; }
    }

    private float _a_zilaoshuzi = default(float);
    [global::ProtoBuf.ProtoMember(54, IsRequired = false, Name=@"a_zilaoshuzi", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float a_zilaoshuzi
    {
      get { return _a_zilaoshuzi; }
      set { _a_zilaoshuzi = value; }
    }

    /// <summary>
    /// a_ziliao follows the same rule as a_zidao: false is indistinguishable from absent on the
    /// wire, so a reader can't tell an explicit false from a field that was never sent.
    /// </summary>
    private bool _a_ziliao = default(bool);
    [global::ProtoBuf.ProtoMember(55, IsRequired = false, Name=@"a_ziliao", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool a_ziliao
    {
      get { return _a_ziliao; }
      set { _a_ziliao = value; }
    }

    private string _c_jineng = "";
    [global::ProtoBuf.ProtoMember(56, IsRequired = false, Name=@"c_jineng", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string c_jineng
    {
      get { return _c_jineng; }
      set { _c_jineng = value; }
    }

    private string _f_zidan_baozha = "";
    [global::ProtoBuf.ProtoMember(57, IsRequired = false, Name=@"f_zidan_baozha", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string f_zidan_baozha
    {
      get { return _f_zidan_baozha; }
      set { _f_zidan_baozha = value; }
    }

    private string _f_zidan_fashe = "";
    [global::ProtoBuf.ProtoMember(58, IsRequired = false, Name=@"f_zidan_fashe", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string f_zidan_fashe
    {
      get { return _f_zidan_fashe; }
      set { _f_zidan_fashe = value; }
    }

    /// <summary>
    /// n_mingzi_usen and n_mingzi_zhcn are independent fields 59 and 60. Each is written only when
    /// non-empty, and neither falls back to the other when one is missing.
    /// </summary>
    private string _n_mingzi_usen = "";
    [global::ProtoBuf.ProtoMember(59, IsRequired = false, Name=@"n_mingzi_usen", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string n_mingzi_usen
    {
      get { return _n_mingzi_usen; }
      set { _n_mingzi_usen = value; }
    }

    private string _n_mingzi_zhcn = "";
    [global::ProtoBuf.ProtoMember(60, IsRequired = false, Name=@"n_mingzi_zhcn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string n_mingzi_zhcn
    {
      get { return _n_mingzi_zhcn; }
      set { _n_mingzi_zhcn = value; }
    }

    private string _s_shengyin = "";
    [global::ProtoBuf.ProtoMember(61, IsRequired = false, Name=@"s_shengyin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string s_shengyin
    {
      get { return _s_shengyin; }
      set { _s_shengyin = value; }
    }

    private string _s_zidan_yinxiao = "";
    [global::ProtoBuf.ProtoMember(62, IsRequired = false, Name=@"s_zidan_yinxiao", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string s_zidan_yinxiao
    {
      get { return _s_zidan_yinxiao; }
      set { _s_zidan_yinxiao = value; }
    }

    private float _u_baohutao_daxiao = default(float);
    [global::ProtoBuf.ProtoMember(63, IsRequired = false, Name=@"u_baohutao_daxiao", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float u_baohutao_daxiao
    {
      get { return _u_baohutao_daxiao; }
      set { _u_baohutao_daxiao = value; }
    }

    private float _u_baohutao_shengming = default(float);
    [global::ProtoBuf.ProtoMember(64, IsRequired = false, Name=@"u_baohutao_shengming", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float u_baohutao_shengming
    {
      get { return _u_baohutao_shengming; }
      set { _u_baohutao_shengming = value; }
    }

    /// <summary>
    /// u_dengji is a separate int field 65 with no link to dengji (field 2) or s_dengji (field 22).
    /// Each is stored and serialized on its own.
    /// </summary>
    private int _u_dengji = default(int);
    [global::ProtoBuf.ProtoMember(65, IsRequired = false, Name=@"u_dengji", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int u_dengji
    {
      get { return _u_dengji; }
      set { _u_dengji = value; }
    }

    private float _u_donghuasulv = default(float);
    [global::ProtoBuf.ProtoMember(66, IsRequired = false, Name=@"u_donghuasulv", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float u_donghuasulv
    {
      get { return _u_donghuasulv; }
      set { _u_donghuasulv = value; }
    }

    private float _u_donghuasulv_huifuzhi = default(float);
    [global::ProtoBuf.ProtoMember(67, IsRequired = false, Name=@"u_donghuasulv_huifuzhi", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float u_donghuasulv_huifuzhi
    {
      get { return _u_donghuasulv_huifuzhi; }
      set { _u_donghuasulv_huifuzhi = value; }
    }

    private float _u_jiangli = default(float);
    [global::ProtoBuf.ProtoMember(68, IsRequired = false, Name=@"u_jiangli", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float u_jiangli
    {
      get { return _u_jiangli; }
      set { _u_jiangli = value; }
    }

    private float _u_jiaosetiji_h = default(float);
    [global::ProtoBuf.ProtoMember(69, IsRequired = false, Name=@"u_jiaosetiji_h", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float u_jiaosetiji_h
    {
      get { return _u_jiaosetiji_h; }
      set { _u_jiaosetiji_h = value; }
    }

    private float _u_jiaosetiji_r = default(float);
    [global::ProtoBuf.ProtoMember(70, IsRequired = false, Name=@"u_jiaosetiji_r", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float u_jiaosetiji_r
    {
      get { return _u_jiaosetiji_r; }
      set { _u_jiaosetiji_r = value; }
    }

    private float _u_jiaosetiji_y = default(float);
    [global::ProtoBuf.ProtoMember(71, IsRequired = false, Name=@"u_jiaosetiji_y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float u_jiaosetiji_y
    {
      get { return _u_jiaosetiji_y; }
      set { _u_jiaosetiji_y = value; }
    }

    /// <summary>
    /// u_jihuo defaults to false like the other bools. Its tag is (72 &lt;&lt; 3) | 0 = 576,
    /// written 0xC0 0x04, so a true value costs three bytes.
    /// </summary>
    private bool _u_jihuo = default(bool);
    [global::ProtoBuf.ProtoMember(72, IsRequired = false, Name=@"u_jihuo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool u_jihuo
    {
      get { return _u_jihuo; }
      set { _u_jihuo = value; }
    }

    private string _u_moxing = "";
    [global::ProtoBuf.ProtoMember(73, IsRequired = false, Name=@"u_moxing", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string u_moxing
    {
      get { return _u_moxing; }
      set { _u_moxing = value; }
    }

    /// <summary>
    /// u_wanjia is the only 64-bit member. Varint encoding carries the full long range, so values
    /// beyond int range round-trip here, but a negative value costs ten bytes after the tag, as
    /// with id.
    /// </summary>
    private long _u_wanjia = default(long);
    /// <summary>
    /// The tag is (74 &lt;&lt; 3) | 0 = 592, written 0xD0 0x04. A value of 1 then adds one more
    /// byte, for three in total.
    /// </summary>
    [global::ProtoBuf.ProtoMember(74, IsRequired = false, Name=@"u_wanjia", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long u_wanjia
    {
      get { return _u_wanjia; }
      set { _u_wanjia = value; }
    }

    private float _u_yidongsudu = default(float);
    [global::ProtoBuf.ProtoMember(75, IsRequired = false, Name=@"u_yidongsudu", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float u_yidongsudu
    {
      get { return _u_yidongsudu; }
      set { _u_yidongsudu = value; }
    }

    private float _u_yidongsudu_huifuzhi = default(float);
    [global::ProtoBuf.ProtoMember(76, IsRequired = false, Name=@"u_yidongsudu_huifuzhi", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float u_yidongsudu_huifuzhi
    {
      get { return _u_yidongsudu_huifuzhi; }
      set { _u_yidongsudu_huifuzhi = value; }
    }

    /// <summary>
    /// configId is field 77 and, like the other optional ints, is left off the wire while 0. A
    /// reader can't tell a configId of 0 from one that was never set.
    /// </summary>
    private int _configId = default(int);
    [global::ProtoBuf.ProtoMember(77, IsRequired = false, Name=@"configId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int configId
    {
      get { return _configId; }
      set { _configId = value; }
    }

    /// <summary>
    /// Field 78 is the highest number this contract declares. A new member needs a number no other
    /// member has used, because reusing one would make older data decode into the wrong property.
    /// </summary>
    private int _subSystemId = default(int);
    [global::ProtoBuf.ProtoMember(78, IsRequired = false, Name=@"subSystemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int subSystemId
    {
      get { return _subSystemId; }
      set { _subSystemId = value; }
    }
    /// <summary>
    /// extensionObject holds the raw data for any field number the contract doesn't declare, such
    /// as a field 79 from a newer writer. It stays null until protobuf-net requests it with
    /// createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so it is reachable only through IExtensible.
    /// Extensible.GetExtensionObject takes the field by ref so it can create and store the buffer
    /// on first use, and it returns null when createIfMissing is false and nothing has been stored.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
