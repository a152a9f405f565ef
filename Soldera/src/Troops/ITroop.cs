/*
 * A troop combines fighter, purchase and level data with several other values: a construction
 * flag, a viewed flag, a countdown, remaining seconds, an acceleration price, and its active and
 * next levels.
 */
using System;

using Com.NordeVo.Core.Event;

using Fight;

using SOLDERA.Timer;
using UI;

namespace Troops
{
	public interface ITroop : IDisposable, IEventDispatcher, IFighter, IFighterFavorites, IFighterId, Shop.IPurchasable, ITroopData, ITroopLevelData, ITroopLevel, IUpgradableType
	{
		Boolean IsUnderConstruction { get; }
		Boolean IsViewed { get; }
		Shop.TransactionItem AccelerationPrice { get; }
		Int32 RemainingTimeInSeconds { get; }
		Countdown Countdown { get; }
		ITroopLevel NextLevel{ get; }
		ITroopLevel ActiveLevel{ get; }
	}
}
