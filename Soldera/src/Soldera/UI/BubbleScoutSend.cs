/*
 * Bubble for sending a scout to a territory. It shows a localized title and description, the
 * price, an optional discount badge, the remaining scout time, and a Scout button that fires
 * OnScout. Awake fetches game services from Plugin and caches child transforms. Load reads the
 * territory stored by SetData, so SetData must run first, as BubbleManager does. The badge shows
 * the starter-pack pass discount first, otherwise the faction sector-leader discount, otherwise
 * nothing. As a tutorial provider it answers only for the SCOUT_TERRITORY step of TUT_LINEAR_MAIN.
 */
using UnityEngine;
using System;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using Com.NordeVo.Calls.Dto;
using SOLDERA.Map;
using SOLDERA.Tutorial;
using SOLDERA.Utility;
using TutorialId = SOLDERA.Tutorial.TutorialId;

namespace SOLDERA.UI {
public class BubbleScoutSend : BubbleBasic, TutorialPanelProvider {

	/* delegates */

	public delegate void ScoutCallback (Bubble bubble);

	/* fields */

	private Transform root;
	
	private Transform messageTransform;

	private Transform scoutButtonTransform;

	private Transform scoutTitleTransform;

	private UILabel scoutTitleLabel;

	private Transform scoutTimeTransform;

	private Transform priceTransform;

	private Transform promoTransform;

	private UILabel promoLabel;

	private Plugin plugin;

	/// <summary>
	/// Set by the caller and invoked with this bubble when Scout is touched.
	/// </summary>
	public ScoutCallback OnScout;

	private IDateProvider dates;

	private Shop.IShopManager shopManager;

	private Faction.IFactionsProvider factionsProvider;

	private ISectorProvider sectorProvider;

	/* constructors */

	public BubbleScoutSend () {

	}

	/* instance */

	public override void Awake () {
		base.Awake();

		this.plugin = Plugin.Instance;
		this.dates = this.plugin.GetGameActor<IDateProvider>();
		this.shopManager = this.plugin.GetGameActor<Shop.IShopManager>();
		this.factionsProvider = this.plugin.GetGameActor<Faction.IFactionsProvider>();
		this.sectorProvider = this.plugin.GetGameActor<ISectorProvider>();
		this.root = base.gameObject.transform;
		this.messageTransform = NGUIUtility.GetInstance().Find(this.root, "Message");
		this.scoutButtonTransform = NGUIUtility.GetInstance().Find(this.root, "ScoutButton");
		// Title and Time are looked up under ScoutButton itself, not from the bubble root.
		this.scoutTitleTransform = this.scoutButtonTransform.FindChild("Title");
		this.scoutTitleLabel = this.scoutTitleTransform.GetComponent<UILabel>();
		this.scoutTimeTransform = this.scoutButtonTransform.FindChild("Time");
		this.priceTransform = NGUIUtility.GetInstance().Find(this.root, "Price");
		this.promoTransform = NGUIUtility.GetInstance().Find(this.root, "Promo");
		this.promoLabel = this.promoTransform.GetComponentInChildren<UILabel>();
	}

	public override void Load () {
		base.Load();
		
		// The stored data must be an ITerritory; any other type makes the cast throw.
		ITerritory territory = (ITerritory)this.GetData();

		Com.NordeVo.Localization.ILocalizer localizer = this.plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();

		string message = localizer.GetLocalizedText("BUBBLE_SCOUT_SEND_TITLE", "SCOUT");

		this.SetTitle(message);

		this.messageTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("BUBBLE_SCOUT_SEND_DESCRIPTION", "Send a vehicle to scout this zone.");
		
		this.scoutTitleLabel.text = localizer.GetLocalizedText("BUTTON_SCOUT", "SCOUT");

		// The absolute value is shown, so a value of -150 displays as 150.
		this.priceTransform.GetComponentInChildren<UILabel>().text = Mathf.Abs(territory.Price.GetUniqueItemValue()).ToString();

		ISector sector = this.sectorProvider.GetSector(territory.SectorId);

		// Shown by default; only the final branch hides it again.
		this.promoTransform.gameObject.SetActive(true);
		
		// The starter-pack pass is checked first, so it wins even when the faction leads the
		// sector.
		if (this.shopManager.HasStarterPackPass) {
			if (null != this.promoTransform && null != this.promoLabel) {
				this.promoTransform.gameObject.SetActive(true);
				// The ratio is scaled to a percentage: 0.5 displays as -50%.
				this.promoLabel.text = "-" + (this.shopManager.ScoutTimePassPromoRatio * 100).ToString() + "%";
			}
		}
		else if (sector != null && sector.IsMyFactionLeaderOnSector) {
			if (null != this.promoTransform && null != this.promoLabel) {
				this.promoTransform.gameObject.SetActive(true);
				// The same scaling as above, using the faction's scout-duration coefficient.
				this.promoLabel.text = "-" + (this.factionsProvider.FactionSectorLeaderReward.ScoutDurationCoeff * 100).ToString() + "%";
			}
		}
		else if (null != this.promoTransform) {
			this.promoTransform.gameObject.SetActive(false);
		}

		// With no remaining time, the title is centred on the button and the time row is hidden.
		// Otherwise the seconds are converted to a TimeSpan and shown as localized text.
		if (territory.RemainingTimeInSeconds == 0) {
			this.scoutTitleTransform.localPosition = Vector3.zero;
			this.scoutTimeTransform.gameObject.SetActive(false);
		}
		else {
			TimeSpan time = DateUtils.GetSecondsToTimeSpan(territory.RemainingTimeInSeconds);
			this.scoutTimeTransform.GetComponentInChildren<UILabel>().text = this.dates.GetTimeSpanToLocalizedString(time);
		}

		TutorialPanel.Check(this, null);
	}

	/* callbacks */

	public void OnTouchScout (Transform button) {
		if (this.OnScout != null) {
			this.OnScout(this);
		}
	}

	/* message system */

	public override void OnDestroy () {
		// Unregisters from the tutorial panel and releases the callback and services before base
		// teardown.
		TutorialPanel.RemoveProvider(this);

		this.OnScout = null;

		this.shopManager = null;
		this.factionsProvider = null;
		this.sectorProvider = null;
		base.OnDestroy();
	}

	/* tutorial panel provider */

	public bool? GetHintsVisibility (TutorialId id, ITutorialLinearStep step) {
		// Only the SCOUT_TERRITORY step of the main tutorial gets an answer; every other id or
		// step returns null.
		if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.SCOUT_TERRITORY) {
			return true;
		}
		return null;
	}

	/// <summary>
	/// The remaining queries return null whatever id and step they receive.
	/// </summary>
	public Vector3? GetHintsPoisition (TutorialId id, ITutorialLinearStep step) {
		return null;
	}

	public bool? GetHintsButtonVisibility (TutorialId id, ITutorialLinearStep step) {
		return null;
	}

	public float? GetHintsButtonDelay (TutorialId id, ITutorialLinearStep step) {
		return null;
	}

	public int? GetHintsMaxWidth (TutorialId id, ITutorialLinearStep step) {
		return null;
	}

	public UIContextualHints.Alignment? GetHintsAlignment (TutorialId id, ITutorialLinearStep step) {
		return null;
	}

	public Transform GetFocusTransform (TutorialId id, ITutorialLinearStep step) {
		if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.SCOUT_TERRITORY) {
			// Focuses the tutorial on the button that triggers OnTouchScout.
			return this.scoutButtonTransform;
		}
		return null;
	}

	public SOLDERA.Map.Utils.ITileCoordQr GetFocusTileCoordinate (TutorialId id, ITutorialLinearStep step) {
		return null;
	}

	public Vector3? GetFocusPosition (TutorialId id, ITutorialLinearStep step) {
		return null;
	}

	public SOLDERA.Primitive.Size? GetFocusSize (TutorialId id, ITutorialLinearStep step) {
		return null;
	}

	public float? GetFocusDelay (TutorialId id, ITutorialLinearStep step) {
		return null;
	}

	public Transform GetHighlightTransform (TutorialId id, ITutorialLinearStep step) {
		return null;
	}

	public float? GetArrowRotation (TutorialId id, ITutorialLinearStep step) {
		// The arrow is rotated 180 only for this step.
		if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.SCOUT_TERRITORY) {
			return 180;
		}
		return null;
	}

	public string GetArrowText (TutorialId id, ITutorialLinearStep step) {
		return null;
	}

	public bool? GetProgressionVisibility (TutorialId id, ITutorialLinearStep step) {
		// Progression is shown only for this step; elsewhere it returns null.
		if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.SCOUT_TERRITORY) {
			return true;
		}
		return null;
	}

	public bool? GetMeetConditions (TutorialId id, ITutorialLinearStep step) {
		return null;
	}

	public bool? GetActionCallback (TutorialId id, ITutorialLinearStep step) {
		return null;
	}

	public void OnLoadTutorial (TutorialId id, ITutorialLinearStep step) {
	}

	public void OnChangeTutorialStep (TutorialId id, ITutorialLinearStep currentStep, ITutorialLinearStep previousStep) {
	}

	public void OnCompleteTutorial (TutorialId id) {
	}
}

}
