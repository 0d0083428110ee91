namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Listener for messages received from remote endpoints.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Endpoint received message.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        /// <param name="data">Data.</param>
        /// <param name="isReliableMessage">If set to <c>true</c> is reliable message.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Raised when the remote endpoint disconnects from this app.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
