namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Visiblity state of the event. This state indicates whether the event can be seen by other
    /// players outside of the game.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>Event is not visible to other players.</summary>
        Hidden = 1,

        /// <summary>Event is visible to other players.</summary>
        Revealed = 2,
    }

    /// <summary>
    /// Interface for Events (beta) clients
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all events for the current player. Callback returns an IEvent list if the
        /// operation succeeds, or null if an error occurs.
        /// </summary>
        /// <param name="source">Data source.</param>
        /// <param name="callback">Callback for the result.</param>
        void FetchAllEvents(DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches a particular event by its identifier. Callback returns an
        /// IEvent instance if the requested event exists, or null if it does not exist or an error
        /// occurs.
        /// </summary>
        /// <param name="source">Data source.</param>
        /// <param name="eventId">Event ID.</param>
        /// <param name="callback">Callback for the result.</param>
        void FetchEvent(DataSource source,
            string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// The game calls this to increment events by number of steps it see fit. The
        /// event ID can be directly query from the event database. Assume event IDs are already
        /// known; e.g. by the users of this API copying them from the Developer Console.
        /// </summary>
        /// <param name="eventId">ID of an event as read from the developer console.</param>
        /// <param name="stepsToIncrement">Steps to imcrement.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
