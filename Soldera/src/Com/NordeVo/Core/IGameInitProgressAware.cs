using System;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core
{
	/// <summary>
	/// Receives the progression of the game initialization.
	/// </summary>
	public interface IGameInitProgressAware : IDisposable, IEventDispatcher
	{
		/// <summary>
		/// Calls arrive in this order: start, then progress, then end.
		/// </summary>
		void OnGameInitStart();

		/// <summary>
		/// The ratio runs from 0.0 at start to 1.0 at completion.
		/// </summary>
		void OnGameInitProgress(double progressionRatio);

		void OnGameInitEnd();
	}
}
