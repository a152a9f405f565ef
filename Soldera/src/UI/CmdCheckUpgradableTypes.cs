/*
 * Each event recomputes an upgrade status for every owned building, owned vehicle and troop, and
 * writes it onto the object. The status is NO_UPGRADABLE when the item is busy, has no next level,
 * or its next level is locked. Otherwise it is UPGRADABLE when the wallet covers the next level's
 * price, or UPGRADABLE_WITH_NEC when it does not. One wallet check, _hasEnoughToBuy, is shared by
 * all three loops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Core.Controller;
using SOLDERA.Map;
using Shop;
using HQ;
using Com.NordeVo.Core.Event;
using Troops;

namespace UI {
	public class CmdCheckUpgradableTypes : BasicController {
		private IMapLogicManager _mMap;
		private IHQManager _mHq;
		private ITroopLogicManager _mTroops;
		private IShopManager _mShop;

		public CmdCheckUpgradableTypes(IShopManager mShop, IMapLogicManager mMap, IHQManager mHq, ITroopLogicManager mTroops) {
			_mShop = mShop;
			_mMap = mMap;
			_mHq = mHq;
			_mTroops = mTroops;
		}

		public override void HandleEvent(string eventType, IEventData data) {
			// Check error case
			IEnumerator<BuildingOwned> buildings = _mMap.AllMutableOwnedBuildings;
			while (buildings.MoveNext()) {
				BuildingOwned myVBuilding = buildings.Current;
				// NO_UPGRADABLE while upgrading, at max level (no NextLevel) or when the next
				// level is locked. Otherwise UPGRADABLE if affordable, else UPGRADABLE_WITH_NEC.
				if (myVBuilding.IsUpgrading || myVBuilding.NextLevel == null || myVBuilding.NextLevel.IsLocked) {
					myVBuilding.UpgradableType = UpgradableTypeEvent.eUpgradableType.NO_UPGRADABLE;
				} else {
					myVBuilding.UpgradableType = _hasEnoughToBuy(myVBuilding.NextLevel.LevelPrice.Price) ? UpgradableTypeEvent.eUpgradableType.UPGRADABLE
						: UpgradableTypeEvent.eUpgradableType.UPGRADABLE_WITH_NEC;
				}
			}

			// Check error case
			foreach (VehicleOwned myDVehicle in _mHq.AllMutableOwnedVehicles) {
				// Vehicles follow the building rule, with IsUnderConstruction taking the place of
				// IsUpgrading.
				if (myDVehicle.IsUnderConstruction || myDVehicle.NextLevel == null || myDVehicle.NextLevel.IsLocked) {
					myDVehicle.UpgradableType = UpgradableTypeEvent.eUpgradableType.NO_UPGRADABLE;
				} else {
					myDVehicle.UpgradableType = _hasEnoughToBuy(myDVehicle.NextLevel.LevelPrice.Price) ? UpgradableTypeEvent.eUpgradableType.UPGRADABLE
						: UpgradableTypeEvent.eUpgradableType.UPGRADABLE_WITH_NEC;
				}
			}

			// Check error case
			IEnumerator<Troop> troops = _mTroops.AllMutableTroops;
			while (troops.MoveNext()) {
				Troop myTroop = troops.Current;
				// Troops also count as NO_UPGRADABLE when the troop itself is locked.
				if (myTroop.IsLocked || myTroop.IsUnderConstruction || myTroop.NextLevel == null || myTroop.NextLevel.IsLocked) {
					myTroop.UpgradableType = UpgradableTypeEvent.eUpgradableType.NO_UPGRADABLE;
				} else {
					myTroop.UpgradableType = _hasEnoughToBuy(myTroop.NextLevel.LevelPrice.Price) ? UpgradableTypeEvent.eUpgradableType.UPGRADABLE
						: UpgradableTypeEvent.eUpgradableType.UPGRADABLE_WITH_NEC;
				}
			}
		}

		/// <summary>
		/// Each item's value is added to the matching wallet amount, so costs are stored as
		/// negative values. The check fails only when a sum drops below zero. With 100 in the
		/// wallet, a value of -150 gives -50 and fails, while -80 gives 20 and passes. A null
		/// transaction, null items, or an empty list returns true.
		/// </summary>
		private bool _hasEnoughToBuy(Transaction transaction) {
			Wallet myWallet  = _mShop.MutableWallet;

			int nItemToBuy = (transaction == null || transaction.Items == null) ? 0 : transaction.Items.Count;


			for (int i = 0; i < nItemToBuy; i++) {
				TransactionItem buyItem = transaction.Items[i];
				IWalletItem currencyItem = myWallet.GetItem(buyItem.CurrencyType);

				// A currency missing from the wallet is skipped, so it never blocks the upgrade.
				if (currencyItem == null) continue;

				if (currencyItem.Amount + (int) buyItem.Value < 0) {
					return false;
				}
			}
			return true;
		}

		public override void Dispose() 	{
			_mShop = null;
			_mMap = null;
			_mHq = null;
			_mTroops = null;

			base.Dispose();
		}
	}
}
