namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Delegate for when an invitation has been received.  The client should reply with
    /// either <see cref="IRealTimeMultiplayerClient.AcceptInvitation"/> or
    /// <see cref="IRealTimeMultiplayerClient.DeclineInvitation"/> if
    /// <paramref name="shouldAutoAccept"/> is false.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
