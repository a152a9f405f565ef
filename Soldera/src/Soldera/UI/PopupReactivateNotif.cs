/*
 * A single-button popup asking the player to turn notifications back on. Awake caches the OK
 * label, the message label found under the Warning child, and the localizer. Load relies on those
 * and fills the title, message and button text. Touching the button only raises OnYes with this
 * popup, and OnDestroy clears that delegate.
 */
using UnityEngine;
using SOLDERA;
using SOLDERA.Utility;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using GameSettings;
using Faction;
namespace SOLDERA.UI
{
    public class PopupReactivateNotif : PopupBasic 
    {
        
        public delegate void Callback(Popup popup);
        
        public Callback OnYes;
        
        
        Transform root;
        ILocalizer localizer;
        public IFactionsProvider __factionsProvider = null;
        UILabel yesLabel;
        UILabel message;
        
        Plugin __plugin = null;
        private Plugin _plugin
        {
            get
            {
                if (__plugin != null) return __plugin;
                return __plugin = Plugin.Instance;
            }
        }
        
        /// <summary>
        /// A provider set on the public field is used as is; otherwise one is fetched from the
        /// plugin on first access and stored in that field.
        /// </summary>
        IFactionsProvider _factionsProvider
        {
            get
            {
                if (__factionsProvider != null) return __factionsProvider;
                return __factionsProvider = _plugin.GetGameActor<IFactionsProvider>();
            }
        }


        // Use this for initialization
        public override void Awake()
        {
            base.Awake();

            root = gameObject.transform;

            yesLabel = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "YesLabel").GetComponent<UILabel>();
            
            message = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "Warning").GetComponent<UILabel>();

            // The localizer is taken once here, so Load must run after Awake.
            localizer = Plugin.Instance.GetGameActor<ILocalizer>();
        }
        public override void Load()
        {
            base.Load();
            
            SetTitle(localizer.GetLocalizedText("POPUP_REACTIVATE_NOTIFICATION_TITLE", "ACTIVATE NOTIFICATIONS"));
            message.text = localizer.GetLocalizedText("POPUP_REACTIVATE_NOTIFICATION_MESSAGE", "Explication");
            yesLabel.text = localizer.GetLocalizedText("BUTTON_OK", "OK");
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
            OnYes = null;
            
            base.OnDestroy();
        }
    }
}
