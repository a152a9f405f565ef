/*
 * Kinds of quest, grouped by activity: scouting, recruiting, zones and territory, kills, daily
 * completion, building, upgrades, and local achievements.
 */
namespace Quests
{
    public enum QuestType
    {
        /// <summary>
        /// NONE is the zero value, so a QuestType that was never assigned reads as NONE.
        /// </summary>
        NONE,

        COUNT_SCOUT,
        COUNT_SCOUT_NEST,
        COUNT_SCOUT_BOSS,

        COUNT_RECRUIT,
        COUNT_SECURED_ZONE,
        TERRITORY_SIZE,

        COUNT_ZOMBIE_TYPE_KILL,
        COUNT_ZOMBIE_KILL,
        COUNT_NEST_KILL,
        KILL_BOSS,

        COMPLETE_ALL_DAILY_QUESTS,

        COUNT_VEHICLE_TYPE_BUILD,
        COUNT_BUILDING_BUILD,

        UPGRADE_VEHICLE_TYPE,
        UPGRADE_BUILDING,
        UPGRADE_PLAYER,

        // local achievements
        UPGRADE_RANK,
        UPGRADE_GRADE,
        COUNT_IP,
        COUNT_IP_DAILY,
        COUNT_INSTANT_TASK,
        COUNT_SCOUT_ACCELERATION
    }
}
