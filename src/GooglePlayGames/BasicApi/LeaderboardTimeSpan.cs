namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Time span of leaderboard to get or display.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Daily leaderboard.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Weekly leaderboard.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// All-Time leaderboard.
        /// </summary>
        AllTime = 3,
    }
}
