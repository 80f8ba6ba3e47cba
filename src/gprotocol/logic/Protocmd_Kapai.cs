/*
 * Declares two protobuf-net contracts in the logic namespace. CS_KapaiList wraps a repeated list
 * of CS_Kapai entries under tag 1, and CS_Kapai_New carries three optional integer fields. The two
 * classes do not reference each other, and the list holds CS_Kapai, not CS_Kapai_New.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
namespace gprotocol.logic
{
    [Serializable, ProtoContract(Name=@"CS_KapaiList")]
    public class CS_KapaiList : IExtensible
    {
        public CS_KapaiList() {}
        
        /// <summary>
        /// The serializer appends decoded CS_Kapai entries into this pre-built list, so merging a
        /// second payload into the same instance adds to the entries already present rather than
        /// replacing them.
        /// </summary>
        private readonly System.Collections.Generic.List<gprotocol.logic.CS_Kapai> _list = new System.Collections.Generic.List<gprotocol.logic.CS_Kapai>();
        [ProtoMember(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<gprotocol.logic.CS_Kapai> list
        {
            get { return _list; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [Serializable, ProtoContract(Name=@"CS_Kapai_New")]
    public class CS_Kapai_New : IExtensible
    {
        public CS_Kapai_New() {}
        
        /// <summary>
        /// id, dalei and bingzhong use tags 1 to 3 as varint ints. Each zero value is left out, so
        /// an object with all three at zero serializes to an empty body.
        /// </summary>
        private int _id;
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _dalei;
        [ProtoMember(2, IsRequired = false, Name=@"dalei", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dalei
        {
            get { return _dalei; }
            set { _dalei = value; }
        }
        private int _bingzhong;
        [ProtoMember(3, IsRequired = false, Name=@"bingzhong", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bingzhong
        {
            get { return _bingzhong; }
            set { _bingzhong = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
