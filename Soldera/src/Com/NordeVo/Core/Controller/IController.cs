using System;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core.Controller
{
	/// <summary>
	/// This is the basic interface for controllers that react to specific events.
	/// </summary>
	public interface IController : IDisposable
	{
		/// <summary>
		/// Handles an event thank to its event type and data.
		/// </summary>
		/// <param name="eventType">The Event type identifier.</param>
		/// <param name="data">Event associated data.</param>
		void HandleEvent (string eventType, IEventData data);
	}
}
