namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Denotes a milestone state.
    /// </summary>
    public enum MilestoneState
    {
        /// <summary>
        /// The milestone has not been started.
        /// </summary>
        NotStarted = 1,

        /// <summary>
        /// The milestone has not yet been reached.
        /// </summary>
        NotCompleted,

        /// <summary>
        /// The milestone has been completed, but the reward has not been claimed.
        /// </summary>
        CompletedNotClaimed,

        /// <summary>
        /// The milestone has been both completed and claimed.
        /// </summary>
        Claimed,
    }
}
