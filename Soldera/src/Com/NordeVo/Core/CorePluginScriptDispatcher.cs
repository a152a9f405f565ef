using UnityEngine;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map.UI;
using com.adjust.sdk;

namespace Com.NordeVo.Core {
    /// <summary>
    /// Base class for MonoBehaviour type event handlers.
    /// 
    /// Here we should only write some base class about the specificity of MonoBehaviour instantiation
    /// </summary>
    public class CorePluginScriptDispatcher : MonoBehaviourDispatcher {
        // === MEMBERS ===
        protected bool _isPluginReady;

        /// <summary>
        /// We have to do it in Start method (not entirely safe at Awake time)
        /// </summary>
        public virtual void Start() {
            // Plugin.Instance may create the plugin if none exists yet; it is null only once the
            // app is quitting.
            if (null != Plugin.Instance) {
                _isPluginReady = Plugin.Instance.IsReady;
                if (!_isPluginReady) {
                    // Until the plugin raises EVT_READY, _isPluginReady stays false.
                    Plugin.Instance.AddEventListener("EVT_READY", _onPluginReady);
                } else {
                    _onPluginReady();
                }
            }
        }

        /// <summary>
        /// Called then the Plugin is ready.
        /// If you override it, the protected value _isPluginReady will always be <c>true</c>
        /// </summary>
        protected virtual void _onPluginReady() {
            // Overrides should call this so the flag is set and the listener is removed exactly
            // once.
            if (null != Plugin.Instance) {
                _isPluginReady = true;
                Plugin.Instance.RemoveEventListener("EVT_READY", _onPluginReady);
            }
        }

        /// <summary>
        /// The listener is removed before base teardown, so no ready event reaches a half-destroyed
        /// dispatcher.
        /// </summary>
        public override void OnDestroy() {
            if (null != Plugin.Instance) {
                Plugin.Instance.RemoveEventListener("EVT_READY", _onPluginReady);
            }
            base.OnDestroy();
        }
    }
}
