namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard collection to get or display.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Public collection.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Social leaderboard.
        /// </summary>
        Social = 2,
    }
}
