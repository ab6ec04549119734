namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Delegate for receiving match start
    /// </summary>
    public delegate void MatchDelegate(
        TurnBasedMatch match, bool shouldAutoLaunch);
}
