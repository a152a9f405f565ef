using System;
using SOLDERA.Tutorial;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace SOLDERA.Tutorial
{
    public interface ITutorialProvider : IDisposable, IEventDispatcher, ITutorialLinearProvider
    {
        /// <summary>
        /// M06 : "InteractiveTimeline" is not well ordered and hard to detect. 
        /// To have access to these values, we are using the indexInGlobalLinear 
        /// </summary>
        bool HasSeenIntroCommroomSteps { get; }

        /// <summary>
        /// M04 : We are using TUT_EVT_ZNA variable to manage the SECTOR tutorial
        /// </summary>
        /// <returns><c>true</c>, if tutorial complete was ised, <c>false</c> otherwise.</returns>
        /// <param name="i_id">I identifier.</param>
        bool IsTutorialComplete( TutorialId i_id );

        /// <summary>
        /// M03 : Retrieve a tutorial decoded if exists
        /// </summary>
        /// <returns>The tutorial.</returns>
        /// <param name="i_id">I identifier.</param>
        ITutorialLinearProvider GetTutorial( TutorialId i_id );

        /// <summary>
        /// M06 : Get the running tutorial , null if there is not
        /// </summary>
        /// <value>The running tutorial.</value>
        ITutorialLinearProvider RunningTutorial { get; }
    }

    /// <summary>
    /// Values are stored ids; change none and add new ones at the end.
    /// </summary>
    public enum TutorialId
    {
        NONE = 0,

        TUT_LINEAR_MAIN = 1,

        // EVENTS
        // evt1..9

        TUT_EVT_QUESTS = 2,
        TUT_EVT_QUESTS_DAILY = 3,

        TUT_EVT_HQ_RV = 4,
        TUT_EVT_HQ_RECRUITMENT_VAN = 5,
        TUT_EVT_HQ_TRANSPORT_VEHICLE = 6,
        TUT_EVT_BUILDING_INFO_PROD = 7,
        TUT_EVT_BUILDING_RECRUIT_HUNTER = 8,
        TUT_EVT_BUILDING_TASKS_UNLOCKED = 9,

        // feature unlocked
        TUT_EVT_LEAGUES_MAP_UNLOCK = 10,
        TUT_EVT_LEAGUES_POPUP = 11,

        TUT_EVT_DAILY_REWARD = 12,

        /// <summary>
        /// Also drives the sector tutorial, as noted on IsTutorialComplete.
        /// </summary>
        TUT_EVT_ZNA = 13,
        TUT_EVT_ZNA_UNSEEN_REPORT = 14,

        TUT_EVT_NEST = 15,

        // SECTORS
        TUT_EVT_FACTION_VEHICLE = 16,
        TUT_EVT_FACTION_VEHICLE_BUY = 17,
        TUT_EVT_SECTORS_UNLOCK = 18,
        TUT_EVT_SECTORS_VIEW = 19,
        TUT_EVT_SECTORS_MANAGE = 20,

        TUT_EVT_CHAT = 21,

        // TROOPS
        TUT_EVT_TROOP_UNLOCK_HUNTER = 22 ,
        TUT_EVT_TROOP_UNLOCK_LUMBERJACK = 23,
        TUT_EVT_TROOP_UNLOCK_BLACKSMITH = 24,
        TUT_EVT_TROOP_UNLOCK_ENGINEER = 25,

        // FORCE SECTOR PANEL TUTO
        TUT_EVT_SECTOR_DETAILS = 26,
        TUT_EVT_SECTOR_DETAILS_RECRUIT = 27,
        TUT_EVT_SECTOR_PANEL = 28
    }
}
