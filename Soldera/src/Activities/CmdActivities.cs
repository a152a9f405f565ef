/*
 * Turns map events into activity list entries. On each MapEvent it removes every entry the
 * territory might have, then recreates entries from the territory's current state. That means a
 * basic entry for scouting, troop and building-upgrade states, plus boss or nest entries for
 * territories holding those enemies. Boss and nest entries need the enemy's countdown. When it is
 * not yet set, the territory waits in a pending list, and the entry is created once the enemy
 * signals that its timer began. Entries the manager refuses, as duplicates or for an empty id, are
 * disposed here.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using System.Collections.Generic;
using Troops;
using UnityEngine;

namespace Activities
{
    class CmdActivities : BasicController
    {
        IActivityManager                activityManager;
        Com.NordeVo.Localization.ILocalizer localizer;
        IEventDispatcher                frontDispatcher;
        /// <summary>
        /// Replaced by every MapEvent handled. createBasicActivity reads its territory data from
        /// this field.
        /// </summary>
        MapEvent                        mapEvent = new MapEvent();

        /// <summary>
        /// Territory being finished by endCreateBossActivity. It is set just before that call and
        /// cleared at its end, so a later timer event finds it null and scans the pending list.
        /// </summary>
        ITerritory                      bossTerritory;
        ITerritory                      nestTerritory;
        /// <summary>
        /// Territories whose enemy had no countdown yet. An entry leaves the list when the scan
        /// finds its countdown, or when the matching create method runs again with the countdown
        /// already set.
        /// </summary>
        List<ITerritory>                pendingBossTerritories = new List<ITerritory>();
        List<ITerritory>                pendingNestTerritories = new List<ITerritory>();

        public CmdActivities(IActivityManager i_activityManager, Com.NordeVo.Localization.ILocalizer i_localizer, IEventDispatcher i_frontDispatcher) : base()
        {            
            localizer = i_localizer;
            activityManager = i_activityManager;
            frontDispatcher = i_frontDispatcher;
        }
        
        #region Internal methods

        /// <summary>
        /// Ignores null data and any payload that is not a MapEvent.
        /// </summary>
        public override void HandleEvent(string eventType, IEventData data)
        {
            if (data == null)
            {
                return;
            }

            if (data is MapEvent)
            {
                mapEvent = data as MapEvent;

                // Clears the old state first. Every id this territory could have is removed, so
                // the entries built below replace the previous ones instead of being refused as
                // duplicates. Removing an absent id does nothing.
                List<string> ids = Activity.getAllIds(mapEvent.TerritoryID);

                for (int i = 0; i < ids.Count; i++)
                {
                    activityManager.RemoveActivity(ids[i]);
                }

                // Holds only the entries this method adds itself; boss and nest entries are added
                // by their own methods inside the state-change branch.
                List<Activity> activities = new List<Activity>();

                if (isValidTerritoryStateChangedActivity(eventType, mapEvent.Territory))
                    activities.AddRange(createTerritoryStateChangedActivitiesFrom(mapEvent));
                else if (isValidBuildingUpgradedActivity(eventType))
                    activities.Add(createBasicActivity(mapEvent.Territory));

                for (int j = 0; j < activities.Count; j++)
                {
                    // The manager keeps nothing it refuses, so the refused entry is disposed here.
                    if (!activityManager.AddActivity(activities[j]))
                    {
                        activities[j].Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// True for a state-change event on a territory in one of five states. HOSTILE_ZONE is
        /// among them, but createTerritoryStateChangedActivitiesFrom builds no basic entry for it,
        /// so that state yields only boss or nest entries.
        /// </summary>
        bool isValidTerritoryStateChangedActivity(string eventType, ITerritory territory)
        {
            if(territory != null && eventType == "EVT_MAP_TERRITORY_STATE_CHANGED")
            {
                if (
                    territory.TerritoryStateType == TerritoryStateType.SCOUT_VEHICLE_COMING || 
                    territory.TerritoryStateType == TerritoryStateType.SCOUTED || 
                    territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE ||
                    territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING ||
                    territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED
                )
                {
                    return true;
                }
            }

            return false;
        }

        bool isValidBuildingUpgradedActivity(string eventType)
        {
            return eventType == "EVT_MAP_BUILDING_UPGRADE_STARTED";
        }

        /// <summary>
        /// Boss and nest entries are skipped in the SCOUTED state, and the basic entry is skipped
        /// in HOSTILE_ZONE. Example: a boss territory 42 in HOSTILE_ZONE_TROOPS_COMING with its
        /// countdown set ends up with both "42_boss" and "42_basic".
        /// </summary>
        List<Activity> createTerritoryStateChangedActivitiesFrom(MapEvent mapEvent)
        {
            List<Activity> resultActivities = new List<Activity>();

            if(mapEvent.Territory.Enemy != null && mapEvent.Territory.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS && mapEvent.Territory.TerritoryStateType != TerritoryStateType.SCOUTED)
            {
                createBossActivity(mapEvent.Territory);

            }

            if(mapEvent.Territory.Enemy != null && mapEvent.Territory.Enemy.EnemyType == EnemyType.ZOMBIE_NEST && mapEvent.Territory.TerritoryStateType != TerritoryStateType.SCOUTED)
            {
                createNestActivity(mapEvent.Territory);
            }

            if (mapEvent.Territory.TerritoryStateType != TerritoryStateType.HOSTILE_ZONE)
            {
                resultActivities.Add(createBasicActivity(mapEvent.Territory));
            }

            return resultActivities;
        }

        /// <summary>
        /// Boss territories waiting for their timer are kept in a pending list, so several bosses
        /// can wait at once.
        /// </summary>
        void createBossActivity(ITerritory territory)
        {
            if(territory.Enemy.EnemyCountdown == null)
            {
                Debug.LogWarning("createBossActivity countdown is null");
            }

            // Without a countdown, the territory is queued once and the handler is subscribed to
            // the enemy's timer event. With a countdown, the territory is taken off the queue and
            // finished at once.
            if (territory.Enemy.EnemyCountdown == null)
            {
                if (!pendingBossTerritories.Contains(territory))
                {
                    pendingBossTerritories.Add(territory);
                }
                territory.Enemy.AddEventListener("EVT_ENEMY_TIMER_BEGAN", endCreateBossActivity);
            }
            else
            {
                pendingBossTerritories.Remove(territory);
                bossTerritory = territory;
                // Passing null is harmless because the handler never reads its argument.
                endCreateBossActivity(null);
            }   
        }

        /// <summary>
        /// Has two paths. When called with bossTerritory set, it unsubscribes from that enemy's
        /// timer event and adds a BOSS_LOCATED entry. When called with it null, as from a timer
        /// event, it scans the pending list and finishes every boss whose countdown is now present.
        /// </summary>
        void endCreateBossActivity(IEventData eventData)
        {
            if (bossTerritory == null)
            {
                // Walks backwards so RemoveAt does not shift the indices still to visit. Each
                // recursive call clears bossTerritory again, letting the scan continue to the next
                // match.
                for (int i = pendingBossTerritories.Count - 1; i >= 0; i--)
                {
                    if (pendingBossTerritories[i].Enemy != null && pendingBossTerritories[i].Enemy.EnemyCountdown != null)
                    {
                        bossTerritory = pendingBossTerritories[i];
                        pendingBossTerritories.RemoveAt(i);
                        endCreateBossActivity(null);
                    }
                }
                return;
            }
            bossTerritory.Enemy.RemoveEventListener("EVT_ENEMY_TIMER_BEGAN", endCreateBossActivity);

            string activityTitle = localizer.GetLocalizedText("ACTIVITY_BOSS_LOCATED_TITLE", "Boss located !");

            // The icon name is the prefix plus the enemy's boss index; for example, index 3 gives
            // "icon_boss_3". The countdown is the enemy's, so the manager orders this entry by the
            // boss timer.
            Activity activity = new Activity(frontDispatcher, bossTerritory, Activity.Suffix.Boss, ActivityType.BOSS_LOCATED, activityTitle, string.Empty, "icon_boss_" + bossTerritory.Enemy.ZombieBossIndex, bossTerritory.Enemy.EnemyCountdown);

            // Refused when an entry with the same territory-plus-"_boss" id is already listed.
            if (!activityManager.AddActivity(activity))
            {
                activity.Dispose();
            }

            // Cleared so that the next timer event looks the boss up in the pending list.
            bossTerritory = null;
        }

        /// <summary>
        /// Same deferred pattern as the boss entry, with its own pending list and suffix.
        /// </summary>
        void createNestActivity(ITerritory territory)
        {
            if (territory.Enemy.EnemyCountdown == null)
            {
                Debug.LogWarning("createNestActivity countdown is null");
            }

            if (territory.Enemy.EnemyCountdown == null)
            {
                if (!pendingNestTerritories.Contains(territory))
                {
                    pendingNestTerritories.Add(territory);
                }
                territory.Enemy.AddEventListener("EVT_ENEMY_TIMER_BEGAN", endCreateNestActivity);
            }
            else
            {
                pendingNestTerritories.Remove(territory);
                nestTerritory = territory;
                endCreateNestActivity(null);
            }
        }

        /// <summary>
        /// Mirrors endCreateBossActivity. It either finishes the current nest territory or, when
        /// none is set, scans backwards for every pending nest whose countdown has appeared.
        /// </summary>
        void endCreateNestActivity(IEventData eventData)
        {
            if (nestTerritory == null)
            {
                for (int i = pendingNestTerritories.Count - 1; i >= 0; i--)
                {
                    if (pendingNestTerritories[i].Enemy != null && pendingNestTerritories[i].Enemy.EnemyCountdown != null)
                    {
                        nestTerritory = pendingNestTerritories[i];
                        pendingNestTerritories.RemoveAt(i);
                        endCreateNestActivity(null);
                    }
                }
                return;
            }
            nestTerritory.Enemy.RemoveEventListener("EVT_ENEMY_TIMER_BEGAN", endCreateNestActivity);

            string activityTitle = localizer.GetLocalizedText("ACTIVITY_NEST_LOCATED_TITLE", "Nest located !");

            // Nest entries use one fixed icon and take the enemy's countdown for ordering.
            Activity activity = new Activity(frontDispatcher, nestTerritory, Activity.Suffix.Nest, ActivityType.NEST_LOCATED, activityTitle, string.Empty, "icon_zombie_nest", nestTerritory.Enemy.EnemyCountdown);

            if (!activityManager.AddActivity(activity))
            {
                activity.Dispose();
            }

            nestTerritory = null;
        }

        /// <summary>
        /// The territory argument decides which territory the entry holds and, with Suffix.Basic,
        /// its id. Type, texts, icon and countdown are read from the territory in the stored
        /// mapEvent.
        /// </summary>
        Activity createBasicActivity(ITerritory territory)
        {
            ActivityType activityType = SelectType(mapEvent.Territory);
            string activityTitle = SelectTitle(mapEvent.Territory);
            string activityDescription = SelectDescription(mapEvent.Territory);
            string activityIconName = SelectIconName(mapEvent.Territory, activityType);
            SOLDERA.Timer.Countdown activityCountdown = SelectCountdown(mapEvent.Territory, activityType);

            return new Activity(frontDispatcher, territory, Activity.Suffix.Basic, activityType, activityTitle, activityDescription, activityIconName, activityCountdown);
        }

        #region Activity Data
        /// <summary>
        /// Maps the territory state to an entry type. A BUILDING_OWNED territory counts only while
        /// its building is upgrading; every other state gives NONE.
        /// </summary>
        ActivityType SelectType(ITerritory territory)
        {
            if (territory == null)
            {
                return ActivityType.NONE;
            }

            TerritoryStateType state = territory.TerritoryStateType;

            if (state == TerritoryStateType.SCOUT_VEHICLE_COMING)
            {
                return ActivityType.SCOUT_MOOVING;
            }
            else if (state == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING)
            {
                return ActivityType.TROOPS_MOOVING;
            }
            else if (state == TerritoryStateType.SCOUTED)
            {
                return ActivityType.SCOUT_READY;
            }
            else if(state == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED)
            {
                return ActivityType.TROOPS_READY;
            }
            else if(state == TerritoryStateType.BUILDING_OWNED && territory.BuildingOwned.IsUpgrading)
            {
                return ActivityType.BUILDING_UPGRADING;
            }

            return ActivityType.NONE;
        }

        /// <summary>
        /// Uses the same state checks as SelectType and returns a localized title for each. Each
        /// key is passed together with an English text. A missing territory or localizer gives an
        /// empty string.
        /// </summary>
        string SelectTitle(ITerritory territory)
        {
            if (territory == null || localizer == null)
            {
                return string.Empty;
            }

            TerritoryStateType state = territory.TerritoryStateType;

            if (state == TerritoryStateType.SCOUT_VEHICLE_COMING)
            {
                return localizer.GetLocalizedText("ACTIVITY_SCOUT_MOVING_TITLE", "Scout in progress...");
            }
            else if (state == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING)
            {
                return localizer.GetLocalizedText("ACTIVITY_TROOPS_MOVING_TITLE", "Troops transport in progress...");
            }
            else if (state == TerritoryStateType.SCOUTED)
            {
                return localizer.GetLocalizedText("ACTIVITY_SCOUT_READY_TITLE", "Scout ready !");
            }
            else if(state == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED)
            {
                return localizer.GetLocalizedText("ACTIVITY_TROOPS_READY_TITLE", "Troops ready !");
            }
            else if (state == TerritoryStateType.BUILDING_OWNED && territory.BuildingOwned.IsUpgrading)
            {
                return localizer.GetLocalizedText("ACTIVITY_BUILDING_UPGRADING_TITLE", "Building upgrading...");
            }

            return string.Empty;
        }

        string SelectDescription(ITerritory territory)
        {
            if (territory == null || localizer == null)
            {
                return string.Empty;
            }

            TerritoryStateType state = territory.TerritoryStateType;

            // Only the two finished states get the Completed label; their types are the ones
            // NumberActivitiesFinished counts.
            if (state == TerritoryStateType.SCOUTED || state == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED)
            {
                return localizer.GetLocalizedText("LABEL_COMPLETED", "Completed");
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Chooses by the already selected type rather than by state. Scout types share one icon,
        /// troop types share another, and an upgrading building uses its asset id.
        /// </summary>
        string SelectIconName(ITerritory territory, ActivityType activityType)
        {
            if (territory == null)
            {
                return string.Empty;
            }

            if (activityType == ActivityType.SCOUT_MOOVING || activityType == ActivityType.SCOUT_READY)
            {
                return "icon_scout";
            }
            else if (activityType == ActivityType.TROOPS_MOOVING || activityType == ActivityType.TROOPS_READY)
            {
                return "icon_attack_double";
            }
            else if(activityType == ActivityType.BUILDING_UPGRADING)
            {
                return (territory.BuildingOwned.Description.Asset.Id);
            }

            return string.Empty;
        }

        /// <summary>
        /// An upgrading building uses the building's own countdown. Every other case, including
        /// NONE, takes the territory's countdown; that may be null, which makes the entry untimed.
        /// </summary>
        SOLDERA.Timer.Countdown SelectCountdown(ITerritory territory, ActivityType activityType)
        {
            if (territory == null)
            {
                return null;
            }

            if (activityType == ActivityType.BUILDING_UPGRADING && territory.BuildingOwned != null)
            {
                return territory.BuildingOwned.Countdown;
            }

            return territory.Countdown;
        }
        #endregion

        /// <summary>
        /// True for a state-change event in the four scout or troop states, which leave out
        /// HOSTILE_ZONE unlike isValidTerritoryStateChangedActivity. Also true for any
        /// building-upgrade-started event.
        /// </summary>
        bool CanAddActivity(string eventType, TerritoryStateType state)
        {
            bool canAdd = false;

            if (eventType == "EVT_MAP_TERRITORY_STATE_CHANGED")
            {
                if (
                    state == TerritoryStateType.SCOUT_VEHICLE_COMING || 
                    state == TerritoryStateType.SCOUTED || 
                    state == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING ||
                    state == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED
                )
                {
                    canAdd = true;
                }
            }
            else if (eventType == "EVT_MAP_BUILDING_UPGRADE_STARTED")
            {
                canAdd = true;
            }

            return canAdd;
        }

        #endregion

        #region Actor lifecycle
        /// <summary>
        /// Drops the manager and localizer references, then runs the base teardown.
        /// </summary>
        public override void Dispose()
        {
            activityManager = null;
            localizer       = null;

            base.Dispose();
        }
        #endregion
    }
}
