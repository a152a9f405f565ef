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
    public class CorePluginScript : MonoBehaviourDispatcher {
        // === MEMBERS ===
        protected bool _isPluginReady;

        /// <summary>
        /// We have to do it in Start method (not entirely safe at Awake time)
        /// </summary>
        public virtual void Start() {
            // Plugin.Instance returns null only while the app is quitting; otherwise it finds or
            // creates the plugin, so this runs before most scripts could be torn down.
            if (null != Plugin.Instance) {
                _isPluginReady = Plugin.Instance.IsReady;
                if (!_isPluginReady) {
                    // The listener is removed again in _onPluginReady or OnDestroy, whichever
                    // comes first.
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
            // Guarding on Instance keeps a late ready event during shutdown from touching a plugin
            // that is gone.
            if (null != Plugin.Instance) {
                _isPluginReady = true;
                Plugin.Instance.RemoveEventListener("EVT_READY", _onPluginReady);
            }
        }

        /// <summary>
        /// The base class is torn down before the listener is removed here.
        /// </summary>
        public override void OnDestroy() {
            base.OnDestroy();
            if (null != Plugin.Instance) {
                Plugin.Instance.RemoveEventListener("EVT_READY", _onPluginReady);
            }
        }
    }
}
