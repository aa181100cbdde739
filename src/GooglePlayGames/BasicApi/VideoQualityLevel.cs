namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Video quality levels.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// Unknown type.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Standard definition.
        /// </summary>
        SD = 0,

        /// <summary>
        /// High definition.
        /// </summary>
        HD = 1,

        /// <summary>
        /// Extra high definition.
        /// </summary>
        XHD = 2,

        /// <summary>
        /// Full high definition.
        /// </summary>
        FullHD = 3
    }
}
