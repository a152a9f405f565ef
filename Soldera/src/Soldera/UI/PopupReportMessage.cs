/*
 * A confirm/cancel popup asking whether to report a message. Awake caches the localizer and the
 * two button transforms by name. Load fills the title, message and both button labels, but only
 * when the popup has data. Each button only raises its delegate with this popup, and OnDestroy
 * clears both delegates and the localizer.
 */
using UnityEngine;
using SOLDERA.Utility;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using GameSettings;
using Faction;
namespace SOLDERA.UI
{
    public class PopupReportMessage : PopupMessage 
    {
        private Transform root;
        
        private Transform yesButtonTransform;
        private Transform noButtonTransform;

        public delegate void Callback(Popup popup);
        
        public Callback OnYes;
        public Callback OnNo;

        private ILocalizer localizer;
        
        public override void Awake()
        {
            base.Awake();
            
            root = gameObject.transform;

            localizer = Plugin.Instance.GetGameActor<ILocalizer>();
            
            yesButtonTransform = NGUIUtility.GetInstance().Find(root, "YesButton");
            noButtonTransform = NGUIUtility.GetInstance().Find(root, "NoButton");
        }

        public void OnTouchYes(Transform transform)
        {
            if (OnYes != null)
            {
                OnYes(this);
            }
        }
        
        public void OnTouchNo(Transform transform)
        {
            if (OnNo != null)
            {
                OnNo(this);
            }
        }

        public override void Load()
        {
            base.Load();

            // The data itself is never read here; a null value alone makes Load stop right after
            // the base load, so the texts keep whatever they held before.
            if (GetData() == null)
            {
                return;
            }

            string title = localizer.GetLocalizedText("POPUP_REPORT_MESSAGE_TITLE", "REPORT");
            SetTitle(title);
            
            string message = localizer.GetLocalizedText("POPUP_REPORT_MESSAGE_MESSAGE", "Are you sure you want to report this message?");
            SetMessage(message);

            // Each button's first child label receives its text.
            yesButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_CONFIRM", "CONFIRM");
            noButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");
        }
        
        public override void OnDestroy()
        {            
            OnYes = null;
            OnNo = null;

            localizer = null;
            
            base.OnDestroy();
        }
    }
}
