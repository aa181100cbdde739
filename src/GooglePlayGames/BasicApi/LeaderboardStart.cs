namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard starting option.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Start at the top of the leaderboard.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Start centering on current player.
        /// </summary>
        PlayerCentered = 2,
    }
}
