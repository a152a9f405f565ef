/*
 * Event payload and event names for the activity list. ActivityManager fills Activity with the
 * entry being added or removed and reuses one payload instance for every dispatch.
 */
using Com.NordeVo.Core.Event;

namespace Activities
{
    public class ActivityEvent: IEventData
    {
        public const string EVT_CTR_ADD_ACTIVITY            = "EVT_CTR_ADD_ACTIVITY";
        public const string EVT_CTR_REMOVE_ACTIVITY         = "EVT_CTR_REMOVE_ACTIVITY";

        public const string EVT_ACTIVITY_WAS_ADDED          = "EVT_ACTIVITY_WAS_ADDED";
        public const string EVT_ACTIVITY_WAS_REMOVED        = "EVT_ACTIVITY_WAS_REMOVED";
        public const string EVT_ACTIVITY_WAS_REFRESHED      = "EVT_ACTIVITY_WAS_REFRESHED";

        public IActivity    Activity;
        public long         ActivityTerritoryId;
        public ActivityType ActivityType;
    }
}
