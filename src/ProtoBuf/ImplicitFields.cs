namespace ProtoBuf
{
    /// <summary>Specifies whether the properties or fields to be serialized of type should be defined explicitly or implicitly</summary>
    public enum ImplicitFields
    {
        /// <summary>Specifies that no properties or fields should be serialized automatically, requiring explicit schema definition</summary>
        None,
        /// <summary>Specifies that all properties should be serialized.</summary>
        AllPublic,
        /// <summary>Specifies that all fields and properties should be serialized.</summary>
        AllFields
    }
}
