using System;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core
{
	/// <summary>
	/// A game actor taking part in the game initialization.
	/// </summary>
	public interface IGameActor : IDisposable, IEventDispatcher
	{
		/// <summary>
		/// When set, events are dispatched through this dispatcher instead of the actor itself.
		/// </summary>
		IEventDispatcher FrontDispatcher { get; set; }

		void InitGameActor();

		void DispatchEventToController(string eventType);

		void DispatchEventToController(string eventType, IEventData data);

		/// <summary>
		/// Gets the rank used to order the game init handling.
		/// </summary>
		int OnGameInitHandlingRank { get; }

		/// <summary>
		/// Actors are called in ascending OnGameInitHandlingRank order.
		/// </summary>
		void OnGameInit();

		/// <summary>
		/// Game init waits until every actor reports ready.
		/// </summary>
		bool IsReadyForGameInit { get; }
	}
}
