/*
 * Event data type that only declares two event name constants and an enum of three upgradable
 * states.
 */
using UnityEngine;
using Com.NordeVo.Core.Event;

namespace UI
{
    public class UpgradableTypeEvent : IEventData
    {
        public const string EVT_CHANGE_UPGRADABLE_TYPE = "EVT_CHANGE_UPGRADABLE_TYPE";
        public const string EVT_CTR_CHECK_UPGRADABLE_TYPES = "EVT_CTR_CHECK_UPGRADABLE_TYPES";

        public enum eUpgradableType
        {
            UPGRADABLE,
            UPGRADABLE_WITH_NEC,
            NO_UPGRADABLE
        }
    }
}
