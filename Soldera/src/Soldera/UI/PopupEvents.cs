/*
 * Hosts a web view over the popup's Content widget. Load sets the localized title, finds the
 * widget and hooks OnDidShow, so that 0.1 seconds after showing completes the widget's screen
 * rectangle is computed. That rectangle is sent with EVT_CTR_WEB_VIEW_OPEN on the plugin's front
 * dispatcher. Hide, Dispose and OnDestroy each cancel a pending open and dispatch
 * EVT_CTR_WEB_VIEW_CLOSE.
 */
using UnityEngine;
using SOLDERA.UI;
using SOLDERA.Utility;
using SOLDERA.Timer;
using Com.NordeVo.Core;
using Com.NordeVo;
using Com.NordeVo.Localization;
using SOLDERA.WebView;
using Com.NordeVo.Core.Event;

namespace SOLDERA.UI
{
    public class PopupEvents : PopupBasic
    {
        private UnityEngine.Transform root;
        private UIWidget _content;


        private Plugin __plugin;
        /// <summary>
        /// Plugin.Instance is read on first access and cached.
        /// </summary>
        private Plugin _plugin
        {
            get
            {
                if (null != __plugin)
                {
                    return __plugin;
                }
                return __plugin = Plugin.Instance;
            }
        }

        private ILocalizer __localizer;
        private ILocalizer _localizer
        {
            get
            {
                if (__localizer != null)
                {
                    return __localizer;
                }
                return __localizer = _plugin.GetGameActor<ILocalizer>();
            }
        }

        /// <summary>
        /// Not cached: read from the plugin on each use, and null-checked before sending the close
        /// event.
        /// </summary>
        private IEventDispatcher _frontDispatcher
        {
            get
            {
                return _plugin.FrontDispatcher;
            }
        }

        /// <summary>
        /// One event object reused for every open; its bounds are overwritten each time.
        /// </summary>
        private WebViewEvent _webViewEvent = new WebViewEvent();

        public override void Awake()
        {
            base.Awake();

            UIContextualHintHeader.Hide();

            root = this.gameObject.transform;
        }

        public override void Load()
        {
            base.Load();

            string title = _localizer.GetLocalizedText("POPUP_EVENTS_TITLE", "EVENTS");
            SetTitle(title);

            _content = NGUIUtility.GetInstance().Find(root, "Content").GetComponent<UIWidget>();

            // Makes the web view open only once the popup has finished showing.
            OnDidShow = OnDidShowComplete;
        }

        public override void Show()
        {
            base.Show();

			
        }

        public void OnDidShowComplete(Popup popup)
        {
            // The delay is scheduled by method name, so renaming OnDidShowCompleteDelay silently
            // breaks this call and every CancelInvoke naming it.
            base.Invoke("OnDidShowCompleteDelay", 0.1f);
        }

        /// <summary>
        /// NGUI widget corners run bottom-left, top-left, top-right, bottom-right, so indices 1 and
        /// 3 are top-left and bottom-right. Screen points count y up from the bottom, so y is
        /// flipped against Screen.height: on a 1080-high screen, corners at y 900 and 300 give yMin
        /// 180 and yMax 780.
        /// </summary>
        public void OnDidShowCompleteDelay()
        {
            Vector3 topLeftWorld = NGUIUtility.GetInstance().GetCamera().WorldToScreenPoint(_content.worldCorners[1]);
            Vector3 bottomRightWorld = NGUIUtility.GetInstance().GetCamera().WorldToScreenPoint(_content.worldCorners[3]);

            webViewBounds.xMin = topLeftWorld.x;
            webViewBounds.xMax = bottomRightWorld.x;
            webViewBounds.yMin = UnityEngine.Screen.height - topLeftWorld.y;
            webViewBounds.yMax = UnityEngine.Screen.height - bottomRightWorld.y;

            _webViewEvent.bounds = webViewBounds;
            _frontDispatcher.DispatchEvent("EVT_CTR_WEB_VIEW_OPEN", _webViewEvent);
        }

        Rect webViewBounds = new Rect();

        /// <summary>
        /// Cancels a pending open so the web view can't appear after hiding starts. Dispose and
        /// OnDestroy repeat this, so the close event may be sent more than once.
        /// </summary>
        public override void Hide()
        {
            CancelInvoke("OnDidShowCompleteDelay");

            if (null != _frontDispatcher)
            {
                _frontDispatcher.DispatchEvent("EVT_CTR_WEB_VIEW_CLOSE");
            }

            base.Hide();
        }

        public override void Dispose()
        {
            CancelInvoke("OnDidShowCompleteDelay");

            if (null != _frontDispatcher)
            {
                _frontDispatcher.DispatchEvent("EVT_CTR_WEB_VIEW_CLOSE");
            }

            base.Dispose();
        }

        public override void OnDestroy()
        {
            CancelInvoke("OnDidShowCompleteDelay");

            if (null != _frontDispatcher)
            {
                _frontDispatcher.DispatchEvent("EVT_CTR_WEB_VIEW_CLOSE");
            }

            base.OnDestroy();
        }
    }
}
