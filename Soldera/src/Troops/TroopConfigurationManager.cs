/*
 * Readiness gates everything. The constructor waits on three providers through _checkReady, which
 * selects the territory and runs _build to create the troop lookup, the cloned wallet, the slots
 * and the twelve comparators. Slots forward their actions here. Recruiting goes through
 * _startRecruitPurchase to the transaction provider, which answers later in OnPurchaseResult, and
 * only one purchase may be pending at a time. Changes to soldier counts are followed by
 * RefreshTotals, which stores freshly computed values as each comparator's NewValue. While the
 * edit is open, _onUsrWalletEvent mirrors changes in the real wallet into the clone.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using Fight;
using HQ;
using SOLDERA.Map;
using SOLDERA.Timer;
using SOLDERA.Tutorial;
using Shop;

namespace Troops
{
	/// <summary>
	/// Edits the troops of the selected territory, the territory twin of
	/// TroopSectorConfigurationManager. A hostile zone gets the army the transport vehicle carries
	/// (its level unlocks the slots and caps the soldiers), an owned building the army that guards it
	/// (the building level does). Recruits are paid from a clone of the wallet; nothing reaches the
	/// game until ConfirmConfiguration hands the manager to EVT_TROOP_CTRL_APPLY_TERRITORY_CONFIG.
	/// </summary>
	public class TroopConfigurationManager : EventDispatcher, IDisposable, IEventDispatcher, IShopDataProvider, IStarterPackDataProvider, IPurchaseListener, IWalletProvider, ITroopDataProvider, IZombieDataProvider, ITroopConfigurationManager, ITroopInventoryProvider
	{
		/// <summary>
		/// A single reusable purchase request. OnPurchaseResult reads its Slot and SoldiersCount
		/// back to apply the bought soldiers.
		/// </summary>
		private class TroopRecruitPurchasable : IPurchasable
		{
			public Transaction Price { get; set; }

			public string PurchasableName { get; set; }

			public int SoldiersCount;

			public TroopConfigSlot Slot;
		}

		private bool _isReady;

		private ITroopLogicManager _troopLogicProvider;

		private IMapLogicManager _mapManager;

		private IWalletProvider _walletProvider;

		private ITransactionProvider _transactionProvider;

		private IBuildingsDataProvider _buildingsDataProvider;

		private IVehicleOwned _transportVehicle;

		private IEventDispatcher _frontDispatcher;

		private Wallet _wallet;

		/// <summary>
		/// The last seen strong currency amount of the real wallet, used to turn each change
		/// notification into a delta for the clone.
		/// </summary>
		private int _usrWalletScValue;

		private List<TroopConfigSlot> _slots;

		/// <summary>
		/// The cap on the soldiers of all slots together, set in _build from the transport vehicle
		/// or the building level. It stays 0 when neither applies.
		/// </summary>
		private int _troopsMaxCount;

		private List<Troop> _aTroops;

		private List<ITroop> _aITroops;

		/// <summary>
		/// A lookup by type, built from _aTroops in _build. A duplicate type in that list would
		/// make Dictionary.Add throw.
		/// </summary>
		private Dictionary<TroopType, Troop> _dTroops;

		private ITerritory _territory;

		/// <summary>
		/// Each comparator's old value is fixed at build time, so its Diff shows the change made
		/// during this edit.
		/// </summary>
		private TroopConfigPropComparator _totalAttack;

		private TroopConfigPropComparator _totalDefense;

		private TroopConfigPropComparator _totalSpeed;

		private TroopConfigPropComparator _averageAttack;

		private TroopConfigPropComparator _averageDefense;

		private TroopConfigPropComparator _averageSpeed;

		private TroopConfigPropComparator _totalTroopsCount;

		private TroopConfigPropComparator _totalInfluencePoints;

		private TroopConfigPropComparator _productionCC1;

		private TroopConfigPropComparator _productionCC2;

		private TroopConfigPropComparator _productionCC3;

		private TroopConfigPropComparator _productionTC;

		/// <summary>
		/// Non-null exactly while a purchase is pending. RecruitOne and Fill refuse new requests
		/// until OnPurchaseResult clears it.
		/// </summary>
		private ITroopConfigurationListener _recruitingTroopConfigurationListener;

		private TroopConfigEvent __evtConfig = new TroopConfigEvent();

		private TroopRecruitPurchasable _recruitingTroopRecruitPurchasable = new TroopRecruitPurchasable();

		public bool IsReady
		{
			get
			{
				return _isReady;
			}
		}

		/// <summary>
		/// The tutorial provider is part of the controller's wiring; the configuration itself does
		/// not depend on the tutorial.
		/// </summary>
		public TroopConfigurationManager(ITroopLogicManager troopLogicProvider, List<Troop> troops, IMapLogicManager mapManager, IWalletProvider walletProvider, ITransactionProvider transactionProvider, IBuildingsDataProvider buildingsDataProvider, IVehicleOwned transportVehicle, IEventDispatcher frontDispatcher, ITutorialLinearProvider mTuto)
		{
			_troopLogicProvider = troopLogicProvider;
			_aTroops = troops;
			_mapManager = mapManager;
			_walletProvider = walletProvider;
			_transactionProvider = transactionProvider;
			_buildingsDataProvider = buildingsDataProvider;
			_transportVehicle = transportVehicle;
			_frontDispatcher = frontDispatcher;
			// Listeners are added before the first check so that a provider becoming ready later
			// still triggers the build. If all three are already ready, _checkReady builds at once
			// and removes them.
			_troopLogicProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_walletProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_buildingsDataProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_checkReady();
		}

		/// <summary>
		/// Counts the soldiers across every slot, locked ones included; this is the figure compared
		/// against the cap.
		/// </summary>
		private int _countSoldiers()
		{
			int count = 0;
			for (int i = 0; i < _slots.Count; i++)
			{
				count += _slots[i].Unit.SoldiersCount;
			}
			return count;
		}

		/// <summary>
		/// Dismisses the soldiers already on the territory, refunded at the cancel coefficient, as
		/// the sector twin does. Example: price 100, coefficient 0.5 and 3 soldiers gives 150 back.
		/// </summary>
		public bool ClearSlot(TroopConfigSlot slot)
		{
			// Only a slot holding just its baseline soldiers can be cleared. A slot with recruits
			// from this edit must lose them through RemoveOne first.
			if (!_isReady || slot.Unit.SoldiersCount < 1 || slot.IsLastAddedTemporary)
			{
				return false;
			}
			ITroop troop = GetTroop(slot.Unit.TroopType);
			// The price is negated so that executing it refunds the cloned wallet instead of
			// charging it.
			Transaction price = troop.RecruitPrice.Multiply(-1.0 * CancelRecruitedRefundCoeff * Convert.ToDouble(slot.Unit.SoldiersCount));
			if (!price.IsZero())
			{
				_transactionProvider.ExecuteTransactionAndGetRemainder(price, true, (IWallet)_wallet, false, null, true);
			}
			// The refund is computed and executed before the slot drops its baseline, because the
			// count read above includes those soldiers.
			slot.ResetPreviouslyRecruitedSoldiers();
			RefreshTotals();
			return true;
		}

		/// <summary>
		/// A soldier added during this configuration is refunded at its full price.
		/// </summary>
		public bool RemoveOne(TroopConfigSlot slot)
		{
			if (!_isReady || slot.Unit.SoldiersCount < 1 || !slot.IsLastAddedTemporary)
			{
				return false;
			}
			// This only refunds. The calling slot decrements its own count and refreshes the
			// totals when this returns true.
			Transaction price = GetTroop(slot.Unit.TroopType).RecruitPrice.Multiply(-1.0);
			if (!price.IsZero())
			{
				_transactionProvider.ExecuteTransactionAndGetRemainder(price, true, (IWallet)_wallet, false, null, true);
			}
			return true;
		}

		/// <summary>
		/// An empty slot takes the given type; a slot holding soldiers of another type refuses it.
		/// The soldiers of all the slots together stay within TroopsMaxCount.
		/// </summary>
		public void RecruitOne(TroopConfigSlot slot, ITroopConfigurationListener recruitListener, TroopType troopType = TroopType.NONE)
		{
			// Every refusal reports ERROR_GENERIC synchronously, so the caller hears back even
			// when no purchase starts.
			if (!_isReady || slot.IsLocked || _recruitingTroopConfigurationListener != null)
			{
				recruitListener.OnTroopRecruitResult(slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
				return;
			}
			if (troopType != TroopType.NONE && slot.Unit.TroopType != troopType)
			{
				if (slot.Unit.SoldiersCount > 0)
				{
					recruitListener.OnTroopRecruitResult(slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
					return;
				}
				// SetTroopType zeroes the count, which loses nothing here because the slot was
				// just checked to be empty.
				slot.SetTroopType(troopType);
			}
			ITroop troop = GetTroop(slot.Unit.TroopType);
			if (troop == null)
			{
				recruitListener.OnTroopRecruitResult(slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
			}
			else if (_countSoldiers() >= _troopsMaxCount)
			{
				// Example: a cap of 20 with 20 soldiers already placed reports this result without
				// starting a purchase.
				recruitListener.OnTroopRecruitResult(slot, TroopConfigurationRecruitResult.ERROR_TROOPS_MAX_COUNT_REACHED);
			}
			else
			{
				_startRecruitPurchase(slot, recruitListener, troop, troop.RecruitPrice, 1);
			}
		}

		/// <summary>
		/// Buys, in one purchase, every soldier still allowed under the cap, placing all of them in
		/// this slot.
		/// </summary>
		public void Fill(TroopConfigSlot slot, TroopType troopType, ITroopConfigurationListener recruitListener)
		{
			if (!_isReady || slot.IsLocked || !slot.CanFill(troopType) || _recruitingTroopConfigurationListener != null)
			{
				recruitListener.OnTroopRecruitResult(slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
				return;
			}
			// The count and price are read before SetTroopType, which runs only on an empty slot,
			// so the zeroing changes neither value.
			int count = MissingSoldiersToFill(slot, troopType);
			Transaction price = PriceToFill(slot, troopType);
			if (slot.Unit.SoldiersCount < 1)
			{
				slot.SetTroopType(troopType);
			}
			_startRecruitPurchase(slot, recruitListener, GetTroop(troopType), price, count);
		}

		/// <summary>
		/// Example: 8 missing soldiers at a recruit price of 50 gives 400. No missing soldiers
		/// gives Transaction.ZERO without looking up the troop.
		/// </summary>
		public Transaction PriceToFill(TroopConfigSlot slot, TroopType troopType)
		{
			int count = MissingSoldiersToFill(slot, troopType);
			if (count == 0)
			{
				return Transaction.ZERO;
			}
			return GetTroop(troopType).RecruitPrice.Multiply(count);
		}

		/// <summary>
		/// The soldiers still allowed on the territory, for a slot that is empty or holds this type.
		/// Example: 20 at most and 12 already in the slots gives 8.
		/// </summary>
		public int MissingSoldiersToFill(TroopConfigSlot slot, TroopType troopType)
		{
			if (!_isReady || troopType == TroopType.NONE || GetTroop(troopType) == null)
			{
				return 0;
			}
			if (slot.Unit.SoldiersCount > 0 && slot.Unit.TroopType != troopType)
			{
				return 0;
			}
			// Math.Max keeps the result at 0 when the slots already hold more soldiers than the
			// cap.
			return Math.Max(0, _troopsMaxCount - _countSoldiers());
		}

		private void _startRecruitPurchase(TroopConfigSlot slot, ITroopConfigurationListener recruitListener, ITroop troop, Transaction price, int soldiersCount)
		{
			// Storing the listener marks the purchase as pending for the guards in RecruitOne and
			// Fill.
			_recruitingTroopConfigurationListener = recruitListener;
			_recruitingTroopRecruitPurchasable.Slot = slot;
			_recruitingTroopRecruitPurchasable.Price = price;
			_recruitingTroopRecruitPurchasable.PurchasableName = troop.PurchasableName;
			_recruitingTroopRecruitPurchasable.SoldiersCount = soldiersCount;
			// The transaction provider reports back to this manager, as the IPurchaseListener,
			// through OnPurchaseResult.
			_transactionProvider.StartInGamePurchase(_recruitingTroopRecruitPurchasable, this, (IWallet)_wallet, false, true);
		}

		/// <summary>
		/// The purchase result always clears the pending purchase. A user cancel tells the listener
		/// nothing.
		/// </summary>
		public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
		{
			// The slot and listener are read and the pending state is cleared before any callback.
			// A listener can therefore start a new recruit from inside OnTroopRecruitResult.
			TroopConfigSlot slot = _recruitingTroopRecruitPurchasable.Slot;
			ITroopConfigurationListener listener = _recruitingTroopConfigurationListener;
			_recruitingTroopConfigurationListener = null;
			_recruitingTroopRecruitPurchasable.Slot = null;
			switch (state)
			{
			case TransactionResult.SUCCESS:
				// Example: a slot holding 3 soldiers that buys a fill of 5 ends with 8. The unit
				// also takes the troop's current level index.
				slot.MutableUnit.SoldiersCount += _recruitingTroopRecruitPurchasable.SoldiersCount;
				slot.MutableUnit.TroopLevelIndex = GetTroop(slot.Unit.TroopType).LevelIndex;
				slot.DispatchEvent("EVT_TROOP_CONF_SLOT_SOLDIERS_COUNT_CHANGED");
				RefreshTotals();
				listener.OnTroopRecruitResult(slot, TroopConfigurationRecruitResult.SUCCESS);
				break;
			case TransactionResult.USER_CANCELLED:
				break;
			default:
				listener.OnTroopRecruitResult(slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
				break;
			}
		}

		public void CancelConfiguration()
		{
			Dispose();
		}

		/// <summary>
		/// Slots left with no soldiers are reset before the configuration is applied.
		/// </summary>
		public void ConfirmConfiguration(ITroopConfigurationListener confirmListener)
		{
			for (int i = 0; i < _slots.Count; i++)
			{
				// Example: a slot given a type but never paid for returns to TroopType.NONE with
				// level index -1.
				if (_slots[i].Unit.SoldiersCount == 0)
				{
					_slots[i].Reset();
				}
			}
			// The shared event object is emptied by _evtTroopConfig, then filled with this
			// manager, the listener and the territory.
			TroopConfigEvent obj = _evtTroopConfig();
			obj.TroopConfigurationManager = this;
			obj.ConfigListener = confirmListener;
			obj.Territory = _territory;
			// The receiver reads the slots from this manager, and those read as null once Dispose
			// has run.
			_frontDispatcher.DispatchEvent("EVT_TROOP_CTRL_APPLY_TERRITORY_CONFIG", obj);
		}

		public ITerritory Territory
		{
			get
			{
				if (!IsReady)
				{
					return null;
				}
				return _territory;
			}
		}

		public Countdown NextZombieAttackCountdown
		{
			get
			{
				if (!IsReady || _territory.Enemy == null)
				{
					return null;
				}
				return _territory.Enemy.EnemyCountdown;
			}
		}

		public IEnumerator<ITroopConfigSlot> Slots
		{
			get
			{
				if (!IsReady)
				{
					// Returns null, not an empty enumerator, before readiness.
					return null;
				}
				return ((IEnumerable<ITroopConfigSlot>)_slots).GetEnumerator();
			}
		}

		public ITroopConfigSlot GetSlotWithIndex(int slotIndex)
		{
			if (!IsReady || slotIndex < 0 || slotIndex >= _slots.Count)
			{
				return null;
			}
			return _slots[slotIndex];
		}

		/// <summary>
		/// The unlocked slot holding this type, else the first unlocked empty slot, else null.
		/// </summary>
		public ITroopConfigSlot GetSlotWithType(TroopType troopType)
		{
			// A locked slot is never returned. A slot of the wanted type wins even when an empty
			// slot came earlier. Example: with unlocked slots empty, type A and empty, asking for
			// A gives the second slot and any other type gives the first.
			if (!IsReady)
			{
				return null;
			}
			TroopConfigSlot empty = null;
			for (int i = 0; i < _slots.Count; i++)
			{
				TroopConfigSlot slot = _slots[i];
				if (slot.IsLocked)
				{
					continue;
				}
				if (slot.Unit.TroopType == troopType)
				{
					return slot;
				}
				if (empty == null && slot.IsCleared())
				{
					empty = slot;
				}
			}
			return empty;
		}

		public ITroopConfigPropComparator TotalTerritoryAttack
		{
			get
			{
				return _totalAttack;
			}
		}

		public ITroopConfigPropComparator TotalTerritoryDefense
		{
			get
			{
				return _totalDefense;
			}
		}

		public ITroopConfigPropComparator TotalTerritorySpeed
		{
			get
			{
				return _totalSpeed;
			}
		}

		public ITroopConfigPropComparator AverageTerritoryAttack
		{
			get
			{
				return _averageAttack;
			}
		}

		public ITroopConfigPropComparator AverageTerritoryDefense
		{
			get
			{
				return _averageDefense;
			}
		}

		public ITroopConfigPropComparator AverageTerritorySpeed
		{
			get
			{
				return _averageSpeed;
			}
		}

		public ITroopConfigPropComparator TotalTerritoryTroopsCount
		{
			get
			{
				return _totalTroopsCount;
			}
		}

		public ITroopConfigPropComparator TotalTerritoryInfluencePoints
		{
			get
			{
				return _totalInfluencePoints;
			}
		}

		public ITroopConfigPropComparator TotalTerritoryProductionCC1
		{
			get
			{
				return _productionCC1;
			}
		}

		public ITroopConfigPropComparator TotalTerritoryProductionCC2
		{
			get
			{
				return _productionCC2;
			}
		}

		public ITroopConfigPropComparator TotalTerritoryProductionCC3
		{
			get
			{
				return _productionCC3;
			}
		}

		public ITroopConfigPropComparator TotalTerritoryProductionTC
		{
			get
			{
				return _productionTC;
			}
		}

		public IVehicleOwned TransportVehicle
		{
			get
			{
				return _transportVehicle;
			}
		}

		/// <summary>
		/// Troops sent to a hostile zone travel for the time the territory shows; other states send
		/// nothing.
		/// </summary>
		public int TravelTimeSeconds
		{
			get
			{
				if (!IsReady || _territory.TerritoryStateType != TerritoryStateType.HOSTILE_ZONE)
				{
					return 0;
				}
				return _territory.RemainingTimeInSeconds;
			}
		}

		public int TroopsMaxCount
		{
			get
			{
				return _troopsMaxCount;
			}
		}

		public double CancelRecruitedRefundCoeff
		{
			get
			{
				if (!_isReady)
				{
					return 0.0;
				}
				// The refund coefficients come from the troop logic manager through its data
				// interface and read 0.0 before readiness.
				return ((ITroopDataProvider)_troopLogicProvider).CancelRecruitedRefundCoeff;
			}
		}

		public double CancelTravelRefundCoeff
		{
			get
			{
				if (!_isReady)
				{
					return 0.0;
				}
				return ((ITroopDataProvider)_troopLogicProvider).CancelTravelRefundCoeff;
			}
		}

		public double CancelUpgradeRefundCoeff
		{
			get
			{
				if (!_isReady)
				{
					return 0.0;
				}
				return ((ITroopDataProvider)_troopLogicProvider).CancelUpgradeRefundCoeff;
			}
		}

		public Currency GetCurrencyData(CurrencyType currencyType)
		{
			if (!IsReady)
			{
				return null;
			}
			// This and the shop and starter pack members below forward to the wallet provider,
			// each giving null or 0 before readiness.
			return ((IShopDataProvider)_walletProvider).GetCurrencyData(currencyType);
		}

		public List<Currency> CurrenciesData
		{
			get
			{
				if (!IsReady)
				{
					return null;
				}
				return ((IShopDataProvider)_walletProvider).CurrenciesData;
			}
		}

		public List<CurrencyType> CurrenciesTypes
		{
			get
			{
				if (!IsReady)
				{
					return null;
				}
				return ((IShopDataProvider)_walletProvider).CurrenciesTypes;
			}
		}

		public int CurrenciesCount
		{
			get
			{
				if (!IsReady)
				{
					return 0;
				}
				return ((IShopDataProvider)_walletProvider).CurrenciesCount;
			}
		}

		public List<IInAppPurchasableData> InAppPurchasablesData
		{
			get
			{
				if (!IsReady)
				{
					return null;
				}
				return ((IShopDataProvider)_walletProvider).InAppPurchasablesData;
			}
		}

		public int ScoutTimePassLengthHours
		{
			get
			{
				if (!IsReady)
				{
					return 0;
				}
				return ((IStarterPackDataProvider)_walletProvider).ScoutTimePassLengthHours;
			}
		}

		public double ScoutTimePassPromoRatio
		{
			get
			{
				if (!IsReady)
				{
					return 0.0;
				}
				return ((IStarterPackDataProvider)_walletProvider).ScoutTimePassPromoRatio;
			}
		}

		public ITroop GetTroop(TroopType troopType)
		{
			if (!IsReady)
			{
				return null;
			}
			Troop value = null;
			// Gives null for any type that no entry of _aTroops has.
			_dTroops.TryGetValue(troopType, out value);
			return value;
		}

		public IEnumerator<ITroop> AllTroops
		{
			get
			{
				if (!IsReady)
				{
					return null;
				}
				return _aITroops.GetEnumerator();
			}
		}

		public IZombieBossData GetBoss(int bossIndex)
		{
			if (!IsReady)
			{
				return null;
			}
			// This and the zombie and troop data members below forward to the troop logic manager
			// through its data interfaces.
			return ((IZombieDataProvider)_troopLogicProvider).GetBoss(bossIndex);
		}

		public ITroopData GetZombieData(TroopType type)
		{
			if (!IsReady)
			{
				return null;
			}
			return ((IZombieDataProvider)_troopLogicProvider).GetZombieData(type);
		}

		public IEnumerator<ITroopData> ZombiesData
		{
			get
			{
				if (!IsReady)
				{
					return null;
				}
				return ((IZombieDataProvider)_troopLogicProvider).ZombiesData;
			}
		}

		public ITroopData GetTroopData(TroopType type)
		{
			if (!IsReady)
			{
				return null;
			}
			return ((ITroopDataProvider)_troopLogicProvider).GetTroopData(type);
		}

		public IEnumerator<TroopType> GetUnlockedTroopsAtUnlockerVehicleLevel(int unlockerVehicleLevel)
		{
			if (!IsReady)
			{
				return null;
			}
			return ((ITroopDataProvider)_troopLogicProvider).GetUnlockedTroopsAtUnlockerVehicleLevel(unlockerVehicleLevel);
		}

		public IEnumerator<ITroopData> TroopsData
		{
			get
			{
				if (!IsReady)
				{
					return null;
				}
				return ((ITroopDataProvider)_troopLogicProvider).TroopsData;
			}
		}

		public ITroopLevelData GetTroopLevelData(TroopType type, int lvlIdx)
		{
			if (!IsReady)
			{
				return null;
			}
			return ((ITroopDataProvider)_troopLogicProvider).GetTroopLevelData(type, lvlIdx);
		}

		public ITroopLevelData GetZombieLevelData(TroopType type, int lvlIdx)
		{
			if (!IsReady)
			{
				return null;
			}
			return ((IZombieDataProvider)_troopLogicProvider).GetZombieLevelData(type, lvlIdx);
		}

		public IWallet Wallet
		{
			get
			{
				// The cloned wallet, not the player's; it is null until _build runs.
				return _wallet;
			}
		}

		/// <summary>
		/// Readiness is cleared first, so public members return null or 0 while the teardown runs.
		/// </summary>
		public override void Dispose()
		{
			_isReady = false;
			// Dispose can run before _build when no territory is selected, so each field is
			// checked for null.
			if (_troopLogicProvider != null)
			{
				_troopLogicProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			}
			if (_buildingsDataProvider != null)
			{
				_buildingsDataProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			}
			if (_walletProvider != null)
			{
				_walletProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
				if (_walletProvider.Wallet != null)
				{
					IWalletItem walletItem = _walletProvider.Wallet.GetItem(CurrencyType.STRONG_CURRENCY);
					if (walletItem != null)
					{
						// Listeners on the real wallet are removed so that the clone no longer
						// receives mirrored changes.
						walletItem.RemoveEventListener("EVT_WALLET_AMOUNT_CHANGED", _onUsrWalletEvent);
					}
					IWalletItem walletItem2 = _walletProvider.Wallet.GetItem(CurrencyType.TROOP_CURRENCY);
					if (walletItem2 != null)
					{
						walletItem2.RemoveEventListener("EVT_WALLET_MAX_AMOUNT_CHANGED", _onUsrWalletEvent);
					}
				}
			}
			if (_totalTroopsCount != null)
			{
				// _totalTroopsCount serves as the sign that _build created the comparators.
				TroopConfigPropComparator[] comparators = _comparators();
				for (int i = 0; i < comparators.Length; i++)
				{
					comparators[i].Dispose();
				}
				_totalTroopsCount = null;
			}
			if (_slots != null)
			{
				for (int i = 0; i < _slots.Count; i++)
				{
					_slots[i].Dispose();
				}
				_slots = null;
			}
			if (_aTroops != null)
			{
				for (int i = 0; i < _aTroops.Count; i++)
				{
					_aTroops[i].Dispose();
				}
				_aTroops = null;
				_dTroops = null;
				_aITroops = null;
			}
			_recruitingTroopConfigurationListener = null;
			_territory = null;
			// Listeners get EVT_TROOP_CONF_DISPOSED before base.Dispose runs.
			DispatchEvent("EVT_TROOP_CONF_DISPOSED");
			base.Dispose();
		}

		private TroopConfigPropComparator[] _comparators()
		{
			// The order must match the array built by _computeTotals, since values are paired with
			// comparators by index.
			return new TroopConfigPropComparator[] { _totalAttack, _totalDefense, _totalSpeed, _averageAttack, _averageDefense, _averageSpeed, _totalTroopsCount, _totalInfluencePoints, _productionCC1, _productionCC2, _productionCC3, _productionTC };
		}

		/// <summary>
		/// Sets every comparator to what the slots now hold and tells the views.
		/// </summary>
		public void RefreshTotals()
		{
			int[] values = _computeTotals();
			TroopConfigPropComparator[] comparators = _comparators();
			for (int i = 0; i < comparators.Length; i++)
			{
				comparators[i].NewValue = values[i];
			}
			DispatchEvent("EVT_TROOP_CONF_TOTAL_PROP_CHANGED");
		}

		/// <summary>
		/// The values in the order of _comparators. Totals and averages are those of the army in the
		/// slots; an average is rounded like the sector twin's (10 attack over 4 soldiers gives 2).
		/// Production and influence add the army's to the building's, as the territory state does.
		/// </summary>
		private int[] _computeTotals()
		{
			List<TroopUnit> units = new List<TroopUnit>();
			for (int i = 0; i < _slots.Count; i++)
			{
				// Slots of TroopType.NONE are skipped. A slot with a type but no soldiers still
				// goes into the army.
				if (_slots[i].Unit.TroopType != TroopType.NONE)
				{
					units.Add(_slots[i].MutableUnit);
				}
			}
			TroopArmy army = new TroopArmy(units);
			FightingAbilities abilities = army.TotalAbilities;
			int soldiers = army.TotalSoldiers;
			Transaction production = army.TotalProduction;
			int influencePoints = _territory.BaseInfluencePoints;
			// Outside an owned building no building is read, so influence stays at the territory
			// base and production is the army's alone.
			IBuildingOwned building = (_territory.TerritoryStateType == TerritoryStateType.BUILDING_OWNED) ? _territory.BuildingOwned : null;
			if (building != null)
			{
				// The active level's production takes precedence over the building's own value
				// when an active level exists.
				production = production.Add(building.ActiveLevel != null ? building.ActiveLevel.ProductionPerHour : building.ProductionPerHour);
				influencePoints += army.TotalInfluencePoints;
			}
			return new int[] {
				abilities.Attack,
				abilities.Defense,
				abilities.Speed,
				_average(abilities.Attack, soldiers),
				_average(abilities.Defense, soldiers),
				_average(abilities.Speed, soldiers),
				soldiers,
				influencePoints,
				production.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_1),
				production.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_2),
				production.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_3),
				production.GetItemValue(CurrencyType.TROOP_CURRENCY)
			};
		}

		private static int _average(int total, int count)
		{
			// Math.Round defaults to rounding halves to even: 6 over 4 gives 2 and 14 over 4 gives
			// 4. With no soldiers the result is 0 and no division happens.
			return (count > 0) ? Convert.ToInt32(Math.Round(Convert.ToDouble(total) / count)) : 0;
		}

		/// <summary>
		/// Runs from the constructor and from each ready event. The manager becomes ready once the
		/// troops, the wallet and the building data are ready, on the territory selected then.
		/// </summary>
		private void _checkReady(string eventType = null)
		{
			// While any provider is still not ready, the listeners stay in place for the next
			// ready event.
			if (!((IZombieDataProvider)_troopLogicProvider).IsReady || !((IShopDataProvider)_walletProvider).IsReady || !_buildingsDataProvider.IsReady)
			{
				return;
			}
			// Removing the listeners first means the build runs at most once.
			_troopLogicProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_walletProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_buildingsDataProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_territory = ((ITerritoriesProvider)_mapManager).SelectedTerritory;
			if (_territory == null)
			{
				// With no selected territory the manager disposes itself, so EVT_READY never fires
				// and listeners get EVT_TROOP_CONF_DISPOSED instead.
				Dispose();
				return;
			}
			_isReady = true;
			_build();
			DispatchEvent("EVT_READY");
		}

		/// <summary>
		/// Slot i exists while some level unlocks it, and is locked below that level. Example: a
		/// transport at level index 1 with slots unlocked at 0, 0, 2 gives two open slots and a
		/// third locked until level index 2.
		/// </summary>
		private void _build()
		{
			_dTroops = new Dictionary<TroopType, Troop>();
			_aITroops = new List<ITroop>();
			for (int i = 0; i < _aTroops.Count; i++)
			{
				_dTroops.Add(_aTroops[i].TroopType, _aTroops[i]);
				_aITroops.Add(_aTroops[i]);
			}
			// Purchases and refunds change only the clone. The real strong currency amount is
			// recorded as the baseline for mirroring.
			_wallet = ((Wallet)_walletProvider.Wallet).Clone();
			IWalletItem walletItem = _walletProvider.Wallet.GetItem(CurrencyType.STRONG_CURRENCY);
			_usrWalletScValue = walletItem.Amount;
			walletItem.AddEventListener("EVT_WALLET_AMOUNT_CHANGED", _onUsrWalletEvent);
			walletItem = _walletProvider.Wallet.GetItem(CurrencyType.TROOP_CURRENCY);
			walletItem.AddEventListener("EVT_WALLET_MAX_AMOUNT_CHANGED", _onUsrWalletEvent);

			_slots = new List<TroopConfigSlot>();
			// A hostile zone with no transport vehicle, or any state other than an owned building,
			// leaves levelIndex at -1 and creates no slots.
			bool hostile = _territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE && _transportVehicle != null;
			IBuildingOwned building = (_territory.TerritoryStateType == TerritoryStateType.BUILDING_OWNED) ? _territory.BuildingOwned : null;
			int levelIndex = -1;
			ITroopArmy army = null;
			if (hostile)
			{
				// The active level's index takes precedence over the vehicle's own, as it does for
				// buildings below.
				levelIndex = (_transportVehicle.ActiveLevel != null) ? _transportVehicle.ActiveLevel.LevelIndex : _transportVehicle.LevelIndex;
				_troopsMaxCount = _transportVehicle.TroopsMaxCount;
			}
			else if (building != null)
			{
				IBuildingLevel level = (building.ActiveLevel != null) ? building.ActiveLevel : building;
				levelIndex = level.LevelIndex;
				_troopsMaxCount = level.TroopsMaxCount;
				// Only an owned building supplies an existing army, whose units become the slots'
				// baselines. Hostile-zone slots start empty.
				army = _territory.Army;
			}
			if (levelIndex >= 0)
			{
				for (int i = 0; ; i++)
				{
					int requiredLevel = hostile ? _transportVehicle.GetRequiredLevelToUnlockSlotAtIndex(i) : _buildingsDataProvider.GetRequiredLevelToUnlockSlotAtIndex(i);
					// An int.MaxValue answer means no level unlocks slot i, which ends the loop.
					if (requiredLevel == int.MaxValue)
					{
						break;
					}
					// A null unit from the army makes an empty slot with no baseline.
					TroopConfigSlot slot = new TroopConfigSlot(this, (army == null) ? null : army.GetUnitAt(i), _troopLogicProvider);
					slot.UnlockLevelIndex = requiredLevel;
					slot.IsLocked = requiredLevel > levelIndex;
					_slots.Add(slot);
				}
			}

			// The comparators are created after the slots, so their old values describe the army
			// as it stood. Every Diff reads 0 until RefreshTotals runs.
			int[] values = _computeTotals();
			_totalAttack = new TroopConfigPropComparator(values[0]);
			_totalDefense = new TroopConfigPropComparator(values[1]);
			_totalSpeed = new TroopConfigPropComparator(values[2]);
			_averageAttack = new TroopConfigPropComparator(values[3]);
			_averageDefense = new TroopConfigPropComparator(values[4]);
			_averageSpeed = new TroopConfigPropComparator(values[5]);
			_totalTroopsCount = new TroopConfigPropComparator(values[6]);
			_totalInfluencePoints = new TroopConfigPropComparator(values[7]);
			_productionCC1 = new TroopConfigPropComparator(values[8]);
			_productionCC2 = new TroopConfigPropComparator(values[9]);
			_productionCC3 = new TroopConfigPropComparator(values[10]);
			_productionTC = new TroopConfigPropComparator(values[11]);
		}

		private void _onUsrWalletEvent(string evtType)
		{
			switch (evtType)
			{
			case "EVT_WALLET_MAX_AMOUNT_CHANGED":
				// The troop currency cap is copied outright. Strong currency is applied as a delta
				// so that spending already made in the clone is kept. Example: a real amount going
				// from 100 to 120 adds 20 to the clone, whatever the clone holds.
				_wallet.GetMutableItem(CurrencyType.TROOP_CURRENCY).MaxAmount = _walletProvider.Wallet.GetItem(CurrencyType.TROOP_CURRENCY).MaxAmount;
				break;
			case "EVT_WALLET_AMOUNT_CHANGED":
			{
				int amount = _walletProvider.Wallet.GetItem(CurrencyType.STRONG_CURRENCY).Amount;
				int amountDifference = amount - _usrWalletScValue;
				_usrWalletScValue = amount;
				_wallet.GetMutableItem(CurrencyType.STRONG_CURRENCY).Amount += amountDifference;
				break;
			}
			}
		}

		private TroopConfigEvent _evtTroopConfig()
		{
			// Empties the shared event object before reuse; ConfirmConfiguration then sets the
			// fields it needs.
			__evtConfig.TroopSectorConfigurationManager = null;
			__evtConfig.Troops = null;
			__evtConfig.ConfigListener = null;
			__evtConfig.Territory = null;
			return __evtConfig;
		}
	}
}
