/*
 * Extends a building with upgrade state: whether it is upgrading, an acceleration price, remaining
 * seconds and a Countdown. It also exposes the next level, activation, and the territories in its
 * protection zone.
 */
using Com.NordeVo.Core.Event;
using System;
using Fight;
using Shop;
using Utils = Soldera.Utils;
using System.Collections.Generic;
using SOLDERA.Timer;
using UI;

namespace SOLDERA.Map
{
	public interface IBuildingOwned : IDisposable, IEventDispatcher, IFighter, IFighterFavorites, IFighterId, IBuildingLevelData, IBuilding, IBuildingLevel, IPurchasable, IUpgradableType
	{
		bool IsUpgrading { get; }

		TransactionItem AccelerationPrice { get; }

		int RemainingTimeInSeconds { get; }

		Countdown Countdown { get; }

		IBuildingLevel NextLevel { get; }
		
		bool IsActivated { get; }

		List<ITerritory> ProtectionZone { get; }
	}
}
