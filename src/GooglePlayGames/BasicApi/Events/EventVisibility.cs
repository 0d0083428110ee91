namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Denotes the visibility of a event.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Event is hidden.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Event is revealed.
        /// </summary>
        Revealed
    }
}
