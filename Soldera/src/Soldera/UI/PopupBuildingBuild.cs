/*
 * Shows a confirmation popup for constructing a building. Load takes the building from the map
 * shop provider's for-sale template, not from the popup data, and fills the sprite, title, button
 * labels and build time. OnLoadProperties then fills the production, troop, radius and XP rows and
 * calls OnLoadPrice for the cost rows. Services come through getters that read plugin, which Awake
 * sets, so Load must run after Awake. The Later and Build buttons only forward to the OnLater and
 * OnBuild delegates, and the tutorial queries steer the main linear tutorial's build-confirm step
 * onto the Build button while returning null in every other case.
 */
using UnityEngine;
using System;
using Com.NordeVo.Localization;
using Com.NordeVo.Core;
using SOLDERA.Map;
using SOLDERA.Map.Utils;
using SOLDERA.Tutorial;
using Com.NordeVo.Calls.Dto;
using Shop;
using TutorialId = SOLDERA.Tutorial.TutorialId;
using CurrencyType = Shop.CurrencyType;

namespace SOLDERA.UI
{
	/// <summary>
	/// Passed to TutorialPanel.Check in Load and removed with TutorialPanel.RemoveProvider in
	/// OnDestroy.
	/// </summary>
	public class PopupBuildingBuild : PopupMessage, TutorialPanelProvider
	{
		public Transform buildingTransform;
		public UIWidget properties;
		/// <summary>
		/// Each of these row sprites needs children named "Title" and "Amount"; if either is
		/// missing, FindChild returns null and OnLoadProperties throws a NullReferenceException.
		/// </summary>
		public UISprite tcStock;
		public UISprite cc1Stock;
		public UISprite cc2Stock;
		public UISprite cc3Stock;
		public UISprite capacity;
		public UISprite slots;
		public UISprite protectionRadius;
		public UISprite experience;
		/// <summary>
		/// Must contain children "Price0", "Price1" and "Price2", each with an "Amount" child
		/// holding a UILabel.
		/// </summary>
		public UIWidget prices;
		public UIButton later;
		public UIButton build;

		public delegate void LaterCallback(Popup popup);
		public LaterCallback OnLater;
		public delegate void BuildCallback(Popup popup);
		public BuildCallback OnBuild;

		/// <summary>
		/// Set in Awake; the lazy service getters below read it.
		/// </summary>
		private Plugin plugin;
		private IBuildingForSale building;

		private ILocalizer __localizer;
		private IWalletProvider __walletProvider;
		private IDateProvider __dates;

		/// <summary>
		/// Each getter looks up its service on first use and caches it in the matching
		/// double-underscore field. If it is called before Awake, plugin is still null and the
		/// lookup throws.
		/// </summary>
		private ILocalizer _localizer { get { return __localizer ?? (__localizer = plugin.GetGameActor<ILocalizer>()); } }
		private IWalletProvider _walletProvider { get { return __walletProvider ?? (__walletProvider = plugin.GetGameActor<IWalletProvider>()); } }
		private IDateProvider _dates { get { return __dates ?? (__dates = plugin.GetGameActor<IDateProvider>()); } }

		public override void Awake ()
		{
			base.Awake ();
			plugin = Plugin.Instance;
		}

		public override void Load ()
		{
			base.Load ();

			// The data is only tested for null to decide whether to fill the popup; the building
			// itself comes from the shop provider below.
			object data = GetData ();

			if (data == null) {
				return;
			}

			// Kept in a field because OnLoadProperties reads it after this method calls it.
			building = plugin.GetGameActor<IMapShopProvider> ().BuildingForSaleTemplate;

			buildingTransform.GetComponent<UISprite> ().spriteName = building.Description.Asset.Id;

			string title = _localizer.GetLocalizedText ("POPUP_BUILDING_BUILD_TITLE", "CREATE A BUILDING");

			SetTitle (title);

			later.GetComponentInChildren<UILabel> ().text = _localizer.GetLocalizedText ("BUTTON_LATER", "LATER");
			build.transform.FindChild ("Title").GetComponent<UILabel> ().text = _localizer.GetLocalizedText ("BUTTON_BUILD", "BUILD");

			// The price's build time in seconds becomes a TimeSpan and is shown as localized text
			// on the Build button's "Time" label.
			TimeSpan timeSpan = DateUtils.GetSecondsToTimeSpan (building.LevelPrice.TimeInSeconds);
			build.transform.FindChild ("Time").GetComponentInChildren<UILabel> ().text = _dates.GetTimeSpanToLocalizedString (timeSpan);

			// The plain message label is hidden; this popup presents its content through the
			// property and price rows.
			message.gameObject.SetActive (false);

			OnLoadProperties ();

			// Runs only after every label and row has been filled.
			TutorialPanel.Check (this, null);
			
			// During the main linear tutorial the Later button is hidden, which leaves Build as
			// the popup's action button.
			if (TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN)) {
				later.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Requires building to be set, so it must run after Load's template lookup.
		/// </summary>
		public void OnLoadProperties() {
			UILabel tcTitle = tcStock.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel tcAmount = tcStock.transform.FindChild ("Amount").GetComponent<UILabel> ();

			UILabel cc1Title = cc1Stock.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel cc1Amount = cc1Stock.transform.FindChild ("Amount").GetComponent<UILabel> ();

			UILabel cc2Title = cc2Stock.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel cc2Amount = cc2Stock.transform.FindChild ("Amount").GetComponent<UILabel> ();

			UILabel cc3Title = cc3Stock.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel cc3Amount = cc3Stock.transform.FindChild ("Amount").GetComponent<UILabel> ();

			UILabel capacityTitle = capacity.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel capacityAmount = capacity.transform.FindChild ("Amount").GetComponent<UILabel> ();

			UILabel slotsTitle = slots.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel slotsAmount = slots.transform.FindChild ("Amount").GetComponent<UILabel> ();

			UILabel protectionRadiusTitle = protectionRadius.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel protectionRadiusAmount = protectionRadius.transform.FindChild ("Amount").GetComponent<UILabel> ();

			UILabel experienceTitle = experience.transform.FindChild ("Title").GetComponent<UILabel> ();
			UILabel experienceAmount = experience.transform.FindChild ("Amount").GetComponent<UILabel> ();

			// The four production rows share one title. Each row is deactivated when its currency
			// yields 0 per hour, so a building that produces only TROOP_CURRENCY shows just the
			// tcStock row.
			Transaction ProductionPerHour = building.ProductionPerHour;

			tcTitle.text = _localizer.GetLocalizedText ("LABEL_PRODUCTION_PER_HOUR", "Production Per Hour");
			tcAmount.text = ProductionPerHour.GetItemValue(CurrencyType.TROOP_CURRENCY).ToString();
			if(ProductionPerHour.GetItemValue(CurrencyType.TROOP_CURRENCY) == 0) {
				tcStock.gameObject.SetActive (false);
			}
			cc1Title.text = _localizer.GetLocalizedText ("LABEL_PRODUCTION_PER_HOUR", "Production Per Hour");
			cc1Amount.text = ProductionPerHour.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_1).ToString();
			if(ProductionPerHour.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_1) == 0) {
				cc1Stock.gameObject.SetActive (false);
			}
			cc2Title.text = _localizer.GetLocalizedText ("LABEL_PRODUCTION_PER_HOUR", "Production Per Hour");
			cc2Amount.text = ProductionPerHour.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_2).ToString();
			if(ProductionPerHour.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_2) == 0) {
				cc2Stock.gameObject.SetActive (false);
			}
			cc3Title.text = _localizer.GetLocalizedText ("LABEL_PRODUCTION_PER_HOUR", "Production Per Hour");
			cc3Amount.text = ProductionPerHour.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_3).ToString();
			if(ProductionPerHour.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_3) == 0) {
				cc3Stock.gameObject.SetActive (false);
			}

			// The capacity, slots, radius and XP rows are never hidden and show their values even
			// when these are zero.
			capacityTitle.text = _localizer.GetLocalizedText ("LABEL_TROOP_CAPACITY", "Troop Capacity");
			int ActiveLevelTroopsMaxCount = building.TroopsMaxCount;
			capacityAmount.text = ActiveLevelTroopsMaxCount.ToString();

			slotsTitle.text = _localizer.GetLocalizedText ("LABEL_TROOP_SLOTS", "Troop Slots Count");
			int ActiveLevelUnlockedTroopsSlotsCIn = building.UnlockedTroopsSlotsCount;
			slotsAmount.text = ActiveLevelUnlockedTroopsSlotsCIn.ToString();

			protectionRadiusTitle.text = _localizer.GetLocalizedText ("LABEL_PROTECTION_RADIUS", "Protection Radius");
			protectionRadiusAmount.text = building.ProtectionRadius.ToString();

			experienceTitle.text = _localizer.GetLocalizedText ("LABEL_XP", "XP");
			experienceAmount.text = building.XpGains.ToString();

			OnLoadPrice (building);
		}

		/// <summary>
		/// A free level hides the whole prices group. Otherwise the fixed slots map
		/// CONSTRUCTION_CURRENCY_1 to Price0, _2 to Price1 and _3 to Price2, and any currency with
		/// a zero cost has its slot hidden.
		/// </summary>
		public void OnLoadPrice(IBuilding building) {
			if( building.LevelPrice.IsFree == true ) {
				prices.gameObject.SetActive (false);
				return;
			}

			Transaction price = building.LevelPrice.Price;

			Transform price0 = prices.transform.FindChild ("Price0");
			Transform price1 = prices.transform.FindChild ("Price1");
			Transform price2 = prices.transform.FindChild ("Price2");

			// Math.Abs shows the magnitude, so a stored cost of -300 is displayed as 300.
			if(price.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_1) != 0) {
				price0.FindChild ("Amount").GetComponent<UILabel> ().text = Math.Abs (price.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_1)).ToString ();
			} else {
				price0.gameObject.SetActive (false);
			}
			if(price.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_2) != 0) {
				price1.FindChild ("Amount").GetComponent<UILabel> ().text = Math.Abs (price.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_2)).ToString ();
			}else {
				price1.gameObject.SetActive (false);
			}
			if(price.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_3) != 0) {
				price2.FindChild ("Amount").GetComponent<UILabel> ().text = Math.Abs (price.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_3)).ToString ();
			}else {
				price2.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// The transform argument is ignored; when no handler is assigned, the touch does nothing.
		/// </summary>
		public void OnTouchLater(Transform transform) {
			if (OnLater != null) {
				OnLater(this);
			}
		}

		public void OnTouchBuild(Transform transform) {
			if (OnBuild != null) {
				OnBuild(this);
			}
		}

		/// <summary>
		/// The provider is removed and both delegates are cleared before the base teardown, so this
		/// popup no longer holds references to its callers' handlers.
		/// </summary>
		public override void OnDestroy ()
		{
			TutorialPanel.RemoveProvider (this);

			OnLater = null;
			OnBuild = null;

			base.OnDestroy ();
		}

		/// <summary>
		/// On the main tutorial's build-confirm step, hint text is hidden.
		/// </summary>
		public bool? GetHintsVisibility (TutorialId id, ITutorialLinearStep step)
		{
			if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.POPUP_BUILDING_BUILD_CONFIRM) {
				return false;
			}

			return null;
		}

		/// <summary>
		/// Null means this popup offers no value for the query.
		/// </summary>
		public Vector3? GetHintsPoisition (TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public bool? GetHintsButtonVisibility (TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public float? GetHintsButtonDelay (TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public int? GetHintsMaxWidth (TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public UIContextualHints.Alignment? GetHintsAlignment (TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		/// <summary>
		/// On the build-confirm step, the focus is placed on the Build button.
		/// </summary>
		public Transform GetFocusTransform (TutorialId id, ITutorialLinearStep step)
		{
			if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.POPUP_BUILDING_BUILD_CONFIRM) {
				return build.transform;
			}

			return null;
		}

		public ITileCoordQr GetFocusTileCoordinate (TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public Vector3? GetFocusPosition (TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public Primitive.Size? GetFocusSize (TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public float? GetFocusDelay (TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public Transform GetHighlightTransform (TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		/// <summary>
		/// On the same step, the arrow is rotated 180 degrees.
		/// </summary>
		public float? GetArrowRotation (TutorialId id, ITutorialLinearStep step)
		{
			if(id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.POPUP_BUILDING_BUILD_CONFIRM) {
				return 180;
			}

			return null;
		}

		public string GetArrowText (TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		/// <summary>
		/// The progression display is hidden on the build-confirm step.
		/// </summary>
		public bool? GetProgressionVisibility (TutorialId id, ITutorialLinearStep step)
		{
			if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.POPUP_BUILDING_BUILD_CONFIRM) {
				return false;
			}

			return null;
		}

		public bool? GetMeetConditions (TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		/// <summary>
		/// Returns true only for the main tutorial's build-confirm step.
		/// </summary>
		public bool? GetActionCallback (TutorialId id, ITutorialLinearStep step)
		{
			if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.POPUP_BUILDING_BUILD_CONFIRM) {
				return true;
			}

			return null;
		}
		
		/// <summary>
		/// These tutorial lifecycle hooks have empty bodies.
		/// </summary>
		public void OnLoadTutorial (TutorialId id, ITutorialLinearStep step)
		{
		}
		
		public void OnChangeTutorialStep (TutorialId id, ITutorialLinearStep currentStep, ITutorialLinearStep previousStep)
		{
		}
		
		public void OnCompleteTutorial (TutorialId id)
		{
		}
	}
}
