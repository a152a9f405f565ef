/*
 * Drives the leagues tab of the leaderboard popup by switching between four sibling panels under
 * TabContainer. These are a promotion announcement, an information screen for users without a
 * grade, the main league view with a ranking list, and a loader that can show an error with a
 * retry button. Selecting the tab subscribes to the grade provider's refresh and error events,
 * then either requests a refresh or renders at once; OnGradeDataRefreshed decides which panel to
 * show. The promotion panel chains two tweens: the previous grade icon shrinks and fades out, then
 * the current grade is swapped in and the tweens play back in reverse. The class is also the child
 * provider for the ranking scroll view, supplying pooled row prefabs with a fixed size.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.Utility;
using SOLDERA.Map;
using SOLDERA.Sound;
using SOLDERA.Primitive;
using Leaderboard;
using Leaderboard.Grade;
using Com.NordeVo.Utility;

namespace SOLDERA.UI
{
	public class PopupLeaderboardTabLeagues : PopupLeaderboardTab, UIScrollViewContainerChildProvider
	{
		Plugin pluginChild;
		Transform rootChild;
		Transform tabContainerChild;
		
		Transform promotionTransform;
		Transform promotionGradeElementsTransform;
		Transform promotionGradeTransform;
		TweenAlpha promotionGradeTweenAlpha;
		TweenScale promotionGradeTweenScale;
		/// <summary>
		/// Created once in Awake and reused, so that OnHidePromotionGrade and OnShowPromotionGrade
		/// add and remove the very same instance from the scale tween's finish callbacks.
		/// </summary>
		EventDelegate onCompletePromotionGradeTween;
		UILabel promotionCongratulationLabel;
		UILabel promotionPromotionLabel;
		UILabel promotionTitleLabel;
		Transform promotionBonus;
		UILabel promotionBonusLabel;
		UILabel promotionBonusAmountLabel;

		Transform informationTransform;
		Transform informationGradesTransform;
		UILabel informationZonesAmountLabel;
		UILabel informationZonesMessageLabel;
		UILabel informationDivionsLabel;

		Transform mainTransform;
		Transform mainSidePanel;
		Transform mainPreviousLeagues;
		UILabel mainUpdateMessage;
		UIScrollView mainScrollView;
		UIScrollViewContainer mainScrollViewContainer;
		UIDragScrollView mainDragScrollView;

		Transform mainCurrentLeague;
		UILabel mainCurrentLeagueTitle;
		UILabel mainCurrentLeagueZones;
		UILabel mainCurrentLeagueInformation;
		UILabel mainCurrentLeagueDailyBonus;
		UILabel mainCurrentLeagueDailyBonusAmount;
		UISprite mainCurrentLeagueGrade;
		UILabel mainCurrentLeagueDivision;
        
        Transform mainNextLeague;
		UILabel mainNextLeagueTitle;
		UILabel mainNextLeagueBonus;
		UILabel mainNextLeagueBonusAmount;
		UISprite mainNextLeagueGrade;
		UILabel mainNextLeagueDivision;
		UILabel mainNextLeagueRequires;
		UILabel mainNextLeagueRequiresAmount;

		Transform loaderTransform;
		Transform loaderAnimation;
		Transform loaderMessage;
		Transform loaderButton;

		IGradeProvider gradeProvider;
		ILocalizer __localizer;
		/// <summary>
		/// Resolved from the plugin on first access and cached; if the lookup yields null, it is
		/// repeated on every later access.
		/// </summary>
		private ILocalizer _localizer
		{
			get { return (null != __localizer) ? __localizer : __localizer = pluginChild.GetGameActor<ILocalizer>(); }
		}
		
		IMapLogicProvider __mapLogicProvider;
		private IMapLogicProvider _mapLogicProvider
		{
			get { return (null != __mapLogicProvider) ? __mapLogicProvider : __mapLogicProvider = pluginChild.GetGameActor<IMapLogicProvider>(); }
		}
		
		IDateProvider __dates;
		private IDateProvider _dates
		{
			get { return (null != __dates) ? __dates : __dates = pluginChild.GetGameActor<IDateProvider>(); }
		}

		/// <summary>
		/// Set by OnLoadPromotion and read then cleared by OnShowPromotionGrade, so the league up
		/// or down sound plays once, when the new grade icon appears.
		/// </summary>
		bool needPlaySoundPromoUp;
		bool needPlaySoundPromoDown;

		public PopupLeaderboardTabLeagues()
		{
		}
		
		/// <summary>
		/// Sprite name shown on the promotion icon when there is no previous grade, or that grade
		/// has no sprite.
		/// </summary>
		string GRADE_EMPTY = "grade_empty";

		/// <summary>
		/// Looks up every panel element by fixed child names once. The prefab hierarchy must
		/// contain each named child, because FindChild returns null for a missing one and the
		/// chained lookups then throw.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			
			pluginChild = Plugin.Instance;
			gradeProvider = pluginChild.GetGameActor<IGradeProvider>();
			
			rootChild = gameObject.transform;
			tabContainerChild = rootChild.FindChild("TabContainer");

			onCompletePromotionGradeTween = new EventDelegate(OnCompletePromotionGradeTween);
		
			promotionTransform = tabContainerChild.FindChild("Promotion");
			promotionGradeElementsTransform = promotionTransform.FindChild("GradeElements");
			promotionGradeTransform = promotionGradeElementsTransform.FindChild("Grade");
			// Both tweens are disabled here so they stay idle until OnHidePromotionGrade starts
			// them explicitly.
			promotionGradeTweenAlpha = promotionGradeTransform.GetComponent<TweenAlpha>();
			promotionGradeTweenAlpha.enabled = false;
			promotionGradeTweenAlpha.StopAllCoroutines();
			promotionGradeTweenScale = promotionGradeTransform.GetComponent<TweenScale>();
			promotionGradeTweenScale.enabled = false;
			promotionGradeTweenScale.StopAllCoroutines();
			promotionCongratulationLabel = promotionTransform.FindChild("Congratulation").GetComponent<UILabel>();
			promotionPromotionLabel = promotionTransform.FindChild("Promotion").GetComponent<UILabel>();
			promotionTitleLabel = promotionTransform.FindChild("Title").GetComponent<UILabel>();
			promotionBonus = promotionTransform.FindChild("Bonus");
			promotionBonusLabel = promotionBonus.FindChild("Title").GetComponent<UILabel>();
			promotionBonusAmountLabel= promotionBonus.FindChild("Amount").GetComponent<UILabel>();
			// Promotion, information and main panels start hidden; only the loader stays visible
			// until grade data arrives.
			promotionTransform.gameObject.SetActive(false);
			
			informationTransform = tabContainerChild.FindChild("Information");
			informationGradesTransform = informationTransform.FindChild("Grades");
			informationZonesAmountLabel = informationTransform.FindChild("Zones").FindChild("Amount").GetComponent<UILabel>();
			informationZonesMessageLabel = informationTransform.FindChild("Zones").FindChild("Message").GetComponent<UILabel>();
			informationDivionsLabel = informationTransform.FindChild("Divisions").FindChild("DivisionLabel").GetComponent<UILabel>();
			informationTransform.gameObject.SetActive(false);

			mainTransform = tabContainerChild.FindChild("Main");
			mainSidePanel = mainTransform.FindChild("SidePanel");
			mainScrollView = mainTransform.GetComponentInChildren<UIScrollView>();
			mainScrollViewContainer = mainScrollView.GetComponentInChildren<UIScrollViewContainer>();
			mainDragScrollView = mainTransform.GetComponentInChildren<UIDragScrollView>();
			
			// From now on the container asks this object for row sizes, offsets and transforms
			// whenever OnLoadList gives it items; OnDestroy clears the registration.
			mainScrollViewContainer.SetChildrenProvider(this);
			
			mainUpdateMessage = mainTransform.FindChild("UpdateMessage").GetComponent<UILabel>();
			
			mainCurrentLeague = mainTransform.FindChild("CurrentLeague");
			mainCurrentLeagueTitle = mainCurrentLeague.FindChild("Title").GetComponent<UILabel>();
			mainCurrentLeagueZones = mainCurrentLeague.FindChild("Zones").GetComponent<UILabel>();
			mainCurrentLeagueInformation = mainCurrentLeague.FindChild("Information").GetComponent<UILabel>();
			mainCurrentLeagueDailyBonus = mainCurrentLeague.FindChild("DailyBonus").GetComponent<UILabel>();
			mainCurrentLeagueDailyBonusAmount = mainCurrentLeagueDailyBonus.transform.FindChild("Currency").GetComponentInChildren<UILabel>();
			mainCurrentLeagueGrade = mainCurrentLeague.FindChild("Grade").GetComponent<UISprite>();
			mainCurrentLeagueDivision = mainCurrentLeagueGrade.transform.GetComponentInChildren<UILabel>();
			
			mainNextLeague = mainSidePanel.FindChild("NextLeague");
			mainNextLeagueTitle = mainNextLeague.FindChild("Title").GetComponent<UILabel>();
			mainNextLeagueGrade = mainNextLeague.FindChild("Grade").GetComponent<UISprite>();
			mainNextLeagueDivision = mainNextLeagueGrade.transform.GetComponentInChildren<UILabel>();
			mainNextLeagueRequires = mainNextLeague.FindChild("Requires").GetComponent<UILabel>();
			mainNextLeagueRequiresAmount = mainNextLeagueRequires.transform.FindChild("Zones").GetComponentInChildren<UILabel>();
			mainNextLeagueBonus = mainNextLeague.FindChild("Bonus").GetComponent<UILabel>();
			mainNextLeagueBonusAmount = mainNextLeagueBonus.transform.FindChild("Currency").GetComponentInChildren<UILabel>();
			
			mainPreviousLeagues = mainSidePanel.FindChild("PreviousLeagues");

			mainTransform.gameObject.SetActive(false);

			loaderTransform = tabContainerChild.FindChild("Loader");
			loaderAnimation = loaderTransform.FindChild("Animation");
			loaderMessage = loaderTransform.FindChild("Message");
			loaderButton = loaderTransform.FindChild("Button");
		}

		/// <summary>
		/// Sets the tab title and the loader's error texts once; the message and retry button are
		/// hidden so the loader first shows only its animation.
		/// </summary>
		public override void OnLoad()
		{
			base.OnLoad();

			string title = _localizer.GetLocalizedText("POPUP_LEADERBOARD_TAB_LEAGUES_TITLE", "LEAGUES");
			SetTitle(title);

			loaderMessage.GetComponent<UILabel>().text = _localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
			loaderMessage.gameObject.SetActive(false);
			loaderButton.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_RETRY", "RETRY");;
			loaderButton.gameObject.SetActive(false);
		}

		/// <summary>
		/// Listeners are added on every select and removed in OnDeselect, so refresh results reach
		/// this tab only while it is selected. They are registered before RefreshData so that a
		/// refresh reporting through these events is caught. When the data is still valid, the same
		/// handler is called directly instead of waiting for an event.
		/// </summary>
		public override void OnSelect()
		{
			base.OnSelect();
			gradeProvider.AddEventListener("EVT_GRADE_DATA_REFRESHED", OnGradeDataRefreshed);
			gradeProvider.AddEventListener("EVT_GRADE_DATA_REFRESH_ERROR", OnGradeDataRefreshError);

			Debug.LogWarning("POPUP LEADERBOARD OnSelect");
			Debug.LogWarning("gradeProvider.IsInvalid: " + gradeProvider.IsInvalid);
			
			if (gradeProvider.IsInvalid) {
				gradeProvider.RefreshData();
			} else {
				OnGradeDataRefreshed();
			}
		}
		
		public override void OnDeselect()
		{
			base.OnDeselect();
			// Drops an OnBringForward still pending from OnLoadMain so it does not run after the
			// tab loses selection.
			CancelInvoke("OnBringForward");
			
			gradeProvider.RemoveEventListener("EVT_GRADE_DATA_REFRESHED", OnGradeDataRefreshed);
			gradeProvider.RemoveEventListener("EVT_GRADE_DATA_REFRESH_ERROR", OnGradeDataRefreshError);
		}

		/// <summary>
		/// Single Size instance returned by every GetChildSize call; only its height is ever
		/// written.
		/// </summary>
		Size reusableSize = Size.Zero();

		/// <summary>
		/// Shows only the promotion panel. The header text is chosen from the provider's flags:
		/// GradeGotUp gives the congratulation texts, otherwise it says sorry and either demoted (a
		/// current grade exists) or out of the league (no current grade). The icon first shows the
		/// previous grade.
		/// </summary>
		public void OnLoadPromotion()
		{
			promotionTransform.gameObject.SetActive(true);
			informationTransform.gameObject.SetActive(false);
			mainTransform.gameObject.SetActive(false);
			loaderTransform.gameObject.SetActive(false);

			IGrade previousGrade = gradeProvider.GetCurrentUserPreviousGradeData();
			IGrade currentGrade = gradeProvider.GetCurrentUserGradeData();
            
			if (gradeProvider.GradeGotUp) {
				promotionCongratulationLabel.text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LEAGUE_PROMOTION_LABEL_CONGRATULATION", "CONGRATULATION!");
				promotionPromotionLabel.text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LEAGUE_PROMOTION_LABEL_PROMOTION", "You've been promoted!");

				needPlaySoundPromoUp=true;
				needPlaySoundPromoDown=false;

			} else {
				// Neither flag changes here when the grade went neither up nor down.
				if (gradeProvider.GradeGotDown) {
					needPlaySoundPromoUp=false;
					needPlaySoundPromoDown=true;
				}

				promotionCongratulationLabel.text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LEAGUE_PROMOTION_LABEL_SORRY", "SORRY!");

				if (null != currentGrade) {
					promotionPromotionLabel.text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LEAGUE_PROMOTION_LABEL_DEMOTION", "You've been demoted!");
				} else {
					promotionPromotionLabel.text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LEAGUE_PROMOTION_LABEL_OUT", "You're out of the league!");
				}
			}

			if (null != currentGrade) {
				promotionBonus.gameObject.SetActive(true);
				promotionTitleLabel.gameObject.SetActive(true);
				string gradeTitleParam = currentGrade.Title;
				promotionTitleLabel.text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LEAGUE_PROMOTION_LABEL_DIVISION", new string[] {gradeTitleParam}, "You are now {0}");
				promotionBonusLabel.text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LEAGUE_PROMOTION_LABEL_BONUS", "Your daily bonus will now give you:");
				promotionBonusAmountLabel.text = currentGrade.DailyBonusStrongCurrency.ToString();
			} else {
				promotionBonus.gameObject.SetActive(false);
				promotionTitleLabel.gameObject.SetActive(false);
			}
            
			// The icon starts on the previous grade so the later animation can replace it; a
			// missing previous grade or sprite falls back to the empty sprite with no division
			// text.
			if (null != previousGrade && null != previousGrade.SpriteId) {
				promotionGradeTransform.GetComponent<UISprite>().spriteName = previousGrade.SpriteId;
				// The division mark is built with StringUtility.DuplicateJoin from
				// SubdivisionIndex + 1; a zero-based index of 2 passes a count of 3.
				promotionGradeTransform.GetComponentInChildren<UILabel>().text = StringUtility.DuplicateJoin("I", previousGrade.SubdivisionIndex + 1);
			} else {
				promotionGradeTransform.GetComponent<UISprite>().spriteName = GRADE_EMPTY;
				promotionGradeTransform.GetComponentInChildren<UILabel>().text = String.Empty;
			}

			// The swap animation starts half a second later and only when there is a current grade
			// to reveal; otherwise the icon keeps the previous grade. Invoke finds the method by
			// its name string, so renaming OnHidePromotionGrade would silently stop the animation.
			if(null != currentGrade)
				Invoke("OnHidePromotionGrade", 0.5f);
		}
		
		/// <summary>
		/// First half of the icon swap: snaps the icon to both tweens' start values and plays them
		/// forward. Only the scale tween carries the finish callback, so OnShowPromotionGrade runs
		/// when scaling ends, whatever the alpha tween's timing.
		/// </summary>
		void OnHidePromotionGrade()
		{
			promotionGradeTransform.localScale = promotionGradeTweenScale.from;
			promotionGradeTransform.GetComponent<UIWidget>().alpha = promotionGradeTweenAlpha.from;

			promotionGradeTweenScale.AddOnFinished(onCompletePromotionGradeTween);
			promotionGradeTweenScale.PlayForward();

			promotionGradeTweenAlpha.PlayForward();
		}

		/// <summary>
		/// Second half of the swap. The current grade is read without a null check because this
		/// method is only reached through the chain OnLoadPromotion starts when that grade exists.
		/// </summary>
		void OnShowPromotionGrade()
		{
			IGrade currentGrade = gradeProvider.GetCurrentUserGradeData();
			string currentGradeTitle = StringUtility.DuplicateJoin("I", currentGrade.SubdivisionIndex + 1);

			if(needPlaySoundPromoUp){
				SoundFxManager.Instance.PlaySound(SoundIds.ANIM_LEAGUE_UP);
			}else if(needPlaySoundPromoDown){
				SoundFxManager.Instance.PlaySound(SoundIds.ANIM_LEAGUE_DOWN);
			}
			// Clearing both flags keeps the sound from repeating if the animation runs again
			// without a fresh OnLoadPromotion.
			needPlaySoundPromoDown=needPlaySoundPromoUp=false;
			promotionGradeTransform.GetComponentInChildren<UILabel>().text = currentGradeTitle;
			if (null != currentGrade.SpriteId) {
				promotionGradeTransform.GetComponent<UISprite>().spriteName = currentGrade.SpriteId;
			}

			// The icon is snapped to the tweens' end values before playing in reverse, so it grows
			// and fades back in from the hidden state while showing the new grade.
			promotionGradeTransform.localScale = promotionGradeTweenScale.to;
			promotionGradeTransform.GetComponent<UIWidget>().alpha = promotionGradeTweenAlpha.to;

			// The callback is removed first; otherwise the reverse play finishing would call
			// OnShowPromotionGrade again and loop.
			promotionGradeTweenScale.RemoveOnFinished(onCompletePromotionGradeTween);
			promotionGradeTweenScale.PlayReverse();

			promotionGradeTweenAlpha.PlayReverse();
		}
		
		void OnCompletePromotionGradeTween()
		{
			OnShowPromotionGrade();
		}

		/// <summary>
		/// After the promotion screen, users who are out of the league go to the information panel
		/// and graded users go to the main view.
		/// </summary>
		public void OnTouchPromotionOk(Transform transform)
		{
			IGrade currentGrade = gradeProvider.GetCurrentUserGradeData();

			if (null == currentGrade) {
				OnLoadInformation();
			} else {
				OnLoadMain();
			}
		}

		/// <summary>
		/// Requires a non-null current grade; it is reached through OnLoadList from OnLoadMain,
		/// whose callers in this class check for one first.
		/// </summary>
		public void OnLoadCurrentLeague()
		{
			IGrade currentGrade = gradeProvider.GetCurrentUserGradeData();
			if (null != currentGrade.SpriteId) {
				mainCurrentLeagueGrade.spriteName = currentGrade.SpriteId;
			}
			mainCurrentLeagueDivision.text = StringUtility.DuplicateJoin("I", currentGrade.SubdivisionIndex + 1);
			
			string gradeTitleParam = currentGrade.Title;
			mainCurrentLeagueTitle.text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LEAGUE_MAIN_LABEL_CURRENT_LEAGUE_TITLE", new string[]{gradeTitleParam}, "League {0}");

			string currentGradeZoneMessage;
			// A maximum below the minimum marks an open-ended band: minimum 50 with maximum -1
			// gives "50+", while minimum 10 with maximum 20 gives "10 - 20".
			if (currentGrade.MaximumTerritoriesCount < currentGrade.MinimumTerritoriesCount) {
				currentGradeZoneMessage = currentGrade.MinimumTerritoriesCount + "+";
			} else {
				currentGradeZoneMessage = currentGrade.MinimumTerritoriesCount + " - " + currentGrade.MaximumTerritoriesCount;
			}
			mainCurrentLeagueZones.text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LEAGUE_MAIN_LABEL_CURRENT_LEAGUE_ZONES", new string[]{currentGradeZoneMessage}, "{0} Zones");

			string currentGradeInformationMessage = null;
			// Zero or negative remaining seconds means the season is over; otherwise the remaining
			// time span is formatted by the date provider.
			if (gradeProvider.GetRemainingSeconds() <= 0) {
				currentGradeInformationMessage = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LEAGUE_MAIN_LABEL_CURRENT_LEAGUE_SEASON_END", "Season ended.");
			} else {
				string timespanString = _dates.GetTimeSpanToLocalizedString(gradeProvider.GetRemainingTimeSpan());
				currentGradeInformationMessage = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LEAGUE_MAIN_LABEL_CURRENT_LEAGUE_INFORMATION", new string[]{timespanString}, "End of the season within {0}");
			}
			mainCurrentLeagueInformation.text = currentGradeInformationMessage;
			
			mainCurrentLeagueDailyBonus.text = _localizer.GetLocalizedText("LABEL_DAILY_BONUS_COLON", "Daily Bonus:");
			mainCurrentLeagueDailyBonusAmount.text = currentGrade.DailyBonusStrongCurrency.ToString();
		}
		
		/// <summary>
		/// Hides the next-league block when the user has no grade or the current grade has no next
		/// grade.
		/// </summary>
		public void OnLoadNextLeague()
		{
			IGrade currentGrade = gradeProvider.GetCurrentUserGradeData();
			if (null == currentGrade || null == currentGrade.NextGrade) {
				mainNextLeague.gameObject.SetActive(false);
				return;
			}
			IGrade grade = currentGrade.NextGrade;
			mainNextLeague.gameObject.SetActive(true);
			
			// A null SpriteId leaves whatever sprite the widget already shows.
			if (null != grade && null != grade.SpriteId) {
				mainNextLeagueGrade.spriteName = grade.SpriteId;
			}
			mainNextLeagueDivision.text = (null != grade) ? StringUtility.DuplicateJoin("I", grade.SubdivisionIndex + 1) : "?";
			
			string gradeTitleParam = (null != grade) ? grade.Title : "?";
			mainNextLeagueTitle.text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LEAGUE_MAIN_LABEL_NEXT_LEAGUE_TITLE", new string[] {gradeTitleParam}, "Next League:\n{0}");
			mainNextLeagueRequires.text = _localizer.GetLocalizedText("LABEL_REQUIRES_COLON", "Requires:");
			mainNextLeagueRequiresAmount.text = (null != grade) ? grade.MinimumTerritoriesCount.ToString() : "?";
			mainNextLeagueBonus.text = _localizer.GetLocalizedText("LABEL_BONUS_COLON", "Bonus:");
			mainNextLeagueBonusAmount.text = (null != grade) ? grade.DailyBonusStrongCurrency.ToString() : "?";
		}
		
		/// <summary>
		/// Walks down the PreviousGrade chain one step per child slot: slot 0 shows the grade just
		/// below the current one, slot 1 the grade below that, and so on. Once the chain ends,
		/// every remaining slot is hidden. With three slots and two lower grades, the first two are
		/// filled and the third is hidden. currentGrade serves as the walking cursor here.
		/// </summary>
		public void OnLoadPreviousLeagues()
		{
			IGrade currentGrade = gradeProvider.GetCurrentUserGradeData();
			
			for (int i=0; i<mainPreviousLeagues.childCount; i++) {
				Transform item = mainPreviousLeagues.GetChild(i);
				
				if ((null == currentGrade) || (null == currentGrade.PreviousGrade)) {
					item.gameObject.SetActive(false);
				} else {
					currentGrade = currentGrade.PreviousGrade;
					item.gameObject.SetActive(true);
					UILabel title = item.FindChild("Title").GetComponent<UILabel>();
					UISprite grade = item.FindChild("Grade").GetComponent<UISprite>();
					UILabel gradeDivision = grade.transform.GetComponentInChildren<UILabel>();
					UILabel information = item.FindChild("Information").GetComponent<UILabel>();
					
					if (null != currentGrade && null != currentGrade.SpriteId) {
						grade.spriteName = currentGrade.SpriteId;
					}
					gradeDivision.text = (null != currentGrade) ? StringUtility.DuplicateJoin("I", currentGrade.SubdivisionIndex + 1) : "?";
					
					string gradeTitleParam = (null != currentGrade) ? currentGrade.Title : "?";
					title.text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LEAGUE_MAIN_LABEL_PREVIOUS_LEAGUE_TITLE", new string[] {gradeTitleParam}, "{0}");
					information.text = _localizer.GetLocalizedText("LABEL_REACHED", "Reached!");
				}
			}
		}

		/// <summary>
		/// Integer division turns seconds into whole minutes: 59 seconds gives 0 and shows "just
		/// now", and 125 seconds gives 2 minutes. A zero or negative result also shows "just now".
		/// </summary>
		void OnUpdateLastRefreshTime()
		{
			int elapsedSeconds = gradeProvider.GetElapedTimeSinceLastRefresh();
			int elapsedMinute = elapsedSeconds/60;
			
			string text = null;
			
			if (elapsedMinute <= 0) {
				text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_UPDATE_MESSAGE_JUST_NOW", "Last update: Just now.");
			} else {
				text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_UPDATE_MESSAGE_MINUTE_AGO", new string[]{elapsedMinute.ToString()}, "Last update: {0} minute ago.");
			}
			
			mainUpdateMessage.text = text;
		}

		/// <summary>
		/// Fills the three league blocks, then passes the ranking to the scroll container. The
		/// users are copied into a new List&lt;object&gt; because Load takes IList&lt;object&gt;,
		/// and IList&lt;LeaderboardUser&gt; does not convert to it. When the ranking is null, the
		/// container is not reloaded.
		/// </summary>
		public void OnLoadList()
		{
			mainTransform.gameObject.SetActive(true);
			loaderTransform.gameObject.SetActive(false);
			
			OnLoadCurrentLeague();
			OnLoadNextLeague();
			OnLoadPreviousLeagues();

			IList<LeaderboardUser> users = gradeProvider.GetRanking();
			
			if (null != users) {
				IList<object> items = new List<object>();
				foreach(var user in users) {		
					items.Add(user);
				}
				mainScrollViewContainer.Load(items);
			}

			OnUpdateLastRefreshTime();
		}

		/// <summary>
		/// The row callbacks ignore their data and index: every row gets ID 0, height
		/// PopupLeaderboardItem.HEIGHT and offset 10.
		/// </summary>
		public long GetChildID(object data, int index)
		{
			return 0;
		}
		public Size GetChildSize(object data, int index)
		{
			reusableSize.height = PopupLeaderboardItem.HEIGHT;
			return reusableSize;
		}
		public int GetChildOffset(object data, int index)
		{
			return 10;
		}
		/// <summary>
		/// Rows are taken from the pool by prefab file name instead of being instantiated each
		/// time.
		/// </summary>
		public Transform GetChildTransform(object data, int index)
		{
			return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_LEADERBOARD_ITEM_PREFAB).transform;
		}
		public void OnChildAppear(UIScrollViewContainerChild child, int index)
		{
		}
		public void OnChildDisappear(UIScrollViewContainerChild child, int index)
		{
		}
		
		public void OnTouchLeaderboardItem(PopupLeaderboardItem item)
		{
			Debug.Log("OnTouchLeaderboardItem");
		}

		/// <summary>
		/// The loader is switched on first, but OnLoadList in the same call turns the main panel on
		/// and the loader off again. A pending OnBringForward is cancelled before scheduling a new
		/// one 0.1 seconds later, so only one runs after each load.
		/// </summary>
		public void OnLoadMain()
		{
			promotionTransform.gameObject.SetActive(false);
			informationTransform.gameObject.SetActive(false);
			mainTransform.gameObject.SetActive(false);
			loaderTransform.gameObject.SetActive(true);

			loaderAnimation.gameObject.SetActive(true);
			loaderMessage.gameObject.SetActive(false);
			loaderButton.gameObject.SetActive(false);
			
			OnLoadList();
			CancelInvoke("OnBringForward");
			Invoke("OnBringForward", 0.1f);
		}
		
		public void OnBringForward()
		{
			// Raises the NGUI depth of the drag-scroll object, scheduled after the ranking rows
			// have been loaded.
			NGUITools.BringForward(mainDragScrollView.gameObject);
		}

		/// <summary>
		/// The main panel is activated first, then each branch sets the panel it needs: promotion
		/// when the provider reports a new grade, information when the user has no grade, otherwise
		/// the main view. SetCurrentGradePrompted is called after every branch, including the
		/// promotion one.
		/// </summary>
		void OnGradeDataRefreshed()
		{
			promotionTransform.gameObject.SetActive(false);
			informationTransform.gameObject.SetActive(false);
			mainTransform.gameObject.SetActive(true);
			loaderTransform.gameObject.SetActive(false);
			
			if (gradeProvider.HasNewGrade) {
				Debug.LogWarning("gradeProvider.HasNewGrade");
				OnLoadPromotion();
			} else {
				Debug.LogWarning("gradeProvider NO NewGrade");
				if (null == gradeProvider.GetCurrentUserGradeData()) {
					OnLoadInformation();
				} else {
					OnLoadMain();
				}
			}
			
			gradeProvider.SetCurrentGradePrompted();
		}

		/// <summary>
		/// The loader stays visible but swaps its animation for the error message and retry button.
		/// </summary>
		void OnGradeDataRefreshError()
		{
			promotionTransform.gameObject.SetActive(false);
			informationTransform.gameObject.SetActive(false);
			mainTransform.gameObject.SetActive(false);
			loaderTransform.gameObject.SetActive(true);
			
			loaderAnimation.gameObject.SetActive(false);
			loaderMessage.gameObject.SetActive(true);
			loaderButton.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// The listeners added in OnSelect are still attached, so the outcome of this refresh again
		/// lands in OnGradeDataRefreshed or OnGradeDataRefreshError.
		/// </summary>
		public void OnTouchRetryRefresh(Transform transform)
		{
			loaderAnimation.gameObject.SetActive(true);
			loaderMessage.gameObject.SetActive(false);
			loaderButton.gameObject.SetActive(false);
			gradeProvider.RefreshData();
		}
		
		/// <summary>
		/// Grade 0 is treated as the entry grade: missing zones are its minimum minus the owned
		/// count. A minimum of 10 with 7 owned gives 3; with 12 owned, -2 is clamped to 1, so the
		/// message never asks for zero or fewer zones.
		/// </summary>
		public void OnLoadInformation()
		{
			promotionTransform.gameObject.SetActive(false);
			informationTransform.gameObject.SetActive(true);
			mainTransform.gameObject.SetActive(false);
			loaderTransform.gameObject.SetActive(false);
			
			IGrade wentInGrade = gradeProvider.GetGradeData(0);
			int currentZoneCount = _mapLogicProvider.OwnedTerritoriesCount;
			informationZonesAmountLabel.text = currentZoneCount.ToString();
			int missingZoneCount = wentInGrade.MinimumTerritoriesCount - currentZoneCount;
			
			if (missingZoneCount <= 0) {
				missingZoneCount = 1;
			}
			
			string zoneParam = missingZoneCount.ToString();
			informationZonesMessageLabel.text = _localizer.GetLocalizedText("POPUP_LEADERBOARD_LEAGUE_INFORMATION_LABEL_CONQUER_ZONES", new string[] {zoneParam}, "Secure {0} more zones to get into the league!");
			
			informationDivionsLabel.text = _localizer.GetLocalizedText("LABEL_DIVISIONS", "Divisions");
			
			// Child i of the Grades container shows sub-grade group i. The first sub-grade
			// supplies the sprite, title and minimum, and the last one supplies the maximum. A
			// child whose group is null or empty keeps its previous content.
			for (int i=0; i<informationGradesTransform.childCount; i++) {
				Transform item = informationGradesTransform.GetChild(i);
				
				List<IGrade> subgrades = gradeProvider.GetSubGrades(i);
				
				if (null != subgrades && subgrades.Count > 0) {
					IGrade beginGrade = subgrades[0];
					IGrade endGrade =  subgrades[subgrades.Count - 1];
					
					Transform icon = item.FindChild("Icon");

					// Falls back to a deeper search when Icon is not a direct child of the item.
					if (null == icon) {
						icon = NGUIUtility.GetInstance().Find(item, "Icon");
					}

					UISprite grade = icon.GetComponent<UISprite>();
					UILabel title = grade.transform.FindChild("Title").GetComponent<UILabel>();
					UILabel range = grade.transform.FindChild("Range").GetComponentInChildren<UILabel>();

					grade.spriteName = beginGrade.SpriteId;
					title.text = beginGrade.Title;

					string minimumZoneCount = null;
					string maximumZoneCount = null;
					
					// Negative counts are treated as unknown. Both known gives "min - max", only
					// the minimum known gives "min +", and any other case shows "?".
					if (beginGrade.MinimumTerritoriesCount >= 0) {
						minimumZoneCount = beginGrade.MinimumTerritoriesCount.ToString();
					}
					if (endGrade.MaximumTerritoriesCount >= 0) {
						maximumZoneCount = endGrade.MaximumTerritoriesCount.ToString();
					}
					
					if (null != minimumZoneCount && null != maximumZoneCount) {
						range.text = minimumZoneCount + " - " + maximumZoneCount;
					} else if (null != minimumZoneCount && null == maximumZoneCount) {
						range.text = minimumZoneCount + " +";
					} else {
						range.text = "?";
					}
				}
			}
		}
		
		/// <summary>
		/// Cancels the delayed depth change, detaches this object as the container's provider and
		/// unsubscribes from the grade events; the null check covers a provider that was never
		/// assigned.
		/// </summary>
		public override void OnDestroy()
		{
			CancelInvoke("OnBringForward");
			mainScrollViewContainer.SetChildrenProvider(null);

			if (null != gradeProvider) {
				gradeProvider.RemoveEventListener("EVT_GRADE_DATA_REFRESHED", OnGradeDataRefreshed);
				gradeProvider.RemoveEventListener("EVT_GRADE_DATA_REFRESH_ERROR", OnGradeDataRefreshError);
			}

			base.OnDestroy();
		}
	}
}
