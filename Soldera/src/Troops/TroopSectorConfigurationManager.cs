/*
 * Manages a temporary troop configuration for the selected map sector. It waits until the troop
 * logic and wallet providers report ready and the sector's full details arrive, then builds one
 * slot, a cloned wallet and faction-wide stat comparators. Recruiting goes through RecruitOne or
 * Fill, which start an in-game purchase against the cloned wallet and finish in OnPurchaseResult,
 * with one purchase in flight at a time. ClearSlot and RemoveOne run negated prices against the
 * same clone, and RefreshAverages follows each change to the slot's soldiers. ConfirmConfiguration
 * hands the manager to the front dispatcher, while CancelConfiguration or a failed sector load
 * disposes everything.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using SOLDERA.Timer;
using Shop;

namespace Troops
{
	/// <summary>
	/// Acts as the single facade the configuration UI talks to. Shop, starter pack, troop and
	/// zombie data queries are forwarded to the wallet provider or the troop logic provider, and
	/// most of them return null, zero or false until the manager is ready.
	/// </summary>
	public class TroopSectorConfigurationManager : EventDispatcher, IDisposable, IEventDispatcher, IShopDataProvider, IStarterPackDataProvider, IPurchaseListener, IWalletProvider, ITroopDataProvider, IZombieDataProvider, ITroopSectorConfigurationManager, ITroopInventoryProvider
	{
		/// <summary>
		/// One mutable instance is reused for every recruit purchase. RecruitOne and Fill fill it
		/// in before starting a purchase, and OnPurchaseResult empties it again.
		/// </summary>
		private class TroopRecruitPurchasable : IPurchasable
		{
			private Transaction price;

			private string purchasableName;

			private int soldiersCount;

			/// <summary>
			/// Total price of the purchase: one recruit price for RecruitOne, or the whole fill
			/// price for Fill.
			/// </summary>
			public Transaction Price
			{
				get
				{
					return price;
				}
				set
				{
					price = value;
				}
			}

			public string PurchasableName
			{
				get
				{
					return purchasableName;
				}
				set
				{
					purchasableName = value;
				}
			}

			/// <summary>
			/// Number of soldiers that OnPurchaseResult adds to the slot when the purchase
			/// succeeds.
			/// </summary>
			public int SoldiersCount
			{
				get
				{
					return soldiersCount;
				}
				set
				{
					soldiersCount = value;
				}
			}
		}

		/// <summary>
		/// Set only by _checkReady once the sector details are loaded, and cleared first thing in
		/// Dispose, so every guarded member falls back to its default after disposal.
		/// </summary>
		private bool _isReady;

		private ITroopLogicProvider _troopLogicProvider;

		private ISectorProvider _sectorsProvider;

		private IWalletProvider _walletProvider;

		private ITransactionProvider _transactionProvider;

		private IEventDispatcher _frontDispatcher;

		/// <summary>
		/// Clone of the user's wallet made in _build. Recruit purchases and refunds run against
		/// this copy, and _onUsrWalletEvent passes on outside changes to it.
		/// </summary>
		private Wallet _wallet;

		/// <summary>
		/// Last seen strong-currency amount of the real wallet, used as the baseline for passing
		/// changes on to the clone as deltas.
		/// </summary>
		private int _usrWalletScValue;

		private TroopSectorConfigSlot _slot;

		/// <summary>
		/// Troops handed in by the constructor. Dispose disposes each of them, so this manager owns
		/// them.
		/// </summary>
		private List<Troop> _aTroops;

		private List<ITroop> _aITroops;

		/// <summary>
		/// Lookup by troop type built in _build; GetTroop reads from it.
		/// </summary>
		private Dictionary<TroopType, Troop> _dTroops;

		private ISector _sector;

		/// <summary>
		/// Comparators created in _build with the initial faction values. RefreshAverages later
		/// sets NewValue on each one.
		/// </summary>
		private TroopConfigPropComparator _totSoldiersMyFaction;

		private TroopConfigPropComparator _averageDef;

		private TroopConfigPropComparator _averageSpd;

		private TroopConfigPropComparator _averageAttack;

		/// <summary>
		/// Non-null while a purchase started by RecruitOne or Fill is pending. Both methods reject
		/// new requests until OnPurchaseResult resets it.
		/// </summary>
		private ITroopConfigurationListener _recruitingTroopConfigurationListener;

		/// <summary>
		/// Faction stats with this slot's own soldiers taken out, worked out once in _build.
		/// RefreshAverages mixes them back in with the slot's current soldiers.
		/// </summary>
		private double _averageSpdOthers;

		private double _averageAttackOthers;

		private double _averageDefOthers;

		private double _countOthers;

		/// <summary>
		/// Cached attack countdown; it is dropped when it ends so the next read rebuilds it or
		/// returns null.
		/// </summary>
		private Countdown _countdown;

		private Countdown _shieldCountdown;

		private ICountdownProvider _countdownProvider;

		private IDateProvider _dateProvider;

		/// <summary>
		/// Event instance reused for every ConfirmConfiguration dispatch, reset by _evtTroopConfig.
		/// </summary>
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
		/// Subscribes to both providers' ready events and then calls _checkReady at once, so a
		/// manager built after the providers are ready can start loading the sector right away.
		/// </summary>
		public TroopSectorConfigurationManager(ITroopLogicProvider troopInventoryProvider, List<Troop> troops, ISectorProvider sectorsProvider, IWalletProvider walletProvider, ITransactionProvider transactionProvider, ICountdownProvider countdownProvider, IDateProvider dateProvider, IEventDispatcher frontDispatcher)
		{
			_troopLogicProvider = troopInventoryProvider;
			_walletProvider = walletProvider;
			_aTroops = troops;
			_sectorsProvider = sectorsProvider;
			_troopLogicProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_walletProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_frontDispatcher = frontDispatcher;
			_transactionProvider = transactionProvider;
			_countdownProvider = countdownProvider;
			_dateProvider = dateProvider;
			// May already mark the manager ready, or dispose it, before the constructor returns.
			_checkReady();
		}

		/// <summary>
		/// Cancels the soldiers already recruited in the slot by running the recruit price scaled
		/// by the negative refund coefficient times the soldier count against the cloned wallet.
		/// With a price of 10, a coefficient of 0.5 and 4 soldiers, the multiplier is -2, giving
		/// -20. Returns false if the slot is empty or if its last addition is temporary.
		/// </summary>
		public bool ClearSlot()
		{
			if (!_isReady)
			{
				return false;
			}
			if (_slot == null || _slot.Unit == null || _slot.Unit.SoldiersCount < 1 || _slot.IsLastAddedTemporary)
			{
				return false;
			}
			ITroopUnit unit = _slot.Unit;
			ITroop troop = GetTroop(unit.TroopType);
			Transaction price = troop.RecruitPrice.Multiply(-1.0 * CancelRecruitedRefundCoeff * Convert.ToDouble(_slot.Unit.SoldiersCount));
			// A zero transaction is not sent to the transaction provider.
			if (!price.IsZero())
			{
				_transactionProvider.ExecuteTransactionAndGetRemainder(price, true, (IWallet)_wallet, false, null, true);
			}
			_slot.ResetPreviouslyRecruitedSoldiers();
			RefreshAverages();
			return true;
		}

		/// <summary>
		/// Valid only when the slot's last addition is temporary. Runs one negated recruit price
		/// against the cloned wallet and then refreshes the averages. Returns false when not ready
		/// or when the slot is empty.
		/// </summary>
		public bool RemoveOne()
		{
			if (!_isReady)
			{
				return false;
			}
			if (_slot == null || _slot.Unit == null || _slot.Unit.SoldiersCount < 1 || !_slot.IsLastAddedTemporary)
			{
				return false;
			}
			ITroopUnit unit = _slot.Unit;
			ITroop troop = GetTroop(unit.TroopType);
			Transaction price = troop.RecruitPrice.Multiply(-1.0);
			if (!price.IsZero())
			{
				_transactionProvider.ExecuteTransactionAndGetRemainder(price, true, (IWallet)_wallet, false, null, true);
			}
			RefreshAverages();
			return true;
		}

		/// <summary>
		/// Starts the purchase of a single soldier and reports through recruitListener, either at
		/// once with an error or later from OnPurchaseResult. Passing a troop type switches the
		/// slot to it only if the slot is empty or has no type yet. A slot already holding other
		/// soldiers is rejected.
		/// </summary>
		public void RecruitOne(ITroopConfigurationListener recruitListener, TroopType troopType = TroopType.NONE)
		{
			if (!_isReady)
			{
				recruitListener.OnTroopRecruitResult(_slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
				return;
			}
			if (_slot == null || _slot.Unit == null)
			{
				recruitListener.OnTroopRecruitResult(_slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
				return;
			}
			if (_recruitingTroopConfigurationListener != null)
			{
				recruitListener.OnTroopRecruitResult(_slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
				return;
			}
			ITroopUnit unit = _slot.Unit;
			// TroopType.NONE means keep whatever type the slot already has.
			if (troopType != TroopType.NONE && unit.TroopType != troopType)
			{
				if (unit.TroopType == TroopType.NONE || unit.SoldiersCount < 1)
				{
					_slot.SetTroopType(troopType);
				}
				else
				{
					recruitListener.OnTroopRecruitResult(_slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
					return;
				}
			}
			ITroop troop = GetTroop(unit.TroopType);
			if (troop == null)
			{
				recruitListener.OnTroopRecruitResult(_slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
			}
			else if (unit.SoldiersCount >= _sector.MyTerritoriesCount)
			{
				recruitListener.OnTroopRecruitResult(_slot, TroopConfigurationRecruitResult.ERROR_TROOPS_MAX_COUNT_REACHED);
			}
			else
			{
				// Storing the listener marks the purchase as in flight. OnPurchaseResult clears
				// it, since this manager is passed as the purchase listener.
				_recruitingTroopConfigurationListener = recruitListener;
				_recruitingTroopRecruitPurchasable.Price = troop.RecruitPrice;
				_recruitingTroopRecruitPurchasable.PurchasableName = troop.PurchasableName;
				_recruitingTroopRecruitPurchasable.SoldiersCount = 1;
				_transactionProvider.StartInGamePurchase(_recruitingTroopRecruitPurchasable, this, (IWallet)_wallet, false, true);
			}
		}

		/// <summary>
		/// Buys all the soldiers needed to bring the slot up to the sector's capacity in one
		/// purchase. If the slot holds another troop type, its temporary additions are removed and
		/// it is cleared first. The missing count and the price are computed before that switch, so
		/// they already count the full capacity for the new type.
		/// </summary>
		public void Fill(TroopType troopType, ITroopConfigurationListener recruitListener)
		{
			if (!_isReady)
			{
				recruitListener.OnTroopRecruitResult(_slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
				return;
			}
			if (_slot == null)
			{
				recruitListener.OnTroopRecruitResult(_slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
				return;
			}
			if (!CanFill(troopType))
			{
				recruitListener.OnTroopRecruitResult(_slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
				return;
			}
			if (_recruitingTroopConfigurationListener != null)
			{
				recruitListener.OnTroopRecruitResult(_slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
				return;
			}
			int missingSoldiersCount = MissingSoldiersToFill(troopType);
			Transaction transaction = PriceToFill(troopType);
			// A null unit counts as NONE here, so an empty slot needs no clearing.
			TroopType currentTroopType = ((_slot.Unit != null) ? _slot.Unit.TroopType : TroopType.NONE);
			if (currentTroopType != TroopType.NONE && currentTroopType != troopType)
			{
				// Temporary soldiers are popped one at a time before Clear resets the rest of the
				// slot.
				while (_slot.IsLastAddedTemporary)
				{
					_slot.RemoveOne();
				}
				_slot.Clear();
			}
			if (_slot.Unit.SoldiersCount < 1)
			{
				_slot.SetTroopType(troopType);
			}
			ITroopUnit unit = _slot.Unit;
			ITroop troop = GetTroop(unit.TroopType);
			_recruitingTroopConfigurationListener = recruitListener;
			_recruitingTroopRecruitPurchasable.Price = transaction;
			_recruitingTroopRecruitPurchasable.PurchasableName = troop.PurchasableName;
			_recruitingTroopRecruitPurchasable.SoldiersCount = missingSoldiersCount;
			_transactionProvider.StartInGamePurchase(_recruitingTroopRecruitPurchasable, this, (IWallet)_wallet, false, true);
		}

		public bool CanFill(TroopType troopType)
		{
			return MissingSoldiersToFill(troopType) > 1;
		}

		/// <summary>
		/// Total price to fill the slot with the given type. It returns Transaction.ZERO without a
		/// troop lookup when nothing is missing. With 5 territories and 3 soldiers of the same
		/// type, it is twice the recruit price.
		/// </summary>
		public Transaction PriceToFill(TroopType troopType)
		{
			int missingSoldiersCount = MissingSoldiersToFill(troopType);
			if (missingSoldiersCount == 0)
			{
				return Transaction.ZERO;
			}
			ITroop troop = GetTroop(troopType);
			return troop.RecruitPrice.Multiply(missingSoldiersCount);
		}

		/// <summary>
		/// Capacity is the sector's MyTerritoriesCount. An empty slot, or one holding another type,
		/// needs the full capacity, because switching replaces its soldiers; otherwise it needs the
		/// capacity minus the soldiers held. With 5 territories and 3 matching soldiers this
		/// returns 2. It returns 0 when the manager is not ready or the type is NONE.
		/// </summary>
		public int MissingSoldiersToFill(TroopType troopType)
		{
			if (!_isReady)
			{
				return 0;
			}
			if (troopType == TroopType.NONE)
			{
				return 0;
			}
			TroopType currentTroopType = ((_slot.Unit != null) ? _slot.Unit.TroopType : TroopType.NONE);
			if (currentTroopType == TroopType.NONE)
			{
				return _sector.MyTerritoriesCount;
			}
			if (currentTroopType != troopType)
			{
				return _sector.MyTerritoriesCount;
			}
			return _sector.MyTerritoriesCount - _slot.Unit.SoldiersCount;
		}

		/// <summary>
		/// Completes the pending RecruitOne or Fill purchase. On success it adds the purchased
		/// soldiers to the slot, sets the troop's current level, fires the slot's count-changed
		/// event, refreshes the averages and reports SUCCESS. A user cancellation notifies nobody,
		/// and every other result reports ERROR_GENERIC. In all cases the pending state is reset so
		/// a new purchase can start.
		/// </summary>
		public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
		{
			switch (state)
			{
			case TransactionResult.SUCCESS:
			{
				ITroopUnit unit = _slot.Unit;
				ITroop troop = GetTroop(unit.TroopType);
				// Adds 1 for RecruitOne or the missing count for Fill, as stored in the reused
				// purchasable.
				_slot.MutableUnit.SoldiersCount += _recruitingTroopRecruitPurchasable.SoldiersCount;
				_slot.MutableUnit.TroopLevelIndex = troop.LevelIndex;
				_slot.DispatchEvent("EVT_TROOP_CONF_SLOT_SOLDIERS_COUNT_CHANGED");
				RefreshAverages();
				_recruitingTroopConfigurationListener.OnTroopRecruitResult(_slot, TroopConfigurationRecruitResult.SUCCESS);
				break;
			}
			default:
				_recruitingTroopConfigurationListener.OnTroopRecruitResult(_slot, TroopConfigurationRecruitResult.ERROR_GENERIC);
				break;
			case TransactionResult.USER_CANCELLED:
				break;
			}
			// Clearing the listener allows the next RecruitOne or Fill call.
			_recruitingTroopConfigurationListener = null;
			_recruitingTroopRecruitPurchasable.Price = null;
			_recruitingTroopRecruitPurchasable.PurchasableName = null;
			_recruitingTroopRecruitPurchasable.SoldiersCount = 0;
		}

		public bool IsAttackScheduled
		{
			get
			{
				if (!_isReady)
				{
					return false;
				}
				// An attack counts as scheduled only while its timestamp is later than the date
				// provider's current UTC timestamp.
				return _sector.AttackDateTimestampUtc > _dateProvider.SafeNowTimestampUTC;
			}
		}

		/// <summary>
		/// Creates the countdown on first access and caches it. Its end listener drops the cache,
		/// so a later read either builds a fresh countdown or returns null once no attack is
		/// scheduled.
		/// </summary>
		public Countdown NextAttackCountdown
		{
			get
			{
				if (!IsAttackScheduled)
				{
					return null;
				}
				if (_countdown != null)
				{
					return _countdown;
				}
				_countdown = _countdownProvider.GetCountdown(_dateProvider.SafeNowUTC, DateUtils.DateUTCFromTimestamp(_sector.AttackDateTimestampUtc), false);
				_countdown.AddEventListener("EVENT_ENDED", _onAttackCountdownEnded);
				return _countdown;
			}
		}

		/// <summary>
		/// The shield is active while its end timestamp is later than the current UTC timestamp.
		/// </summary>
		public bool HasShield
		{
			get
			{
				if (!_isReady)
				{
					return false;
				}
				return _sector.ShieldEndTimestampUtc > _dateProvider.SafeNowTimestampUTC;
			}
		}

		/// <summary>
		/// Created on first access while a shield is active and cached until Dispose.
		/// </summary>
		public Countdown ShieldCountdown
		{
			get
			{
				if (!HasShield)
				{
					return null;
				}
				if (_shieldCountdown != null)
				{
					return _shieldCountdown;
				}
				return _shieldCountdown = _countdownProvider.GetCountdown(_dateProvider.SafeNowUTC, DateUtils.DateUTCFromTimestamp(_sector.ShieldEndTimestampUtc), false);
			}
		}

		public ITroopConfigPropComparator MyFactionTotalSoldiers
		{
			get
			{
				return _totSoldiersMyFaction;
			}
		}

		public ITroopConfigPropComparator MyFactionAverageAttack
		{
			get
			{
				return _averageAttack;
			}
		}

		public ITroopConfigPropComparator MyFactionAverageDefense
		{
			get
			{
				return _averageDef;
			}
		}

		public ITroopConfigPropComparator MyFactionAverageSpeed
		{
			get
			{
				return _averageSpd;
			}
		}

		/// <summary>
		/// Fraction of the recruit price that ClearSlot gives back per soldier; 0 before the
		/// manager is ready.
		/// </summary>
		public double CancelRecruitedRefundCoeff
		{
			get
			{
				if (!_isReady)
				{
					return 0.0;
				}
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

		/// <summary>
		/// Cancelling simply discards the whole configuration.
		/// </summary>
		public void CancelConfiguration()
		{
			Dispose();
		}

		/// <summary>
		/// A slot left with zero soldiers is reset before the configuration is handed on.
		/// </summary>
		private void _cleanConfiguration()
		{
			if (_slot.Unit.SoldiersCount == 0)
			{
				_slot.Reset();
			}
		}

		/// <summary>
		/// Applies nothing here: the front dispatcher gets the apply event, with this manager and
		/// the listener to call when the configuration has been applied.
		/// </summary>
		public void ConfirmConfiguration(ITroopConfigurationListener confirmListener)
		{
			_cleanConfiguration();
			// The event object is shared between calls, so its contents are replaced by the next
			// ConfirmConfiguration.
			TroopConfigEvent troopConfigEvent = _evtTroopConfig();
			troopConfigEvent.TroopSectorConfigurationManager = this;
			troopConfigEvent.ConfigListener = confirmListener;
			_frontDispatcher.DispatchEvent("EVT_TROOP_CTRL_APPLY_SECTOR_CONFIG", troopConfigEvent);
		}

		public ISector Sector
		{
			get
			{
				if (!IsReady)
				{
					return null;
				}
				return _sector;
			}
		}

		public ITroopConfigSlot Slot
		{
			get
			{
				if (!IsReady)
				{
					return null;
				}
				return _slot;
			}
		}

		public Currency GetCurrencyData(CurrencyType currencyType)
		{
			if (!IsReady)
			{
				return null;
			}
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

		/// <summary>
		/// Looks up the troop for a type in the table built by _build; returns null for an unknown
		/// type or before the manager is ready.
		/// </summary>
		public ITroop GetTroop(TroopType troopType)
		{
			if (!IsReady)
			{
				return null;
			}
			Troop troop = null;
			_dTroops.TryGetValue(troopType, out troop);
			return troop;
		}

		/// <summary>
		/// Returns a fresh enumerator over the troop list on each read, or null before the manager
		/// is ready.
		/// </summary>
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
				return _wallet;
			}
		}

		/// <summary>
		/// Tears down in an order that stops outside callbacks first. It removes the provider and
		/// wallet listeners, then disposes the comparators, the slot, every owned troop and both
		/// countdowns. Each step is guarded by a null check, so calling it again after disposal
		/// skips what is already gone.
		/// </summary>
		public override void Dispose()
		{
			// Set first so any getter reached during teardown already returns its default.
			_isReady = false;
			if (_troopLogicProvider != null)
			{
				_troopLogicProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			}
			if (_walletProvider != null)
			{
				_walletProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
				if (_walletProvider.Wallet != null)
				{
					IWalletItem walletItem = _walletProvider.Wallet.GetItem(CurrencyType.STRONG_CURRENCY);
					if (walletItem != null)
					{
						walletItem.RemoveEventListener("EVT_WALLET_AMOUNT_CHANGED", _onUsrWalletEvent);
					}
					IWalletItem walletItem2 = _walletProvider.Wallet.GetItem(CurrencyType.TROOP_CURRENCY);
					if (walletItem2 != null)
					{
						walletItem2.RemoveEventListener("EVT_WALLET_MAX_AMOUNT_CHANGED", _onUsrWalletEvent);
					}
				}
			}
			if (_totSoldiersMyFaction != null)
			{
				_totSoldiersMyFaction.Dispose();
				_averageAttack.Dispose();
				_averageDef.Dispose();
				_averageSpd.Dispose();
				_totSoldiersMyFaction = null;
				_averageAttack = null;
				_averageDef = null;
				_averageSpd = null;
			}
			if (_slot != null)
			{
				_slot.Dispose();
				_slot = null;
			}
			if (_aTroops != null)
			{
				int count = _aTroops.Count;
				for (int i = 0; i < count; i++)
				{
					_aTroops[i].Dispose();
				}
				_aTroops = null;
				_dTroops = null;
				_aITroops = null;
			}
			if (_sectorsProvider != null)
			{
				((IEventDispatcher)_sectorsProvider).RemoveEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", _checkReady);
				((IEventDispatcher)_sectorsProvider).RemoveEventListener("EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED", _checkReady);
				_sectorsProvider = null;
			}
			_recruitingTroopRecruitPurchasable = null;
			_recruitingTroopConfigurationListener = null;
			if (_countdown != null)
			{
				_countdown.RemoveEventListener("EVENT_ENDED", _onAttackCountdownEnded);
				_countdown.Dispose();
				_countdown = null;
			}
			if (_shieldCountdown != null)
			{
				_shieldCountdown.Dispose();
				_shieldCountdown = null;
			}
			_countdownProvider = null;
			_dateProvider = null;
			// Sent before base.Dispose so listeners on this dispatcher still receive it.
			DispatchEvent("EVT_TROOP_CONF_DISPOSED");
			base.Dispose();
		}

		/// <summary>
		/// Drops the ended countdown so NextAttackCountdown does not return it again.
		/// </summary>
		private void _onAttackCountdownEnded()
		{
			if (_countdown != null)
			{
				_countdown.RemoveEventListener("EVENT_ENDED", _onAttackCountdownEnded);
				_countdown.Dispose();
				_countdown = null;
			}
		}

		/// <summary>
		/// Recomputes the faction averages as a weighted mean of the other soldiers' stats and the
		/// slot's current soldiers, then pushes them into the comparators and fires
		/// EVT_TROOP_CONF_TOTAL_PROP_CHANGED. With 10 others at attack 20 and 5 slot soldiers at
		/// attack 30, the result is (200 + 150) / 15 = 23.33, rounded to 23. It needs _build to
		/// have run first, because it writes to the comparators that _build creates.
		/// </summary>
		public void RefreshAverages()
		{
			ITroopUnit unit = _slot.Unit;
			// With no level data for the unit, the slot adds zero soldiers and zero stats.
			ITroopLevelData troopLevelData = ((unit == null) ? null : GetTroopLevelData(unit.TroopType, unit.TroopLevelIndex));
			int soldiersCount = ((troopLevelData == null) ? 0 : _slot.Unit.SoldiersCount);
			int speed = ((troopLevelData == null) ? 0 : troopLevelData.Abilities.Speed);
			int attack = ((troopLevelData == null) ? 0 : troopLevelData.Abilities.Attack);
			int defense = ((troopLevelData == null) ? 0 : troopLevelData.Abilities.Defense);
			double totalSoldiers = _countOthers + Convert.ToDouble(soldiersCount);
			int averageSpeed = 0;
			int averageAttack = 0;
			int averageDefense = 0;
			// If the total is zero, every average stays 0, which avoids dividing by zero.
			if (totalSoldiers > 0.0)
			{
				averageSpeed = Convert.ToInt32(Math.Round((_countOthers * _averageSpdOthers + Convert.ToDouble(soldiersCount * speed)) / totalSoldiers));
				averageAttack = Convert.ToInt32(Math.Round((_countOthers * _averageAttackOthers + Convert.ToDouble(soldiersCount * attack)) / totalSoldiers));
				averageDefense = Convert.ToInt32(Math.Round((_countOthers * _averageDefOthers + Convert.ToDouble(soldiersCount * defense)) / totalSoldiers));
			}
			_averageAttack.NewValue = averageAttack;
			_averageDef.NewValue = averageDefense;
			_averageSpd.NewValue = averageSpeed;
			_totSoldiersMyFaction.NewValue = Convert.ToInt32(totalSoldiers);
			DispatchEvent("EVT_TROOP_CONF_TOTAL_PROP_CHANGED");
		}

		/// <summary>
		/// Drives loading. It waits until both providers report ready, then asks for the selected
		/// sector's full details. If they are not cached yet, it listens for the sector refresh
		/// events and runs again when one arrives. A failed refresh, no selected sector, or a
		/// successful refresh that still yields no details disposes the manager.
		/// </summary>
		private void _checkReady(string eventType = null)
		{
			if (eventType == "EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED")
			{
				Dispose();
				return;
			}
			if (!((IZombieDataProvider)_troopLogicProvider).IsReady || !((IShopDataProvider)_walletProvider).IsReady)
			{
				return;
			}
			// Ready events are no longer needed once both providers are ready.
			_troopLogicProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_walletProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			if (_sectorsProvider.SelectedSector == null)
			{
				Dispose();
				return;
			}
			((IEventDispatcher)_sectorsProvider).RemoveEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", _checkReady);
			((IEventDispatcher)_sectorsProvider).RemoveEventListener("EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED", _checkReady);
			_sector = _sectorsProvider.RequestFullDetailsForSector(_sectorsProvider.SelectedSector.SectorId, false);
			if (_sector == null)
			{
				// If the details are still missing after the refresh event, another wait would not
				// help, so the manager gives up.
				if (eventType == "EVT_SECTOR_DID_REFRESH_FULL_DETAILS")
				{
					Dispose();
					return;
				}
				((IEventDispatcher)_sectorsProvider).AddEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", _checkReady);
				((IEventDispatcher)_sectorsProvider).AddEventListener("EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED", _checkReady);
				return;
			}
			// Must come before _build, because _build reads level data through GetTroopLevelData,
			// which returns null until the manager is ready.
			_isReady = true;
			_build();
			DispatchEvent("EVT_READY");
		}

		/// <summary>
		/// Builds the ready-state data. It indexes the troops by type, clones the user's wallet and
		/// subscribes to the real wallet's changes, wraps the sector's own troops in slot 0, and
		/// works out the faction stats of everyone but this slot. Dictionary.Add throws if two
		/// troops share a type.
		/// </summary>
		private void _build()
		{
			int count = _aTroops.Count;
			_dTroops = new Dictionary<TroopType, Troop>();
			_aITroops = new List<ITroop>();
			for (int i = 0; i < count; i++)
			{
				Troop troop = _aTroops[i];
				_dTroops.Add(troop.TroopType, troop);
				_aITroops.Add(troop);
			}
			// Purchases and refunds during configuration go to this copy, leaving the real wallet
			// alone until the configuration is applied.
			_wallet = ((Wallet)_walletProvider.Wallet).Clone();
			IWalletItem walletItem = _walletProvider.Wallet.GetItem(CurrencyType.STRONG_CURRENCY);
			// The baseline that _onUsrWalletEvent uses to turn later changes into deltas.
			_usrWalletScValue = walletItem.Amount;
			walletItem.AddEventListener("EVT_WALLET_AMOUNT_CHANGED", _onUsrWalletEvent);
			walletItem = _walletProvider.Wallet.GetItem(CurrencyType.TROOP_CURRENCY);
			walletItem.AddEventListener("EVT_WALLET_MAX_AMOUNT_CHANGED", _onUsrWalletEvent);
			ITroopUnit mTroops = _sector.MyTroops;
			_slot = new TroopSectorConfigSlot(this, 0, mTroops, _troopLogicProvider);
			_slot.IsLocked = false;
			_slot.UnlockLevelIndex = 0;
			ITroopUnit unit = _slot.Unit;
			ITroopLevelData troopLevelData = ((unit == null) ? null : GetTroopLevelData(unit.TroopType, unit.TroopLevelIndex));
			int soldiersCount = ((troopLevelData == null) ? 0 : _slot.Unit.SoldiersCount);
			int speed = ((troopLevelData == null) ? 0 : troopLevelData.Abilities.Speed);
			int attack = ((troopLevelData == null) ? 0 : troopLevelData.Abilities.Attack);
			int defense = ((troopLevelData == null) ? 0 : troopLevelData.Abilities.Defense);
			// Takes this slot's own soldiers out of the faction total so that RefreshAverages can
			// put them back with updated values.
			_countOthers = Convert.ToDouble(_sector.FoSTotalTroopsCount - soldiersCount);
			if (_countOthers <= 0.0)
			{
				double averageSpdOthers = (_averageDefOthers = 0.0);
				_averageAttackOthers = averageSpdOthers;
				_averageSpdOthers = averageSpdOthers;
			}
			else
			{
				// Each stat of the others is the faction total minus this slot's share. A faction
				// of 15 at average attack 22 with 5 own soldiers at attack 30 gives (330 - 150) /
				// 10 = 18. Defense is derived from the sector's average life points.
				_averageAttackOthers = (Convert.ToDouble(_sector.FoSTotalTroopsCount * _sector.FoSAverageAttack) - soldiersCount * attack) / _countOthers;
				_averageSpdOthers = (Convert.ToDouble(_sector.FoSTotalTroopsCount * _sector.FoSAverageSpeed) - soldiersCount * speed) / _countOthers;
				_averageDefOthers = (Convert.ToDouble(_sector.FoSTotalTroopsCount * _sector.FoSAverageLifePoints) - soldiersCount * defense) / _countOthers;
			}
			double totalSoldiers = _countOthers + Convert.ToDouble(soldiersCount);
			int averageSpeed = 0;
			int averageAttack = 0;
			int averageDefense = 0;
			if (totalSoldiers > 0.0)
			{
				averageSpeed = Convert.ToInt32(Math.Round((_countOthers * _averageSpdOthers + Convert.ToDouble(soldiersCount * speed)) / totalSoldiers));
				averageAttack = Convert.ToInt32(Math.Round((_countOthers * _averageAttackOthers + Convert.ToDouble(soldiersCount * attack)) / totalSoldiers));
				averageDefense = Convert.ToInt32(Math.Round((_countOthers * _averageDefOthers + Convert.ToDouble(soldiersCount * defense)) / totalSoldiers));
			}
			// These comparators start from the current values, and RefreshAverages later sets
			// NewValue on them.
			_averageAttack = new TroopConfigPropComparator(averageAttack);
			_averageDef = new TroopConfigPropComparator(averageDefense);
			_averageSpd = new TroopConfigPropComparator(averageSpeed);
			_totSoldiersMyFaction = new TroopConfigPropComparator(Convert.ToInt32(totalSoldiers));
		}

		/// <summary>
		/// Keeps the cloned wallet in step with the real one without losing its pending changes.
		/// The troop currency's maximum is copied over, while strong-currency changes are added as
		/// deltas. If the real amount goes from 100 to 130, the clone gains 30 on top of whatever
		/// has been spent in it.
		/// </summary>
		private void _onUsrWalletEvent(string evtType)
		{
			switch (evtType)
			{
			case "EVT_WALLET_MAX_AMOUNT_CHANGED":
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

		/// <summary>
		/// Clears the shared event's references before reuse so values from the previous dispatch
		/// are not carried over.
		/// </summary>
		private TroopConfigEvent _evtTroopConfig()
		{
			__evtConfig.TroopConfigurationManager = null;
			__evtConfig.Troops = null;
			__evtConfig.ConfigListener = null;
			return __evtConfig;
		}
	}
}
