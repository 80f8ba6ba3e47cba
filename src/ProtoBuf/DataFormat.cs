namespace ProtoBuf
{
    /// <summary>
    /// Indicates the encoding used to represent an encoded value
    /// </summary>
    public enum DataFormat
    {
        /// <summary>
        /// Default encoding (varint/fixed etc depending on field type)
        /// </summary>
        Default,
        /// <summary>
        /// When applied to signed types (sint32/sint64), indicates zig-zag encoding
        /// </summary>
        ZigZag,
        /// <summary>
        /// When applied to signed types (int32/int64), indicates twos-complement encoding
        /// </summary>
        TwosComplement,
        /// <summary>
        /// When applied to unsigned types (fixed32/fixed64/sfixed32/sfixed64), indicates non-varint encoding
        /// </summary>
        FixedSize,
        /// <summary>
        /// Indicates the use of "group" encoding
        /// </summary>
        Group
    }
}
