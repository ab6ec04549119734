namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Delegate for invitation received listeners
    /// </summary>
    public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation,
        bool shouldAutoAccept);
}
