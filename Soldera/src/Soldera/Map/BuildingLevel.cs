/*
 * Wraps a level's data (an IBuildingLevelData) and forwards each data getter to it, returning
 * null, 0, false or NONE while no data is set. The one piece of state it owns is a lock flag;
 * changing it dispatches EVT_MAP_BUILDING_LOCK_STATE_CHANGED with no payload, which a Building
 * holding this level listens for and may pass on. LevelName is derived from the level index
 * instead of being read from the data.
 */
namespace SOLDERA.Map
{
    using System.Collections.Generic;

    using Com.NordeVo.Core.Event;
    using Com.NordeVo.Utility;
    using Fight;
    using Level;
    using Shop;

    /// <summary>
    /// BuildingLevel
    /// </summary>
    public class BuildingLevel : EventDispatcher,
        IBuildingLevelData, IBuildingLevel
    {
        /// <summary>
        /// Source of every forwarded value; may be null, and can be swapped through
        /// DataBuildingLevel at any time.
        /// </summary>
        private IBuildingLevelData _dataLevel;
        /// <summary>
        /// Owned by this object, not by the data; starts false, so a new level is unlocked.
        /// </summary>
        private bool               _isLocked;

        public BuildingLevel(IBuildingLevelData dataLevel)
        {
            // Uses the setter, which accepts null; the getters then return their defaults.
            DataBuildingLevel = dataLevel;
        }

        /// <summary>
        /// Set the current BuildingLevel ref.
        /// </summary>
        public IBuildingLevelData DataBuildingLevel
        {
            set
            {
                // Replacing the data raises no event, so listeners are not told when forwarded
                // values such as LevelIndex, and with it LevelName, change.
                _dataLevel = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the level is locked. This typically occurs when the user doesn't own enough building of this kind,
        /// so they cannot use this level of building or another one.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return _isLocked;
            }

            set
            {
                // Setting the same value returns early, so every dispatched event marks a real
                // change of the flag.
                if (value == _isLocked)
                {
                    return;
                }
                _isLocked = value;
                // The flag is stored before dispatch so listeners reading IsLocked during the
                // event see the new value.
                DispatchEvent(MapEvent.EVT_MAP_BUILDING_LOCK_STATE_CHANGED);
            }
        }

        /// <summary>
        /// Gets the name (ie of the level) of the building.
        /// </summary>
        public string LevelName
        {
            get
            {
                // Shows the zero-based index as a one-based number: index 0 gives "1", index 4
                // gives "5"; with no data the index is 0, so the name is "1".
                return (LevelIndex + 1).ToString();
            }
        }


        /// <summary>
        /// A description of the building type, to be displayed to the user.
        /// </summary>
        public Description Description
        {
            get
            {
                // This getter and those after it share one pattern: forward to the data when
                // present, otherwise return the empty value of the member's type.
                return _dataLevel == null
                       ? null
                       : _dataLevel.Description;
            }
        }

        public int    XpGains
        {
            get
            {
                return _dataLevel == null
                       ? 0
                       : _dataLevel.XpGains;
            }
        }

        public int    ProtectionRadius
        {
            get
            {
                return _dataLevel == null
                       ? 0
                       : _dataLevel.ProtectionRadius;
            }
        }

        public int    LevelIndex
        {
            get
            {
                return _dataLevel == null
                       ? 0
                       : _dataLevel.LevelIndex;
            }
        }

        public LevelDataPrice LevelPrice
        {
            get
            {
                return _dataLevel == null
                       ? null
                       : _dataLevel.LevelPrice;
            }
        }

        public bool   HasNextLevel
        {
            get
            {
                // False when no data is set, so a level without data reports no next level.
                return _dataLevel == null
                       ? false
                       : _dataLevel.HasNextLevel;
            }
        }

        public Transaction ProductionPerHour
        {
            get
            {
                return _dataLevel == null
                       ? null
                       : _dataLevel.ProductionPerHour;
            }
        }

        public int    UnlockedTroopsSlotsCount
        {
            get
            {
                return _dataLevel == null
                       ? 0
                       : _dataLevel.UnlockedTroopsSlotsCount;
            }
        }

        public int    TroopsMaxCount
        {
            get
            {
                return _dataLevel == null
                       ? 0
                       : _dataLevel.TroopsMaxCount;
            }
        }

        public Transaction MovingPrice
        {
            get
            {
                return _dataLevel == null
                       ? null
                       : _dataLevel.MovingPrice;
            }
        }

        public FightingAbilities           Abilities
        {
            get
            {
                return _dataLevel == null
                       ? null
                       : _dataLevel.Abilities;
            }
        }

        public IEnumerator<FightingSpecialty> Specialties
        {
            get
            {
                return _dataLevel == null
                       ? null
                       : _dataLevel.Specialties;
            }
        }

        public IEnumerator<FighterId>  FavoriteFighters
        {
            get
            {
                return _dataLevel == null
                       ? null
                       : _dataLevel.FavoriteFighters;
            }
        }

        public IEnumerator<FighterId>  WorstFighters
        {
            get
            {
                return _dataLevel == null
                       ? null
                       : _dataLevel.WorstFighters;
            }
        }

        public FighterType FighterType
        {
            get
            {
                // Falls back to NONE, the same value Building returns for this member when it has
                // no level.
                return _dataLevel == null
                       ? FighterType.NONE
                       : _dataLevel.FighterType;
            }
        }

        public Troops.TroopType   TroopType
        {
            get
            {
                return _dataLevel == null
                       ? Troops.TroopType.NONE
                       : _dataLevel.TroopType;
            }
        }

        public bool   IsBuilding
        {
            get
            {
                return _dataLevel == null
                       ? false
                       : _dataLevel.IsBuilding;
            }
        }

        public bool   IsTroop
        {
            get
            {
                return _dataLevel == null
                       ? false
                       : _dataLevel.IsTroop;
            }
        }
    }
}
