/*
 * Payload for database-update events: the provider that raised it, the changed database types and
 * any call error, plus the event names used by the version commands.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Version {
    public class VersionEvent : IEventData {
        public const string DB_UPDATE_ERROR = "EVT_VERSION_DB_UPDATE_ERROR";
        public const string DB_UPDATE_SUCCESS = "EVT_VERSION_DB_UPDATE_SUCCESS";

        public const string EVT_CTRL_ON_DBS_CHANGED = "EVT_CTRL_ON_DBS_CHANGED";

        public IDbVersionsProvider DbVersionsProvider;
        public List<DbType> DbTypes;

        public CallError Error;
    }

}
