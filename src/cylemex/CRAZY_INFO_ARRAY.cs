/*
 * Message type that protobuf-net reads crazy_info.data into; the server's LoadConfig deserializes
 * it once and keys its rows for lookup.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cylemex
{
    /// <summary>
    /// Root of crazy_info.data: the CRAZY_INFO rows under tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CRAZY_INFO_ARRAY")]
    public class CRAZY_INFO_ARRAY : IExtensible
    {
        private readonly List<CRAZY_INFO> _items = new List<CRAZY_INFO>();
        [ProtoMember(1, Name = @"items", DataFormat = DataFormat.Default)]
        public System.Collections.Generic.List<CRAZY_INFO> items
        {
            // The property has no setter, so protobuf-net adds decoded rows to this same list, and
            // items is never null.
            get { return _items; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
