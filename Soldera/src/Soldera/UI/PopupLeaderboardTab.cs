/*
 * Base behaviour for one tab of the leaderboard popup, with virtual hooks for subclasses. Awake
 * finds the owning PopupLeaderboard and the TabButton and TabContainer children. Select deselects
 * every sibling tab, keeps its own button pressed and disabled, shows its container, plays a tap
 * sound and then calls OnSelect, while Deselect calls OnDeselect before reversing those steps.
 * Load runs OnLoad and then Deselect, so a loaded tab starts hidden.
 */
using UnityEngine;
using Com.NordeVo.Core;
using Faction;
using Leaderboard;
using Com.NordeVo.Calls.Dto;
using IEventDispatcher = Com.NordeVo.Core.Event.IEventDispatcher;
using SoundFxManager = SOLDERA.Sound.SoundFxManager;
using SoundIds = SOLDERA.Sound.SoundIds;

namespace SOLDERA.UI
{
	public class PopupLeaderboardTab : MonoBehaviour, IFactionActionHandler
    {
        private Plugin plugin = null;

        private Transform root = null;
        private UIButton tabButton = null;
        private UIWidget tabContainer = null;
        private PopupLeaderboard popupLeadeboard = null;

        public IEventDispatcher frontDispatcher;
        private IEventDispatcher FrontDispatcher
        {
            get
            {
                if (frontDispatcher != null)
                {
                    return frontDispatcher;
                }
                else
                {
                    // Uses the plugin cached in Awake, so this getter must not run before Awake
                    // unless frontDispatcher was set.
                    return frontDispatcher = plugin.FrontDispatcher;
                }
            }
        }

        public virtual void Awake()
		{
            plugin = Plugin.Instance;
            root = gameObject.transform;
            popupLeadeboard = root.GetComponentInParent<PopupLeaderboard>();

            tabButton = root.FindChild("TabButton").GetComponent<UIButton>();
            tabContainer = root.FindChild("TabContainer").GetComponent<UIWidget>();
        }

		// Use this for initialization
		public void Start()
		{
        }

        public PopupLeaderboard GetPopupLeaderboard()
        {
            return popupLeadeboard;
        }

		public void SetTitle(string title)
		{
			tabButton.GetComponentInChildren<UILabel>().text = title;
		}

        public void Load()
        {
            OnLoad();
            Deselect();
        }

        public virtual void OnLoad()
        {
        }

		public void Select()
		{
            // Siblings are the other tabs under the same parent; children without the component
            // are skipped.
            foreach (Transform child in root.parent)
            {
                PopupLeaderboardTab tab = child.GetComponent<PopupLeaderboardTab>();
                if (tab != null && tab != this)
                {
                    tab.Deselect();
                }
            }

            // With the button disabled, tapping the tab that is already selected does nothing, and
            // the forced Pressed state keeps it looking selected.
            tabButton.enabled = false;
            tabButton.SetState(UIButtonColor.State.Pressed, true);
            tabContainer.gameObject.SetActive(true);
            SoundFxManager.Instance.PlaySound(SoundIds.TAP_BUTTON_DEFAULT);

            OnSelect();
        }

        public virtual void OnSelect()
        {
        }

        public void Deselect()
        {
            // OnDeselect runs while the container is still active.
            OnDeselect();

            tabButton.enabled = true;
            tabButton.SetState(UIButtonColor.State.Normal, true);
            tabContainer.gameObject.SetActive(false);
        }

        public virtual void OnDeselect()
        {

        }

        public void OnTouchTab(Transform transform)
        {
            // Taps are ignored while the owning popup reports itself locked.
            if (GetPopupLeaderboard().IsLocked())
                return;

            Select();
        }

        public void OnFactionActionServerCallStart(FactionActionType actionType)
        {
        }

        public void OnFactionActionError(FactionActionType actionType, CallError error)
        {
        }

        public void OnFactionActionSuccess(FactionActionType actionType, Com.NordeVo.Core.Event.IEventData data, string successEventType)
        {
        }

        public virtual void OnDestroy()
        {
        }
    }
}
