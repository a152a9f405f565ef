/*
 * Models a player-owned map building that tracks its upgrade through a Countdown and re-prices
 * speeding up that upgrade every second. Each recalculation sends the remaining seconds and a
 * shared strong-currency TransactionItem through the front dispatcher, then compares the item's
 * value to detect a price change. Activation follows the territory's army size, and Price is
 * chosen from the purchase type, the upgrade state and the next level. Listeners on the next
 * level, the territory and the countdown are moved whenever those references change and are
 * removed on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.NordeVo.Core.Event;
using SOLDERA.Timer;
using Shop;
using UI;
using UnityEngine;
using static SOLDERA.Map.MapEvent;
using static SOLDERA.Map.TaskEvent;
using static UI.UpgradableTypeEvent;

namespace SOLDERA.Map
{
	public class BuildingOwned : Building, IBuildingOwned, IEventDispatcher
	{
		private BuildingLevel _nextLevel;
		private BuildingLevel _prevLevel;

		private long _currentLevelConstructionStartTime;
		private int _currentLevelConstructionDurationInSeconds;
		private Countdown _countdown;
		private TransactionItem _accelerationPrice;
		private Transaction _accelerationTransaction;
		private bool _isActivated;
		private MapPurchaseType _purchaseType;
		/// <summary>
		/// One list instance is kept for the whole lifetime, so a reference taken from
		/// ProtectionZone sees later refreshes.
		/// </summary>
		private List<ITerritory> protectionZone = new List<ITerritory>();
		private UpgradableTypeEvent.eUpgradableType _upgradableType = UpgradableTypeEvent.eUpgradableType.NO_UPGRADABLE;

		private IEventDispatcher _frontDispatcher;


		/// <summary>
		/// The base constructor runs first; the next level goes through SetNextLevel so its
		/// lock-state listener is attached.
		/// </summary>
		public BuildingOwned(BuildingLevel level, BuildingLevel nextLevel, BuildingLevel prevLevel, IEventDispatcher frontDispatcher)
			: base(level)
		{
			SetNextLevel(nextLevel);
			SetPreviousLevel(prevLevel);
			_frontDispatcher = frontDispatcher;
		}

		public MapPurchaseType PurchaseType
		{
			get { return _purchaseType; }
			set
			{
				// Only warns; the new value is still stored, and resetting to None never warns.
				if (value != MapPurchaseType.None && _purchaseType != MapPurchaseType.None)
				{
					Debug.LogWarning("Setting new purchase type while the current purchase is not finished!");
				}
				_purchaseType = value;
			}
		}

		public void RefreshProtectionZone(List<ITerritory> newProtectionZone)
		{
			// A null list keeps the current zone, while an empty list clears it.
			if (newProtectionZone == null) return;

			protectionZone.Clear();
			protectionZone.AddRange(newProtectionZone);
		}

		public void CheckIfActivated()
		{
			bool oldValue = _isActivated;
			// Active only when the territory has an army with at least one soldier.
			_isActivated = (Territory != null) && (Territory.Army != null) && (Territory.Army.TotalSoldiers > 0);
			
			// Both this building and its territory dispatch the event, and only when the state
			// actually flips.
			if (_isActivated != oldValue)
			{
				DispatchEvent(EVT_MAP_BUILDING_ACTIVATE_STATE_CHANGED);
				if (Territory != null) Territory.DispatchEvent(EVT_MAP_BUILDING_ACTIVATE_STATE_CHANGED);
			}
		}

		public void SetNextLevel(BuildingLevel nextLevel)
		{
			// Detaching first stops a replaced level from still firing here; passing null only
			// detaches, which Dispose relies on.
			if (_nextLevel != null) _nextLevel.RemoveEventListener(EVT_MAP_BUILDING_LOCK_STATE_CHANGED, _onNextLevelLockStateChanged);

			_nextLevel = nextLevel;

			if (_nextLevel != null) _nextLevel.AddEventListener(EVT_MAP_BUILDING_LOCK_STATE_CHANGED, _onNextLevelLockStateChanged);
		}

		public void SetPreviousLevel(BuildingLevel prevLevel)
		{
			_prevLevel = prevLevel;
		}

		public override BuildingLevel Level
		{
			set
			{
				// A missing level counts as -1, so a null-to-index-0 change still raises the
				// event, but a different object with the same index does not.
				int oldLvl = (_level == null) ? -1 : _level.LevelIndex;
				_level = value;
				int newLvl = (_level == null) ? -1 : _level.LevelIndex;
				if (newLvl != oldLvl) DispatchEvent(EVT_MAP_BUILDING_LEVEL_CHANGED);
			}
		}

		public long CurrentLevelConstructionStartTime
		{
			get { return _currentLevelConstructionStartTime; }
			set { _currentLevelConstructionStartTime = value; }
		}

		public int CurrentLevelConstructionDurationInSeconds
		{
			get { return _currentLevelConstructionDurationInSeconds; }
			set { _currentLevelConstructionDurationInSeconds = value; }
		}


		public List<ITerritory> ProtectionZone
		{
			get { return protectionZone; }
		}


		public override IBuildingLevel ActiveLevel
		{
			// During an upgrade the previous level is reported as active; otherwise the building
			// itself is.
			get { return IsUpgrading ? _prevLevel : this; }
		}

		public override ITerritory Territory
		{
			get { return base.Territory; }
			set
			{
				// The task listener moves from the old territory to the new one, then activation
				// and the running-task event are refreshed for the new territory.
				if (_territory != null) _territory.RemoveEventListener("EVT_TASKS_LIST_RUNNING_TASK_CHANGED", _onRunningTaskChanged);
				base.Territory = value;
				if (_territory != null) _territory.AddEventListener("EVT_TASKS_LIST_RUNNING_TASK_CHANGED", _onRunningTaskChanged);

				CheckIfActivated();
				_onRunningTaskChanged();
			}
		}

		public override bool IsLockedBecauseOfMaxCountReached
		{
			get { return false; }
		}

		public bool IsUpgrading
		{
			// Derived only from the countdown: no countdown or an expired one means not upgrading.
			get { return RemainingTimeInSeconds > 0; }
		}

		public TransactionItem AccelerationPrice
		{
			get
			{
				if (_accelerationTransaction == null)
					_calcAccelerationPrice(null);

				return _accelerationPrice;
			}
		}

		public int RemainingTimeInSeconds
		{
			// Rounded by Convert.ToInt32, so 12.6 s gives 13; negative spans are clamped to 0.
			get { return (_countdown != null) ? Math.Max(0, Convert.ToInt32(_countdown.GetTimeSpanToEnd().TotalSeconds)) : 0; }
		}

		public Countdown Countdown
		{
			get { return _countdown; }
			set
			{
				// The setter owns the countdown: the previous one is unhooked and disposed before
				// the swap.
				if (_countdown != null)
				{
					_countdown.RemoveEventListener("EVENT_ENDED", _onEndConstruction);
					_countdown.RemoveTickListener(_calcAccelerationPrice);
					_countdown.Dispose();
					_countdown = null;
				}

				_countdown = value;

				if (_countdown != null)
				{
					_countdown.AddEventListener("EVENT_ENDED", _onEndConstruction);
					_countdown.AddTickListener(_calcAccelerationPrice, TickInterval.SECOND_1);
					UpgradableType = UpgradableTypeEvent.eUpgradableType.NO_UPGRADABLE;
				}

				// Recalculated at once; with a null countdown the duration sent is 0.
				_calcAccelerationPrice(_countdown);
			}
		}

		public IBuildingLevel NextLevel
		{
			get { return _nextLevel; }
		}

		public override Transaction Price
		{
			get
			{
				// Purchase type is checked first, so cancelling costs zero and moving uses
				// MovingPrice even mid-upgrade.
				if (PurchaseType == MapPurchaseType.CancelBuildingUpgrade) return Transaction.ZERO;
				if (PurchaseType == MapPurchaseType.MoveBuilding) return MovingPrice;

				if (IsUpgrading)
				{
					if (_accelerationTransaction == null)
						_calcAccelerationPrice(null);

					return _accelerationTransaction;
				}

				// Null means nothing is left to buy.
				if (!HasNextLevel) return null;
				if (NextLevel.LevelPrice == null) return null;
				if (NextLevel.LevelPrice.IsFree) return Transaction.ZERO;
				return _nextLevel.LevelPrice.Price;
			}
		}

		public bool IsActivated
		{
			get { return _isActivated; }
		}

		public override void Dispose()
		{
			// Own listeners are released once, but base.Dispose is called every time.
			if (!_disposed)
			{
				SetNextLevel(null);

				if (_countdown != null)
				{
					_countdown.RemoveEventListener("EVENT_ENDED", _onEndConstruction);
					_countdown.RemoveTickListener(_calcAccelerationPrice);
					_countdown.Dispose();
					_countdown = null;
				}

				if (_territory != null) _territory.RemoveEventListener("EVT_TASKS_LIST_RUNNING_TASK_CHANGED", _onRunningTaskChanged);
			}

			base.Dispose();
		}

		public void MoveToTerritory(Territory target)
		{
			if (target == null) return;
			Territory = target;
		}

		public void SetInactive()
		{
		}

		public UpgradableTypeEvent.eUpgradableType UpgradableType
		{
			get { return _upgradableType; }
			set
			{
				UpgradableTypeEvent.eUpgradableType oldValue = UpgradableType;
				_upgradableType = value;
				// Compares against the stored value, so assigning the same type raises nothing.
				if (oldValue == UpgradableType) return;
				DispatchEvent(EVT_CHANGE_UPGRADABLE_TYPE);
			}
		}

		private void _calcAccelerationPrice(Countdown countdown)
		{
			int oldPrice = 0;
			// The first call builds a one-item transaction at 0; later calls reuse the same item,
			// so held references to AccelerationPrice stay current.
			if (_accelerationTransaction == null)
				_accelerationTransaction = new Transaction(new List<TransactionItem> {(_accelerationPrice = new TransactionItem(CurrencyType.STRONG_CURRENCY, oldPrice))});
			else
				oldPrice = (int) _accelerationPrice.Value;

			ShopConversionEvent evtShopConversion = _evtShopConversion();
			evtShopConversion.DurationInSeconds = (countdown == null) ? 0 : Math.Max(0, Convert.ToInt32(countdown.GetTimeSpanToEnd().TotalSeconds));
			evtShopConversion.TransactionItem = _accelerationPrice;

			const string evt = ShopConversionEvent.EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_BUILDING_UPGRADE;

			// The same TransactionItem travels in the event, so a listener can write the converted
			// price into it directly.
			_frontDispatcher.DispatchEvent(evt, evtShopConversion);

			// Compared as truncated ints, e.g. 4.7 and 4.2 both count as 4 and raise no event.
			if (oldPrice == (int) _accelerationPrice.Value) return;
			DispatchEvent(EVT_MAP_TERRITORY_ACCELERATION_PRICE_CHANGED);
		}

		protected override void _onLevelLockStateChanged()
		{
		}

		private void _onNextLevelLockStateChanged()
		{
			DispatchEvent(EVT_MAP_BUILDING_LOCK_STATE_CHANGED);
			// Re-raises the next level's lock change and asks the controller to recheck upgradable
			// types.
			_frontDispatcher.DispatchEvent(UpgradableTypeEvent.EVT_CTR_CHECK_UPGRADABLE_TYPES);
		}

		private void _onRunningTaskChanged()
		{
			// Ignores calls once disposed.
			if (_disposed) return;
			DispatchEvent(EVT_TASKS_LIST_RUNNING_TASK_CHANGED);
		}

		private void _onEndConstruction()
		{
			// Listeners run while the finished countdown is still attached.
			DispatchEvent(EVT_MAP_BUILDING_UPGRADE_FINISHED);

			if (_countdown != null)
			{
				_countdown.RemoveEventListener("EVENT_ENDED", _onEndConstruction);
				_countdown.RemoveTickListener(_calcAccelerationPrice);
				_countdown.Dispose();
				_countdown = null;

				// After teardown the price falls back to a zero-duration conversion.
				_calcAccelerationPrice(null);
			}

			_frontDispatcher.DispatchEvent(UpgradableTypeEvent.EVT_CTR_CHECK_UPGRADABLE_TYPES);
		}


		#region Events

		private ShopConversionEvent __evtShopConversion;
		/// <summary>
		/// One cached event object is reused for every tick, with its fields cleared on each call.
		/// </summary>
		private ShopConversionEvent _evtShopConversion()
		{
			if (__evtShopConversion == null) return __evtShopConversion = new ShopConversionEvent();
			__evtShopConversion.DurationInSeconds = 0;
			__evtShopConversion.TransactionItem = null;
			return __evtShopConversion;
		}

		#endregion
	}
}
