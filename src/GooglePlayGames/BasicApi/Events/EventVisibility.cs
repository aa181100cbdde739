namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Event visibility.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The event is hidden.
        /// <para>
        /// For manually configured events, this means that the event will not show up in
        /// UI popups, so the game must handle this appropriately.
        /// </para>
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// The event is fully visible.
        /// <para>
        /// For manually configured events, this means that the event will show up in UI popups
        /// and it may be shown in the list of incomplete milestones for multi-step events.
        /// </para>
        /// </summary>
        Revealed = 2,
    }
}
