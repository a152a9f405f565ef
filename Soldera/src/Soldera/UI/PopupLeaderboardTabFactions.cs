/*
 * Runs a leaderboard tab that shows the world faction ranking in a scrolling list, switching
 * between a loader panel and the main list. When the tab is selected it asks the factions provider
 * for the leaderboard. If the data is ready, it builds the rows and hands them to the scroll
 * container. If not, it shows a loading animation and listens for an update event, which reloads
 * the tab, or a failure event, which shows a retry message. The tab is also the container's
 * children provider and supplies pooled row transforms and sizes. Awake must run before OnLoad or
 * selection, because it resolves every child transform those calls use.
 */
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA;
using SOLDERA.Map;
using SOLDERA.Primitive;
using SOLDERA.Utility;
using UnityEngine;
namespace SOLDERA.UI
{
	public class PopupLeaderboardTabFactions : PopupLeaderboardTab, UIScrollViewContainerChildProvider
	{
		private Plugin plugin;
		private Transform root;
		private Transform tabContainer;
		private Transform loaderTransform;
		private Transform mainTransform;
		private UILabel mainUpdateMessage;
		private UIScrollView mainScrollView;
		private UIScrollViewContainer mainScrollViewContainer;
		private UIDragScrollView mainDragScrollView;
		private Transform mainBannerTransform;
		private UILabel mainExplanationMessage;
		private Transform mainRewardTableButton;
		private Transform loaderAnimation;
		private Transform loaderMessage;
		private Transform loaderButton;
		private ILocalizer __localizer;
		private Faction.IFactionsProvider __factionsProvider;
		/// <summary>
		/// Fetched from the plugin on first use and cached, so it depends on plugin having been set
		/// in Awake.
		/// </summary>
		private ILocalizer _localizer
		{
			get
			{
				if (__localizer != null)
				{
					return __localizer;
				}
				return __localizer = plugin.GetGameActor<ILocalizer>();
			}
		}
		private Faction.IFactionsProvider _factionsProvider
		{
			get
			{
				if (__factionsProvider != null)
				{
					return __factionsProvider;
				}
				return __factionsProvider = plugin.GetGameActor<Faction.IFactionsProvider>();
			}
		}
		/// <summary>
		/// One Size instance is shared by every GetChildSize call, and each call overwrites its
		/// height before returning it.
		/// </summary>
		private Size reusableSize = Size.Zero();
		public PopupLeaderboardTabFactions()
		{
		}
		public override void Awake()
		{
			base.Awake();
			plugin = Plugin.Instance;
			root = gameObject.transform;
			tabContainer = root.FindChild("TabContainer");
			mainTransform = tabContainer.FindChild("Main");
			mainScrollView = mainTransform.GetComponentInChildren<UIScrollView>();
			mainScrollViewContainer = mainScrollView.GetComponentInChildren<UIScrollViewContainer>();
			mainDragScrollView = mainTransform.GetComponentInChildren<UIDragScrollView>();
			// The provider is registered here, before any Load, so the container can ask this tab
			// for row sizes, offsets and transforms.
			mainScrollViewContainer.SetChildrenProvider(this);
			mainUpdateMessage = (mainTransform.FindChild("UpdateMessage")).GetComponent<UILabel>();
			mainBannerTransform = mainTransform.FindChild("Banner");
			mainExplanationMessage = (mainBannerTransform.FindChild("Explanation")).GetComponent<UILabel>();
			mainRewardTableButton = mainBannerTransform.FindChild("RewardTableButton");
			loaderTransform = tabContainer.FindChild("Loader");
			loaderAnimation = loaderTransform.FindChild("Animation");
			loaderMessage = loaderTransform.FindChild("Message");
			loaderButton = loaderTransform.FindChild("Button");
		}
		public override void OnLoad()
		{
			base.OnLoad();
			string text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_TAB_FACTIONS_TITLE", "BEST FACTIONS");
			SetTitle(text);
			(loaderMessage.GetComponent<UILabel>()).text = _localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
			(loaderButton.GetComponentInChildren<UILabel>()).text = _localizer.GetLocalizedText("BUTTON_RETRY", "RETRY");
			mainExplanationMessage.text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_TAB_FACTIONS_EXPLANATION", "Reward explanation");
			(mainRewardTableButton.GetComponentInChildren<UILabel>()).text = _localizer.GetLocalizedText("BUTTON_REWARD_TABLE", "REWARDS");
		}
		/// <summary>
		/// With isRetry true it shows the error message and retry button without the animation;
		/// with false it shows only the animation. The main panel is hidden in both cases.
		/// </summary>
		public void ShowLoader(bool isRetry)
		{
			mainTransform.gameObject.SetActive(false);
			loaderTransform.gameObject.SetActive(true);
			if (isRetry)
			{
				loaderMessage.gameObject.SetActive(true);
				loaderButton.gameObject.SetActive(true);
				loaderAnimation.gameObject.SetActive(false);
			}
			else
			{
				loaderMessage.gameObject.SetActive(false);
				loaderButton.gameObject.SetActive(false);
				loaderAnimation.gameObject.SetActive(true);
			}
		}
		public void OnLoadMain()
		{
			// A null enumerator means the provider has no leaderboard yet.
			IEnumerator<IFactionOnSector> leaderboard = _factionsProvider.GetFactionWorldLeaderboard();
			if (leaderboard != null)
			{
				// Once data is present the listeners are dropped, so later update events do not
				// rebuild a list that is already shown.
				_factionsProvider.RemoveEventListener("EVT_FACTION_WORLD_LEADERBOARD_DID_UPDATE", OnRefreshLeaderboard);
				_factionsProvider.RemoveEventListener("EVT_FACTION_WORLD_LEADERBOARD_UPDATE_FAILED", OnErrorLeaderboard);
				mainTransform.gameObject.SetActive(true);
				loaderTransform.gameObject.SetActive(false);
				OnLoadItems();
				// The pending call is cancelled first, so repeated loads leave only one
				// OnBringForward queued, running 0.1 s later.
				CancelInvoke("OnBringForward");
				this.Invoke("OnBringForward", 0.1f);
			}
			else
			{
				ShowLoader(false);
				// Each handler is removed before it is added, so repeated calls while waiting do
				// not register duplicate handlers.
				_factionsProvider.RemoveEventListener("EVT_FACTION_WORLD_LEADERBOARD_DID_UPDATE", OnRefreshLeaderboard);
				_factionsProvider.AddEventListener("EVT_FACTION_WORLD_LEADERBOARD_DID_UPDATE", OnRefreshLeaderboard);
				_factionsProvider.RemoveEventListener("EVT_FACTION_WORLD_LEADERBOARD_UPDATE_FAILED", OnErrorLeaderboard);
				_factionsProvider.AddEventListener("EVT_FACTION_WORLD_LEADERBOARD_UPDATE_FAILED", OnErrorLeaderboard);
			}
		}
		/// <summary>
		/// Raises the banner, update label and drag area above the list rows that OnLoadItems just
		/// created.
		/// </summary>
		public void OnBringForward()
		{
			NGUITools.BringForward(mainBannerTransform.gameObject);
			NGUITools.BringForward(mainUpdateMessage.gameObject);
			NGUITools.BringForward(mainDragScrollView.gameObject);
		}
		public void OnLoadItems()
		{
			mainTransform.gameObject.SetActive(true);
			loaderTransform.gameObject.SetActive(false);
			IList<object> items = new List<object>();
			// OnLoadMain calls this only after it has seen a non-null leaderboard; the enumerator
			// is fetched again here.
			IEnumerator<IFactionOnSector> leaderboard = _factionsProvider.GetFactionWorldLeaderboard();
			IFactionOnSector previousItem = null;
			// RankIndex is the 1-based position in the list. FoSRankIndex comes from the provider
			// and is used to detect gaps. For example, values 1, 2, 3, 10 give rows 1, 2, 3,
			// SEPARATOR, 10, because 10 - 3 = 7 > 1.
			int index = 1;
			while (leaderboard.MoveNext())
			{
				IFactionOnSector item = leaderboard.Current;
				item.RankIndex = index;
				if (previousItem != null && item.FoSRankIndex - previousItem.FoSRankIndex > 1)
				{
					items.Add("SEPARATOR");
				}
				items.Add(item);
				previousItem = item;
				index++;
			}
			mainScrollViewContainer.Load(items);
			items.Clear();
			OnUpdateLastRefreshTime();
		}
		public void OnRefreshLeaderboard()
		{
			OnLoadMain();
		}
		public void OnErrorLeaderboard()
		{
			ShowLoader(true);
		}
		public override void OnSelect()
		{
			base.OnSelect();
			OnLoadMain();
		}
		/// <summary>
		/// Unloads the list and drops the listeners, so a hidden tab does not react to leaderboard
		/// events; OnSelect requests the data again.
		/// </summary>
		public override void OnDeselect()
		{
			base.OnDeselect();
			CancelInvoke("OnBringForward");
			mainScrollViewContainer.Unload();
			_factionsProvider.RemoveEventListener("EVT_FACTION_WORLD_LEADERBOARD_DID_UPDATE", OnRefreshLeaderboard);
			_factionsProvider.RemoveEventListener("EVT_FACTION_WORLD_LEADERBOARD_UPDATE_FAILED", OnErrorLeaderboard);
		}
		public void OnTouchRetryRefresh(Transform transform)
		{
			OnLoadMain();
		}
		public void OnTouchFactionItem(PopupLeaderboardFactionItem item)
		{
		}
		public void OnTouchRewardTable(Transform transform)
		{
			PopupManager.GetInstance().CreatePopupSectorRewardTable();
		}
		private void OnUpdateLastRefreshTime()
		{
			int currentSeconds = 0;
			int currentMinutes = currentSeconds / 60;
			string text = null;
			if (currentMinutes <= 0)
			{
				text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_UPDATE_MESSAGE_JUST_NOW", "Last update: Just now.");
			}
			else
			{
				text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_UPDATE_MESSAGE_MINUTE_AGO", new string[]
				{
					currentMinutes.ToString()
				}, "Last update: {0} minute ago.");
			}
			mainUpdateMessage.text = text;
		}
		public long GetChildID(object data, int index)
		{
			// Every child reports ID 0.
			return 0L;
		}
		public Size GetChildSize(object data, int index)
		{
			// Every row, including a separator, gets the same height; the width stays at the value
			// Size.Zero gave.
			reusableSize.height = PopupLeaderboardItem.HEIGHT;
			return reusableSize;
		}
		public int GetChildOffset(object data, int index)
		{
			// Each child gets a fixed offset of 10.
			return 10;
		}
		public Transform GetChildTransform(object data, int index)
		{
			// Faction rows and separator strings alike get a transform drawn from the pool for the
			// faction item prefab.
			return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_LEADERBOARD_FACTION_ITEM_PREFAB).transform;
		}
		public void OnChildAppear(UIScrollViewContainerChild child, int index)
		{
		}
		public void OnChildDisappear(UIScrollViewContainerChild child, int index)
		{
		}
		/// <summary>
		/// Pending calls are cancelled and the list is unloaded before the provider is detached.
		/// The getter fetches the provider if it is not yet cached, so the null check tests the
		/// fetched actor.
		/// </summary>
		public override void OnDestroy()
		{
			CancelInvoke("OnBringForward");
			mainScrollViewContainer.Unload();
			mainScrollViewContainer.SetChildrenProvider(null);
			if (_factionsProvider != null)
			{
				_factionsProvider.RemoveEventListener("EVT_FACTION_WORLD_LEADERBOARD_DID_UPDATE", OnRefreshLeaderboard);
				_factionsProvider.RemoveEventListener("EVT_FACTION_WORLD_LEADERBOARD_UPDATE_FAILED", OnErrorLeaderboard);
			}
			base.OnDestroy();
		}
	}
}
