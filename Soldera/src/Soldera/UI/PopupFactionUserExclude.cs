/*
 * Confirmation popup for excluding a faction member. The member's name is formatted into the title
 * and the member is shown as a user row. Awake caches the child transforms and the localizer, and
 * Load must follow with a FactionUserData as data. No and Yes forward this popup to the callbacks
 * set by the caller, and OnDestroy drops them.
 */
using UnityEngine;

namespace SOLDERA.UI
{
    public class PopupFactionUserExclude : PopupBasic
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
        private Transform user = null;
        private Transform noButton = null;
        private Transform yesButton = null;

        public override void Awake()
        {
            base.Awake();

            root = gameObject.transform;

            question = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "Question");
            user = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "User");

            noButton = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "NoLabel");
            yesButton = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "YesLabel");

            localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
        }

        public override void Load()
        {
            base.Load();

            // The `as` cast yields null for any other data type, and the next line then throws
            // when it reads UserName.
            Faction.FactionUserData userData = GetData() as Faction.FactionUserData;

            // The user name fills {0}; with the default pattern, a user named Rook gives the title
            // "EXCLUDE Rook".
            SetTitle(localizer.GetLocalizedText("POPUP_FACTION_USER_EXCLUDE_TITLE", new object[] { userData.UserName }, "EXCLUDE {0}"));

            question.GetComponent<UILabel>().text = localizer.GetLocalizedText("POPUP_FACTION_USER_EXCLUDE_QUESTION", "Do you really want to exclude");


            // The row receives its data before it is parented under User, reset to the container's
            // origin and widened to the container's width.
            GameObject itemUser = UnityEngine.GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/UI/Faction/PopupUserFactionItem"));
            PopupUserFactionItem itemUserFaction = itemUser.GetComponent<PopupUserFactionItem>();
            itemUserFaction.SetData(userData);
            itemUser.transform.parent = user;
            itemUser.transform.localPosition = Vector3.zero;
            itemUser.transform.localScale = Vector3.one;

            UIWidget content = user.GetComponent<UIWidget>();

            UIWidget rootWidget = itemUser.GetComponent<UIWidget>();
            rootWidget.width = content.width;

            // Fetches the same component again and hides its index after the data has been set.
            PopupUserFactionItem userFactionItem = itemUser.GetComponent<PopupUserFactionItem>();
            userFactionItem.HideIndex();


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
