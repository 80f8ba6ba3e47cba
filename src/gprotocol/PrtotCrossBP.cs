/*
 * Declares a request message with a single integer code and a response carrying one CrossBpRank
 * entry plus a repeated list of further entries, all serialized through protobuf-net. A
 * CrossBpRank groups server, player, time, rank, score, aid and name values under tags 1 to 7. The
 * response's single entry and its list share the same element type, so one reader can handle both.
 * Field tags, not property names, fix the wire layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace gprotocol
{
    [Serializable, ProtoContract(Name=@"ReqCrossBPRankMessage")]
    public class ReqCrossBPRankMessage : IExtensible
    {
        public ReqCrossBPRankMessage() {}
        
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
    
    [Serializable, ProtoContract(Name=@"ResCrossBpRankMessage")]
    public class ResCrossBpRankMessage : IExtensible
    {
        public ResCrossBpRankMessage() {}
        
        /// <summary>
        /// This sub-message starts null and stays null after decoding when tag 1 is absent, so code
        /// reading the response must check it before use; a null value is not written.
        /// </summary>
        private gprotocol.CrossBpRank _player_cbr = null;
        [ProtoMember(1, IsRequired = false, Name=@"player_cbr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public gprotocol.CrossBpRank player_cbr
        {
            get { return _player_cbr; }
            set { _player_cbr = value; }
        }
        /// <summary>
        /// Readonly and getter-only: decoding appends into this list, and an empty list writes
        /// nothing for tag 2, so an empty ranking and a missing one look the same on the wire.
        /// </summary>
        private readonly System.Collections.Generic.List<gprotocol.CrossBpRank> _cbrs = new System.Collections.Generic.List<gprotocol.CrossBpRank>();
        [ProtoMember(2, Name=@"cbrs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<gprotocol.CrossBpRank> cbrs
        {
            get { return _cbrs; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [Serializable, ProtoContract(Name=@"CrossBpRank")]
    public class CrossBpRank : IExtensible
    {
        public CrossBpRank() {}
        
        private int _serverId;
        [ProtoMember(1, IsRequired = false, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int serverId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }
        /// <summary>
        /// TwosComplement stores longs as plain varints, so a negative value such as -1 costs ten
        /// bytes, while a small positive value such as 300 takes two.
        /// </summary>
        private long _createTime;
        [ProtoMember(2, IsRequired = false, Name=@"createTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long createTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }
        private long _playerId;
        [ProtoMember(3, IsRequired = false, Name=@"playerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long playerId
        {
            get { return _playerId; }
            set { _playerId = value; }
        }
        /// <summary>
        /// Because int and long share the varint encoding, the wire bytes for a value such as 5 are
        /// identical whichever width is declared; only the tag must match the peer.
        /// </summary>
        private long _rank;
        [ProtoMember(4, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private int _score;
        [ProtoMember(5, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }
        private int _aid;
        [ProtoMember(6, IsRequired = false, Name=@"aid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int aid
        {
            get { return _aid; }
            set { _aid = value; }
        }
        
        /// <summary>
        /// Strings go out as length-prefixed UTF-8 under tag 7; a value equal to the declared
        /// default is omitted and decodes back to that default.
        /// </summary>
        private string _name = "";
        [ProtoMember(7, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Keeps fields whose tags this class does not declare, so a message passed on after
        /// decoding still carries them.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
