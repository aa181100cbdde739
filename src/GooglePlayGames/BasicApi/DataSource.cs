namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// All the data sources supported by the games API.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from cache or return not found.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Read from network only.
        /// </summary>
        ReadNetworkOnly = 1
    }
}
