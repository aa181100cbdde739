namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An object enabling you to incrementally increment events from the Google Play Games developer
    /// console. Incremental events are useful for representing game quests and milestones to
    /// the player or for tracking stats. Event increments are tracked in the cloud and shared across
    /// the player's devices.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Retrieves a paginated feed of events which have been defined via the Google Play Games
        /// developer console.
        /// </summary>
        /// <param name="source">The data origin.</param>
        /// <param name="callback">A callback invoked on completion with a status code and list of events.</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Retrieves the metadata for a given event.
        /// </summary>
        /// <param name="source">The data origin.</param>
        /// <param name="eventId">The Id of the event.</param>
        /// <param name="callback">A callback invoked on completion with a status code and list of events.</param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the indicated event by stepsToIncrement.
        /// </summary>
        /// <param name="eventId">Id of the event to increment.</param>
        /// <param name="stepsToIncrement">How much to increment the event by.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
