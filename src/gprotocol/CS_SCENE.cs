/*
 * One message type serves both the scene request and its reply, with three optional fields tagged
 * 1 to 3.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace gprotocol
{
    /// <summary>
    /// Scene request and reply. A request fills only mapId; the reply adds code and msg. An unset
    /// mapId reads back as 0.
    /// </summary>
    [Serializable, ProtoContract(Name=@"CS_SCENE")]
    public class CS_SCENE : IExtensible
    {
        public CS_SCENE() {}
        
        /// <summary>
        /// With DefaultValue set, protobuf-net does not write a field whose value equals its
        /// default, so mapId 0 goes out as nothing.
        /// </summary>
        private int _mapId;
        [ProtoMember(1, IsRequired = false, Name=@"mapId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mapId
        {
            get { return _mapId; }
            set { _mapId = value; }
        }
        private int _code;
        [ProtoMember(2, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Starts as an empty string to match its DefaultValue, so an absent msg reads as empty,
        /// not null.
        /// </summary>
        private string _msg = "";
        [ProtoMember(3, IsRequired = false, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string msg
        {
            get { return _msg; }
            set { _msg = value; }
        }
        private IExtension extensionObject;
        /// <summary>
        /// Holds fields this class does not declare, so they survive a decode and re-encode.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
