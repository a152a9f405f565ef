using System;
using Com.NordeVo.Core.Event;
using Troops;

namespace Boss
{
	/// <summary>
	/// This interface is used by client to communicate with Zombie Boss's manager.
    /// The implicit manager data will be also used for the boss kill quest.
	/// </summary>
	public interface IZombieBossManager : IDisposable, IZombieBossProvider, IEventDispatcher
	{
		/// <summary>
		/// Gets or sets the zombie boss compute identifier.
		/// </summary>
		/// <value>The current territory identifier where the Boss were attacked.</value>
		long CurrentBossTerritoryId { get; set; }

		/// <summary>
		/// Sets the manager in run away mode.
		/// </summary>
		void SetInRunawayMode ();

		/// <summary>
		/// Stops the run away mode.
		/// </summary>
		void StopRunawayMode ();

		/// <summary>
		/// Adds a boss to the already defeated ones.
		/// </summary>
		/// <param name="index">The new defeated boss index.</param>
		void AddDefeatedBossIndex ( int index );

		/// <summary>
		/// Sets the current boss index depending on the level of the player.
		/// </summary>
		/// <param name="index">The current boss index.</param>
		void SetCurrentBossIndex ( int index );
	}
}
