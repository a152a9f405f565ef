/*
 * Shows a warning that attacking now removes the player's shield and asks for confirmation. Load
 * fills the title, message and button labels from the localizer with English fallbacks. Each
 * button forwards this popup to an optional OnNo or OnYes callback, and OnDestroy clears both
 * callbacks.
 */
using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.Map;
using SOLDERA.Map.UI;
using SOLDERA.Timer;
using SOLDERA.UI;
using SOLDERA.Utility;

using Faction;

namespace SOLDERA.UI 
{
    public class PopupSectorConfirmAttackWithShield : PopupBasic 
    {
        public delegate void Callback(Popup popup);

        public Callback OnNo;
        public Callback OnYes;

        ILocalizer localizer;
        Transform root;
        UILabel noLabel;
        UILabel yesLabel;
        UILabel message;

        Plugin __plugin;
        public IFactionsProvider __factionsProvider;

        public PopupSectorConfirmAttackWithShield()
             : base()
        {

        }

        /// <summary>
        /// Caches Plugin.Instance on first read.
        /// </summary>
        private Plugin _plugin
        {
            get
            {
                if (null != __plugin) return __plugin;

                return __plugin = Plugin.Instance;
            }
        }

        /// <summary>
        /// Resolved lazily through the cached plugin; a value assigned to the public field from
        /// outside takes precedence.
        /// </summary>
        private IFactionsProvider _factionsProvider
        {
            get
            {
                if (__factionsProvider != null)
                {
                    return __factionsProvider;
                }

                return __factionsProvider = _plugin.GetGameActor<IFactionsProvider>();
            }
        }

        /// <summary>
        /// The prefab must contain "NoLabel", "YesLabel" and "Warning". The localizer is fetched
        /// here, so Load must follow Awake.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            root = gameObject.transform;

            noLabel = NGUIUtility.GetInstance().Find(root, "NoLabel").GetComponent<UILabel>();
            yesLabel = NGUIUtility.GetInstance().Find(root, "YesLabel").GetComponent<UILabel>();
            message = NGUIUtility.GetInstance().Find(root, "Warning").GetComponent<UILabel>();
            localizer = Plugin.Instance.GetGameActor<ILocalizer>();
        }

        public override void Load()
        {
            base.Load();

            SetTitle(localizer.GetLocalizedText("TITLE_WARNING", "WARNING"));

            message.text = localizer.GetLocalizedText("POPUP_SECTOR_CONFIRM_ATTACK_WITH_SHIELD_WARNING_MESSAGE", "If you attack now, your shield will be removed. Proceed anyway?");

            noLabel.text = localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");
            yesLabel.text = localizer.GetLocalizedText("BUTTON_CONFIRM", "CONFIRM");
        }

        /// <summary>
        /// The callback is optional, and the popup does not hide itself here.
        /// </summary>
        public void OnTouchNo(Transform transform)
        {
            if (OnNo != null)
            {
                OnNo(this);
            }
        }

        public void OnTouchYes(Transform transform)
        {
            if (OnYes != null)
            {
                OnYes(this);
            }
        }

        public override void OnDestroy()
        {
            OnNo = null;
            OnYes = null;

            base.OnDestroy();
        }
    }
}
