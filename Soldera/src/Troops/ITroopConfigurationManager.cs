/*
 * Edits the troops placed on one territory through slots, which are looked up by index or by troop
 * type. The edit is then cancelled or confirmed, and confirming takes an
 * ITroopConfigurationListener. It also exposes the countdown to the next zombie attack, the
 * transport vehicle, the travel time and the maximum troop count. It inherits the shop, wallet,
 * troop, zombie and inventory providers.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using SOLDERA.Timer;
using Shop;

namespace Troops
{
	public interface ITroopConfigurationManager : IDisposable, IEventDispatcher, IShopDataProvider, IStarterPackDataProvider, IWalletProvider, ITroopDataProvider, IZombieDataProvider, ITroopInventoryProvider
	{
		ITerritory Territory { get; }
		void CancelConfiguration();
		void ConfirmConfiguration(ITroopConfigurationListener confirmListener);

		Countdown NextZombieAttackCountdown { get; }

		IEnumerator<ITroopConfigSlot> Slots { get;}
		ITroopConfigSlot GetSlotWithIndex (Int32 slotIndex);
		ITroopConfigSlot GetSlotWithType (TroopType troopType);

		/// <summary>
		/// Each statistic is an ITroopConfigPropComparator that gives a new value together with its
		/// difference.
		/// </summary>
		ITroopConfigPropComparator TotalTerritoryAttack { get; }
		ITroopConfigPropComparator TotalTerritoryDefense { get; }
		ITroopConfigPropComparator TotalTerritorySpeed { get; }

		ITroopConfigPropComparator AverageTerritoryAttack { get; }
		ITroopConfigPropComparator AverageTerritoryDefense { get; }
		ITroopConfigPropComparator AverageTerritorySpeed { get; }

		ITroopConfigPropComparator TotalTerritoryTroopsCount { get; }
		ITroopConfigPropComparator TotalTerritoryInfluencePoints { get; }
		
		/// <summary>
		/// Production totals are given per resource: CC1, CC2, CC3 and TC.
		/// </summary>
		ITroopConfigPropComparator TotalTerritoryProductionCC1 { get; }
		ITroopConfigPropComparator TotalTerritoryProductionCC2 { get; }
		ITroopConfigPropComparator TotalTerritoryProductionCC3 { get; }
		ITroopConfigPropComparator TotalTerritoryProductionTC { get; }
		
		HQ.IVehicleOwned TransportVehicle { get; }
		Int32 TravelTimeSeconds { get; }
		Int32 TroopsMaxCount { get; }
	}
}
