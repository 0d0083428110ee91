namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Delegate for match events.
    /// </summary>
    /// <param name="match">Match passed to this callback.</param>
    /// <param name="shouldAutoLaunch">If set to <c>true</c> should auto launch.</param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
