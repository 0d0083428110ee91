namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Which part of the leaderboard to focus on.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Start at the top of the leaderboard.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Start with the player centered in the results, as close to the center as possible.
        /// </summary>
        PlayerCentered,
    }
}
