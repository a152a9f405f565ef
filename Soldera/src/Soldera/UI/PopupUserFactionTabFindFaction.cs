/*
 * Runs a faction search tab: the player types a faction tag or the start of a faction name, and
 * the matches are listed in a scroll view. Awake finds the child widgets by name, makes this
 * object the scroll container's child provider, hooks per-character input checks and subscribes to
 * factions provider events. OnLoad then fills in the localized texts. Selecting the tab, touching
 * Find or retrying sends one shared search event with this object as its action handler. A
 * successful search reads the provider's results into the scroll container, and OnDestroy empties
 * the container and removes the listeners.
 */
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Faction;
using SOLDERA.Map;
using SOLDERA.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SOLDERA.UI
{
    public class PopupUserFactionTabFindFaction : PopupUserFactionTab, IFactionActionHandler, UIScrollViewContainerChildProvider
    {
		// Logics
		private Plugin plugin;

        // Inits
		private Transform			rootChild;
		private UIWidget			tabContainerChild;

		private Transform			mainTransform;
		private UIScrollView mainScrollView;
		private UIScrollViewContainer mainScrollViewContainer;
		private Transform mainNameTransform;
		private Transform mainSuggestionTransform;
		private UILabel mainRecommendationLabel;
		private Transform mainFindButtonTransform;
		private UILabel findLabel;
		private UIInput findInput;
		private Transform loaderTransform;
		private Transform loaderAnimation;
		private Transform loaderMessage;
		private Transform loaderButton;

		/// <summary>
		/// One event object is reused for every search, so SearchedInput keeps its last value;
		/// OnSelect and retry only set the handler and send it again, which repeats the last
		/// search.
		/// </summary>
		private FactionEvent factionEvent = new FactionEvent();

		public override void Awake()
		{
			base.Awake();

			// Logics
			plugin = Plugin.Instance;

            // Inits
			rootChild						= base.gameObject.transform;
			// Awake needs a hierarchy of TabContainer with Main and Loader children; a missing
			// name makes FindChild return null and the chained call throws.
			tabContainerChild	= rootChild.FindChild("TabContainer").GetComponent<UIWidget>();
			mainTransform			= tabContainerChild.transform.FindChild("Main").transform;
			mainScrollView			= mainTransform.GetComponentInChildren<UIScrollView>();
			mainScrollViewContainer	= mainScrollView.GetComponentInChildren<UIScrollViewContainer>();
			mainScrollViewContainer.SetChildrenProvider(this);
			mainNameTransform		= mainTransform.FindChild("Name");
			// The same FindInput object carries both the UILabel shown to the player and the
			// UIInput that edits it.
			findLabel				= mainNameTransform.FindChild("FindInput").GetComponent<UILabel>();
			findInput				= mainNameTransform.FindChild("FindInput").GetComponent<UIInput>();
			mainSuggestionTransform	= mainTransform.FindChild("Suggestion");
			mainRecommendationLabel	= mainTransform.FindChild("Recommendation").GetComponent<UILabel>();
			mainFindButtonTransform	= mainTransform.FindChild("FindButton");
			loaderTransform			= tabContainerChild.transform.FindChild("Loader").transform;
			loaderAnimation			= loaderTransform.FindChild("Animation");
			loaderMessage			= loaderTransform.FindChild("Message");
			loaderButton			= loaderTransform.FindChild("Button");
			loaderAnimation.gameObject.SetActive(false);
			findLabel.multiLine		= false;
			findLabel.maxLineCount	= 0;
			// NGUI calls this validator once for each typed character, before the character is
			// added.
			findInput.onValidate	= OnChangeFindInputField;

			// These listeners are added once here and must be removed with the same handlers in
			// OnDestroy.
			_factionsProvider.AddEventListener("EVT_FACTION_PLAYER_HAS_JOINED", OnJoinFaction);
			_factionsProvider.AddEventListener("EVT_FACTION_PLAYER_HAS_APPLIED", OnApplyFaction);
			_factionsProvider.AddEventListener("EVT_FACTION_ON_ERROR", OnErrorFaction);
		}

		Com.NordeVo.Localization.ILocalizer __localizer;
		/// <summary>
		/// Looks the localizer up on first use and caches it; a null lookup is not cached, so the
		/// next access tries again.
		/// </summary>
		Com.NordeVo.Localization.ILocalizer _localizer
		{
			get
			{
				if (__localizer != null)
				{
					// Cached
					return __localizer;
				}
				else
				{
					// Not cached
					__localizer = plugin.GetGameActor<ILocalizer>();
					return __localizer;
				}
			}
		}

		SOLDERA.Map.IMapLogicProvider __mapLogicProvider;
		SOLDERA.Map.IMapLogicProvider _mapLogicProvider
		{
			get
			{
				if (__mapLogicProvider != null)
				{
					// Cached
					return __mapLogicProvider;
				}
				else
				{
					// Not cached
					__mapLogicProvider = plugin.GetGameActor<IMapLogicProvider>();
					return __mapLogicProvider;
				}
			}
		}
		 
		/// <summary>
		/// Public so a dispatcher can be set from outside; when it is set, the getter uses it
		/// instead of the plugin's FrontDispatcher.
		/// </summary>
		public Com.NordeVo.Core.Event.IEventDispatcher __frontDispatcher;
		private Com.NordeVo.Core.Event.IEventDispatcher _frontDispatcher
		{
			get
			{
				if (__frontDispatcher != null)
				{
					// Cached
					return __frontDispatcher;
				}
				else
				{
					// Not cached
					__frontDispatcher = plugin.FrontDispatcher;
					return __frontDispatcher;
				}
			}
		}

		public IFactionsProvider __factionsProvider;
		private IFactionsProvider _factionsProvider
		{
			get
			{
				if (__factionsProvider != null)
				{
					// Cached
					return __factionsProvider;
				}
				else
				{
					// Not cached
					__factionsProvider = plugin.GetGameActor<IFactionsProvider>();
					return __factionsProvider;
				}
			}
		}
		#region Target interface
		public override void Show()
		{
			base.Show();
		}
	
		public override void Hide()
		{
			base.Hide();
		}

		public override void OnLoad()
		{
			base.OnLoad();

			string title = _localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_FIND_FACTION_TITLE", "Find a faction");
			SetTitle(title);

			// Looks up the main scroll view again and registers this object as its provider again,
			// as Awake already did.
			mainTransform			= tabContainerChild.transform.FindChild("Main").transform;
			mainScrollView			= mainTransform.GetComponentInChildren<UIScrollView>();
			mainScrollViewContainer	= mainScrollView.GetComponentInChildren<UIScrollViewContainer>();
			mainScrollViewContainer.SetChildrenProvider(this);
			mainNameTransform.FindChild("Title").GetComponent<UILabel>().text = _localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_FIND_FACTION_NAME", "Find a faction:");
			mainSuggestionTransform.GetComponent<UILabel>().text = _localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_FIND_FACTION_SUGGESTION", "Type a faction tag or the first letters of the faction's name");
			mainFindButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_FIND", "FIND");
			mainRecommendationLabel.text = _localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_FIND_FACTION_RECOMMENDATION", "Here are some factions recommended for you:");
			findLabel.text = _localizer.GetLocalizedText("LABEL_MESSAGE_DEFAULT_TYPE_HERE", "Type here...");
			// The placeholder string is also the label's text, so OnTouchFind compares the label
			// with this same localized string to detect empty input.
			findInput.defaultText = findLabel.text;
			loaderMessage.GetComponent<UILabel>().text = _localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
			loaderButton.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_RETRY", "RETRY");
			loaderTransform.gameObject.SetActive(false);
		}

		public long GetChildID(object data, int index)
		{
			// Every child gets ID 0.
			return 0;
		}

		public Primitive.Size GetChildSize(object data, int index)
		{
			Primitive.Size size = Primitive.Size.Zero();
			// Each row takes its height from PopupFactionInfoItem.HEIGHT and leaves width at zero.
			size.height = PopupFactionInfoItem.HEIGHT;
			return size;
		}

		public int GetChildOffset(object data, int index)
		{
			// Rows are spaced by a fixed 10 units.
			return 10;
		}

		public Transform GetChildTransform(object data, int index)
		{
			// Each row is an instance of the faction info item prefab taken from the shared pool,
			// not a new object.
			return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_FACTION_INFO_ITEM_PREFAB).transform;
		}

		public void OnChildAppear(UIScrollViewContainerChild child, int index)
		{
		}
	
		public void OnChildDisappear(UIScrollViewContainerChild child, int index)
		{
		}

		public override void OnSelect()
		{
			base.OnSelect();

			factionEvent.FactionActionHandler = this;
			_frontDispatcher.DispatchEvent("EVT_CTR_FACTION_SEARCH_FACTIONS", factionEvent);
		}

		public void OnTouchFind(Transform transform)
		{
			// If the label still shows the placeholder, the search is sent with null input;
			// otherwise the typed text goes as is, so typing "#ABC" sends "#ABC".
			if (0 == string.Compare(findLabel.text, _localizer.GetLocalizedText("LABEL_MESSAGE_DEFAULT_TYPE_HERE", "Type here...")))
			{
				factionEvent.SearchedInput	= null;
			}
			else
			{
				factionEvent.SearchedInput	= findLabel.text;
			}

			_frontDispatcher.DispatchEvent("EVT_CTR_FACTION_SEARCH_FACTIONS", factionEvent);
		}

		public char OnChangeFindInputField(string text, int charIndex, char addedChar)
		{
			// The limit is set only for the first character: a leading '#' allows 9 characters
			// (the '#' and an 8-character tag), anything else allows 15 for a name. Later
			// characters keep that limit until the field is emptied.
			if (text == string.Empty)
			{
				if (addedChar == '#')
				{
					findInput.characterLimit = 9;
				}
				else
				{
					findInput.characterLimit = 15;
				}
			}
			// Returning the character unchanged accepts every character; only the length is
			// limited.
			return addedChar;
		}

		public override void OnDeselect()
		{
			base.OnDeselect();
		}

		public void OnTouchRetryRefresh(Transform transform)
		{
			// Retry sends the search event again through OnSelect with the current SearchedInput.
			OnSelect();
		}

		#region FactionActionHandler implementation
		public void OnFactionActionServerCallStart(FactionActionType actionType)
		{
		}

		public void OnFactionActionError(FactionActionType actionType, Com.NordeVo.Calls.Dto.CallError error)
		{
			// Only the two too-short error codes show a toast; this method ignores all other
			// errors.
			if (error.code == (int) Com.NordeVo.Error.ErrorsUtils.FACTION_SEARCH_BY_NAME_TOO_SHORT)
			{
				ToastManager.GetInstance().CreateToast(_localizer.GetLocalizedText("TOAST_MESSAGE_SEARCH_FACTION_BY_NAME_TOO_SHORT", "The name searched must be between 2 and 15 characters in length"));
			}
			else if (error.code == (int) Com.NordeVo.Error.ErrorsUtils.FACTION_SEARCH_BY_TAG_TOO_SHORT)
			{
				ToastManager.GetInstance().CreateToast(_localizer.GetLocalizedText("TOAST_MESSAGE_SEARCH_FACTION_BY_TAG_TOO_SHORT", "The tag searched must be 8 characters in length"));
			}
		}

		public void OnFactionActionSuccess(FactionActionType actionType, IEventData data, string successEventType)
		{
			{
				// Sanity check
				if (this == null || gameObject == null || !gameObject.activeSelf)
					return;
            }

			// The provider's enumerator is copied into a list for the container, and hasResult
			// records whether it held at least one item.
			IList<object> targets = new List<object>();
			var results = _factionsProvider.GetSearchResults();
			var hasResult = false;
			while (results.MoveNext())
			{
				hasResult = true;
				IFactionSearchResult searchResult = results.Current;
				targets.Add(searchResult);
			}

			if (hasResult)
			{
				mainRecommendationLabel.text = _localizer.GetLocalizedText("POPUP_USER_FACTION_TAB_FIND_FACTION_RECOMMENDATION", "Here are some factions recommended for you:");
			}
			else
			{
				// An empty result shows a different localized message, but the empty list is still
				// loaded below so the old rows are cleared.
				mainRecommendationLabel.text = _localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_OK_SEARCH_FACTIONS", "SEARCH_FACTIONS OK");
			}

			mainScrollViewContainer.Load(targets);
		}
		#endregion

		private void OnErrorFaction()
		{
		}

		private void OnApplyFaction()
		{
			// Applying to a faction closes the whole faction popup, while joining one sets it up
			// again.
			GetPopupUserFaction().Hide();
		}

		private void OnJoinFaction()
		{
			GetPopupUserFaction().Init();
		}

		public override void OnDestroy()
		{
			// Each child is moved under a temporary parent before Destroy because Destroy only
			// takes effect at the end of the frame; without the move, childCount would never drop
			// and the loop would not end.
			Transform parent = mainScrollViewContainer.transform;
			while (parent.childCount > 0)
			{
				Transform temp = parent.GetChild(0);
				temp.parent = NGUIUtility.GetInstance().GetTemporary();
				UnityEngine.Object.Destroy(temp.gameObject);
			}
			// Removing the provider stops the container from calling back into this destroyed tab.
			mainScrollViewContainer.SetChildrenProvider(null);

			// Event Listener
			if (_factionsProvider != null)
			{
				// The getter may fetch the provider here, so the null check runs after that
				// lookup.
				_factionsProvider.RemoveEventListener("EVT_FACTION_PLAYER_HAS_JOINED", OnJoinFaction);
				_factionsProvider.RemoveEventListener("EVT_FACTION_PLAYER_HAS_APPLIED", OnApplyFaction);
				_factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnErrorFaction);
			}

			// Base
			base.OnDestroy();
		}
		#endregion
	}
}
