namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Period of when the data was collected.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// One day's time.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// The past 7 days.
        /// </summary>
        Weekly,

        /// <summary>
        /// All collected time.
        /// </summary>
        AllTime
    }
}
