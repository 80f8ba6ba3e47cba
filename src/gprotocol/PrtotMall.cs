/*
 * Defines the mall's wire messages for protobuf-net. An empty ReqMallConfigMessage asks for the
 * goods, ResMallConfigMessage answers with ConfigMall entries, ReqBuyMessage names the goods to
 * buy, and ResBuyMessage reports the outcome. SocketManager.SendMsg serializes each into a
 * CS_PACKET body, and MallController decodes replies with SocketManager.ProtoBuf_Deserialize.
 * Integers use TwosComplement varints, so a negative value takes ten bytes on the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
namespace gprotocol
{
    /// <summary>
    /// One goods entry: its id, its price and the amount it gives.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ConfigMall")]
    public class ConfigMall : IExtensible
    {
        /// <summary>
        /// protobuf-net creates each decoded object through this parameterless constructor before
        /// filling its fields.
        /// </summary>
        public ConfigMall() {}
        
        private int _id;
        /// <summary>
        /// The field number, not the property name, identifies the field on the wire; renaming the
        /// property leaves the encoding unchanged, renumbering does not.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Like every int field here, a value equal to its DefaultValue of 0 is not written, so a
        /// price of 0 and an unset price look the same to the reader.
        /// </summary>
        private int _money;
        [ProtoMember(2, IsRequired = false, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int money
        {
            get { return _money; }
            set { _money = value; }
        }
        private int _num;
        [ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Has no fields, so it encodes as zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ReqMallConfigMessage")]
    public class ReqMallConfigMessage : IExtensible
    {
        /// <summary>
        /// SendMsg serializes this into an empty body, so the request is told apart only by the
        /// module and command in its CS_PACKET.
        /// </summary>
        public ReqMallConfigMessage() {}
        
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [Serializable, ProtoContract(Name=@"ResMallConfigMessage")]
    public class ResMallConfigMessage : IExtensible
    {
        public ResMallConfigMessage() {}
        
        /// <summary>
        /// Read-only list with no setter: protobuf-net appends decoded entries to it, and since
        /// ProtoBuf_Deserialize builds a new message each time, the list holds the entries of one
        /// reply, empty if none came.
        /// </summary>
        private readonly System.Collections.Generic.List<gprotocol.ConfigMall> _goods = new System.Collections.Generic.List<gprotocol.ConfigMall>();
        [ProtoMember(1, Name=@"goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<gprotocol.ConfigMall> goods
        {
            get { return _goods; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [Serializable, ProtoContract(Name=@"ReqBuyMessage")]
    public class ReqBuyMessage : IExtensible
    {
        public ReqBuyMessage() {}
        
        /// <summary>
        /// An id of 10004 (LV1) encodes as three bytes: one for the field tag and two for the
        /// varint, since 10004 is below 16384.
        /// </summary>
        private int _id;
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [Serializable, ProtoContract(Name=@"ResBuyMessage")]
    public class ResBuyMessage : IExtensible
    {
        public ResBuyMessage() {}
        
        private int _code;
        /// <summary>
        /// The id of the goods bought (a SHOP_INDEX value).
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Starts empty to match its DefaultValue, so an absent tips reads as empty, not null.
        /// </summary>
        private string _tips = "";
        [ProtoMember(2, IsRequired = false, Name=@"tips", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string tips
        {
            get { return _tips; }
            set { _tips = value; }
        }
        private int _deduct_type;
        /// <summary>
        /// A COIN_INDEX value; 0 when nothing was charged.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"deduct_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int deduct_type
        {
            get { return _deduct_type; }
            set { _deduct_type = value; }
        }
        /// <summary>
        /// Fields 4 to 6, like field 3, read as 0 when the server leaves them out.
        /// </summary>
        private int _deduct_num;
        [ProtoMember(4, IsRequired = false, Name=@"deduct_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int deduct_num
        {
            get { return _deduct_num; }
            set { _deduct_num = value; }
        }
        private int _diamond;
        [ProtoMember(5, IsRequired = false, Name=@"diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }
        private int _keyNum;
        [ProtoMember(6, IsRequired = false, Name=@"keyNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int keyNum
        {
            get { return _keyNum; }
            set { _keyNum = value; }
        }
        /// <summary>
        /// Holds gprotocol.logic.CS_Kapai, the same type KapaiManager.initKapai builds card objects
        /// from; empty when the reply carries none.
        /// </summary>
        private readonly System.Collections.Generic.List<gprotocol.logic.CS_Kapai> _kapais = new System.Collections.Generic.List<gprotocol.logic.CS_Kapai>();
        [ProtoMember(7, Name=@"kapais", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<gprotocol.logic.CS_Kapai> kapais
        {
            get { return _kapais; }
        }
        private IExtension extensionObject;
        /// <summary>
        /// Keeps fields whose numbers this class does not declare, so they are not lost when the
        /// message is encoded again.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
