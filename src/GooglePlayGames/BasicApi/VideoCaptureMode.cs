namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Capture mode types.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Capture mode is not known.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Writes captured video to a file.
        /// </summary>
        File = 0,

        /// <summary>
        /// Streams captured video
        /// </summary>
        Stream = 1
    }
}
