/*
 * Level data for a troop, plus a lock flag and event dispatch.
 */
using System;

using Com.NordeVo.Core.Event;

using Fight;

namespace Troops
{
	public interface ITroopLevel : IDisposable, IEventDispatcher, IFighter, IFighterFavorites, IFighterId, ITroopLevelData
	{
		Boolean IsLocked { get; }
	}
}
