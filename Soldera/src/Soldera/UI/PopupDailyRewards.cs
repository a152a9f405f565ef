/*
 * Shows the daily influence reward popup. Awake looks up the NGUI widgets once and sets the fixed
 * labels; Refresh or Load then fills them from an IPlayingDay held as the popup's data. Load
 * decides whether the day has any reward. loadRewards then shows one slot per non-zero currency,
 * loadGradeReward shows the current grade and adds its daily strong-currency bonus to the day's
 * reward, and dispatchPhylactere pushes a comic bubble message. Load needs Awake to have run
 * first, since Awake sets every widget field it touches. The Collect button and the Escape key
 * both lead to the OnCollect callback, and OnDestroy pops the bubble that Load pushed.
 */
using UnityEngine;
using System;
using Shop;
using Influence;

namespace SOLDERA.UI
{
	/// <summary>
	/// As a TutorialPanelProvider it returns hint settings only for the TUT_EVT_DAILY_REWARD
	/// tutorial at its POPUP_DAILY_REWARDS step, and null for any other tutorial or step.
	/// </summary>
	public class PopupDailyRewards : PopupBasic, TutorialPanelProvider
	{
		/**
		 * Callback called when the user tap on Collect button
		 */
		public delegate void CollectCallback(Popup popup);
		/// <summary>
		/// Invoked with this popup by OnTouchCollect, from the button or the Escape key; when null,
		/// collecting does nothing, and OnDestroy clears it.
		/// </summary>
		public CollectCallback OnCollect;

		/// <summary>
		/// Each of these transforms is looked up by name under content once in Awake and reused by
		/// every Load.
		/// </summary>
		private Transform rewardsMessageTransform;
		private Transform rewardsBackgroundTransform;
		private Transform rewardsTransform;
		private Transform gradesRewardTransform;
		private Transform gradesTitleTransform;
		private Transform ipTitleTransform;
		private Transform ipTransform;
		private Transform collectButtonTransform;

		/// <summary>
		/// scAmountLabelTransform, iconGradeTransform, titleGradeTransform and scIcon are found
		/// under gradesRewardTransform rather than under content.
		/// </summary>
		private Transform scAmountLabelTransform;
		private Transform iconGradeTransform;
		private Transform titleGradeTransform;
		private GameObject scIcon;
		private Transform gradesBackgroundTransform;

		/// <summary>
		/// A single event instance is reused; dispatchPhylactere overwrites its key, default text
		/// and Params on every dispatch.
		/// </summary>
		private PhylactereEvent phylactereEvt = new PhylactereEvent();

		/// <summary>
		/// Taken from the plugin in Awake; OnDestroy uses it to pop the bubble and then nulls it,
		/// so the pop is sent once.
		/// </summary>
		private Com.NordeVo.Core.Event.IEventDispatcher frontDispatcher;
		private Com.NordeVo.Localization.ILocalizer localizer;

		/// <summary>
		/// The day and the grade are read again on every Load, so they match the last data shown.
		/// </summary>
		IPlayingDay dailyInfluence;
		Leaderboard.Grade.IGrade currentGrade;
		int currentGradeSCValue;
		/// <summary>
		/// Backing store for the lazy _gradeProvider property; it stays null until first access.
		/// </summary>
		Leaderboard.Grade.IGradeProvider __gradeProvider;

		/**
		 * Constructor
		 */
		public PopupDailyRewards() : base()
		{
		}

		/**
		 * Called on popup initialization
		 */
		public override void Awake () {
			base.Awake();
			// The grade bonus is stored in this field by loadGradeReward on each Load; it starts
			// from zero here.
			currentGradeSCValue = 0;

			// The localizer is fetched before any label is set; each GetLocalizedText call pairs a
			// key with default English text.
			localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
			frontDispatcher = Com.NordeVo.Core.Plugin.Instance.FrontDispatcher;

			//	Title
			string title = localizer.GetLocalizedText ("POPUP_DAILY_REWARDS_TITLE", "DAILY INFLUENCE REWARD");
			this.SetTitle(title);

			//	Grades Title
			gradesTitleTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(this.content, "GradeTitle");
			gradesTitleTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText ("LABEL_GRADE_BONUS", "Grade bonus");

			//	Reward Message
			rewardsMessageTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(this.content, "RewardsMessage");

			//	Rewards
			rewardsTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(this.content, "Rewards");
			rewardsBackgroundTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(this.content, "RewardsBackground");

			//	Grades
			gradesRewardTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(this.content, "GradeRewardContent");
			scAmountLabelTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gradesRewardTransform, "SCAmount");
			iconGradeTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gradesRewardTransform, "IconGrade");
			titleGradeTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gradesRewardTransform, "Title");
			scIcon = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gradesRewardTransform, "IconFuel").gameObject;
			gradesBackgroundTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(this.content, "GradesRewardBackground");

			//	Title:IP
			ipTitleTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(this.content, "IPTitle");
			ipTitleTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_INFLUENCE_EARNED", "Reward for last day's influence points");

			//	IP
			ipTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(this.content, "IP");

			//	Collect button
			collectButtonTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(this.content, "CollectButton");

			// Tapping outside the popup does not dismiss it, so closing goes through the Collect
			// path.
			SetCancelOnTouchBackground(false);

			//	Patch size popup
			float currentCameraAspect = SOLDERA.Utility.NGUIUtility.GetInstance().GetCamera().aspect;

			// Narrower screens get fixed anchor offsets on the container sprite. For example, a
			// 4:3 camera (aspect about 1.33) is patched, while a 16:9 one (about 1.78) keeps the
			// prefab layout.
			if(currentCameraAspect < 1.4f)
			{
				UISprite popupSprite = this.container.GetComponent<UISprite>();

				// A container without a UISprite is left as it is.
				if(null != popupSprite)
				{
					popupSprite.leftAnchor.absolute = -630;
					popupSprite.rightAnchor.absolute = 0;
					popupSprite.topAnchor.absolute = 234;
					popupSprite.bottomAnchor.absolute = -360;
				}	
			}

			// Switches the comm room's animated screen to the daily reward scene as soon as the
			// popup wakes, before any data is loaded.
			Soldera.CommRoom.CommRoom.instance.SetAnimatedScreenTexture(IntroAnimatedTexture.Scene.DailyReward);
		}

		/**
		 * Called on every frame
		 */
		public override void Update()
		{
			//Answer escape key press.
			if (Input.GetKeyDown (KeyCode.Escape) && IsOnTop())
			{
				// Escape counts as Collect only for the top-most popup, so a popup stacked above
				// keeps the key; the button argument is null here.
				this.OnTouchCollect(null);
				return;
			}
		}

		/**
		 * Change the popup displayed information.
		 * 
		 * @param dailyInfluence
		 */
		public void Refresh(IPlayingDay dailyInfluence)
		{
			// A null day is ignored, and the popup keeps showing whatever it last loaded.
			if (dailyInfluence == null)
				return;

			// Stores the day as popup data so that Load, which reads GetData, sees it.
			this.SetData (dailyInfluence);

			Load ();
		}

		/// <summary>
		/// Resolves the grade provider from the plugin on first use and caches it; if the lookup
		/// yields null, the next access asks again.
		/// </summary>
		Leaderboard.Grade.IGradeProvider _gradeProvider
		{
			get
			{
				if (__gradeProvider != null) return __gradeProvider;
				return __gradeProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Leaderboard.Grade.IGradeProvider>();
			}
		}

		/**
		 *	Overrides SOLDERA.UI.Popup.Load()
		 */
		public override void Load()
		{
			if( GetData () == null )
			{
				//without data, a black screen appears
				return;
			}

			// The data must be an IPlayingDay, or this cast throws.
			dailyInfluence = (IPlayingDay) GetData();
			currentGrade = _gradeProvider.GetCurrentUserGradeData();

			// A null grade means unranked; it changes the bubble text and the grade title.
			bool hasGrade = !(currentGrade == null);

			//	SET IP REWARD & GRADE SUBTITLE

			bool hasRewards = dailyInfluence.InfluencePoints > 0 || dailyInfluence.Reward != null && !dailyInfluence.Reward.IsZero();

			// Because && binds tighter than ||, hasRewards is points > 0 || (Reward non-null &&
			// non-zero). So 0 points with a non-zero Reward counts, and so do 5 points with a null
			// Reward. The IP label is rewritten only when there is something to show.
			if (hasRewards)
				ipTransform.GetComponentInChildren<UILabel> ().text = dailyInfluence.InfluencePoints.ToString();
			ipTransform.gameObject.SetActive (hasRewards);
			ipTitleTransform.gameObject.SetActive (hasRewards);

			//	SET REWARDS

			loadRewards (dailyInfluence.Reward, hasRewards);

			//	SET GRADES BONUS REWARDS

			loadGradeReward (hasRewards);

			//	UPDATE INFLUENCE AS COLLECTED

			dailyInfluence.WillBeCollected = true;

			// WillBeCollected is set just above, after loadGradeReward. So the grade bonus is
			// added to Reward on the first Load of a day and skipped by any later Load of the same
			// day object.
			TutorialPanel.Check (this, SOLDERA.Tutorial.CmdTutoEventTutorialStart.TAG_POPUP_DAILY_REWARDS);

			//	DISPATCH PHYLACTERE EVENT

			dispatchPhylactere (hasRewards, hasGrade);
		}

		/// <summary>
		/// Picks one of three bubble texts. A day without rewards gets the NO_REWARD line whatever
		/// the grade; rewards with a grade give DO_MORE, and rewards without a grade give NO_GRADE.
		/// </summary>
		private void dispatchPhylactere(bool hasRewards, bool hasGrade)
		{
			// No bubble is pushed during the daily reward tutorial, though OnDestroy still sends
			// its pop event.
			if (TutorialPanel.IsTutorial (SOLDERA.Tutorial.TutorialId.TUT_EVT_DAILY_REWARD)) {
				return;
			}

			string key;
			string text;

			if (hasRewards) {
				key = hasGrade ? "COMIC_DAILY_REWARDS_MESSAGE_DO_MORE" : "COMIC_DAILY_REWARDS_MESSAGE_NO_GRADE";
				text = hasGrade ? "Do more today to earn more tomorrow!" : "Secure more zones to obtain a rank!";
			} else {
				key = "COMIC_DAILY_REWARDS_MESSAGE_NO_REWARD";
				text = "Well... At least you're still alive.";
			}

			phylactereEvt.LocalizedTextKey = key;
			phylactereEvt.DefaultText = text;
			phylactereEvt.Params = null;

			// Paired with the EVT_CTR_PHYLACTERE_POP event sent in OnDestroy.
			this.frontDispatcher.DispatchEvent ("EVT_CTR_PHYLACTERE_PUSH", phylactereEvt);
		}

		/// <summary>
		/// currencies may be null, for example with zero points and a null Reward; every currency
		/// slot is then hidden.
		/// </summary>
		private void loadRewards(Shop.Transaction currencies, bool hasRewards)
		{
			// The five currency slots are looked up under rewardsTransform on every call rather
			// than cached.
			Transform tcTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(rewardsTransform, "TC");
			Transform cc1Transform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(rewardsTransform, "CC1");
			Transform cc2Transform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(rewardsTransform, "CC2");
			Transform cc3Transform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(rewardsTransform, "CC3");
			Transform scTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(rewardsTransform, "SC");

			//	Show all rewards only when there are rewards

			tcTransform.gameObject.SetActive (hasRewards);
			cc1Transform.gameObject.SetActive (hasRewards);
			cc2Transform.gameObject.SetActive (hasRewards);
			cc3Transform.gameObject.SetActive (hasRewards);
			scTransform.gameObject.SetActive (hasRewards);

			//	Hide/Show respectively rewards & no rewards message

			rewardsTransform.gameObject.SetActive (hasRewards);
			// The rewards container and its background follow hasRewards, while the no-reward
			// message takes the opposite state.
			rewardsBackgroundTransform.gameObject.SetActive(hasRewards);
			rewardsMessageTransform.gameObject.SetActive (!hasRewards);

			//	Keep only actual rewards

			bool hasRewardsDisplayed = false;
			// A currency slot stays visible only when hasRewards is true and the transaction holds
			// a non-zero item for that currency; otherwise it is hidden even though the first pass
			// enabled it. Example: SC 50 and TC 0 show only the SC slot, reading "50".
			TransactionItem tcValue = currencies != null ? currencies.GetItem(CurrencyType.TROOP_CURRENCY) : null;
			if (tcValue != null && tcValue.Value != 0 && hasRewards){	hasRewardsDisplayed = true; tcTransform.GetComponentInChildren<UILabel>().text = tcValue.Value.ToString(); }
			else tcTransform.gameObject.SetActive(false);

			TransactionItem cc1Value = currencies != null ? currencies.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_1) : null;
			if (cc1Value != null && cc1Value.Value != 0 && hasRewards){	hasRewardsDisplayed = true; cc1Transform.GetComponentInChildren<UILabel>().text = cc1Value.Value.ToString(); }
			else cc1Transform.gameObject.SetActive(false);

			TransactionItem cc2Value = currencies != null ? currencies.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_2) : null;
			if (cc2Value != null && cc2Value.Value != 0 && hasRewards){	hasRewardsDisplayed = true; cc2Transform.GetComponentInChildren<UILabel>().text = cc2Value.Value.ToString(); }
			else cc2Transform.gameObject.SetActive(false);

			TransactionItem cc3Value = currencies != null ? currencies.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_3) : null;
			if (cc3Value != null && cc3Value.Value != 0 && hasRewards){	hasRewardsDisplayed = true; cc3Transform.GetComponentInChildren<UILabel>().text = cc3Value.Value.ToString(); }
			else cc3Transform.gameObject.SetActive(false);

			TransactionItem scValue = currencies != null ? currencies.GetItem(CurrencyType.STRONG_CURRENCY) : null;
			if (scValue != null && scValue.Value != 0 && hasRewards){ hasRewardsDisplayed = true; scTransform.GetComponentInChildren<UILabel>().text = scValue.Value.ToString(); }
			else scTransform.gameObject.SetActive(false);

			// If at least one slot is shown, the button reads COLLECT; otherwise it reads OK and
			// the message gets the no-reward text. The else branch only sets text, so visibility
			// stays as set earlier in this method.
			if (hasRewardsDisplayed) {
				if (null != this.rewardsMessageTransform)
					this.rewardsMessageTransform.gameObject.SetActive(false);

				if (null != this.rewardsTransform)
					this.rewardsTransform.gameObject.SetActive(true);

				if (null != this.collectButtonTransform)
					this.collectButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_COLLECT", "COLLECT");
			}
			else
			{
				//	Insufficient influence
				if (null != rewardsMessageTransform)
					rewardsMessageTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText( "POPUP_DAILY_REWARDS_MESSAGE_NO_REWARDS", "You obtained 0 influence points yesterday. You'll have neither grade nor influence rewards today!");
				if (null != collectButtonTransform)
					collectButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_OK", "OK");
			}
		}

		/// <summary>
		/// Grade widgets follow hasRewards. With rewards, an unranked player gets the UNRANKED
		/// title and no icon, while a ranked one gets the grade sprite, the grade title and its
		/// daily strong-currency bonus.
		/// </summary>
		private void loadGradeReward(bool hasRewards)
		{
			//	Hide/show the grade bonus popup
			gradesRewardTransform.gameObject.SetActive (hasRewards);
			iconGradeTransform.gameObject.SetActive(hasRewards);
			scAmountLabelTransform.gameObject.SetActive(hasRewards);
			titleGradeTransform.gameObject.SetActive(hasRewards);
			gradesBackgroundTransform.gameObject.SetActive(hasRewards);
			gradesTitleTransform.gameObject.SetActive(hasRewards);
			scIcon.SetActive(hasRewards);

			// On a day without rewards every grade widget is hidden, and currentGradeSCValue keeps
			// its previous value.
			if (!hasRewards) {
				return;
			}

			if(currentGrade == null)
			{
				iconGradeTransform.gameObject.SetActive(false);
				titleGradeTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("LABEL_UNRANKED", "UNRANKED");
			}
			else
			{
				iconGradeTransform.GetComponent<UISprite>().spriteName = currentGrade.SpriteId;

				int gradeDailyBonusSC = currentGrade.DailyBonusStrongCurrency;

				// SC Reward:
				currentGradeSCValue = gradeDailyBonusSC;
				Debug.Log(currentGradeSCValue);
				// A bonus of zero or less hides the amount label and adds nothing to the reward.
				if (currentGradeSCValue > 0){
					// Adds to the same Reward transaction that loadRewards already displayed, so
					// the SC slot above does not include this bonus. Example: 50 SC from the
					// reward plus a 20 bonus shows 50 in the slot and 20 here, and 70 is
					// collected. A day that an earlier Load marked for collection has it already.
					if (!dailyInfluence.WillBeCollected)
						dailyInfluence.Reward.AddValueForCurrencyType(CurrencyType.STRONG_CURRENCY, currentGradeSCValue);
					scAmountLabelTransform.GetComponent<UILabel>().text = currentGradeSCValue.ToString();
				} else scAmountLabelTransform.gameObject.SetActive(false);

				//	Set grade name
				UILabel titleLabel = titleGradeTransform.GetComponent<UILabel>();
				titleLabel.text = currentGrade.Title;
			}

		}

		/**
		 * Called when the user tap on 'Collect' button
		 * 
		 * @param button
		 */
		public void OnTouchCollect(Transform button)
		{
			// This method does not hide the popup itself, unlike OnTouchOpen in
			// PopupDeviceAssociate.
			if(this.OnCollect != null) {
				this.OnCollect(this);
			}
		}

		/**
		 * Called before the popup is destroyed to clean allocated resources
		 */
		public override void OnDestroy()
		{
			// The null check also skips the pop if Awake never set the dispatcher.
			if (frontDispatcher != null) {
				frontDispatcher.DispatchEvent ("EVT_CTR_PHYLACTERE_POP");
				frontDispatcher = null;
			}

			// Unregisters from tutorial queries and clears the callback before the base teardown.
			TutorialPanel.RemoveProvider (this);
			this.OnCollect = null;
			base.OnDestroy();
		}

		/// <summary>
		/// Hints are visible only for the daily reward tutorial at this popup's step; every other
		/// tutorial or step gets null.
		/// </summary>
		public bool? GetHintsVisibility (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			if (id == SOLDERA.Tutorial.TutorialId.TUT_EVT_DAILY_REWARD && step.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.POPUP_DAILY_REWARDS) {
				return true;
			}
			return null;
		}

		public Vector3? GetHintsPoisition (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			// For that same tutorial and step, returns x = float.MaxValue and y = 70.
			if (id == SOLDERA.Tutorial.TutorialId.TUT_EVT_DAILY_REWARD && step.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.POPUP_DAILY_REWARDS) {
				return new Vector3 (float.MaxValue, 70f);
			}
			return null;
		}

		public bool? GetHintsButtonVisibility (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			// The hint button is visible for that step only.
			if (id == SOLDERA.Tutorial.TutorialId.TUT_EVT_DAILY_REWARD && step.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.POPUP_DAILY_REWARDS) {
				return true;
			}
			return null;
		}
		public float? GetHintsButtonDelay (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			if (id == SOLDERA.Tutorial.TutorialId.TUT_EVT_DAILY_REWARD && step.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.POPUP_DAILY_REWARDS) {
				// 300 / 1000 gives a delay of 0.3 for that step.
				return 300f / 1000.0f;
			}
			return null;
		}
		/// <summary>
		/// This query and the focus, highlight, arrow, condition and callback queries below return
		/// null for every tutorial and step.
		/// </summary>
		public int? GetHintsMaxWidth (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			return null;
		}
		public global::UIContextualHints.Alignment? GetHintsAlignment (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			return null;
		}

		public Transform GetFocusTransform (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			return null;
		}

		public SOLDERA.Map.Utils.ITileCoordQr GetFocusTileCoordinate (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			return null;
		}

		public Vector3? GetFocusPosition (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			return null;
		}

		public SOLDERA.Primitive.Size? GetFocusSize (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			return null;
		}

		public float? GetFocusDelay (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			return null;
		}

		public Transform GetHighlightTransform (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			return null;
		}

		public float? GetArrowRotation (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			return null;
		}

		public string GetArrowText (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			return null;
		}

		public bool? GetProgressionVisibility (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			// Progression is hidden for the daily reward step only.
			if (id == SOLDERA.Tutorial.TutorialId.TUT_EVT_DAILY_REWARD && step.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.POPUP_DAILY_REWARDS) {
				return false;
			}
			return null;
		}

		public bool? GetMeetConditions (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			return null;
		}

		public bool? GetActionCallback (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
			return null;
		}

		/// <summary>
		/// The tutorial lifecycle callbacks do nothing in this popup.
		/// </summary>
		public void OnLoadTutorial (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep step)
		{
		}

		public void OnChangeTutorialStep (SOLDERA.Tutorial.TutorialId id, SOLDERA.Tutorial.ITutorialLinearStep currentStep, SOLDERA.Tutorial.ITutorialLinearStep previousStep)
		{
		}

		public void OnCompleteTutorial (SOLDERA.Tutorial.TutorialId id)
		{
		}
	}
}
