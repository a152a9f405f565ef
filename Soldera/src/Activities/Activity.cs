/*
 * Models one entry of an activity list tied to a map territory. It stores display data (type,
 * title, description, icon name and an optional countdown) and builds its unique id from the
 * territory id plus a suffix text. The nested suffix table maps each Suffix value to a lowercase
 * word. Both the constructor and the static getAllIds go through that table, so every id a
 * territory could carry can be recomputed without an instance. Action asks the map to select the
 * entry's territory, and Dispose drops the references that Action needs.
 */
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using SOLDERA.Timer;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace Activities
{
    class Activity : IDisposable, IActivity
    {
        #region Suffixes
        /// <summary>
        /// Kinds of entry one territory can carry at once. Each kind yields a different id, so a
        /// basic, a boss and a nest entry for the same territory do not collide in the manager's
        /// dictionary.
        /// </summary>
        public enum Suffix
        {
            Basic,
            Boss,
            Nest
        };

        /// <summary>
        /// Lookup from Suffix to its id text. The indexer returns null for a value that has no
        /// entry instead of throwing.
        /// </summary>
        class SuffixManager
        {
            Dictionary<Suffix, string> _suffixes;

            public string this[Suffix suffix]
            {
                get
                {
                    if (Suffixes.ContainsKey(suffix))
                    {
                        return Suffixes[suffix];
                    }

                    return null;
                }
            }

            Dictionary<Suffix, string> Suffixes
            {
                get
                {
                    // The table is filled on first access, so the indexer and enumerator never see
                    // a null dictionary.
                    if (_suffixes == null)
                    {
                        initSuffixes();
                    }

                    return _suffixes;
                }
            }

            void initSuffixes()
            {
                _suffixes = new Dictionary<Suffix, string>();

                _suffixes.Add(Suffix.Basic, "basic");
                _suffixes.Add(Suffix.Boss, "boss");
                _suffixes.Add(Suffix.Nest, "nest");
            }

            /// <summary>
            /// Exposes only the keys, which lets getAllIds walk every suffix in the table.
            /// </summary>
            public IEnumerator<Suffix> GetEnumerator()
            {
                return Suffixes.Keys.GetEnumerator();
            }
        };

        /// <summary>
        /// Shared by all instances and by the static id helpers.
        /// </summary>
        static SuffixManager Suffixes = new SuffixManager();
        #endregion
        
        IEventDispatcher        frontDispatcher;

        ITerritory              activityTerritory;
        ActivityType            activityType;
        Countdown               activityCountdown;

        /// <summary>
        /// Reused on every Action call; only its two territory fields are overwritten before each
        /// request.
        /// </summary>
        MapEvent                mapEvent = new MapEvent();

        string                  activityTitle       = string.Empty;
        string                  activityIconName    = string.Empty;
        string                  activityDescription = string.Empty;

        string                  uId                 = string.Empty;

        public Activity(IEventDispatcher frontDispatcher, ITerritory territory, Suffix suffix, ActivityType activityType, string activityTitle, string activityDescription, string activityIconName,  Countdown activityCountdown = null)
        {
            this.frontDispatcher = frontDispatcher;

            activityTerritory = territory;
            // The id is fixed at construction. With territory 42 and Suffix.Boss it becomes
            // "42_boss". A null territory gives TerritoryId -1, so the id becomes "-1_boss".
            uId = getId(TerritoryId, suffix);

            this.activityType = activityType;

            this.activityTitle = activityTitle;
            this.activityDescription = activityDescription;

            this.activityIconName = activityIconName;

            // May be null. ActivityManager treats a null countdown as untimed and lists such
            // entries before timed ones.
            this.activityCountdown = activityCountdown;
        }

        #region Public Methods and Properties
        public long TerritoryId
        {
            // Returns -1 when no territory is held, and that value then appears in the id.
            get { return activityTerritory == null ? -1 : activityTerritory.TerritoryId; }      
        }

        public ActivityType ActivityType
        {
            get { return activityType; }
        }

        public string ActivityTitle
        {
            get { return activityTitle; }
        }

        public string ActivityIconName
        {
            get { return activityIconName; }
        }

        public string ActivityDescription
        {
            get { return activityDescription; }
        }

        public Countdown ActivityCountdown
        {
            get { return activityCountdown; }
        }

        public string UniqueId
        {
            get { return uId; }
        }

        /// <summary>
        /// Only the movement, ready, boss, nest and building-upgrade types react. For them, the
        /// territory is copied into the reused event, and selection is requested from the map
        /// controller with the activities list as source. Other types do nothing, and so does an
        /// instance that is disposed or has no dispatcher.
        /// </summary>
        public void Action()
        {
            if (isTerritoryActivity && activityTerritory != null && frontDispatcher != null)
            {
                mapEvent.Territory      = activityTerritory;
                mapEvent.TerritoryID    = activityTerritory.TerritoryId;

                MapController.Instance.RequestSelection(mapEvent, MapSelectionSource.ACTIVITIES);
            }
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Builds territoryId + "_" + suffix text. If the suffix has no table entry, it logs and
        /// returns the bare territory id, for example "42".
        /// </summary>
        static string getId(long territoryId, Suffix suffix)
        {
            string suffixStr = Suffixes[suffix];

            if (suffixStr != null)
            {
                return "" + territoryId + "_" + suffixStr;
            }
            else
            {
                Debug.Log("The provided suffix was not found in dictionary: " + suffix);
                return "" + territoryId;
            }
        }

        /// <summary>
        /// Returns every id an activity of this territory could have: one per suffix plus the bare
        /// id. For territory 42 the list holds "42_basic", "42_boss" and "42_nest", and finally
        /// "42". CmdActivities uses this to remove all of them before rebuilding.
        /// </summary>
        public static List<string> getAllIds(long territoryId)
        {
            List<string> list = new List<string>();

            IEnumerator<Suffix> enumerator = Suffixes.GetEnumerator();
            enumerator.Reset();

            while (enumerator.MoveNext())
            {
                list.Add(getId(territoryId, enumerator.Current));
            }

            list.Add(territoryId.ToString());

            return list;
        }

        /// <summary>
        /// True for the types that point at a territory; Action uses it to decide whether a map
        /// selection applies.
        /// </summary>
        bool isTerritoryActivity
        {
            get
            {
                return (
                    activityType == ActivityType.SCOUT_MOOVING ||
                    activityType == ActivityType.TROOPS_MOOVING ||
                    activityType == ActivityType.SCOUT_READY ||
                    activityType == ActivityType.BOSS_LOCATED ||
                    activityType == ActivityType.NEST_LOCATED ||
                    activityType == ActivityType.TROOPS_READY ||
                    activityType == ActivityType.BUILDING_UPGRADING
                );
            }
        }
        #endregion    

        /// <summary>
        /// Drops the dispatcher, event and territory, so Action does nothing afterwards. The
        /// display strings, id and countdown stay readable.
        /// </summary>
        public void Dispose()
        {
            frontDispatcher     = null;

            mapEvent            = null;

            activityTerritory   = null;
        }
    }
}
