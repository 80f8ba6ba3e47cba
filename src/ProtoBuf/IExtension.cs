using System.IO;

namespace ProtoBuf
{
    /// <summary>
    /// Represents an extension object
    /// </summary>
    public interface IExtension
    {
        /// <summary>
        /// Starts an append operation; this provides a stream to which 
        /// extension data can be written.
        /// </summary>
        Stream BeginAppend();
        /// <summary>
        /// Indicates that the append operation has completed
        /// </summary>
        void EndAppend(Stream stream, bool commit);

        /// <summary>
        /// Starts a query operation; this provides a stream from which extension
        /// information can be obtained.
        /// </summary>
        Stream BeginQuery();
        /// <summary>
        /// Indicates that the query operation has completed
        /// </summary>
        void EndQuery(Stream stream);

        /// <summary>
        /// Retrieves the length of the stored data.
        /// </summary>
        int GetLength();
    }
}
