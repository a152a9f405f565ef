/*
 * Controller that reacts to any event it handles by sending EVT_CTRL_UNLOAD_GAME, with no data,
 * through the plugin's front dispatcher. Dispose clears the plugin reference, after which
 * dispatching does nothing.
 */
using Com.NordeVo.Core;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using UnityEngine;

namespace Com.NordeVo.Version {
    public class CmdOnDbsChanged : BasicController {
        private Plugin _plugin;

        public CmdOnDbsChanged(Plugin plugin) {
            _plugin = plugin;
        }

        public override void HandleEvent(string eventType, IEventData data) {
            base.HandleEvent(eventType, data);
            _dispatchToController("EVT_CTRL_UNLOAD_GAME");
        }

        public override void Dispose() {
            _plugin = null;
            base.Dispose();
        }

        #region Utilities

        /// <summary>
        /// The null check makes calls after Dispose a silent no-op.
        /// </summary>
        private void _dispatchToController(string eventType, IEventData data) {
            if (null == _plugin) {
                return;
            }
            _plugin.FrontDispatcher.DispatchEvent(eventType, data);
        }

        private void _dispatchToController(string eventType) {
            _dispatchToController(eventType, null);
        }

        #endregion
    }
}
