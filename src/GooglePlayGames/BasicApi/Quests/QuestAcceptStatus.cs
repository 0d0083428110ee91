namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Represents the result of an <code>IQuestsClient.Accept</code> operation.
    /// </summary>
    public enum QuestAcceptStatus
    {
        /// <summary>
        /// The quest was successfully accepted.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The operation failed due to an invalid request. This is indicative of a bug in the
        /// calling code.
        /// </summary>
        BadInput = 1,

        /// <summary>
        /// The operation failed because of an internal error. Retrying the operation should
        /// resolve the issue.
        /// </summary>
        InternalError = 2,

        /// <summary>
        /// The operation failed because the player is not authorized to perform the operation.
        /// </summary>
        NotAuthorized = 3,

        /// <summary>
        /// The operation failed due to a timeout.
        /// </summary>
        Timeout = 4,

        /// <summary>
        /// The quest is no longer open and therefore can no longer be accepted.
        /// </summary>
        QuestNoLongerAvailable = 5,

        /// <summary>
        /// The quest is not yet open and therefore cannot be accepted.
        /// </summary>
        QuestNotStarted = 6,
    }
}
