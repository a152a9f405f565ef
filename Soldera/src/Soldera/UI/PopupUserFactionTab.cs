namespace SOLDERA.UI
{
    using SOLDERA.Sound;
    using UnityEngine;

    /// <summary>
    /// Base class of a tab of the user faction popup: a tab button and a container shown when the tab is selected.
    /// </summary>
    public class PopupUserFactionTab : MonoBehaviour
    {
        /// <summary>
        /// Callback of the tab.
        /// </summary>
        public delegate void Callback();

        /// <summary>
        /// Called when the tab content is confirmed.
        /// </summary>
        public Callback OnConfirm;

        /// <summary>
        /// Called when the tab content is cancelled.
        /// </summary>
        public Callback OnCancel;

        /// <summary>
        /// Called when an edition is requested.
        /// </summary>
        public Callback OnEdit;

        /// <summary>
        /// Called when the user touches the "leave faction" button.
        /// </summary>
        public Callback OnLeaveFactionTouch;

        /// <summary>
        /// Root transform of this script.
        /// </summary>
        private Transform root;

        /// <summary>
        /// Button of this tab.
        /// </summary>
        protected UIButton tabButton;

        /// <summary>
        /// Container of the tab content.
        /// </summary>
        private UIWidget tabContainer;

        /// <summary>
        /// Popup holding this tab.
        /// </summary>
        private PopupUserFaction popupUserFaction;

        /// <summary>
        /// Label of the tab button.
        /// </summary>
        protected UILabel labelTab;

        /// <summary>
        /// Sets the initial component state of the tab.
        /// </summary>
        public virtual void Awake()
        {
            // Awake resolves every reference by child name, so the prefab must hold children named
            // "TabButton" and "TabContainer" with those components, or a NullReferenceException
            // follows here.
            root = gameObject.transform;

            // GetComponentInParent includes this object itself and searches upward, so a tab must
            // be placed under a PopupUserFaction; OnTouchTab fails without one.
            popupUserFaction = root.GetComponentInParent<PopupUserFaction>();
            tabButton = root.FindChild("TabButton").GetComponent<UIButton>();
            tabContainer = root.FindChild("TabContainer").GetComponent<UIWidget>();
            labelTab = tabButton.GetComponentInChildren<UILabel>();
        }

        /// <summary>
        /// Start of this part.
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// Gets the popup holding this tab.
        /// </summary>
        /// <returns>Popup user faction.</returns>
        public PopupUserFaction GetPopupUserFaction()
        {
            return popupUserFaction;
        }

        /// <summary>
        /// Sets the text of the tab button.
        /// </summary>
        /// <param name="title">Title of the tab.</param>
        public void SetTitle(string title)
        {
            if (labelTab != null)
            {
                labelTab.text = title;
            }
        }

        /// <summary>
        /// Loads the tab and deselects it.
        /// </summary>
        public void Load()
        {
            // Subclasses fill their content in OnLoad before Deselect hides the container, so a
            // loaded tab always starts unselected.
            OnLoad();
            Deselect();
        }

        /// <summary>
        /// Called when the tab is loaded.
        /// </summary>
        public virtual void OnLoad()
        {
        }

        /// <summary>
        /// Selects this tab and deselects its siblings.
        /// </summary>
        public void Select()
        {
            // Only siblings under the same parent are deselected, so all tabs of one popup must
            // share a parent transform; a tab placed elsewhere stays selected.
            foreach (Transform child in root.parent)
            {
                PopupUserFactionTab tab = child.GetComponent<PopupUserFactionTab>();
                if (tab != null && tab != this)
                {
                    tab.Deselect();
                }
            }

            // The selected button is disabled so touching it again does nothing, and its state is
            // forced to Pressed so it still looks selected while disabled.
            tabButton.enabled = false;
            tabButton.SetState(UIButtonColor.State.Pressed, true);
            tabContainer.gameObject.SetActive(true);

            // Selecting always plays the tap sound, even when selection comes from Show rather
            // than from a touch.
            SoundFxManager.Instance.PlaySound(SoundIds.TAP_BUTTON_DEFAULT);

            // OnSelect runs after the container is active, so overrides can rely on their widgets
            // being enabled.
            OnSelect();
        }

        /// <summary>
        /// Called when the tab is selected.
        /// </summary>
        public virtual void OnSelect()
        {
        }

        /// <summary>
        /// Deselects this tab.
        /// </summary>
        public void Deselect()
        {
            // OnDeselect runs before the container is hidden, so overrides still see their widgets
            // active.
            OnDeselect();

            tabButton.enabled = true;
            tabButton.SetState(UIButtonColor.State.Normal, true);
            tabContainer.gameObject.SetActive(false);
        }

        /// <summary>
        /// Called when the tab is deselected.
        /// </summary>
        public virtual void OnDeselect()
        {
        }

        /// <summary>
        /// Hide the tab and its button.
        /// </summary>
        public virtual void Hide()
        {
            // Deselect runs before the button is hidden so the tab content never stays visible
            // once its button is gone.
            Deselect();
            tabButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Show the tab button and select the tab.
        /// </summary>
        public virtual void Show()
        {
            tabButton.gameObject.SetActive(true);
            Select();
        }

        /// <summary>
        /// Expose the tab button for the gui
        /// </summary>
        public virtual UIButton TabButton
        {
            get { return tabButton; }
        }

        /// <summary>
        /// Method called when the tab button is touched, unless the popup is locked.
        /// </summary>
        /// <param name="transform">Data given by NGUI.</param>
        public void OnTouchTab(Transform transform)
        {
            // A locked popup ignores tab touches entirely, leaving the current selection
            // unchanged.
            if (GetPopupUserFaction().IsLocked())
            {
                return;
            }

            Select();
        }

        /// <summary>
        /// Destroy this instance
        /// </summary>
        public virtual void OnDestroy()
        {
        }
    }
}
