/*
 * Represents one building on the map by wrapping a BuildingLevel: most getters forward to that
 * level and fall back to null, 0, false, NONE or "1" when no level is set. On top of the level it
 * keeps an owned count and a maximum, and derives its lock state from both: a locked level wins,
 * otherwise reaching the maximum locks it. Changes from either source reach listeners as
 * EVT_MAP_BUILDING_LOCK_STATE_CHANGED, but each source dispatches only when the other is not
 * already forcing the lock, so a forwarded event marks a change that IsLocked can show. The Level
 * setter attaches the level listener and Dispose detaches it.
 */
namespace SOLDERA.Map
{
    using System.Collections.Generic;
    using System.Linq;

    using Com.NordeVo.Core.Event;
    using Com.NordeVo.Utility;
    using Fight;
    using Level;
    using Shop;
    using Troops;

    /// <summary>
    /// Describes a building, as returned by the server.
    /// </summary>
    public class Building : EventDispatcher,
        IBuildingLevelData, IBuilding, IBuildingLevel, IPurchasable
    {
        /// <summary>
        /// Level whose data the getters forward to; this object stays subscribed to its lock-state
        /// event while it is held here, so replace it only through Level.
        /// </summary>
        protected BuildingLevel _level;

        /// <summary>
        /// Both counts start at 0, and IsMaxCountReached compares current &gt;= max, so a building
        /// whose counts were never set reports the max as reached and IsLocked returns true.
        /// </summary>
        protected int           _maxCount;
        /// <summary>
        /// Changed only through CurrentOwnedCount, and only a change that flips IsMaxCountReached
        /// can raise an event.
        /// </summary>
        protected int           _currentCount;

        /// <summary>
        /// Stored as given with no event; Dispose sets it back to null.
        /// </summary>
        protected ITerritory    _territory;

        public Building(BuildingLevel level)
        {
            // Goes through the Level setter so the lock-state listener is attached from
            // construction on; the level passed in must therefore not be null.
            Level = level;
        }

        /// <summary>
        /// Set the current level of the building.
        /// </summary>
        public virtual BuildingLevel Level
        {
            set
            {
                if (_level != null)
                {
                    // Detach from the old level first, otherwise its later lock changes would
                    // still be forwarded by this building.
                    _level.RemoveEventListener(MapEvent.EVT_MAP_BUILDING_LOCK_STATE_CHANGED, _onLevelLockStateChanged);
                }
                _level = value;
                // Calls into the new value directly, so a null level cannot be set here.
                _level.AddEventListener(MapEvent.EVT_MAP_BUILDING_LOCK_STATE_CHANGED, _onLevelLockStateChanged);
            }
        }

        /// <summary>
        /// Get, set the territory ref of this building.
        /// </summary>
        public virtual ITerritory  Territory
        {
            get
            {
                return _territory;
            }

            set
            {
                _territory = value;
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether the max count is reached.
        /// </summary>
        public bool IsMaxCountReached
        {
            get
            {
                // Example: with max 3, counts 0 to 2 give false and 3 or more give true; a max of
                // 0 gives true for any non-negative count.
                return _currentCount >= _maxCount;
            }
        }

        /// <summary>
        /// Defines the current max owned count.
        /// </summary>
        public int CurrentOwnedCount
        {
            set
            {
                if (_currentCount == value)
                {
                    return;
                }
                // Capture the old result so an event fires only when the count crosses the max:
                // with max 3, going from 2 to 3 flips false to true and may dispatch, while going
                // from 3 to 4 stays true and returns early.
                bool previousMaxCountReached = IsMaxCountReached;
                _currentCount = value;
                if (previousMaxCountReached == IsMaxCountReached)
                {
                    return;
                }

                // A locked level already makes IsLocked true whatever the count, so crossing the
                // max changes nothing visible and no event is sent.
                if (_level != null && _level.IsLocked == false)
                {
                    DispatchEvent(MapEvent.EVT_MAP_BUILDING_LOCK_STATE_CHANGED);
                }
            }
            get
            {
                return _currentCount;
            }
        }

        /// <summary>
        /// Defines the max owned count.
        /// </summary>
        public int MaxOwnedCount
        {
            set
            {
                if (_maxCount == value)
                {
                    return;
                }
                // Same crossing test as the owned count: with current 3, lowering the max from 4
                // to 3 flips to reached and raising it back to 4 flips again; each flip dispatches
                // unless the level is locked.
                bool previousMaxCountReached = IsMaxCountReached;
                _maxCount = value;
                if (previousMaxCountReached == IsMaxCountReached)
                {
                    return;
                }

                if (_level != null && _level.IsLocked == false)
                {
                    DispatchEvent(MapEvent.EVT_MAP_BUILDING_LOCK_STATE_CHANGED);
                }
            }
            get
            {
                return _maxCount;
            }
        }

        /// <summary>
        /// If true, the building is locked because it already reached its max count.
        /// </summary>
        public virtual bool IsLockedBecauseOfMaxCountReached
        {
            get
            {
                // True only when the max-count rule is what locks the building: a locked level
                // takes precedence and makes this false even when the count is at the max.
                return (_level == null || _level.IsLocked == false) && IsMaxCountReached;
            }
        }

        /// <summary>
        /// The active level matching with the building level.
        /// </summary>
        public virtual IBuildingLevel ActiveLevel
        {
            get
            {
                // The building itself serves as the active level, since it implements
                // IBuildingLevel by forwarding to the wrapped level.
                return this;
            }
        }

        /// <summary>
        /// The price parameter of the building.
        /// </summary>
        public virtual Transaction  Price
        {
            get
            {
                // Null when there is no level price, Transaction.ZERO when that price is flagged
                // free, otherwise the level's own price.
                return LevelPrice == null
                       ? null
                       : LevelPrice.IsFree
                         ? Transaction.ZERO
                         : LevelPrice.Price;
            }
        }

        /// <summary>
        /// The purchasable name from IPurchasable.
        /// </summary>
        public string PurchasableName
        {
            get
            {
                return Description.Title;
            }
        }

        /// <summary>
        /// Indicates whether this building is locked.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                // The level decides first; only when it is absent or unlocked does the max-count
                // rule apply, so the result is level locked OR max reached.
                bool locked = false;
                if(_level != null)
                {
                    locked = _level.IsLocked;    
                }
                
                if(locked)
                {
                    return locked;
                }

                return IsMaxCountReached;
            }
        }

        /// <summary>
        /// Gets the name of the level.
        /// </summary>
        public string LevelName
        {
            get
            {
                // With no level this matches BuildingLevel.LevelName for index 0, which is also
                // "1".
                return _level == null
                       ? "1"
                       : _level.LevelName;
            }
        }

        // Accessors to BuildingLevel

        /// <summary>
        /// Gets the Description of the level.
        /// </summary>
        public Description Description
        {
            get
            {
                // This and the following getters forward to the level and return null, 0, false or
                // NONE when there is none, so callers get a value of the member's type instead of
                // an exception.
                return _level == null
                       ? null
                       : _level.Description;
            }
        }

        public int ProtectionRadius
        {
            get
            {
                return _level == null
                       ? 0
                       : _level.ProtectionRadius;
            }
        }

        public int    XpGains
        {
            get
            {
                return _level == null
                       ? 0
                       : _level.XpGains;
            }
        }

        public int    LevelIndex
        {
            get
            {
                return _level == null
                       ? 0
                       : _level.LevelIndex;
            }
        }

        public LevelDataPrice LevelPrice
        {
            get
            {
                return _level == null
                       ? null
                       : _level.LevelPrice;
            }
        }

        public bool   HasNextLevel
        {
            get
            {
                return _level == null
                       ? false
                       : _level.HasNextLevel;
            }
        }

        public Transaction ProductionPerHour
        {
            get
            {
                return _level == null
                       ? null
                       : _level.ProductionPerHour;
            }
        }

        public int    UnlockedTroopsSlotsCount
        {
            get
            {
                return _level == null
                       ? 0
                       : _level.UnlockedTroopsSlotsCount;
            }
        }

        public int    TroopsMaxCount
        {
            get
            {
                return _level == null
                       ? 0
                       : _level.TroopsMaxCount;
            }
        }

        public Transaction MovingPrice
        {
            get
            {
                return _level == null
                       ? null
                       : _level.MovingPrice;
            }
        }

        public FightingAbilities           Abilities
        {
            get
            {
                return _level == null
                       ? null
                       : _level.Abilities;
            }
        }

        public IEnumerator<FightingSpecialty> Specialties
        {
            get
            {
                return _level == null
                       ? null
                       : _level.Specialties;
            }
        }

        public IEnumerator<FighterId>  FavoriteFighters
        {
            get
            {
                return _level == null
                       ? null
                       : _level.FavoriteFighters;
            }
        }

        public IEnumerator<FighterId>  WorstFighters
        {
            get
            {
                return _level == null
                       ? null
                       : _level.WorstFighters;
            }
        }

        public FighterType FighterType
        {
            get
            {
                return _level == null
                       ? FighterType.NONE
                       : _level.FighterType;
            }
        }

        public TroopType   TroopType
        {
            get
            {
                return _level == null
                       ? TroopType.NONE
                       : _level.TroopType;
            }
        }
        public bool   IsBuilding
        {
            get
            {
                return _level == null
                       ? false
                       : _level.IsBuilding;
            }
        }

        public bool    IsTroop
        {
            get
            {
                return _level == null
                       ? false
                       : _level.IsTroop;
            }
        }

        /// <summary>
        /// Garbage
        /// </summary>
        public override void Dispose()
        {
            // The guard skips listener removal and the territory reset on a repeated call;
            // base.Dispose still runs each time.
            if (!_disposed)
            {
                if (_level != null)
                {
                    _level.RemoveEventListener(MapEvent.EVT_MAP_BUILDING_LOCK_STATE_CHANGED, _onLevelLockStateChanged);
                }
                _territory = null;
            }
            base.Dispose();
        }

        protected virtual void _onLevelLockStateChanged()
        {
            // When the max count is reached the building is locked whatever the level says, so a
            // level lock change is not forwarded; otherwise IsLocked follows the level and
            // listeners are told.
            if(!IsMaxCountReached)
            {
                DispatchEvent(MapEvent.EVT_MAP_BUILDING_LOCK_STATE_CHANGED);
            }
        }
    }
}
