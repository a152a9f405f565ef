using System;
using Com.NordeVo.Core.Event;

namespace Analytics
{
	/// <summary>
	/// This interface defines how client can communicate with a SOLDERA Analytics manager.
	/// All events logged via SOLDERA analytics will be sent to SOLDERA analytics server.
	/// </summary>
	public interface IAnalyticsSOLDERAManager : IDisposable, IAnalyticsSOLDERAProvider, IEventDispatcher
	{
		/// <summary>
		/// Gets the user data analytics.
		/// </summary>
		/// <value>
		/// The user data analytics.
		/// </value>
		Users.UserDataAnalytics UserDataAnalytics { get; }

		/// <summary>
		/// Sends SOLDERA analytics events if needed according to latest SOLDERA analytics events sending.
		/// Call this method to avoid trying sending events too often (will cause connection issues)
		/// during game session.
		/// Does nothing if no events to send.
		/// </summary>
		void SendNowIfNeeded();
	}
}
