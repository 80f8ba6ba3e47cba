/*
 * Defines a request that pairs an integer platform with a string code, and a response holding only
 * an integer code. Both are serialized by protobuf-net through their ProtoMember tags. The two
 * classes are independent, and the request's code is text while the response's code is a number
 * under the same name.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace gprotocol
{
    [Serializable, ProtoContract(Name=@"ReqCrossUUIDMessage")]
    public class ReqCrossUUIDMessage : IExtensible
    {
        public ReqCrossUUIDMessage() {}
        
        private int _platform;
        [ProtoMember(1, IsRequired = false, Name=@"platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int platform
        {
            get { return _platform; }
            set { _platform = value; }
        }
        
        /// <summary>
        /// Tag 2 is length-prefixed text. The field starts at its declared default, so a request
        /// built without setting it sends only the platform field, and only when platform is
        /// nonzero.
        /// </summary>
        private string _code = "";
        [ProtoMember(2, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string code
        {
            get { return _code; }
            set { _code = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [Serializable, ProtoContract(Name=@"ResCrossUUIDMessage")]
    public class ResCrossUUIDMessage : IExtensible
    {
        public ResCrossUUIDMessage() {}
        
        /// <summary>
        /// A zero code matches the default and is not written, so an empty response body decodes to
        /// code 0.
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
  
}
