using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using Troops;

namespace Boss
{
	/// <summary>
	/// This interface is used by client to recover datas about the current zombie boss.
    /// It gives the current xp acquired by killing it using the DefeatedBossAdditionalData.
	/// </summary>
	public interface IZombieBossProvider : IDisposable, IEventDispatcher
	{
		/// <summary>
		/// Gets the current boss data.
		/// </summary>
		/// <value>The current boss data.</value>
		IZombieBossData CurrentBossData { get; }

		/// <summary>
		/// Gets an enumerator for the already defeated bosses by index.
		/// </summary>
		/// <value>The defeated bosses indices.</value>
		IEnumerator<int> DefeatedBossIndices { get; }
		
		/// <summary>
		/// Gets a value indicating whether the current boss is in runaway mode.
		/// </summary>
		/// <value><c>true</c> if it is in runaway mode; otherwise, <c>false</c>.</value>
		bool IsInRunwayMode { get; }

		/// <summary>
		/// Gets the current zombie boss territory identifier.
		/// </summary>
		/// <value>The current boss territory identifier.</value>
		long CurrentBossTerritoryId { get; }

		/// <summary>
		/// Gets the current zombie boss.
		/// </summary>
		/// <value>The current zombie boss.</value>
		IEnemy CurrentBoss { get; }
	}
}
