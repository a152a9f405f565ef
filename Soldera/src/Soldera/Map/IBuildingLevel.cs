/*
 * Adds a lock flag to the building level data, fighter and event contracts.
 */
using Com.NordeVo.Core.Event;
using System;
using Fight;

namespace SOLDERA.Map
{
	public interface IBuildingLevel : IDisposable, IEventDispatcher, IFighter, IFighterFavorites, IFighterId, IBuildingLevelData
	{
		bool IsLocked { get; }
	}
}
