namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Specifies the strategy to use for automatic conflict resolution.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Automatically choose the one that was played for longest amount of time.
        /// </summary>
        UseLongestPlaytime,

        /// <summary>
        /// Automatically choose the original version.
        /// </summary>
        UseOriginal,

        /// <summary>
        /// Automatically choose the unmerged version.
        /// </summary>
        UseUnmerged
    }
}
