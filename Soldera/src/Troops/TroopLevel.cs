/*
 * TroopLevel wraps one ITroopLevelData entry and passes each query through to it, returning 0,
 * false, null or NONE while the data is null. It also keeps a lock flag that exists only on this
 * object and is never read from the data. Changing that flag raises EVT_TROOP_LOCK_STATE_CHANGED,
 * which a Troop holding this level as its next level relays along with an upgradable-type recheck.
 */
using System.Collections.Generic;

using Com.NordeVo.Core.Event;
using Com.NordeVo.Core;
using Com.NordeVo.Utility;

using Fight;
using Level;
using Shop;

namespace Troops
{
    public class TroopLevel : EventDispatcher, IFighter, IFighterFavorites, IFighterId, ITroopLevelData, ITroopLevel
    {
        /// <summary>
        /// May be null; each getter below checks for that before reading it.
        /// </summary>
        private ITroopLevelData _dataTroopLevel;
        /// <summary>
        /// Starts unlocked and is changed only through the IsLocked setter.
        /// </summary>
        private bool _isLocked = false;

        public TroopLevel(ITroopLevelData dataTroopLevel)
        {
            DataTroopLevel = dataTroopLevel;
        }

        /// <summary>
        /// Write-only. Replacing the data raises no event, so listeners are not told that values
        /// such as LevelIndex changed.
        /// </summary>
        public ITroopLevelData DataTroopLevel
        {
            set
            {
                _dataTroopLevel = value;
            }
        }

        public int XpGains
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return 0;
                }

                return _dataTroopLevel.XpGains;
            }
        }

        /// <summary>
        /// Null data also yields 0, so a level without data looks the same as the first level.
        /// </summary>
        public int LevelIndex
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return 0;
                }

                return _dataTroopLevel.LevelIndex;
            }
        }

        /// <summary>
        /// One-based display name built from the index: index 0 gives "1" and index 4 gives "5".
        /// Null data also gives "1".
        /// </summary>
        public string LevelName
        {
            get
            {
                return (LevelIndex + 1).ToString();
            }
        }

        public LevelDataPrice LevelPrice
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return null;
                }

                return _dataTroopLevel.LevelPrice;
            }
        }

        public bool HasNextLevel
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return false;
                }

                return _dataTroopLevel.HasNextLevel;
            }
        }

        public Transaction Production
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return null;
                }

                return _dataTroopLevel.Production;
            }
        }

        public Description Description
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return null;
                }

                return _dataTroopLevel.Description;
            }
        }

        /// <summary>
        /// Taken from the level data itself, unlike Troop.TroopType, which uses the troop-wide
        /// Type.
        /// </summary>
        public TroopType TroopType
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return TroopType.NONE;
                }

                return _dataTroopLevel.TroopType;
            }
        }

        public Transaction RecruitPrice
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return null;
                }

                return _dataTroopLevel.RecruitPrice;
            }
        }

        public int InfluencePoints
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return 0;
                }

                return _dataTroopLevel.InfluencePoints;
            }
        }

        public FightingAbilities Abilities
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return null;
                }

                return _dataTroopLevel.Abilities;
            }
        }

        public IEnumerator<FightingSpecialty> Specialties
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return null;
                }

                return _dataTroopLevel.Specialties;
            }
        }

        public IEnumerator<FighterId> FavoriteFighters
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return null;
                }

                return _dataTroopLevel.FavoriteFighters;
            }
        }

        public IEnumerator<FighterId> WorstFighters
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return null;
                }

                return _dataTroopLevel.WorstFighters;
            }
        }

        public FighterType FighterType
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return FighterType.NONE;
                }

                return _dataTroopLevel.FighterType;
            }
        }

        public bool IsBuilding
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return false;
                }

                return _dataTroopLevel.IsBuilding;
            }
        }

        public bool IsTroop
        {
            get
            {
                if (_dataTroopLevel == null)
                {
                    return false;
                }

                return _dataTroopLevel.IsTroop;
            }
        }

        /// <summary>
        /// The setter returns early when the value is unchanged, so the event fires only on a real
        /// transition between locked and unlocked.
        /// </summary>
        public bool IsLocked
        {
            get { return _isLocked; }
            set
            {
                if (value == _isLocked)
                {
                    return;
                }

                _isLocked = value;
                DispatchEvent("EVT_TROOP_LOCK_STATE_CHANGED");
            }
        }
    }
}
