namespace ProtoBuf
{
    /// <summary>
    /// Specifies the type of length prefix applied to a message.
    /// </summary>
    public enum PrefixStyle
    {
        /// <summary>No length prefix.</summary>
        None,
        /// <summary>A base-128 length prefix.</summary>
        Base128,
        /// <summary>A fixed-length 32-bit little-endian length prefix.</summary>
        Fixed32,
        /// <summary>A fixed-length 32-bit big-endian length prefix.</summary>
        Fixed32BigEndian,
    }
}
