/*
 * Models one vehicle the player owns. Its current level is linked to the next and previous levels,
 * and three countdowns run beside it: construction (an upgrade), travel, and currency production.
 * The construction and travel countdowns tick every second to keep an acceleration price current.
 * Each tick sends a reused ShopConversionEvent, holding the remaining seconds, through the front
 * dispatcher, then checks whether the strong-currency item it carries changed. The production
 * countdown ticks every 30 seconds and recomputes the amount to collect from the remainder left at
 * the last collect, the hourly rate and the stock cap. Nearly every setter dispatches an HQEvent
 * only when the observable value actually changes. Dispose detaches and disposes whatever
 * countdowns are still attached.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Level;
using SOLDERA.Primitive;
using Index = SOLDERA.Primitive.Index;
using SOLDERA.Timer;
using Shop;
using UnityEngine;
using UI;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Utility;
using Troops;

namespace HQ
{
    public class VehicleOwned : EventDispatcher, IVehicleOwned, IPurchasable, IUpgradableType
    {
        #region Attributes

        /// <summary>
        /// _level is the level currently assigned. _nextLevel is the upgrade target and carries the
        /// upgrade price. _prevLevel is reported as the active level while construction runs.
        /// </summary>
        private VehicleLevel _level;
        private VehicleLevel _nextLevel;
        private VehicleLevel _prevLevel;

        private IVehicleData _dataVehicle;
        /// <summary>
        /// ObscuredInt, from the anti-cheat library, keeps these two amounts encoded in memory; the
        /// getters re-randomize the key on each read.
        /// </summary>
        private ObscuredInt _prodToCollect;
        /// <summary>
        /// Amount already produced when the last collect happened; each production tick adds newly
        /// produced currency to this value.
        /// </summary>
        private ObscuredInt _prodRemainingAfterLastCollect;
        private long _lastCollectTimestamp;
        private long _currentLevelConstructionStartTime;
        private int _currentLevelConstructionDurationInSeconds;

        private bool _isViewed;
        protected int _maxCount;
        protected int _currentCount;

        // Construction Countdown var
        private Countdown _countdown;
        private int _gridCoordX = Int32.MinValue;
        private int _gridCoordY = Int32.MinValue;
        /// <summary>
        /// _accelerationPrice is the single item inside _accelerationTransaction. Both are created
        /// together on the first price calculation and then updated in place.
        /// </summary>
        private TransactionItem _accelerationPrice;
        private HQPurchaseType _purchaseType;
        private Transaction _accelerationTransaction;

        // Currencies production countdown
        private Countdown _countdownProd;
        /// <summary>
        /// Both global stock values start at 0, so CanCollect stays false until a maximum above the
        /// current stock is set.
        /// </summary>
        private int _maxGlobalUserStock;
        private int _currentGlobalUserStock;

        // Travel Countdown
        private Countdown _countdownMove;
        private long _currentTravelStartTime;
        private int _currentTravelDurationInSeconds;

        // Upgradability var
        private UpgradableTypeEvent.eUpgradableType _upgradableType = UpgradableTypeEvent.eUpgradableType.NO_UPGRADABLE;

        // Vehicle Max Counts
        private Dictionary<VehicleType, int> _maxCountUnlocksInNextLevel;

        // Private var
        private IEventDispatcher _frontDispatcher;
        /// <summary>
        /// Single event instance reused for every price conversion request; see _evtShopConversion.
        /// </summary>
        private ShopConversionEvent __evtShopConversion;
        private ITroopArmy _army;

        #endregion


        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataVehicle"></param>
        /// <param name="curLevel"></param>
        /// <param name="nextLevel"></param>
        /// <param name="prevLevel"></param>
        public VehicleOwned(IVehicleData dataVehicle, VehicleLevel curLevel, VehicleLevel nextLevel, VehicleLevel prevLevel, IEventDispatcher frontDispatcher)
        {
            // Level is set before the neighbour levels and the data. A level-changed event can
            // fire here, since the index moves from -1 to the level's index, but nothing outside
            // can be listening yet.
            Level = curLevel;
            SetNextLevel(nextLevel);
            SetPreviousLevel(prevLevel);

            DataVehicle = dataVehicle;

            // The front dispatcher is stored only after the levels are set, and it is what
            // _calcAccelerationPrice sends to. No countdown is attached in the constructor, so it
            // is not used yet.
            _frontDispatcher = frontDispatcher;
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Accessor for Purchase Type data
        /// </summary>
        public HQPurchaseType PurchaseType
        {
            get
            {
                return _purchaseType;
            }
            set
            {
                // The warning covers only a switch from one purchase in progress to another; the
                // new value is stored either way, and setting None always clears it.
                var purchaseStarted = _purchaseType != HQPurchaseType.None;
                var doingAccelerationBusiness = value != HQPurchaseType.None;
                if (doingAccelerationBusiness && purchaseStarted)
                {
                    // Purchase Type is set while the current purchase is not finished.
                    // This should not happen. This should not happen. This should not happen.
                    UnityEngine.Debug.LogWarning("Setting new purchase type while the current purchase is not finished!");
                }
                this._purchaseType = value;
            }
        }

        /// <summary>
        /// Set a new level
        /// </summary>
        /// <param name="nextLevel">the new level of the VehicleOwned</param>
        public void SetNextLevel(VehicleLevel nextLevel)
        {
            // The lock listener moves from the old next level to the new one, so only the current
            // upgrade target is watched.
            if (_nextLevel != null)
            {
                _nextLevel.RemoveEventListener(HQEvent.EVT_HQ_VEHICLE_LOCK_STATE_CHANGED, _onNextLevelLockStateChanged);
            }

            _nextLevel = nextLevel;
            // The cached max count increases were computed against the old next level and must be
            // rebuilt.
            _maxCountUnlocksInNextLevel = null;

            if (_nextLevel != null)
            {
                _nextLevel.AddEventListener(HQEvent.EVT_HQ_VEHICLE_LOCK_STATE_CHANGED, _onNextLevelLockStateChanged);
            }
        }

        /// <summary>
        /// Set a new level
        /// </summary>
        /// <param name="prevLevel">the new level of the VehicleOwned</param>
        public void SetPreviousLevel(VehicleLevel prevLevel)
        {
            _prevLevel = prevLevel;
        }

        /// <summary>
        /// Accessor for Level data
        /// </summary>
        public IVehicleLevel Level
        {
            set
            {
                // A null level counts as index -1, so assigning or clearing a level always differs
                // from a real index; a different level with the same index dispatches nothing.
                int lastLevelLockable = _level == null ? -1 : _level.LevelIndex;
                // The cast needs the value to be a VehicleLevel or null; any other IVehicleLevel
                // throws InvalidCastException.
                _level = (VehicleLevel)value;
                int curLevelLockable = _level == null ? -1 : _level.LevelIndex;
                if (curLevelLockable != lastLevelLockable)
                {
                    DispatchEvent(HQEvent.EVT_HQ_VEHICLE_LEVEL_CHANGED);
                }
            }
            get
            {
                return _level;
            }
        }

        public IVehicleLevel ActiveLevel
        {
            get
            {
                // While a construction countdown is still running, the previous level is reported
                // as the one in effect.
                if (!IsUnderConstruction) return _level;

                return _prevLevel;
            }
        }


        /// <summary>
        /// <para>writeonly property</para>
        /// <para>Accessor for DataVehicle</para>
        /// </summary>
        public IVehicleData DataVehicle
        {
            set
            {
                _dataVehicle = value;
            }
        }

        /// <summary>
        /// Accessor for ProdRemainingAfterLastCollect.
        /// To be used by Persist.
        /// </summary>
        public int ProdRemainingAfterLastCollect
        {
            get
            {
                // Changing the encryption key leaves the stored number unchanged; only its
                // in-memory encoding changes.
                _prodRemainingAfterLastCollect.RandomizeCryptoKey();
                return _prodRemainingAfterLastCollect;
            }
            set
            {
                _prodRemainingAfterLastCollect = value;
            }
        }

        /// <summary>
        /// Accessor for LastCollectTimestamp.
        /// To be used by Persist.
        /// </summary>
        public long LastCollectTimestamp
        {
            get
            {
                return _lastCollectTimestamp;
            }
            set { _lastCollectTimestamp = value; }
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

        public long CurrentTravelStartTime
        {
            get
            {
                return _currentTravelStartTime;
            }
            set
            {
                _currentTravelStartTime = value;
            }
        }

        public int CurrentTravelDurationInSeconds
        {
            get
            {
                return _currentTravelDurationInSeconds;
            }
            set
            {
                _currentTravelDurationInSeconds = value;
            }
        }

        /// <summary>
        /// Indicate if the vehicle is movable on the grid meaning 
        /// the player can do business with it and can user DragNDrop on it
        /// </summary>
        public bool IsMovableOnGrid
        {
            get
            {
                // Every vehicle type except RV can be dragged and traded on the grid.
                return Type != VehicleType.RV;
            }
        }

        /// <summary>
        /// Accessor for the vehicle current owned number
        /// </summary>
        public int CurrentOwnedCount
        {
            get
            {
                return _currentCount;
            }
            set
            {
                _currentCount = value;
            }
        }

        /// <summary>
        /// Maximum number of vehicles in this type for this level
        /// </summary>
        public int MaxOwnedCount
        {
            get
            {
                return _maxCount;
            }
            set
            {
                _maxCount = value;
            }
        }

        /// <summary>
        /// Flag to use when checking if the vehicle number is already full
        /// </summary>
        public bool IsMaxCountReached
        {
            get
            {
                return (_currentCount >= _maxCount);
            }
        }

        /// <summary>
        /// Flag to use when the vehicle is unavailable for purchase because the max count is reached
        /// </summary>
        public bool IsLockedBecauseOfMaxCountReached
        {
            get
            {
                // An owned vehicle is never reported as locked because of its count.
                var locked = false;
                return (locked);
            }
        }

        public Countdown Countdown
        {
            get
            {
                return _countdown;
            }

            set
            {
                // The old countdown is detached and disposed, so ownership passes to this object;
                // whoever assigns a countdown must not dispose it separately.
                if (_countdown != null)
                {
                    _countdown.RemoveEventListener(Countdown.Event.ENDED, _onEndConstruction);
                    _countdown.RemoveTickListener(_calcAccelerationPrice);
                    _countdown.Dispose();
                    _countdown = null;
                }

                _countdown = value;

                if (_countdown != null)
                {
                    _countdown.AddEventListener(Countdown.Event.ENDED, _onEndConstruction);
                    // The acceleration price is recomputed every second while construction runs.
                    _countdown.AddTickListener(_calcAccelerationPrice, TickInterval.SECOND_1);

                    // A running construction makes the vehicle not upgradable until it ends.
                    UpgradableType = UpgradableTypeEvent.eUpgradableType.NO_UPGRADABLE;
                }
                // Runs even when the countdown was cleared, so the price drops to the zero-second
                // conversion.
                _calcAccelerationPrice(_countdown);
            }
        }

        public Countdown ProdCountdown
        {
            get
            {
                return _countdownProd;
            }

            set
            {
                if (_countdownProd != null)
                {
                    _countdownProd.RemoveTickListener(_onProductionTick);
                    _countdownProd.Dispose();
                    _countdownProd = null;
                }

                _countdownProd = value;

                if (_countdownProd != null)
                {
                    // Production is re-evaluated every 30 seconds and not every second.
                    _countdownProd.AddTickListener(_onProductionTick, TickInterval.SECOND_30);
                }
            }
        }

        private void _onProductionTick(Countdown cd)
        {
            // The amount to collect is the remainder from the last collect plus elapsed hours
            // times the hourly rate, rounded, capped at the maximum stock. For example, with a
            // remainder of 100, 1.5 hours elapsed and 40 per hour, that gives 100 + 60 = 160,
            // capped to 150 if that is the stock limit. Math.Round uses round-half-to-even by
            // default.
            ProductionValueToCollect = Math.Min(MaxCurrenciesStock.GetUniqueItemValue(),
                                                    ProdRemainingAfterLastCollect + Convert.ToInt32(Math.Round(cd.GetTimeSpanFromStart().TotalHours * ProductionPerHour.GetUniqueItemValue())));
        }

        public Countdown TravelCountdown
        {
            get
            {
                return _countdownMove;
            }

            set
            {
                // Same ownership rule as the construction countdown: the previous travel countdown
                // is detached and disposed here.
                if (_countdownMove != null)
                {
                    _countdownMove.RemoveEventListener(Countdown.Event.ENDED, _onEndTravel);
                    _countdownMove.RemoveTickListener(_calcAccelerationPrice);
                    _countdownMove.Dispose();
                    _countdownMove = null;
                }

                _countdownMove = value;

                if (_countdownMove != null)
                {
                    _countdownMove.AddEventListener(Countdown.Event.ENDED, _onEndTravel);
                    // A travel countdown does not reset UpgradableType, unlike the construction
                    // countdown.
                    _countdownMove.AddTickListener(_calcAccelerationPrice, TickInterval.SECOND_1);
                }
                _calcAccelerationPrice(_countdownMove);
            }
        }

        public int RemainingTimeInSeconds
        {
            get
            {
                if (_countdown == null)
                {
                    return 0;
                }
                else
                {
                    // Convert.ToInt32 rounds to the nearest whole second, so 0.4 s left reads as 0
                    // and IsUnderConstruction turns false slightly before the countdown ends. Past
                    // the end, the result is clamped to 0.
                    return Math.Max(0, Convert.ToInt32(_countdown.GetTimeSpanToEnd().TotalSeconds));
                }
            }
        }

        public int RemainingTravelTimeInSeconds
        {
            get
            {
                if (_countdownMove == null)
                {
                    return 0;
                }
                else
                {
                    // Same rounding and clamping as RemainingTimeInSeconds, applied to the travel
                    // countdown.
                    return Math.Max(0, Convert.ToInt32(_countdownMove.GetTimeSpanToEnd().TotalSeconds));
                }
            }
        }

        public bool CanCollect
        {
            get
            {
                // Collecting needs something produced and room left in the player's global stock;
                // equal stock and maximum blocks collecting.
                return (ProductionValueToCollect > 0 && _currentGlobalUserStock < _maxGlobalUserStock);
            }
        }

        public int MaxGlobalUserStock
        {
            set
            {
                // The flag is sampled before the write so that only a flip of CanCollect is
                // reported.
                bool couldCollect = CanCollect;
                _maxGlobalUserStock = value;
                if (CanCollect != couldCollect)
                {
                    DispatchEvent(HQEvent.EVT_HQ_VEHICLE_COLLECTABILITY_CHANGED);
                }
            }
        }

        public int CurrentGlobalUserStock
        {
            set
            {
                bool couldCollect = CanCollect;
                _currentGlobalUserStock = value;
                if (CanCollect != couldCollect)
                {
                    DispatchEvent(HQEvent.EVT_HQ_VEHICLE_COLLECTABILITY_CHANGED);
                }
            }
        }

        public IVehicleLevel NextLevel
        {
            get { return _nextLevel; }
        }

        public Dictionary<VehicleType, int> MaxCountsUnlocksInNextLevel
        {
            get
            {
                // Returns null unless this level constrains max counts and an upgrade exists; the
                // dictionary is built once and reused until SetNextLevel clears it.
                if (!IsConstrainingVehiclesMaxCounts) return null;
                if (!HasNextLevel) return null;

                if (null == _maxCountUnlocksInNextLevel)
                {
                    // Prepare a copy
                    _maxCountUnlocksInNextLevel = new Dictionary<VehicleType, int>();

                    // Types newly unlocked by the next level are listed with 0, which keeps them
                    // out of the delta pass below.
                    var count = HasNextLevel && null != NextLevel.Unlocks ? NextLevel.Unlocks.Count : 0;
                    for (int i = 0; i < count; i++)
                    {
                        _maxCountUnlocksInNextLevel.Add(NextLevel.Unlocks[i], 0);
                    }

                    // For every other type, only positive increases are kept. For example, current
                    // {A:2, B:1}, next level {A:4, B:1} and next unlocks [C] give {C:0, A:2}.
                    foreach (var curMaxCountInLevel in VehiclesMaxCounts)
                    {
                        if (_maxCountUnlocksInNextLevel.ContainsKey(curMaxCountInLevel.Key)) continue;

                        var deltaBetweenLevels = ((IVehicleLevelData)NextLevel).VehiclesMaxCounts[curMaxCountInLevel.Key] - curMaxCountInLevel.Value;
                        if (deltaBetweenLevels <= 0) continue;

                        _maxCountUnlocksInNextLevel.Add(curMaxCountInLevel.Key, deltaBetweenLevels);
                    }
                }

                return _maxCountUnlocksInNextLevel;
            }
        }

        public List<VehicleType> Unlocks
        {
            get
            {
                if (_level == null)
                {
                    return null;
                }

                return _level.Unlocks;
            }
        }

        #endregion

        #region IPurchasable implementation

        /// <summary>
        /// Accessor for the price of a purchasable item.
        /// </summary>
        public Transaction Price
        {
            get
            {
                // Cancelling an upgrade is always free.
                if (PurchaseType == HQPurchaseType.CancelVehicleUpgrade)
                {
                    return Transaction.ZERO;
                }

                if (PurchaseType == HQPurchaseType.AccelerateVehicle
                    || PurchaseType == HQPurchaseType.AccelerateTravel)
                {
                    // An acceleration request only gets the acceleration price while construction
                    // or travel is running; otherwise it falls through to the upgrade price.
                    if (IsUnderConstruction
                        || IsTravelling)
                    {
                        // The price is computed on demand when no tick has built the transaction
                        // yet.
                        if (_accelerationTransaction == null)
                        {
                            _calcAccelerationPrice(null);
                        }

                        return _accelerationTransaction;
                    }
                }

                // Without a next level there is nothing to buy, so no price is given.
                if (!HasNextLevel)
                {
                    return null;
                }

                if (((IVehicleLevelData)NextLevel).LevelPrice == null)
                {
                    return null;
                }

                if (((IVehicleLevelData)NextLevel).LevelPrice.IsFree)
                {
                    return Transaction.ZERO;
                }

                // Otherwise the price is the next level's price, since buying this item means
                // upgrading to that level.
                return _nextLevel.LevelPrice.Price;
            }
        }

        /// <summary>
        /// Accessor for the name of a purchasable item.
        /// </summary>
        public string PurchasableName
        {
            get
            {
                return Description.Title;
            }
        }
        #endregion

        #region IVehicleAspect implementation
        public Index GridCoord
        {
            get
            {
                return new Index { column = _gridCoordX, row = _gridCoordY };
            }
            set
            {
                // A repeated coordinate is ignored, so listeners hear only real moves.
                if (value.row == _gridCoordY && value.column == _gridCoordX)
                {
                    return;
                }

                _gridCoordX = value.column;
                _gridCoordY = value.row;

                DispatchEvent(HQEvent.EVT_HQ_VEHICLE_GRID_COORD_CHANGED);
            }
        }

        /// <summary>
        /// Works like the GridCoord setter but takes the column and row separately.
        /// </summary>
        public void SetGridCoord(int columnIdx, int rowIdx)
        {
            if (rowIdx == _gridCoordY && columnIdx == _gridCoordX)
            {
                return;
            }

            _gridCoordX = columnIdx;
            _gridCoordY = rowIdx;

            DispatchEvent(HQEvent.EVT_HQ_VEHICLE_GRID_COORD_CHANGED);
        }

        /// <summary>
        /// Indicate if this vehicle is under construction currently (upgrading in phase of reconstruction...)
        /// </summary>
        public bool IsUnderConstruction
        {
            get
            {
                return RemainingTimeInSeconds > 0;
            }
        }

        /// <summary>
        /// Indicate if this vehicle is on it's way to a terrain location 
        /// </summary>
        public bool IsTravelling
        {
            get
            {
                return RemainingTravelTimeInSeconds > 0;
            }
        }

        public TransactionItem AccelerationPrice
        {
            get
            {
                // The first read builds the transaction, so the returned item always exists after
                // this call.
                if (null == _accelerationTransaction)
                {
                    _calcAccelerationPrice(null);
                }
                return null != _accelerationTransaction ? _accelerationPrice : null;
            }
        }

        /// <summary>
        /// Accessor for the market hot notification
        /// </summary>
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
        /// Accessor for the number of currencies to be collected
        /// </summary>
        public int ProductionValueToCollect
        {
            get
            {
                _prodToCollect.RandomizeCryptoKey();
                return _prodToCollect;
            }
            set
            {
                // Only changed amounts are stored and announced, so the 30-second ticks stay quiet
                // while nothing accrues.
                if (_prodToCollect == value)
                {
                    return;
                }
                _prodToCollect = value;
                DispatchEvent(HQEvent.EVT_HQ_VEHICLE_PRODUCTION_TO_COLLECT_CHANGED);
            }
        }

        /// <summary>
        /// Indicate if the current number of currencies to be collected is above (or equal to) the promotion threshold
        /// </summary>
        public bool ProductionValueToCollectShouldBePrompted
        {
            get
            {
                if (_level == null)
                    return false;
                // The amount must be positive as well as reach the threshold, so a threshold of 0
                // still needs at least 1 to prompt.
                return ProductionValueToCollect > 0 && ProductionValueToCollect >= _level.PromptCollectThreshold;
            }
        }

        public ITroopArmy Army
        {
            get { return _army; }
            set { _army = value; }
        }
        #endregion

        #region IVehicleLevel implementation
        /// <summary>
        /// Get the vehicle max count value for specified vehicle type
        /// </summary>
        public int GetVehiclesMaxCount(VehicleType vehicleType)
        {
            if (_level == null)
            {
                return 0;
            }

            return _level.GetVehiclesMaxCount(vehicleType);
        }

        /// <summary>
        /// Accessor for the vehicle max counts for all types
        /// </summary>
        public Dictionary<VehicleType, int> VehiclesMaxCounts
        {
            get
            {
                if (_level == null)
                {
                    return null;
                }

                return _level.VehiclesMaxCounts;
            }
        }

        /// <summary>
        /// Accessor for the building max count unlocked when this vehicle has reached this level
        /// </summary>
        public int BuildingsMaxCount
        {
            get
            {
                if (_level == null)
                {
                    return 0;
                }

                return _level.BuildingsMaxCount;
            }
        }

        /// <summary>
        /// Amount of xp earned when upgrading this vehicle to this level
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

        public LevelDataPrice LevelPrice
        {
            get
            {
                if (_level == null)
                {
                    return null;
                }

                // Returns the current level's price as is; the upgrade price comes from NextLevel
                // in Price.
                return _level.LevelPrice;
            }
        }

        public IList<LevelDataPrice> SalePrices
        {
            get
            {
                if (_level == null)
                {
                    return null;
                }

                return _level.SalePrices;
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

        public bool IsCurrenciesProducer
        {
            get
            {
                if (_level == null)
                {
                    return false;
                }

                return _level.IsCurrenciesProducer;
            }
        }

        public Transaction ProductionPerHour
        {
            get
            {
                if (_level == null)
                {
                    return null;
                }

                return _level.ProductionPerHour;
            }
        }

        public Transaction MaxCurrenciesStock
        {
            get
            {
                if (_level == null)
                {
                    return null;
                }

                return _level.MaxCurrenciesStock;
            }
        }

        public int PromptCollectThreshold
        {
            get
            {
                if (_level == null)
                {
                    return 0;
                }

                return _level.PromptCollectThreshold;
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

        public bool IsConstrainingVehiclesMaxCounts
        {
            get
            {
                if (_level == null)
                {
                    return false;
                }

                return _level.IsConstrainingVehiclesMaxCounts;
            }
        }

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

        public int UnlockedTroopsSlotsCount
        {
            get
            {
                // Reads _level directly, so a level must be set first.
                return _level.UnlockedTroopsSlotsCount;
            }
        }

        public int TroopsMaxCount
        {
            get
            {
                // Follows ActiveLevel, so during construction the troop limit of the previous
                // level still applies.
                return null != ActiveLevel ? ((IVehicleLevelData)ActiveLevel).TroopsMaxCount : _level.TroopsMaxCount;
            }
        }

        public int GetRequiredLevelToUnlockSlotAtIndex(int index)
        {
            return _dataVehicle.GetRequiredLevelToUnlockSlotAtIndex(index);
        }
        #endregion

        #region IVehicleData implementation

        /// <summary>
        /// Accessor for the vehicle type
        /// </summary>
        public VehicleType Type
        {
            get
            {
                if (_dataVehicle == null)
                {
                    return VehicleType.NONE;
                }

                return _dataVehicle.Type;
            }
        }

        public int GlobalMaxBuildingsCount
        {
            get
            {
                if (_dataVehicle == null)
                {
                    return 0;
                }

                return _dataVehicle.GlobalMaxBuildingsCount;
            }
        }

        public VehicleType VehicleType
        {
            get
            {
                return Type;
            }
        }

        public VehicleCateg Category
        {
            get
            {
                if (_dataVehicle == null)
                {
                    return null;
                }

                return _dataVehicle.Category;
            }
        }

        public List<VehicleLevelData> Levels
        {
            get
            {
                if (_dataVehicle == null)
                {
                    return null;
                }

                return _dataVehicle.Levels;
            }
        }

        public VehicleType MaxVehiclesCountDependent
        {
            get
            {
                if (_dataVehicle == null)
                {
                    return VehicleType.NONE;
                }

                return _dataVehicle.MaxVehiclesCountDependent;
            }
        }
        #endregion

        #region IUpgradableType interface

        /// <summary>
        /// upgradable type of this purchasable item
        /// </summary>
        public UpgradableTypeEvent.eUpgradableType UpgradableType
        {
            get { return this._upgradableType; }
            set
            {
                // The event fires only when the value actually changes; it is the Countdown setter
                // that sets NO_UPGRADABLE.
                var currentUpgradableType = this.UpgradableType;
                _upgradableType = value;
                if (currentUpgradableType == this.UpgradableType)
                {
                    return;
                }
                DispatchEvent("EVT_CHANGE_UPGRADABLE_TYPE");
            }
        }

        #endregion

        public override void Dispose()
        {
            // Cleanup runs only on the first Dispose. The next-level listener and all three
            // countdowns are detached, and each countdown is disposed, mirroring their setters.
            if (!_disposed)
            {
                if (_nextLevel != null)
                {
                    _nextLevel.RemoveEventListener(HQEvent.EVT_HQ_VEHICLE_LOCK_STATE_CHANGED, _onNextLevelLockStateChanged);
                }

                if (_countdown != null)
                {
                    _countdown.RemoveEventListener(Countdown.Event.ENDED, _onEndConstruction);
                    _countdown.RemoveTickListener(_calcAccelerationPrice);
                    _countdown.Dispose();
                    _countdown = null;
                }

                if (_countdownProd != null)
                {
                    _countdownProd.RemoveTickListener(_onProductionTick);
                    _countdownProd.Dispose();
                    _countdownProd = null;
                }

                if (_countdownMove != null)
                {
                    _countdownMove.RemoveEventListener(Countdown.Event.ENDED, _onEndTravel);
                    _countdownMove.RemoveTickListener(_calcAccelerationPrice);
                    _countdownMove.Dispose();
                    _countdownMove = null;
                }
            }
            base.Dispose();
        }

        #region Private methods

        /// <summary>
        /// The argument is replaced right away: the travel countdown is used while travelling,
        /// otherwise the construction countdown, which may be null.
        /// </summary>
        private void _calcAccelerationPrice(Countdown countdown)
        {
            countdown = IsTravelling ? _countdownMove : _countdown;
            int oldAccelerationValue = 0;
            if (_accelerationTransaction == null)
            {
                // First call: the transaction and its single strong-currency item start at 0, so
                // the first non-zero conversion counts as a change.
                _accelerationTransaction = new Transaction(
                        new List<TransactionItem>()
                        {
                            (_accelerationPrice = new TransactionItem(CurrencyType.STRONG_CURRENCY, oldAccelerationValue))
                        }
                );
            }
            else
            {
                // The previous value is kept so that only a real price change is announced
                // afterwards.
                oldAccelerationValue = (int)_accelerationPrice.Value;
            }

            var shopConvEvt = _evtShopConversion();

            // With no countdown the request asks for zero seconds, which is how a finished
            // construction or travel resets the price.
            shopConvEvt.DurationInSeconds = countdown == null ? 0 : Math.Max(0, Convert.ToInt32(countdown.GetTimeSpanToEnd().TotalSeconds));
            shopConvEvt.TransactionItem = _accelerationPrice;

            var shopEventCallback = "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_VEHICLE_UPGRADE";
            if (IsTravelling)
            {
                // Travel uses a scout-specific conversion for SCOUT vehicles and the troop
                // transport one for any other type; construction uses the vehicle upgrade
                // conversion.
                shopEventCallback = Type == VehicleType.SCOUT ? "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_SCOUT" : "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TROOP_TRANSPORT";
            }

            // The comparison below picks up any value written into _accelerationPrice while this
            // dispatch runs.
            _frontDispatcher.DispatchEvent(shopEventCallback, shopConvEvt);

            if ((int)oldAccelerationValue == (int)_accelerationPrice.Value)
            {
                // No change
                return;
            }
            // Compared as whole numbers, so fractional shifts in Value dispatch nothing.
            DispatchEvent(HQEvent.EVT_HQ_VEHICLE_ACCELERATION_PRICE_CHANGED);
        }

        /// <summary>
        /// Redispatch next level lock state changed event checking the availability of each upgradable items
        /// </summary>
        private void _onNextLevelLockStateChanged()
        {
            // Listeners of this vehicle hear the next level's lock change, and the front
            // dispatcher is asked to re-evaluate upgradable types.
            DispatchEvent(HQEvent.EVT_HQ_VEHICLE_LOCK_STATE_CHANGED);

            _frontDispatcher.DispatchEvent("EVT_CTR_CHECK_UPGRADABLE_TYPES");
        }

        private void _onEndConstruction()
        {
            // Finished is announced before the countdown is torn down, so listeners still see the
            // ended countdown on this object.
            DispatchEvent(HQEvent.EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED);

            if (_countdown != null)
            {
                _countdown.RemoveEventListener(Countdown.Event.ENDED, _onEndConstruction);
                _countdown.RemoveTickListener(_calcAccelerationPrice);
                _countdown.Dispose();
                _countdown = null;
                // With _countdown now null, the price is recomputed for zero seconds and a change
                // is announced if the price had been non-zero.
                _calcAccelerationPrice(null);
            }

            // Finishing construction can change what is upgradable, so a recheck is requested;
            // travel end does not request one.
            _frontDispatcher.DispatchEvent("EVT_CTR_CHECK_UPGRADABLE_TYPES");
        }

        private void _onEndTravel()
        {
            DispatchEvent(HQEvent.EVT_HQ_VEHICLE_TRAVEL_FINISHED);

            if (_countdownMove != null)
            {
                _countdownMove.RemoveEventListener(Countdown.Event.ENDED, _onEndTravel);
                _countdownMove.RemoveTickListener(_calcAccelerationPrice);
                _countdownMove.Dispose();
                _countdownMove = null;
                // Zeroes the acceleration price now that travel has ended, as construction end
                // does.
                _calcAccelerationPrice(null);
            }
        }

        /// <summary>
        /// Reuse the shop conversion event, reset before each use
        /// </summary>
        private ShopConversionEvent _evtShopConversion()
        {
            // The first call creates the instance with its default fields; later calls clear
            // duration and item so no value from a previous request carries over.
            if (__evtShopConversion == null)
            {
                return __evtShopConversion = new ShopConversionEvent();
            }

            __evtShopConversion.DurationInSeconds = 0;
            __evtShopConversion.TransactionItem = null;
            return __evtShopConversion;
        }

        #endregion
    }
}
