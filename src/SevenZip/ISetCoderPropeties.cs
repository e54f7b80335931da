using System.IO;

namespace SevenZip
{
    /// <summary>
    /// Provides the fields that represent properties idenitifiers for compressing.
    /// </summary>
    public interface ISetCoderProperties
    {
        /// <summary>
        /// Sets the new properties to the selected coder.
        /// </summary>
        /// <param name="propIDs">
        /// Array of property IDs.
        /// </param>
        /// <param name="properties">
        /// Array of corresponding property values.
        /// </param>
        void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
    }

    /// <summary>
    /// Provides a function that can set decoder properties.
    /// </summary>
    public interface ISetDecoderProperties
    {
        /// <summary>
        /// Sets the new properties to the selected coder.
        /// </summary>
        /// <param name="properties">
        /// Byte array of properties.
        /// </param>
        void SetDecoderProperties(byte[] properties);
    }

    /// <summary>
    /// Provides a function that writes coder properties to a stream.   
    /// </summary>
    public interface IWriteCoderProperties
    {
	    /// <summary>
	    /// Creates a local stream containing the selected coder's properties.
	    /// This method is needed to store the coder's properties in the archive header.
	    /// </summary>
	    /// <param name="outStream">
	    /// Output stream where to write properties.
	    /// </param>
        void WriteCoderProperties(Stream outStream);
    }

}
