using System;

namespace Analytics
{
	/// <summary>
	/// This interface defines how client can communicate with an analytics sender.
	/// Analytics sender is loading session data (first launch date, user level, is user on geoloc zone...) before
	/// sending events because server wait for all details about session before checking the event itself.
	/// So first, session must be started, then events are sent, and then session can be stopped.
	/// </summary>
	public interface IAnalyticsSender
	{

        /// <summary>
        /// Tells whether this sender may be used to validate a purchase transaction; other senders
        /// only log.
        /// </summary>
        bool CanValidateTransaction { get; }

		/// <summary>
		/// Gets the sender type.
		/// </summary>
		AnalyticsSenderType Type { get; }


		/// <summary>
		/// Starts the session.
		/// </summary>
		void StartSession();
		/// <summary>
		/// Stops the session.
		/// </summary>
		void StopSession();

		/// <summary>
		/// Logs the event.
		/// </summary>
		/// <param name='eventData'>
		/// Event data to be sent.
		/// </param>
		void LogEvent(IAnalyticsEventData eventData);
	}
}
