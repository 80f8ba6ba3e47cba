/*
 * Defines two protobuf-net message contracts: a list wrapper whose repeated field 1 carries
 * KapaiAchievement entries, each of which holds four optional integer fields. The serializer maps
 * each property to the wire by its ProtoMember tag, not by the property name, so tags must stay
 * fixed for peers to agree. Both classes keep an extension object, so fields with unknown tags
 * survive a decode and re-encode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace gprotocol
{
    [Serializable, ProtoContract(Name=@"ResAchieveListMessage")]
    public class ResAchieveListMessage : IExtensible
    {
        public ResAchieveListMessage() {}
        
        /// <summary>
        /// The list is created with the object and has no setter, so protobuf-net appends decoded
        /// entries into this same instance; an absent field yields an empty list, never null.
        /// </summary>
        private readonly System.Collections.Generic.List<gprotocol.KapaiAchievement> _achieveList = new System.Collections.Generic.List<gprotocol.KapaiAchievement>();
        [ProtoMember(1, Name=@"achieveList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<gprotocol.KapaiAchievement> achieveList
        {
            get { return _achieveList; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [Serializable, ProtoContract(Name=@"KapaiAchievement")]
    public class KapaiAchievement : IExtensible
    {
        public KapaiAchievement() {}
        
        private long _achieve_id;
        /// <summary>
        /// Each field here is optional with a zero default, so a zero value is left off the wire
        /// and a missing field decodes as zero; a reader cannot tell an explicit zero from an unset
        /// one.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"achieve_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long achieve_id
        {
            get { return _achieve_id; }
            set { _achieve_id = value; }
        }
        private long _player_id;
        [ProtoMember(2, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private int _kapai_id;
        [ProtoMember(3, IsRequired = false, Name=@"kapai_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int kapai_id
        {
            get { return _kapai_id; }
            set { _kapai_id = value; }
        }
        private int _achieve_state;
        [ProtoMember(4, IsRequired = false, Name=@"achieve_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int achieve_state
        {
            get { return _achieve_state; }
            set { _achieve_state = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
