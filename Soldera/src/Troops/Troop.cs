/*
 * Troop combines a troop's static data with its current TroopLevel and passes most level queries
 * through to that level, returning 0, false, null or NONE when no level is set. An optional
 * Countdown tracks an upgrade in progress. While the countdown has time left, the troop counts as
 * under construction, ActiveLevel falls back to the previous level, and Price becomes a
 * strong-currency acceleration cost. That cost is recomputed every second by sending a conversion
 * event through the front dispatcher and checking whether the shared TransactionItem value
 * changed. Listeners on the next level and on the countdown are removed whenever those objects are
 * replaced, finished or disposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using SOLDERA.Timer;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core;
using Com.NordeVo.Utility;

using Fight;
using Level;
using Shop;
using UI;
using Debug = UnityEngine.Debug;

namespace Troops
{
    public class Troop : EventDispatcher, IFighter, IFighterFavorites, IFighterId, IPurchasable, ITroopData, ITroopLevelData, ITroop, ITroopLevel, IUpgradableType
    {
        /// <summary>
        /// Supplies only Levels and Type; every other data query goes through _level.
        /// </summary>
        private ITroopData _dataTroop;

        /// <summary>
        /// This and the duration below are only stored and returned here; remaining time and
        /// IsUnderConstruction come from _countdown alone.
        /// </summary>
        private long _currentLevelConstructionStartTime;
        private int _currentLevelConstructionDurationInSeconds;

        /// <summary>
        /// _level answers most queries, _nextLevel is watched for lock changes and priced for
        /// upgrades, and _prevLevel is what ActiveLevel returns during construction.
        /// </summary>
        private TroopLevel _level;
        private TroopLevel _nextLevel;
        private TroopLevel _prevLevel;

        private Countdown _countdown;

        /// <summary>
        /// Resets to NO_UPGRADABLE whenever a non-null countdown is assigned.
        /// </summary>
        private UpgradableTypeEvent.eUpgradableType _upgradableType = UpgradableTypeEvent.eUpgradableType.NO_UPGRADABLE;

        /// <summary>
        /// _accelerationPrice is the single item inside _accelerationTransaction; both are created
        /// together on the first _calcAccelerationPrice call and then reused.
        /// </summary>
        private TransactionItem _accelerationPrice;
        private Transaction _accelerationTransaction;

        private bool _isViewed = false;

        /// <summary>
        /// Receives the time-to-currency conversion requests and upgradable-type rechecks;
        /// _calcAccelerationPrice uses it without a null check, so it must be set before any price
        /// is computed.
        /// </summary>
        private IEventDispatcher _frontDispatcher;

        /// <summary>
        /// Cached event instance reused by every conversion request.
        /// </summary>
        private ShopConversionEvent __evtShopConversion;


        /// <summary>
        /// _frontDispatcher is assigned first because later steps may dispatch through this troop.
        /// Since _level starts null (index -1), a curLevel with any other index raises
        /// EVT_HQ_TROOP_LEVEL_CHANGED here, before outside listeners can be attached.
        /// </summary>
        public Troop(ITroopData dataToop, TroopLevel curLevel, TroopLevel nextLevel, TroopLevel prevLevel, IEventDispatcher frontDispatcher)
        {
            _frontDispatcher = frontDispatcher;
			Level = curLevel;
			SetNextLevel(nextLevel);
            SetPreviousLevel(prevLevel);
			DataTroop = dataToop;
		}

        /// <summary>
        /// Detaches from the old next level first, so a replaced level no longer triggers this
        /// troop; passing null only detaches.
        /// </summary>
        public void SetNextLevel(TroopLevel nextLevel)
        {
            if(_nextLevel != null)
            {
                _nextLevel.RemoveEventListener("EVT_TROOP_LOCK_STATE_CHANGED", _onNextLevelLockStateChanged);
            }

            _nextLevel = nextLevel;
            if (_nextLevel != null)
            {
                _nextLevel.AddEventListener("EVT_TROOP_LOCK_STATE_CHANGED", _onNextLevelLockStateChanged);
            }
        }

        public void SetPreviousLevel(TroopLevel prevLevel)
        {
            _prevLevel = prevLevel;
        }
		
		/// <summary>
		/// Write-only. Levels are compared by LevelIndex, with null counted as -1. For example,
		/// swapping one index-2 level for another index-2 level stores the new object silently,
		/// while going from index 0 to null dispatches.
		/// </summary>
		public TroopLevel Level
		{
			set
			{
				int oldLevelIndex = _level == null ? -1 : _level.LevelIndex;

				_level = value;

                int newLevelIndex = _level == null ? -1 : _level.LevelIndex;

                if (newLevelIndex != oldLevelIndex)
                {
    				DispatchEvent("EVT_HQ_TROOP_LEVEL_CHANGED");
                }
			}
		}
		
		public ITroopData DataTroop
		{
			set
			{
				_dataTroop = value;
			}
		}
		

		
		public long CurrentLevelConstructionStartTime
		{
			get
			{
				return _currentLevelConstructionStartTime;
			}
			set
			{
				_currentLevelConstructionStartTime = value;
			}
		}
		
		public int CurrentLevelConstructionDurationInSeconds
		{
			get
			{
				return _currentLevelConstructionDurationInSeconds;
			}
			set
			{
				_currentLevelConstructionDurationInSeconds = value;
			}
		}
        
        /// <summary>
        /// A countdown with under half a second left rounds to 0 in RemainingTimeInSeconds, so this
        /// already reports false before EVENT_ENDED fires.
        /// </summary>
        public bool IsUnderConstruction
        {
            get
            {
                return RemainingTimeInSeconds > 0;
            }
        }
        
        
        public bool IsViewed
        {
            get
            {
                return _isViewed;
            }
            
            set
            {
                _isViewed = value;
            }
        }


        /// <summary>
        /// With no transaction yet, this builds one using a zero duration instead of the current
        /// countdown.
        /// </summary>
        public TransactionItem AccelerationPrice
        {
            get
            {
                if(_accelerationTransaction == null)
                {
                    _calcAccelerationPrice(null);
                }
                return _accelerationPrice;
            }
        }
        
        
        public int RemainingTimeInSeconds
        {
            get
            {
                if(_countdown == null)
                {
                    return 0;
                }
                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // value (2.5 gives 2, 3.5 gives 4). A countdown past its end gives a negative
                // span, which is clamped to 0.
                return Math.Max(0, Convert.ToInt32(_countdown.GetTimeSpanToEnd().TotalSeconds));
            }
        }

        /// <summary>
        /// The troop takes ownership of an assigned countdown: the previous one is unsubscribed and
        /// disposed before it is replaced, so it must not be shared elsewhere.
        /// </summary>
        public Countdown Countdown
        {
            get { return _countdown; }
            set
            {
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
                    // Assigning null leaves UpgradableType unchanged; only a real countdown resets
                    // it.
                    UpgradableType = UpgradableTypeEvent.eUpgradableType.NO_UPGRADABLE;
                }

                // Runs even for null, so the price immediately reflects either the new countdown's
                // remaining time or a zero duration.
                _calcAccelerationPrice(_countdown);
            }
        }

        public ITroopLevel NextLevel
        {
            get
            {
                return _nextLevel;
            }
        }

        /// <summary>
        /// During construction this may return null if no previous level was supplied; otherwise
        /// the troop itself serves as its level view.
        /// </summary>
        public ITroopLevel ActiveLevel
        {
            get
            {
                if (IsUnderConstruction)
                {
                    return _prevLevel;
                }

                return this;
            }
        }

	    /// <summary>
	    /// The event fires only when the value actually changes.
	    /// </summary>
	    public UpgradableTypeEvent.eUpgradableType UpgradableType
	    {
            get { return _upgradableType; }
            set
            {
                UpgradableTypeEvent.eUpgradableType prevValue = UpgradableType;
                _upgradableType = value;
                if (prevValue == UpgradableType)
                {
                    return;
                }

                DispatchEvent("EVT_CHANGE_UPGRADABLE_TYPE");
            }
        }

		public Transaction Price
		{
			// Acceleration is checked first, so a troop under construction returns its speed-up
			// cost even when it has no next level. Otherwise the next level's price is used,
			// Transaction.ZERO is returned when that price is free, and null is returned when
			// there is no price at all.
			get
			{
                if(IsUnderConstruction)
                {
                    if(_accelerationTransaction == null)
                    {
                        _calcAccelerationPrice(null);
                    }
                    return _accelerationTransaction;
                }
                else if(!HasNextLevel)
                {
                    return null;
                }
                else if (NextLevel.LevelPrice == null)
                {
                    return null;
                }
                else if (NextLevel.LevelPrice.IsFree)
                {
                    return Transaction.ZERO;
                }
			    return _nextLevel.LevelPrice.Price;
			}
		}
		
		
        /// <summary>
        /// Uses the current level's description title; it is null when there is no level or
        /// description.
        /// </summary>
        public string PurchasableName
        {
            get 
            {
                Description description = Description;
                return description == null ? null : description.Title;
            }
        }
        
        /// <summary>
        /// Serves both as the countdown's one-second tick listener and as a direct call. On the
        /// first call, the transaction is created with value 0 and oldValue stays 0. Later calls
        /// first capture the current integer value, then dispatch the conversion request with the
        /// shared item. The changed event is raised only if the integer value differs afterwards;
        /// for example, 120 becoming 115 dispatches, while an unhandled request leaves it unchanged
        /// and silent.
        /// </summary>
        private void _calcAccelerationPrice(Countdown countdown)
        {
            int oldValue = 0;
            if(_accelerationTransaction == null)
            {
                _accelerationTransaction = new Transaction(new List<TransactionItem>() { 
                            (_accelerationPrice = new TransactionItem(CurrencyType.STRONG_CURRENCY, oldValue)) 
                            });
            }
            else 
            {
                oldValue = (int)_accelerationPrice.Value;
            }
            
            // The same event object is reset on each call, so any reference a handler keeps will
            // see its fields overwritten.
            ShopConversionEvent evt = _evtShopConversion();
            evt.DurationInSeconds = countdown == null ? 0 : Math.Max(0, Convert.ToInt32(countdown.GetTimeSpanToEnd().TotalSeconds));
            evt.TransactionItem = _accelerationPrice;
            string evtToken = "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TROOP_UPGRADE";
            _frontDispatcher.DispatchEvent(evtToken, evt);
            
            if(oldValue == (int)_accelerationPrice.Value)
            {
                return;
            }
            
            DispatchEvent("EVT_TROOP_ACCELERATION_PRICE_CHANGED");
        }

        /// <summary>
        /// The first call returns a new instance; later calls clear both fields on the cached one
        /// before returning it.
        /// </summary>
        private ShopConversionEvent _evtShopConversion()
        {
            if (__evtShopConversion == null)
            {
                __evtShopConversion = new ShopConversionEvent();
                return __evtShopConversion;
            }

            __evtShopConversion.DurationInSeconds = 0;
            __evtShopConversion.TransactionItem = null;
            return __evtShopConversion;
        }

	    /// <summary>
	    /// Reports the current level's lock state, even though lock-change events are relayed from
	    /// the next level.
	    /// </summary>
	    public bool IsLocked
	    {
	        get
	        {
	            if (_level == null)
	            {
	                return false;
	            }

	            return _level.IsLocked;
	        }
	    }

        /// <summary>
        /// "1" matches the name TroopLevel gives to index 0.
        /// </summary>
        public string LevelName
        {
            get
            {
                if (_level == null)
                {
                    return "1";
                }

                return _level.LevelName;
            }
        }

        /// <summary>
        /// Forwards the next level's lock change under the same event name, then asks the front
        /// dispatcher to recheck upgradable types.
        /// </summary>
        private void _onNextLevelLockStateChanged()
        {
            DispatchEvent("EVT_TROOP_LOCK_STATE_CHANGED");
            _frontDispatcher.DispatchEvent("EVT_CTR_CHECK_UPGRADABLE_TYPES");
        }

        /// <summary>
        /// EVT_HQ_TROOP_CONSTRUCTION_FINISHED is dispatched while the countdown is still attached.
        /// Teardown then bypasses the Countdown setter, so UpgradableType is not reset here, and
        /// the price is recomputed with a zero duration.
        /// </summary>
        private void _onEndConstruction()
        {
            DispatchEvent("EVT_HQ_TROOP_CONSTRUCTION_FINISHED");

            if(_countdown != null)
            {
                _countdown.RemoveEventListener("EVENT_ENDED", _onEndConstruction);
                _countdown.RemoveTickListener(_calcAccelerationPrice);
                _countdown.Dispose();
                _countdown = null;
                _calcAccelerationPrice(null);
            }

            _frontDispatcher.DispatchEvent("EVT_CTR_CHECK_UPGRADABLE_TYPES");
        }

        private TroopPurchaseType _purchaseType;

	    public TroopPurchaseType PurchaseType
	    {
	        get
	        {
	            return _purchaseType;
	        }
	        set
	        {
	            // This only logs a warning and still overwrites the value; setting None never
	            // warns.
	            if (value != TroopPurchaseType.None && _purchaseType != TroopPurchaseType.None)
	            {
	                Debug.LogWarning("Setting new purchase type while the current purchase is not finished!");
	            }

	            _purchaseType = value;
	        }
	    }

	    /// <summary>
	    /// Listeners and the owned countdown are released only on the first call, but base.Dispose
	    /// runs every time.
	    /// </summary>
	    public override void Dispose()
        {
            if (!_disposed)
            {
                if(_nextLevel != null)
                {
                    _nextLevel.RemoveEventListener("EVT_TROOP_LOCK_STATE_CHANGED", _onNextLevelLockStateChanged);
                }
                if(_countdown != null)
                {
                    _countdown.RemoveEventListener("EVENT_ENDED", _onEndConstruction);
                    _countdown.RemoveTickListener(_calcAccelerationPrice);
                    _countdown.Dispose();
                    _countdown = null;
                }
            }
            
            base.Dispose();
        }
	    
        /// <summary>
        /// Like the other level-backed getters that follow, this returns a neutral default when no
        /// current level is set.
        /// </summary>
        public int XpGains
        {
            get
            {
                if (_level == null)
                {
                    return 0;
                }

                return _level.XpGains;
            }
        }

        public int LevelIndex
        {
            get
            {
                if (_level == null)
                {
                    return 0;
                }

                return _level.LevelIndex;
            }
        }

        public LevelDataPrice LevelPrice
        {
            get
            {
                if (_level == null)
                {
                    return null;
                }

                return _level.LevelPrice;
            }
        }

        public bool HasNextLevel
        {
            get
            {
                if (_level == null)
                {
                    return false;
                }

                return _level.HasNextLevel;
            }
        }

        public Description Description
        {
            get
            {
                if (_level == null)
                {
                    return null;
                }

                return _level.Description;
            }
        }

        public Transaction RecruitPrice
        {
            get
            {
                if (_level == null)
                {
                    return null;
                }

                return _level.RecruitPrice;
            }
        }

        public Transaction Production
        {
            get
            {
                if (_level == null)
                {
                    return null;
                }

                return _level.Production;
            }
        }

        /// <summary>
        /// Comes from the troop data's Type, not from the level's TroopType.
        /// </summary>
        public TroopType TroopType
        {
            get
            {
                return Type;
            }
        }

        public int InfluencePoints
        {
            get
            {
                if (_level == null)
                {
                    return 0;
                }

                return _level.InfluencePoints;
            }
        }

        public FightingAbilities Abilities
        {
            get
            {
                if (_level == null)
                {
                    return null;
                }

                return _level.Abilities;
            }
        }

        public IEnumerator<FightingSpecialty> Specialties
        {
            get
            {
                if (_level == null)
                {
                    return null;
                }

                return _level.Specialties;
            }
        }

        public IEnumerator<FighterId> FavoriteFighters
        {
            get
            {
                if (_level == null)
                {
                    return null;
                }

                return _level.FavoriteFighters;
            }
        }

        public IEnumerator<FighterId> WorstFighters
        {
            get
            {
                if (_level == null)
                {
                    return null;
                }

                return _level.WorstFighters;
            }
        }

        public FighterType FighterType
        {
            get
            {
                if (_level == null)
                {
                    return FighterType.NONE;
                }

                return _level.FighterType;
            }
        }

        public bool IsBuilding
        {
            get
            {
                if (_level == null)
                {
                    return false;
                }

                return _level.IsBuilding;
            }
        }

        public bool IsTroop
        {
            get
            {
                if (_level == null)
                {
                    return false;
                }

                return _level.IsTroop;
            }
        }

        /// <summary>
        /// Reads from the troop data, not the current level, so it stays available when _level is
        /// null.
        /// </summary>
        public List<ITroopLevelData> Levels
        {
            get
            {
                if (_dataTroop == null)
                {
                    return null;
                }

                return _dataTroop.Levels;
            }
        }

        public TroopType Type
        {
            get
            {
                if (_dataTroop == null)
                {
                    return TroopType.NONE;
                }

                return _dataTroop.Type;
            }
        }
    }
}
