/*
 * Players tab of the leaderboard popup, which switches between a worldwide ranking and local
 * country or region rankings. It shows a loader or a retry message while the chosen provider
 * refreshes, then fills a scroll view with the result. OnSelect subscribes to both providers'
 * refresh events and starts on the worldwide scope. Each scope button updates the button states
 * and calls OnTouchSelect, which either starts a refresh or calls the matching refreshed handler
 * at once; both paths reach OnLoadList, which builds the rows and updates the time and territory
 * labels. Every handler reads the shared isWorldwide flag to ignore the scope not on screen, and
 * OnDeselect undoes OnSelect's subscriptions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;

using SOLDERA.Map;
using SOLDERA.Primitive;
using SOLDERA.Utility;

using LocalLeaderboardManager = Leaderboard.LocalLeaderboard.LocalLeaderboardManager;

namespace SOLDERA.UI
{
  public class PopupLeaderboardTabPlayers : PopupLeaderboardTab, UIScrollViewContainerChildProvider
  {
    private Plugin plugin;

    private Transform root;
    private Transform tabContainer;
    private Transform mainTransform;
    private Transform loaderTransform;

    private UILabel mainUpdateMessage;
    private UILabel mainTerritoryMessage;

    private Transform mainButtons;
    private UIScrollView mainScrollView;
    private UIScrollViewContainer mainScrollViewContainer;
    private UIDragScrollView mainDragScrollView;

    private UIButton mainWorldwideButton;
    private UILabel mainWorldwideButtonLabel;
    private UIButton mainCountryButton;
    private UILabel mainCountryButtonLabel;
    private UIButton mainRegionButton;
    private UILabel mainRegionButtonLabel;

    private Transform loaderAnimation;
    private Transform loaderMessage;
    private Transform loaderButton;

    /// <summary>
    /// GetChildSize returns this one Size instance for every child, so each result must be read
    /// before the next call overwrites its height.
    /// </summary>
    private Size reusableSize = Size.Zero();
    /// <summary>
    /// The selected scope: true for worldwide, false for country or region. Event handlers test it
    /// to drop results from the provider that is not shown.
    /// </summary>
    private bool isWorldwide = false;

    public PopupLeaderboardTabPlayers()
    {
    }

    public Com.NordeVo.Core.Event.IEventDispatcher __frontDispatcher;
    /// <summary>
    /// Like the other lazy properties below, this resolves from plugin on first access and so needs
    /// Awake to have run first. A value already held in the backing field is used as is.
    /// </summary>
    private Com.NordeVo.Core.Event.IEventDispatcher _frontDispatcher
    {
      get
      {
        if (__frontDispatcher != null) return __frontDispatcher;
        return __frontDispatcher = plugin.FrontDispatcher;
      }
    }

    public Faction.IFactionsManager __factionsProvider;
    private Faction.IFactionsManager _factionsProvider
    {
      get
      {
        if (__factionsProvider != null) return __factionsProvider;
        return __factionsProvider = plugin.GetGameActor<Faction.IFactionsManager>();
      }
    }

    /// PRIVATES : ILocalizer
    private ILocalizer __localizer;
    private ILocalizer _localizer
    {
      get
      {
        if (__localizer != null) return __localizer;
        return __localizer = plugin.GetGameActor<ILocalizer>();
      }
    }
    /// END : ILocalizer

    /// API INTERFACE
    private Leaderboard.LocalLeaderboard.ILocalLeaderboardProvider localLeaderboardProvider;
    private Leaderboard.WorldLeaderboard.IWorldLeaderboardProvider worldLeaderboardProvider;

    public override void Awake()
    {
      base.Awake();

      plugin = Plugin.Instance;

      // The providers are fetched once here rather than lazily, and the selection and event
      // methods use them directly.
      localLeaderboardProvider = plugin.GetGameActor<Leaderboard.LocalLeaderboard.ILocalLeaderboardProvider>();
      worldLeaderboardProvider = plugin.GetGameActor<Leaderboard.WorldLeaderboard.IWorldLeaderboardProvider>();

      root = this.gameObject.transform;
      // The lookups expect a TabContainer child holding Main and Loader, with Main holding the
      // scroll view, both message labels and a Buttons group of three named buttons. A missing
      // child makes the following calls throw.
      tabContainer = root.FindChild("TabContainer");
      mainTransform = tabContainer.FindChild("Main");

      mainScrollView = mainTransform.GetComponentInChildren<UIScrollView>();
      mainScrollViewContainer = mainScrollView.GetComponentInChildren<UIScrollViewContainer>();
      mainDragScrollView = mainTransform.GetComponentInChildren<UIDragScrollView>();

      // Registering this tab as the child provider makes the container call GetChildTransform,
      // GetChildSize and the other provider methods below when it lays out the list.
      mainScrollViewContainer.SetChildrenProvider(this);

      mainUpdateMessage = mainTransform.FindChild("UpdateMessage").GetComponent<UILabel>();
      mainTerritoryMessage = mainTransform.FindChild("TerritoryMessage").GetComponent<UILabel>();

      mainButtons = mainTransform.FindChild("Buttons");
      mainWorldwideButton = mainButtons.FindChild("WorldwideButton").GetComponent<UIButton>();
      mainWorldwideButtonLabel = mainWorldwideButton.GetComponentInChildren<UILabel>();
      mainCountryButton = mainButtons.FindChild("CountryButton").GetComponent<UIButton>();
      mainCountryButtonLabel = mainCountryButton.GetComponentInChildren<UILabel>();
      mainRegionButton = mainButtons.FindChild("RegionButton").GetComponent<UIButton>();
      mainRegionButtonLabel = mainRegionButton.GetComponentInChildren<UILabel>();

      loaderTransform = tabContainer.FindChild("Loader");
      loaderAnimation = loaderTransform.FindChild("Animation");
      loaderMessage = loaderTransform.FindChild("Message");
      loaderButton = loaderTransform.FindChild("Button");
    }

    /// HOOK
    public UIButton GetWorldwideButton()
    {
      return mainWorldwideButton;
    }

    public UIButton GetCountryButton()
    {
      return mainCountryButton;
    }

    public UIButton GetRegionButton()
    {
      return mainRegionButton;
    }

    /// PUBLICS : INTERFACE
    public override void OnLoad()
    {
      base.OnLoad();

      string title = _localizer.GetLocalizedText("POPUP_LEADERBOARD_TAB_PLAYERS_TITLE", "BEST PLAYERS");
      this.SetTitle(title);

      UILabel loaderMessageLabel = loaderMessage.GetComponent<UILabel>();
      // The loader's message and button are only shown on refresh errors, so their text is set to
      // the error and retry labels up front.
      loaderMessageLabel.text = _localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");

      UILabel loaderButtonLabel = loaderButton.GetComponentInChildren<UILabel>();
      loaderButtonLabel.text = _localizer.GetLocalizedText("BUTTON_RETRY", "RETRY");

      OnCheckMainButtons();
    }

    public void OnCheckMainButtons()
    {
      string worldwide = _localizer.GetLocalizedText("LABEL_WORLDWIDE", "Worldwide");
      // Country and region names come from the local provider. OnCheckMainButtons runs again after
      // each refresh so the buttons follow its latest names.
      string country = localLeaderboardProvider.CountryName;
      string region = localLeaderboardProvider.RegionName;

      if (mainWorldwideButton != null)
      {
        mainWorldwideButtonLabel.text = worldwide;
      }

      if (mainCountryButton != null)
      {
        // A null, empty or whitespace-only name hides the button; for example, a name of "  "
        // trims to length 0.
        if (country == null || country.Trim().Length == 0)
        {
          mainCountryButton.gameObject.SetActive(false);
        }
        else
        {
          mainCountryButton.gameObject.SetActive(true);
          mainCountryButtonLabel.text = country;
        }
      }

      if (mainRegionButton != null)
      {
        if (region == null || region.Trim().Length == 0)
        {
          mainRegionButton.gameObject.SetActive(false);
        }
        else
        {
          mainRegionButton.gameObject.SetActive(true);
          mainRegionButtonLabel.text = region;
        }
      }

      // Bringing the widgets forward is delayed by 0.1 seconds. Cancelling first leaves only one
      // pending call when the buttons are rechecked several times in a row.
      CancelInvoke("OnBringForward");
      Invoke("OnBringForward", 0.1f);
    }

    public void OnBringForward()
    {
      // NGUITools.BringForward raises the NGUI depth of the buttons, both messages and the drag
      // area, keeping them drawn in front of other widgets.
      NGUITools.BringForward(mainButtons.gameObject);
      NGUITools.BringForward(mainUpdateMessage.gameObject);
      NGUITools.BringForward(mainTerritoryMessage.gameObject);
      NGUITools.BringForward(mainDragScrollView.gameObject);
    }

    public override void OnSelect()
    {
      base.OnSelect();

      worldLeaderboardProvider.AddEventListener("EVT_WORLD_LEADERBOARD_DATA_REFRESHED", OnWorldLeaderboardDataRefreshed);
      worldLeaderboardProvider.AddEventListener("EVT_WORLD_LEADERBOARD_DATA_REFRESH_ERROR", OnWorldLeaderboardDataRefreshError);
      localLeaderboardProvider.AddEventListener("EVT_LOCAL_LEADERBOARD_DATA_REFRESHED", OnLocalLeaderboardDataRefreshed);
      localLeaderboardProvider.AddEventListener("EVT_LOCAL_LEADERBOARD_DATA_REFRESH_ERROR", OnLocalLeaderboardDataRefreshError);

      // The local provider is reset to Country on each selection and refreshed if stale, so
      // country data starts loading even though the tab opens on the worldwide list.
      localLeaderboardProvider.CurrentType = LocalLeaderboardManager.LeaderboardType.Country;
      if (localLeaderboardProvider.IsInvalid == true)
      {
        localLeaderboardProvider.RefreshData();
      }

      // Passing null marks this as a selection made in code, so OnTouchSelect plays no tap sound.
      this.OnTouchWorldwide(null);
    }

    public override void OnDeselect()
    {
      base.OnDeselect();


      CancelInvoke("OnBringForward");

      // Unloading the list and removing the listeners mirrors OnSelect, so refresh events are
      // handled only while the tab is selected.
      mainScrollViewContainer.Unload();

      worldLeaderboardProvider.RemoveEventListener("EVT_WORLD_LEADERBOARD_DATA_REFRESHED", OnWorldLeaderboardDataRefreshed);
      worldLeaderboardProvider.RemoveEventListener("EVT_WORLD_LEADERBOARD_DATA_REFRESH_ERROR", OnWorldLeaderboardDataRefreshError);
      localLeaderboardProvider.RemoveEventListener("EVT_LOCAL_LEADERBOARD_DATA_REFRESHED", OnLocalLeaderboardDataRefreshed);
      localLeaderboardProvider.RemoveEventListener("EVT_LOCAL_LEADERBOARD_DATA_REFRESH_ERROR", OnLocalLeaderboardDataRefreshError);
    }

    public void OnTouchWorldwide(Transform transform)
    {
      isWorldwide = true;

      // The chosen scope's button is disabled and held in the Pressed state, and the other two are
      // re-enabled and reset to Normal, so the current scope's button cannot be tapped again.
      mainWorldwideButton.enabled = false;
      mainWorldwideButton.SetState(UIButtonColor.State.Pressed, true);

      mainCountryButton.enabled = true;
      mainCountryButton.SetState(UIButtonColor.State.Normal, true);

      mainRegionButton.enabled = true;
      mainRegionButton.SetState(UIButtonColor.State.Normal, true);

      // OnTouchSelect ignores the Country type on the worldwide path. A non-null transform means a
      // real tap, which plays the sound.
      this.OnTouchSelect(isWorldwide, LocalLeaderboardManager.LeaderboardType.Country, transform != null);
    }

    public void OnTouchCountry(Transform transform)
    {
      isWorldwide = false;

      mainWorldwideButton.enabled = true;
      mainWorldwideButton.SetState(UIButtonColor.State.Normal, true);

      mainCountryButton.enabled = false;
      mainCountryButton.SetState(UIButtonColor.State.Pressed, true);

      mainRegionButton.enabled = true;
      mainRegionButton.SetState(UIButtonColor.State.Normal, true);

      this.OnTouchSelect(isWorldwide, LocalLeaderboardManager.LeaderboardType.Country, transform != null);
    }

    public void OnTouchRegion(Transform transform)
    {
      isWorldwide = false;

      mainWorldwideButton.enabled = true;
      mainWorldwideButton.SetState(UIButtonColor.State.Normal, true);

      mainCountryButton.enabled = true;
      mainCountryButton.SetState(UIButtonColor.State.Normal, true);

      mainRegionButton.enabled = false;
      mainRegionButton.SetState(UIButtonColor.State.Pressed, true);

      // Country and Region differ only in the local type they pass on; both set isWorldwide to
      // false.
      this.OnTouchSelect(isWorldwide, LocalLeaderboardManager.LeaderboardType.Region, transform != null);
    }

    public void OnTouchSelect(bool isWorldwide, LocalLeaderboardManager.LeaderboardType type, bool playSound = false)
    {
      if (playSound)
      {
        SOLDERA.Sound.SoundFxManager.Instance.PlaySound(SOLDERA.Sound.SoundIds.TAP_BUTTON_DEFAULT);
      }

      if (isWorldwide == true)
      {
        // A stale provider hides the main view and shows only the loader animation until a refresh
        // event arrives. Valid data skips the refresh and calls the refreshed handler directly.
        if (worldLeaderboardProvider.IsInvalid == true)
        {
          mainTransform.gameObject.SetActive(false);

          loaderTransform.gameObject.SetActive(true);
          loaderAnimation.gameObject.SetActive(true);
          loaderMessage.gameObject.SetActive(false);
          loaderButton.gameObject.SetActive(false);

          worldLeaderboardProvider.RefreshData();
        }
        else
        {
          this.OnWorldLeaderboardDataRefreshed();
        }
      }
      else
      {
        // The type is set before the IsInvalid check, so the check and any refresh apply to the
        // newly chosen country or region.
        localLeaderboardProvider.CurrentType = type;

        if (localLeaderboardProvider.IsInvalid == true)
        {
          mainTransform.gameObject.SetActive(false);

          loaderTransform.gameObject.SetActive(true);
          loaderAnimation.gameObject.SetActive(true);
          loaderMessage.gameObject.SetActive(false);
          loaderButton.gameObject.SetActive(false);

          localLeaderboardProvider.RefreshData();
        }
        else
        {
          this.OnLocalLeaderboardDataRefreshed();
        }
      }
    }

    /// EVENTS
    private void OnWorldLeaderboardDataRefreshed()
    {
      // Events for the scope not on screen are ignored; a worldwide refresh that finishes after
      // the user switched to country changes nothing.
      if (isWorldwide == false)
        return;

      mainTransform.gameObject.SetActive(true);
      this.OnCheckMainButtons();

      loaderTransform.gameObject.SetActive(false);

      this.OnLoadList();
    }

    private void OnWorldLeaderboardDataRefreshError()
    {
      if (isWorldwide == false)
        return;

      // An error replaces the main view with the loader, which shows the error message and retry
      // button without the animation.
      mainTransform.gameObject.SetActive(false);

      loaderTransform.gameObject.SetActive(true);
      loaderAnimation.gameObject.SetActive(false);
      loaderMessage.gameObject.SetActive(true);
      loaderButton.gameObject.SetActive(true);
    }

    private void OnLocalLeaderboardDataRefreshed()
    {
      // While worldwide is shown, a local refresh still updates the country and region buttons,
      // since their labels come from the local provider, but the list is left alone.
      if (isWorldwide == true)
      {
        this.OnCheckMainButtons();
        return;
      }

      mainTransform.gameObject.SetActive(true);
      this.OnCheckMainButtons();

      loaderTransform.gameObject.SetActive(false);

      this.OnLoadList();
    }

    private void OnLocalLeaderboardDataRefreshError()
    {
      if (isWorldwide == true)
        return;

      mainTransform.gameObject.SetActive(false);

      loaderTransform.gameObject.SetActive(true);
      loaderAnimation.gameObject.SetActive(false);
      loaderMessage.gameObject.SetActive(true);
      loaderButton.gameObject.SetActive(true);
    }

    public void OnTouchRetryRefresh(Transform transform)
    {
      // Retry repeats the last selection: isWorldwide picks the provider, and the local provider's
      // CurrentType restores country or region. No tap sound is played.
      this.OnTouchSelect(isWorldwide, localLeaderboardProvider.CurrentType, false);
    }

    private void OnUpdateTerritoryCountInformation(Leaderboard.LeaderboardUser user)
    {

      // A missing user, such as when the current player is in neither list, counts as zero
      // territories.
      if (user == null || user.TerritoriesCount == 0)
      {
        this.OnUpdateTerritoryCountInformation(0);
      }
      else
      {
        this.OnUpdateTerritoryCountInformation(user.TerritoriesCount);
      }
    

    }

    private void OnUpdateTerritoryCountInformation(int userTerritoryCount)
    {
      string text = null;
      string scope = null;

      // The scope inserted into the message is either the localized worldwide label or the local
      // provider's current country or region name.
      if (isWorldwide)
      {
        scope = _localizer.GetLocalizedText("LABEL_WORLDWIDE", "Worldwide");
      }
      else
      {
        scope = localLeaderboardProvider.CurrentName;
      }

  
      // Counts below 1, negatives included, use the no-territory message. For example, a count of
      // 3 worldwide fills {0} with 3 and {1} with the worldwide label.
      if (userTerritoryCount < 1)
      {
        text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LOCAL_MESSAGE_TERRITORY_NONE", new string[] { scope }, "You don't have any territory in {0}.");
      }
      else
      {
        text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LOCAL_MESSAGE_TERRITORY_COUNT", new string[] { userTerritoryCount.ToString(), scope }, "You have {0} territory in {1}.");
      }

      mainTerritoryMessage.text = text;
    }

    private void OnUpdateLastRefreshTime()
    {
      int elapsed = 0;
      if (isWorldwide)
      {
        elapsed = worldLeaderboardProvider.GetElapedTimeSinceLastRefresh();
      }
      else
      {
        elapsed = localLeaderboardProvider.GetElapedTimeSinceLastRefresh();
      }

      // Integer division gives whole minutes: 59 gives 0 and the just-now text, and 125 gives 2
      // and the minutes-ago text. Zero or negative values also show just now.
      int elapsedMin = elapsed / 60;
      string text = null;
      if (elapsedMin <= 0)
      {
        text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_UPDATE_MESSAGE_JUST_NOW", "Last update: Just now.");
      }
      else
      {
        text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_UPDATE_MESSAGE_MINUTE_AGO", new string[] { elapsedMin.ToString() }, "Last update: {0} minute ago.");
      }

      mainUpdateMessage.text = text;
    }

    private void OnLoadList()
    {
      mainTransform.gameObject.SetActive(true);
      loaderTransform.gameObject.SetActive(false);

      IList<Leaderboard.LeaderboardUser> topTen = null;
      IList<Leaderboard.LeaderboardUser> neighbor = null;

      if (isWorldwide)
      {
        topTen = worldLeaderboardProvider.GetTopRanking();
        neighbor = worldLeaderboardProvider.GetNeighborRanking();
      }
      else
      {
        topTen = localLeaderboardProvider.GetTopRanking();
        neighbor = localLeaderboardProvider.GetNeighborRanking();
      }

      // Build list
      Leaderboard.LeaderboardUser me = null;
      IList<object> dataList = new List<object>();

      if (topTen != null)
      {
        // fill top users
        foreach (Leaderboard.LeaderboardUser user in topTen)
        {
          dataList.Add(user);
          if (user.IsMe == true)
          {
            me = user;
          }
        }
      }

      // if top users doesn't contain current user, add them
      if (me == null && neighbor != null)
      {
        // The string marker becomes its own row, which GetChildTransform turns into the separator
        // prefab. For example, ten top users without the player plus five neighbours give 16
        // entries, and a null top list starts with the separator.
        dataList.Add("SEPARATOR");

        // fill neighbor users
        foreach (Leaderboard.LeaderboardUser user in neighbor)
        {
          dataList.Add(user);
          if (user.IsMe == true)
          {
            me = user;
          }
        }
      }

      // Loading the list makes the container ask this tab for each row's transform, size and
      // offset.
      mainScrollViewContainer.Load(dataList);

      // Update layout
      this.OnUpdateLastRefreshTime();
      // Worldwide takes the provider's own territory count. Local scopes read it from the current
      // user's entry, which counts as zero when the user was not found.
      if (isWorldwide)
      {
        this.OnUpdateTerritoryCountInformation(worldLeaderboardProvider.MyTerritoryCount);
      }
      else
      {
        this.OnUpdateTerritoryCountInformation(me);
      }
    }

    /// UIScrollViewContainerChildProvider

    public long GetChildID(object data, int index)
    {
      // Every child gets the same id, 0.
      return 0;
    }

    public Size GetChildSize(object data, int index)
    {
      // Only the height is set here; every row, separators included, uses
      // PopupLeaderboardItem.HEIGHT.
      this.reusableSize.height = PopupLeaderboardItem.HEIGHT;
      return this.reusableSize;
    }

    // 상하 Offset
    public int GetChildOffset(object data, int index)
    {
      return 10;
    }

    public Transform GetChildTransform(object data, int index)
    {
      // Any string containing SEPARATOR maps to the separator prefab, and leaderboard users or any
      // other data map to the item prefab. Both come from the pool.
      if (data is string && ((string)data).IndexOf("SEPARATOR") >= 0)
      {
        return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_LEADERBOARD_SEPARATOR_PREFAB).transform;
      }
      else
      {
        return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_LEADERBOARD_ITEM_PREFAB).transform;
      }
    }

    // Child가 Inspector에 등장한 시점.
    public void OnChildAppear(UIScrollViewContainerChild child, int index)
    {
    }

    // Child가 Inspector에 사라진 시점.
    public void OnChildDisappear(UIScrollViewContainerChild child, int index)
    {
    }

    public override void OnDestroy()
    {
      // The listeners are removed again so a tab destroyed while selected leaves no handlers on
      // the providers. The null checks cover providers that were never fetched.
      CancelInvoke("OnBringForward");

      if (worldLeaderboardProvider != null)
      {
        worldLeaderboardProvider.RemoveEventListener("EVT_WORLD_LEADERBOARD_DATA_REFRESHED", OnWorldLeaderboardDataRefreshed);
        worldLeaderboardProvider.RemoveEventListener("EVT_WORLD_LEADERBOARD_DATA_REFRESH_ERROR", OnWorldLeaderboardDataRefreshError);
      }
      if (localLeaderboardProvider != null)
      {
        localLeaderboardProvider.RemoveEventListener("EVT_LOCAL_LEADERBOARD_DATA_REFRESHED", OnLocalLeaderboardDataRefreshed);
        localLeaderboardProvider.RemoveEventListener("EVT_LOCAL_LEADERBOARD_DATA_REFRESH_ERROR", OnLocalLeaderboardDataRefreshError);
      }

      base.OnDestroy();
    }
  }
}
