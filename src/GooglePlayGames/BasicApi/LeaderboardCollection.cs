namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Which leaderboards to display.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Public leaderboard.  This is the default.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Social leaderboard for the player.
        /// </summary>
        Social,
    }
}
