namespace GooglePlayGames.BasicApi.Nearby
{
    #region Nearby connections API

    /// <summary>
    /// Represents the interface that local clients will implement to receive callbacks when remote
    /// clients connect to the game.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Invoked on the local client for any newly discovered endpoints.
        /// </summary>
        /// <param name="discoveredEndpoint">The discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Invoked on the local client when the endpoint is no longer discoverable.
        /// </summary>
        /// <param name="lostEndpointId">The lost endpoint identifier.</param>
        void OnEndpointLost(string lostEndpointId);
    }

    /// <summary>
    /// Represents the interface that local and remote clients will implement to receive message
    /// related callbacks.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Invoked on the local client when they receive a message from a remote client.
        /// </summary>
        /// <param name="remoteEndpointId">The remote endpoint identifier.</param>
        /// <param name="data">The data received from the remote endpoint.</param>
        /// <param name="isReliableMessage">
        /// If set to <c>true</c> this indicates a reliable message has been received.
        /// </param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Invoked on the local client when a remote endpoint has been disconnected.
        /// </summary>
        /// <param name="remoteEndpointId">The remote endpoint identifier.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
    #endregion
}
