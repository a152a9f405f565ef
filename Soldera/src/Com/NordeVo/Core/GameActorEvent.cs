/*
 * Event payload carrying one game actor, plus the event-type names used by the actor registration
 * and initialization controllers.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core;

namespace Com.NordeVo.Core
{
    public class GameActorEvent : IEventData
    {
        #region Constants

        public const string READY_FOR_GAME_INIT = "EVT_READY_FOR_GAME_INIT";
        public const string CTRL_REGISTER_BASIC_ACTORS = "EVT_CTRL_REGISTER_BASIC_ACTORS";
        public const string CTRL_REGISTER_PROJECT_ACTORS = "EVT_CTRL_REGISTER_PROJECT_ACTORS";
        public const string CTRL_INIT_ACTOR = "EVT_CTRL_INIT_ACTOR";
        public const string CTRL_REGISTER_BASIC_CONTROLLERS = "EVT_CTRL_REGISTER_BASIC_CONTROLLERS";
        public const string CTRL_REGISTER_PROJECT_CONTROLLERS = "EVT_CTRL_REGISTER_PROJECT_CONTROLLERS";
        public const string CTRL_UNREGISTER_PROJECT_CONTROLLERS = "EVT_CTRL_UNREGISTER_PROJECT_CONTROLLERS";

        #endregion

        /// <summary>
        /// Actor to initialize. CmdCoreInitActor returns without doing anything when this is null.
        /// </summary>
        public IGameActor Actor;
    }
}
