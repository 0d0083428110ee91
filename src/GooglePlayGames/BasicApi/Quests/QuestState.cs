namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// The state of the quest.
    /// </summary>
    public enum QuestState
    {
        /// <summary>
        /// Quest that is upcoming, but has not yet opened.
        /// </summary>
        Upcoming = 1,

        /// <summary>
        /// Quest that is open for the player to complete, but has not been accepted by
        /// this player.
        /// </summary>
        Open,

        /// <summary>
        /// Quest is accepted.
        /// </summary>
        Accepted,

        /// <summary>
        /// Quest is completed.  The player can no longer make progress.
        /// </summary>
        Completed,

        /// <summary>
        /// Quest has expired, the player can no longer make progress.
        /// </summary>
        Expired,

        /// <summary>
        /// Quest has failed.  The player can no longer make progress.
        /// </summary>
        Failed,
    }
}
