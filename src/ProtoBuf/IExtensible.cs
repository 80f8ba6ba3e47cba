namespace ProtoBuf
{
    /// <summary>
    /// Indicates that the implementing type has support for protocol-buffer
    /// extensions.
    /// </summary>
    /// <seealso cref="IExtension"/>
    public interface IExtensible
    {
        /// <summary>
        /// Retrieves the <see cref="IExtension"/> instance associated with this
        /// instance, optionally creating it if it does not exist.
        /// </summary>
        /// <param name="createIfMissing">If true, a new instance should be created when
        /// no instance already exists.</param>
        /// <returns>The extension instance associated with this object (which can be null).</returns>
        IExtension GetExtensionObject(bool createIfMissing);
    }
}
