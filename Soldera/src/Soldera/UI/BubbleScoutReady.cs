/*
 * Bubble that offers to explore a territory that has already been scouted. Its Later and Scout
 * buttons forward to the caller's OnLater and OnScout delegates. Awake caches child transforms by
 * name, and Load (which relies on those) fills localized texts, registers with the tutorial panel
 * and hides Later during the main linear tutorial. As a tutorial provider it gives answers only
 * for the SCOUT_BUTTON step of TUT_LINEAR_MAIN: hints, progression and focus on the Scout button,
 * with the arrow turned 180. OnDestroy unregisters it and drops the callbacks.
 */
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Calls.Dto;
using SOLDERA.Tutorial;
using SOLDERA.Utility;
using TutorialId = SOLDERA.Tutorial.TutorialId;

namespace SOLDERA.UI {
public class BubbleScoutReady : BubbleBasic, TutorialPanelProvider {

	/* delegates */

	public delegate void LaterCallback (Bubble bubble);

	public delegate void ScoutCallback (Bubble bubble);

	/* fields */

	private Transform root;
	
	private Transform messageTransform;

	private Transform laterButtonTransform;

	private Transform scoutButtonTransform;

	private Plugin plugin;

	/// <summary>
	/// Set by the caller and invoked with this bubble when Later is touched.
	/// </summary>
	public LaterCallback OnLater;

	public ScoutCallback OnScout;

	/* constructors */

	public BubbleScoutReady () {

	}

	/* instance */

	public override void Awake () {
		base.Awake();

		this.plugin = Plugin.Instance;
		this.root = base.gameObject.transform;
		// The prefab must contain children named Message, LaterButton and ScoutButton, because
		// Load dereferences these without checking.
		this.messageTransform = NGUIUtility.GetInstance().Find(this.root, "Message");
		this.laterButtonTransform = NGUIUtility.GetInstance().Find(this.root, "LaterButton");
		this.scoutButtonTransform = NGUIUtility.GetInstance().Find(this.root, "ScoutButton");
	}

	public override void Load () {
		base.Load();
		
		Com.NordeVo.Localization.ILocalizer localizer = this.plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();

		// The second argument is the text used when no localized entry exists.
		string message = localizer.GetLocalizedText("BUBBLE_SCOUT_READY_TITLE", "READY TO SCOUT");

		this.SetTitle(message);

		this.messageTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("BUBBLE_SCOUT_READY_DESCRIPTION", "The content of this zone has been discovered.");
		this.laterButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_LATER", "LATER");
		this.scoutButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_SCOUT_READY", "EXPLORE");

		// Registration here is paired with RemoveProvider in OnDestroy.
		TutorialPanel.Check(this, null);

		// During the main tutorial only the Scout button stays visible, so the player cannot
		// postpone.
		if (TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN)) {
			this.laterButtonTransform.gameObject.SetActive(false);
		}
	}

	/* callbacks */

	public void OnTouchLater (Transform button) {
		// A touch before a callback is assigned does nothing.
		if (this.OnLater != null) {
			this.OnLater(this);
		}
	}

	public void OnTouchScout (Transform button) {
		if (this.OnScout != null) {
			this.OnScout(this);
		}
	}

	/* message system */

	public override void OnDestroy () {
		// Unregisters and clears the callbacks before base teardown, so a destroyed bubble is
		// neither queried nor invoking handlers.
		TutorialPanel.RemoveProvider(this);

		this.OnLater = null;
		this.OnScout = null;
		base.OnDestroy();
	}

	/* tutorial panel provider */

	public bool? GetHintsVisibility (TutorialId id, ITutorialLinearStep step) {
		// Only the SCOUT_BUTTON step of the main tutorial gets an answer; every other id or step
		// returns null.
		if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.SCOUT_BUTTON) {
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
		// Points the tutorial focus at the button that OnTouchScout is wired to.
		if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.SCOUT_BUTTON) {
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
		if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.SCOUT_BUTTON) {
			// The arrow is rotated 180 only for this step.
			return 180;
		}
		return null;
	}

	public string GetArrowText (TutorialId id, ITutorialLinearStep step) {
		return null;
	}

	public bool? GetProgressionVisibility (TutorialId id, ITutorialLinearStep step) {
		if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.SCOUT_BUTTON) {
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
