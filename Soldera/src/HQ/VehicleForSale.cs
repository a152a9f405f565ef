/*
 * Presents one vehicle type as a shop entry. Static vehicle data and a single VehicleLevel sit
 * behind null-safe accessors that fall back to defaults, such as 0, false, null or "1", when no
 * level is set. The owned and maximum counts decide which sale price applies and feed the lock
 * state. IsLocked is true when the level is locked or the count is full, and
 * EVT_HQ_VEHICLE_LOCK_STATE_CHANGED is dispatched only when a change can alter that result. Grid
 * coordinates are kept separately and announce their own changes, and Dispose detaches the
 * listener placed on the level.
 */
using System;
using System.Collections.Generic;
using Level;
using SOLDERA.Primitive;
using Index = SOLDERA.Primitive.Index;
using Shop;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Utility;

namespace HQ
{
    /// <summary>
    /// Inherits DispatchEvent and Dispose from EventDispatcher, and the _disposed flag that Dispose
    /// reads.
    /// </summary>
    public class VehicleForSale : EventDispatcher, IVehicleForSale, IPurchasable
    {
        #region Attributes

        /// <summary>
        /// The level whose data all the level accessors forward to; while it is set, this instance
        /// listens on it for lock state changes.
        /// </summary>
        protected VehicleLevel _level;
        protected IVehicleData _dataVehicle;
        /// <summary>
        /// Together with _currentCount this decides IsMaxCountReached; both start at 0, so the flag
        /// is true until a larger maximum is set.
        /// </summary>
        protected int _maxCount;
        protected int _currentCount;
        /// <summary>
        /// Int32.MinValue marks "no coordinate yet", so the first real coordinate always differs
        /// and dispatches a change.
        /// </summary>
        private int _gridCoordX = Int32.MinValue;
        private int _gridCoordY = Int32.MinValue;

        #endregion

        #region Constructor

        /// <summary>
        /// Level is assigned first so that the listener exists before the counts are applied. The
        /// count setters may dispatch a lock change here; for example, MaxOwnedCount going from 0
        /// to 5 flips IsMaxCountReached from true to false. No outside listener can have subscribed
        /// yet.
        /// </summary>
        public VehicleForSale(IVehicleData dataVehicle, VehicleLevel level, int maxCount, int currentCount)
        {
            Level = level;
            DataVehicle = dataVehicle;
            MaxOwnedCount = maxCount;
            CurrentOwnedCount = currentCount;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Accessor for Level data
        /// </summary>
        public virtual VehicleLevel Level
        {
            set
            {
                // Detach from the previous level so lock changes from a level no longer in use are
                // not re-dispatched.
                if (_level != null)
                {
                    _level.RemoveEventListener(HQEvent.EVT_HQ_VEHICLE_LOCK_STATE_CHANGED, _onLevelLockStateChanged);
                }

                _level = value;
                // A null value is dereferenced here, so only a real level can be assigned.
                _level.AddEventListener(HQEvent.EVT_HQ_VEHICLE_LOCK_STATE_CHANGED, _onLevelLockStateChanged);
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
        /// Get the vehicle max count value for specified vehicle type
        /// </summary>
        public int GetVehiclesMaxCount(VehicleType vehicleType)
        {
            // A missing level yields 0, meaning no vehicle of this type is allowed.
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
        /// Accessor for Unlocks data
        /// </summary>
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
                    // With no level the name falls back to "1", not to an empty or null string.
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

                // A level with no price table yields no price, the same as a missing level.
                if (_level.SalePrices == null)
                {
                    return null;
                }

                // The price depends on how many of this vehicle are already owned: each further
                // purchase reads the next entry of the sale price list.
                int levelPriceIdx = CurrentOwnedCount;
                // Once owned copies run past the table, the last price is reused. For example,
                // with 3 prices and 5 owned the index is clamped from 5 to 2; with 0 owned it is
                // 0.
                if (levelPriceIdx >= _level.SalePrices.Count)
                {
                    levelPriceIdx = _level.SalePrices.Count - 1;
                }

                return _level.SalePrices[levelPriceIdx];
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

        /// <summary>
        /// Accessor for the price of a purchasable item.
        /// </summary>
        public Transaction Price
        {
            get
            {
                if (LevelPrice == null)
                {
                    return null;
                }

                // A free level reports the shared zero transaction instead of whatever Price
                // holds.
                if (LevelPrice.IsFree)
                {
                    return Transaction.ZERO;
                }

                return LevelPrice.Price;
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

        /// <summary>
		/// Indicate if there is a next level for this vehicle
        /// </summary>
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

        /// <summary>
		/// Indicate if this vehicle brings currencies to the base
        /// </summary>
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

        /// <summary>
        /// Currencies produced within 1 working hour
        /// </summary>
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

        /// <summary>
        /// Maximum currencies that can be produced non-stop
        /// </summary>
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

        /// <summary>
        /// Currencies amount to reach to start prompt collect
        /// </summary>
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

        /// <summary>
        /// UI bonus
        /// </summary>
        public int UnlockedTroopsSlotsCount
        {
            // Unlike the accessors above, this reads _level without a fallback, so a level must be
            // set before it is used.
            get { return _level.UnlockedTroopsSlotsCount; }
        }

        public int TroopsMaxCount
        {
            get { return _level.TroopsMaxCount; }
        }

        public int GetRequiredLevelToUnlockSlotAtIndex(int index)
        {
            return _dataVehicle.GetRequiredLevelToUnlockSlotAtIndex(index);
        }
        #endregion

        #region IVehicleData implementation

        /// <summary>
        /// Indicate if this vehicle type is locked for the player
        /// </summary>
        public bool IsLocked
        {
            get
            {
                // The level's own lock is checked first; the max count only matters when the level
                // is unlocked.
                bool locked = false;

                if (_level != null)
                {
                    locked = _level.IsLocked;
                }

                if (locked)
                {
                    return locked;
                }

                // For example, with 2 owned and a maximum of 2 the vehicle reads as locked even
                // though its level is unlocked.
                return IsMaxCountReached;
            }
        }

        /// <summary>
        /// Flag to use when the vehicle is unavailable for purchase because the max count is reached
        /// </summary>
        public bool IsLockedBecauseOfMaxCountReached
        {
            get
            {
                bool locked = false;

                if (_level != null)
                {
                    locked = _level.IsLocked;
                }

                // A locked level takes precedence: the result is true only when the level is open
                // and the count alone blocks the purchase.
                if (locked)
                {
                    return false;
                }
                return IsMaxCountReached;
            }
        }

        /// <summary>
        /// Accessor for the owned count
        /// </summary>
        public int CurrentOwnedCount
        {
            get
            {
                return _currentCount;
            }
            set
            {
                // Assigning an unchanged count does nothing and dispatches nothing.
                if (_currentCount == value)
                {
                    return;
                }

                // The full flag is captured before the write so that only a crossing of the limit
                // is reported. For example, with max 3, going from 2 to 3 flips false to true and
                // dispatches, while going from 3 to 4 does not.
                bool oldMaxCountReached = IsMaxCountReached;

                // Update property value
                _currentCount = value;

                // Update state depending on the max count state changes
                if (oldMaxCountReached == IsMaxCountReached)
                {
                    return;
                }

                // While the level is locked, IsLocked stays true whatever the count, so no change
                // is reported.
                if (_level != null && !_level.IsLocked)
                {
                    DispatchEvent(HQEvent.EVT_HQ_VEHICLE_LOCK_STATE_CHANGED);
                }
            }
        }

        /// <summary>
        /// Accessor for the owned max
        /// </summary>
        public int MaxOwnedCount
        {
            get
            {
                return _maxCount;
            }
            set
            {
                // The same crossing rule applies as for CurrentOwnedCount: with 3 owned, raising
                // the max from 3 to 4 clears the full flag and dispatches when the level is
                // unlocked.
                if (_maxCount == value)
                {
                    return;
                }

                bool oldMaxCountReached = IsMaxCountReached;

                // Update property value
                _maxCount = value;

                // Update state depending on the max count state changes
                if (oldMaxCountReached == IsMaxCountReached)
                {
                    return;
                }

                if (_level != null && !_level.IsLocked)
                {
                    DispatchEvent(HQEvent.EVT_HQ_VEHICLE_LOCK_STATE_CHANGED);
                }
            }
        }

        /// <summary>
        /// Flag to use when checking if the vehicle number is already full
        /// </summary>
        public bool IsMaxCountReached
        {
            get
            {
                // A maximum of 0 or below always reads as full, including with 0 owned.
                return (_currentCount >= _maxCount);
            }
        }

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

        /// <summary>
        /// Every vehicle offered for sale can be dragged on the grid.
        /// </summary>
        public bool IsMovableOnGrid
        {
            get { return true; }
        }

        public Index GridCoord
        {
            get
            {
                return new Index { column = _gridCoordX, row = _gridCoordY };
            }
            set
            {
                // Reassigning the same cell is ignored, so listeners only hear about real moves.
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
        #endregion


        public override void Dispose()
        {
            // The listener is removed only on the first Dispose and only if a level was ever set;
            // the base Dispose runs in either case.
            if (!_disposed && _level != null)
            {
                _level.RemoveEventListener(HQEvent.EVT_HQ_VEHICLE_LOCK_STATE_CHANGED, _onLevelLockStateChanged);
            }
            base.Dispose();
        }

        #region Private methods

        /// <summary>
        /// Redispatch lock state changed event
        /// </summary>
        protected void _onLevelLockStateChanged()
        {
            // When the count is full, IsLocked is already true whatever the level says, so a level
            // lock change cannot alter it and is not forwarded.
            if (IsMaxCountReached)
            {
                return;
            }
            DispatchEvent(HQEvent.EVT_HQ_VEHICLE_LOCK_STATE_CHANGED);
        }

        #endregion
    }
}
