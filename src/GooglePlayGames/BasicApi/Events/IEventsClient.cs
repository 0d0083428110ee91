namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// Defines the Game Event Api.  All event operations are refered to as increment, because
    /// an event represent a counter of how often something occurs.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all events.
        /// </summary>
        /// <param name="source">Data source to create the events.</param>
        /// <param name="callback">On events finished callback.</param>
        void FetchAllEvents(DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches the event.
        /// </summary>
        /// <param name="source">Data source to create the events.</param>
        /// <param name="eventId">Identifier.</param>
        /// <param name="callback">On event finished callback.</param>
        void FetchEvent(DataSource source, string eventId,
                Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the event.
        /// </summary>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="stepsToIncrement">Steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
