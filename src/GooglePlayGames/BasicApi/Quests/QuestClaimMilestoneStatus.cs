namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Represents the result of an <code>IQuestsClient.ClaimMilestone</code> operation.
    /// </summary>
    public enum QuestClaimMilestoneStatus
    {
        /// <summary>
        /// The milestone was successfully claimed.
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
        /// The milestone has already been claimed.
        /// </summary>
        MilestoneAlreadyClaimed = 5,

        /// <summary>
        /// The milestone could not be claimed.
        /// </summary>
        MilestoneClaimFailed = 6,
    }
}
