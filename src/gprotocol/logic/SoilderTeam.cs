/*
 * Defines the protobuf-net contract for one team entry: a team id, its card ids packed into one
 * string, and the owning player's id, server id and name. Each member is optional and is left out
 * when it equals its zero or empty default.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace gprotocol.logic
{
    [Serializable, ProtoContract(Name=@"SoilderTeam")]
    public class SoilderTeam : IExtensible
    {
        public SoilderTeam() {}
        
        private int _team_id;
        [ProtoMember(1, IsRequired = false, Name=@"team_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int team_id
        {
            get { return _team_id; }
            set { _team_id = value; }
        }
        /// <summary>
        /// Travels as a single length-prefixed UTF-8 string, not a repeated field, so splitting on
        /// commas and parsing each id is up to the reader; an empty string is not written.
        /// </summary>
        private string _soilderIds = "";
        /// <summary>
        /// Five comma-separated kapai_ids, "0" for an empty slot.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"soilderIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string soilderIds
        {
            get { return _soilderIds; }
            set { _soilderIds = value; }
        }
        /// <summary>
        /// A 64-bit varint, the same width as Player.player_id, so the two can be compared without
        /// narrowing.
        /// </summary>
        private long _player_id;
        [ProtoMember(3, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private int _serverId;
        [ProtoMember(4, IsRequired = false, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int serverId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }
        private string _player_name = "";
        [ProtoMember(5, IsRequired = false, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
