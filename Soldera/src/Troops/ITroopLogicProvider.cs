/*
 * Handles troop upgrades: it starts an upgrade to the next level, accelerates it or cancels it,
 * and each of these takes an IPurchaseListener. Cancelling also returns a boolean. It tracks
 * troops waiting to be viewed and the troop currently upgrading, each with a presence flag, and
 * provides the territory and sector configuration managers.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Com.NordeVo.Core.Event;
using Com.NordeVo.Utility;
using Shop;

namespace Troops
{
	public interface ITroopLogicProvider : IDisposable, IEventDispatcher, ITroopDataProvider, IZombieDataProvider, ITroopInventoryProvider
	{
		ITroopLevel GetTroopLevel(TroopType troopType, Int32 levelIndex);

		void UpgradeTroopToNextLevel(ITroop troop, IPurchaseListener purchaseListener);
		void AccelerateUpgrade(ITroop troop, IPurchaseListener purchaseListener);
		Boolean CancelUpgrade(ITroop troop, IPurchaseListener purchaseListener);

		IEnumerator<ITroop> TroopsToBeViewed { get; }
		Boolean SetTroopViewed (ITroop troop);
		Boolean HasTroopsToBeViewed{ get; }
		ITroop TroopCurrentlyUpgrading { get; }
		Boolean HasTroopCurrentlyUpgrading { get; }
		
		ITroopConfigurationManager TerritoryConfigurator { get; }
		ITroopSectorConfigurationManager SectorConfigurator { get; }
	}
}
