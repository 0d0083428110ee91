namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The data source for this or other operations.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Return the data from local cache if already loaded. Otherwise it will
        /// hit the network.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Query for the data from the server.
        /// </summary>
        ReadNetworkOnly
    }
}
