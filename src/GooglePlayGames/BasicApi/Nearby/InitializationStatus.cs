namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Result of initializing the nearby connections client.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// Initialization succeeded.
        /// </summary>
        Success = 0,

        /// <summary>
        /// A newer version is required.
        /// </summary>
        VersionUpdateRequired = 1,

        /// <summary>
        /// Initialization failed because of an internal error.
        /// </summary>
        InternalError = 2,
    }
}
