namespace SevenZip
{
    /// <summary>
    /// The interface provides you with the information about the coding progress.
    /// The methods of this interface will be called by the coder
    /// while the compression/decompression progresses.
    /// </summary>
    public interface ICodeProgress
    {
        /// <summary>
        /// Sets the progress of comression/decompression
        /// </summary>
        /// <param name="inSize">
        /// Size of processed data before compression/decompression (length of source data).
        /// It can be -1 if the value is unknown, i.e. to indicate that
        /// the end of the source stream was reached.
        /// </param>
        /// <param name="outSize">
        /// Size of processed data after compression/decompression (compressed data length).
        /// It can be -1 if the value is unknown, i.e. to indicate that
        /// the end of the output stream was reached.
        /// </param>
        void SetProgress(long inSize, long outSize);
    }

}
