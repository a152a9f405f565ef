/*
 * Declares a building that combines the fighter, level data and purchase contracts with its
 * territory, owned-count limits and an active level.
 */
using Com.NordeVo.Core.Event;
using System;
using Fight;
using Shop;

namespace SOLDERA.Map
{
	public interface IBuilding : IDisposable, IEventDispatcher, IFighter, IFighterFavorites, IFighterId, IBuildingLevelData, IBuildingLevel, IPurchasable
	{
		ITerritory Territory { get; }
		
		bool IsMaxCountReached { get; }

		int CurrentOwnedCount { get; }

		int MaxOwnedCount { get; }
		
		bool IsLockedBecauseOfMaxCountReached { get; }
		
		IBuildingLevel ActiveLevel { get; }
	}
}
