/*
 * Confirmation popup for leaving a faction whose warning defaults to saying the faction will be
 * dissolved. Awake caches child transforms and the localizer. Load must be called after Awake,
 * with an IFaction as data, and fills the title, question, warning, faction name, blazon and
 * button labels. The No and Yes touches only forward this popup to the callbacks set by the
 * caller, and OnDestroy drops those callbacks.
 */
using UnityEngine;

namespace SOLDERA.UI
{
    public class PopupFactionLastUserLeave : PopupBasic
    {
        /// <summary>
        /// Callback pour no et yes
        /// </summary>
        public delegate void Callback(Popup popup);
        /// <summary>
        /// Set by the caller; while a callback is null, the matching touch does nothing.
        /// </summary>
        public Callback OnNo;
        public Callback OnYes;

        private Com.NordeVo.Localization.ILocalizer localizer;
        private Transform root = null;
        private Transform question = null;
        private Transform blazon = null;
        private Transform factionName = null;
        private Transform warning = null;
        private Transform noButton = null;
        private Transform yesButton = null;

        private Com.NordeVo.Core.Plugin __plugin;
        private Com.NordeVo.Core.Plugin _plugin
        {
            get
            {
                if (null != __plugin)
                {
                    return __plugin;
                }
                return __plugin = Com.NordeVo.Core.Plugin.Instance;
            }
        }

        /// <summary>
        /// Public, so a provider can be assigned from outside; otherwise it is resolved lazily
        /// through the plugin.
        /// </summary>
        public Faction.IFactionsProvider __factionsProvider;
        private Faction.IFactionsProvider _factionsProvider
        {
            get
            {
                if (__factionsProvider != null)
                {
                    return __factionsProvider;
                }
                return __factionsProvider = _plugin.GetGameActor<Faction.IFactionsProvider>();
            }
        }



        public override void Awake()
        {
            base.Awake();

            root = gameObject.transform;

            question = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "Question");
            blazon = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "BlazonContainer");
            factionName = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "FactionName");
            warning = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "Warning");

            noButton = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "NoLabel");
            yesButton = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "YesLabel");

            // Taken straight from Plugin.Instance rather than the cached _plugin; Load uses it, so
            // Awake must run first.
            localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
        }

        public override void Load()
        {
            base.Load();

            SetTitle(localizer.GetLocalizedText("POPUP_FACTION_USER_LEAVE_TITLE", "LEAVE THIS FACTION"));

            question.GetComponent<UILabel>().text = localizer.GetLocalizedText("POPUP_FACTION_USER_LEAVE_QUESTION", "Do you really want to leave");

            warning.GetComponent<UILabel>().text = localizer.GetLocalizedText("POPUP_FACTION_USER_LEAVE_WARNING", "This faction will be disolved!");
                    

            // The data must be an IFaction; any other type makes this cast throw.
            Faction.IFaction factionData = (Faction.IFaction)GetData();

            factionName.GetComponent<UILabel>().text = factionData.FactionName;

            // Each call to Load instantiates a new blazon under the container and places it at the
            // container's origin at unit scale.
            GameObject instance = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
            instance.transform.parent = blazon;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            UIBlazon uiBlazon = instance.GetComponent<UIBlazon>();
            uiBlazon.SetData(factionData.BlazonId);
            
            noButton.GetComponent<UILabel>().text = localizer.GetLocalizedText("BUTTON_NO", "NO");
            yesButton.GetComponent<UILabel>().text = localizer.GetLocalizedText("BUTTON_YES", "YES");
        }

        /// <summary>
        /// The touched transform is ignored; the callback receives this popup so the caller can
        /// hide it.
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

        /// <summary>
        /// Clears the caller's handlers before the base class tears down the popup.
        /// </summary>
        public override void OnDestroy()
        {
            OnNo = null;
            OnYes = null;
            base.OnDestroy();
        }

    }
}
