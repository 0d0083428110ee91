namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Discovery listener.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Raised when an endpoint is found.
        /// </summary>
        /// <param name="discoveredEndpoint">The discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Raised when an endpoint is lost.
        /// </summary>
        /// <param name="lostEndpointId">The lost endpoint identifier.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
