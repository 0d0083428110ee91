namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Represents a callback that is called when a player receives an invitation to play
    /// a game in real-time or turn-based mode. The game can choose to accept the invitation by
    /// using RealTimeMultiplayerClient.AcceptFromInbox or TurnBasedMultiplayerClient.AcceptFromInbox,
    /// or it can decline the invitation by using TurnBasedMultiplayerClient.DeclineInbox.
    /// </summary>
    /// <param name="invitation">The invitation that was received.</param>
    /// <param name="shouldAutoAccept">
    /// If this is set to true, it indicates that Play Games recommends that the game starts the
    /// game immediately without prompting the user foracceptance of the invitation. If this yields
    /// false, the game is supposed to prompt the player and wait for an explicit acceptance of
    /// the invitation before proceeding with the game.
    /// </param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
