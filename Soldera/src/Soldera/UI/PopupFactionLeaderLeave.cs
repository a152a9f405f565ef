/*
 * Confirmation popup for a leader leaving a faction. It shows the faction's blazon and name and,
 * when the faction names a next leader, a member row for that user under a warning whose default
 * reads that the new leader will be shown. Awake caches child transforms and the localizer, and
 * Load must follow with an IFaction as data. No and Yes hand this popup to the callbacks set by
 * the caller, and OnDestroy drops them.
 */
using UnityEngine;

namespace SOLDERA.UI
{
    public class PopupFactionLeaderLeave : PopupBasic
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
        private Transform leader = null;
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
            warning = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "Warning");
            blazon = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "BlazonContainer");
            factionName = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "FactionName");
            leader = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "LeaderContainer");

            noButton = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "NoLabel");
            yesButton = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "YesLabel");

            // Taken straight from Plugin.Instance; Load depends on it, so Awake must run before
            // Load.
            localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
        }

        public override void Load()
        {
            base.Load();

            // The title and question reuse the user-leave keys; only the warning key is specific
            // to the leader case.
            SetTitle(localizer.GetLocalizedText("POPUP_FACTION_USER_LEAVE_TITLE", "LEAVE THIS FACTION"));

            question.GetComponent<UILabel>().text = localizer.GetLocalizedText("POPUP_FACTION_USER_LEAVE_QUESTION", "Do you really want to leave");

            warning.GetComponent<UILabel>().text = localizer.GetLocalizedText("POPUP_FACTION_LEADER_LEAVE_WARNING", "The new leader will be:");
            

            // The data must be an IFaction; any other type makes this cast throw.
            Faction.IFaction factionData = (Faction.IFaction)GetData();

            factionName.GetComponent<UILabel>().text = factionData.FactionName;

            // Each Load creates a new blazon instance centred in BlazonContainer at unit scale.
            GameObject instance = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
            instance.transform.parent = blazon;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            UIBlazon uiBlazon = instance.GetComponent<UIBlazon>();
            uiBlazon.SetData(factionData.BlazonId);


            // With no next leader, LeaderContainer stays empty while the warning text is still
            // shown.
            if (factionData.NextLeader != null)
            {
                // The member row is parented and reset to the container's origin, then widened to
                // the container's width so it fills that slot. HideIndex is applied before SetData
                // here.
                GameObject itemUser = UnityEngine.GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/UI/Faction/PopupUserFactionItem"));
                itemUser.transform.parent = leader;
                itemUser.transform.localPosition = Vector3.zero;
                itemUser.transform.localScale = Vector3.one;

                UIWidget content = leader.GetComponent<UIWidget>();

                UIWidget rootWidget = itemUser.GetComponent<UIWidget>();
                rootWidget.width = content.width;

                PopupUserFactionItem itemUserFaction = itemUser.GetComponent<PopupUserFactionItem>();
                itemUserFaction.HideIndex();
                itemUserFaction.SetData(factionData.NextLeader);
            }

            noButton.GetComponent<UILabel>().text = localizer.GetLocalizedText("BUTTON_NO", "NO");
            yesButton.GetComponent<UILabel>().text = localizer.GetLocalizedText("BUTTON_YES", "YES");
        }

        /// <summary>
        /// The touched transform is ignored; the callback receives this popup.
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
        /// Clears the caller's handlers before the base class teardown.
        /// </summary>
        public override void OnDestroy()
        {
            OnNo = null;
            OnYes = null;
            base.OnDestroy();
        }

    }
}
