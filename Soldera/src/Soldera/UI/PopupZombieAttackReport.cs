/*
 * Shows the result of a zombie attack: the counts of defeated buildings and lost zones, the troops
 * lost, and each destroyed currency, or a "resisted" message when none of the listed currencies
 * changed. Awake localizes the static labels, caches label references found by name, and
 * re-anchors the background on narrow screens. Load runs directly or through Refresh. It reads the
 * IZombieAttackReport stored with SetData, fills the labels, notifies the report, checks the
 * tutorial with this popup's tag and pushes a comic phylactere event. Both the OK path and Escape
 * go through OnTouchApplyReport to OnApplyReport. Dispose pops the phylactere and unhooks the
 * tutorial provider and the callback.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.Map;
using SOLDERA.Map.Utils;
using SOLDERA.Primitive;
using SOLDERA.Tutorial;
using SOLDERA.UI;
using SOLDERA.Utility;
using Shop;
using UnityEngine;
using ZombieAttacks;
using TutorialId = SOLDERA.Tutorial.TutorialId;
using CurrencyType = Shop.CurrencyType;

namespace SOLDERA.UI
{
    public class PopupZombieAttackReport : PopupBasic, TutorialPanelProvider
    {
        /// <summary>
        /// The popup's own transform; the destroyed-resources title is looked up from here, while
        /// the other parts are looked up under content.
        /// </summary>
        private Transform root;
        
        private Transform destroyedTitle;
        private Transform resistedTransform;
        private Transform destroyedResourcesTransform;
        private Transform defeatedBuildingsTransform;
        private Transform lostZonesTransform;
        private Transform okButton;
        
        private UILabel defeatedBuildingsAmountLabel;
        private UILabel buildingsLostTroopsLabel;
        private UILabel lostZonesAmountLabel;

        public delegate void CollectCallback(Popup popup);

        public CollectCallback OnApplyReport;

        private ILocalizer localizer;

        /// <summary>
        /// Set by the cast in Load and read by dispatchPhylactere, which therefore needs Load to
        /// have run with data.
        /// </summary>
        private IZombieAttackReport report;
        private IEventDispatcher frontDispatcher;
        /// <summary>
        /// A single event object reused for every push; each dispatch overwrites its key, default
        /// text and parameters first.
        /// </summary>
        private PhylactereEvent phylactereEvt = new PhylactereEvent();

        public override void Awake() {
            base.Awake ();

            localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<ILocalizer>();
            frontDispatcher = Com.NordeVo.Core.Plugin.Instance.FrontDispatcher;

            root = gameObject.transform;

            string title = localizer.GetLocalizedText ("POPUP_ZOMBIE_ATTACK_REPORT_TITLE", "ZOMBIE ATTACK REPORT");
            SetTitle (title);
            
            // onLoadLostResources looks up its five currency slots under this transform by name.
            destroyedResourcesTransform = NGUIUtility.GetInstance().Find(content, "DestroyedResources");

            destroyedTitle = NGUIUtility.GetInstance().Find(root, "DestroyedResourcesTitle");
            destroyedTitle.GetComponent<UILabel> ().text = localizer.GetLocalizedText ("LABEL_DESTROYED_RESOURCES", "Destroyed resources from defeated buildings");

            resistedTransform = NGUIUtility.GetInstance().Find(content, "Resisted");
            resistedTransform.GetComponentInChildren<UILabel> ().text = localizer.GetLocalizedText ("LABEL_BUILDINGS_RESISTED", "All your buildings resisted to the attack. No resources have been destroyed.");

            defeatedBuildingsTransform = NGUIUtility.GetInstance().Find(content, "DefeatedBuildings");
            defeatedBuildingsTransform.FindChild("Title").GetComponent<UILabel> ().text = localizer.GetLocalizedText ("LABEL_DEFEATED_BUILDINGS", "DEFEATED BUILDINGS");
            // The amount labels are cached once here so that Load only has to write their text.
            defeatedBuildingsAmountLabel = defeatedBuildingsTransform.FindChild("Amount").GetComponent<UILabel> ();
            buildingsLostTroopsLabel = defeatedBuildingsTransform.FindChild("TroopsAmount").GetComponent<UILabel> ();

            lostZonesTransform = NGUIUtility.GetInstance().Find(content, "LostZones");
            lostZonesTransform.FindChild ("Title").GetComponent<UILabel> ().text = localizer.GetLocalizedText ("LABEL_LOST_ZONES", "LOST ZONES");
            lostZonesAmountLabel = lostZonesTransform.FindChild ("Amount").GetComponent<UILabel> ();

            okButton = NGUIUtility.GetInstance().Find(content, "OKButton");
            okButton.GetComponentInChildren<UILabel> ().text = localizer.GetLocalizedText ("BUTTON_OK", "OK");
            // Turns off cancelling by a background touch.
            SetCancelOnTouchBackground(false);

            float aspect = NGUIUtility.GetInstance().GetCamera().aspect;
            // The offsets apply only below an aspect of 1.4: a 4:3 screen (1.33) is re-anchored, a
            // 16:9 screen (1.78) is not.
            if(aspect < (1.4f))
            {
                UISprite bg = container.GetComponent<UISprite>();
                // If the container has no UISprite, the anchors are left untouched.
                if (null != bg)
                {
                    bg.leftAnchor.absolute = -630;
                    bg.rightAnchor.absolute = 0;
                    bg.topAnchor.absolute = 234;
                    bg.bottomAnchor.absolute = -360;
                }
            }
        }

        public override void Update() {

            // IsOnTop keeps Escape from acting on this popup when another popup covers it; the
            // null button goes to OnTouchApplyReport, which ignores its argument.
            if (Input.GetKeyDown(KeyCode.Escape) && IsOnTop())
            {
                OnTouchApplyReport(null);
                return;
            }
        }

        public void Refresh(IZombieAttackReport report) {
            // A null report is ignored, so the popup keeps showing the data it last loaded.
            if (null == report) {
                return;
            }

            SetData(report);
            Load ();
        }

        public override void Load ()
        {
            // With no data set, Load returns before touching any label or dispatching anything.
            if (GetData() == null) {
                return;
            }

            // The stored data must implement IZombieAttackReport; anything else makes this cast
            // throw.
            report = (IZombieAttackReport) GetData();

            defeatedBuildingsAmountLabel.text = report.Merged.DefeatedBuildings.Count.ToString();
            // The lost-troops value is negated for display: a LostTroops of 12 shows as "-12".
            buildingsLostTroopsLabel.text = (-report.Merged.LostTroops).ToString();
            lostZonesAmountLabel.text = report.Merged.LostTerritories.Count.ToString();

            onLoadLostResources (report.Merged.LostResources);
            // This notification runs on every Load, so each Refresh with a report notifies it
            // again.
            report.NotifyViewDidAppear();
            TutorialPanel.Check(this, CmdTutoEventTutorialStart.TAG_POPUP_ZOMBIE_ATTACK_REPORT);
            
            dispatchPhylactere();
        }
        
        private void dispatchPhylactere() {
            // No phylactere is pushed while the TUT_EVT_ZNA tutorial runs; that is the tutorial
            // this popup supplies hints for.
            if (TutorialPanel.IsTutorial(TutorialId.TUT_EVT_ZNA)) return;
            
            if(report == null) return;
            
            phylactereEvt.LocalizedTextKey = "COMIC_ZOMBIE_ATTACK_REPORT";
            phylactereEvt.DefaultText = "Your army fought a total number of... {0} zombies and {1} nests";
            // The two counts fill {0} and {1} in order; for example, 3 wave attacks and 2 nest
            // attacks give "... 3 zombies and 2 nests".
            phylactereEvt.Params = new string[]{ report.WaveAttacksCount.ToString(), report.NestAttacksCount.ToString() };
			// Each Load pushes one event, and Dispose dispatches the matching
			// EVT_CTR_PHYLACTERE_POP.
			frontDispatcher.DispatchEvent("EVT_CTR_PHYLACTERE_PUSH", phylactereEvt);
        }

        /// <summary>
        /// Shows one slot for each of five currencies, found by the child names TC, CC1, CC2, CC3
        /// and SC, then chooses between the destroyed-resources section and the resisted message.
        /// </summary>
        private void onLoadLostResources(Transaction currencies) {

            bool hasDestroyedResources = false;

            Transform levelsTransform = NGUIUtility.GetInstance().Find(destroyedResourcesTransform, "TC");
            Transform construction1Transform = NGUIUtility.GetInstance().Find(destroyedResourcesTransform, "CC1");
            Transform construction2Transform = NGUIUtility.GetInstance().Find(destroyedResourcesTransform, "CC2");
            Transform construction3Transform = NGUIUtility.GetInstance().Find(destroyedResourcesTransform, "CC3");
            Transform silverTransform = NGUIUtility.GetInstance().Find(destroyedResourcesTransform, "SC");
            // Activated before the slots are filled; the final visibility is set at the end from
            // hasDestroyedResources.
            destroyedResourcesTransform.gameObject.SetActive(true);

            // Flipping the sign turns negative transaction amounts into positive display values:
            // -250 becomes 250.
            currencies = currencies.Multiply(-1d);

            TransactionItem levels = currencies.GetItem(CurrencyType.TROOP_CURRENCY);
            // A slot is shown only when its value cast to int is nonzero; a missing item and a
            // zero value both hide the slot.
            if (null != levels && (int) levels.Value != 0) {
                hasDestroyedResources = true;
                levelsTransform.gameObject.SetActive(true);
                levelsTransform.GetComponentInChildren<UILabel>().text = levels.Value.ToString ();
            }
            else {
                levelsTransform.gameObject.SetActive(false);
            }

            TransactionItem metal = currencies.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_1);
            if (null != metal && (int) metal.Value != 0) {
                hasDestroyedResources = true;
                construction1Transform.gameObject.SetActive(true);
                construction1Transform.GetComponentInChildren<UILabel>().text = metal.Value.ToString ();
            }
            else {
                construction1Transform.gameObject.SetActive(false);
            }

            TransactionItem metalTwo = currencies.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_2);
            if (null != metalTwo && (int) metalTwo.Value != 0) {
                hasDestroyedResources = true;
                construction2Transform.gameObject.SetActive(true);
                construction2Transform.GetComponentInChildren<UILabel>().text = metalTwo.Value.ToString ();
            }
            else {
                construction2Transform.gameObject.SetActive(false);
            }

            TransactionItem metalThree = currencies.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_3);
            if (null != metalThree && (int) metalThree.Value != 0) {
                hasDestroyedResources = true;
                construction3Transform.gameObject.SetActive(true);
                construction3Transform.GetComponentInChildren<UILabel>().text = metalThree.Value.ToString ();
            }
            else {
                construction3Transform.gameObject.SetActive(false);
            }

            TransactionItem silver = currencies.GetItem(CurrencyType.STRONG_CURRENCY);
            if (null != silver && (int) silver.Value != 0) {
                hasDestroyedResources = true;
                silverTransform.gameObject.SetActive(true);
                silverTransform.GetComponentInChildren<UILabel>().text = silver.Value.ToString ();
            }
            else {
                silverTransform.gameObject.SetActive(false);
            }

            // If any of the five slots was shown, the destroyed section is shown and the resisted
            // message hidden; otherwise the reverse. Currencies outside these five never affect
            // the result.
            destroyedResourcesTransform.gameObject.SetActive(hasDestroyedResources);
            resistedTransform.gameObject.SetActive(!hasDestroyedResources);
        }

        /// <summary>
        /// The button argument is not used, which is why Update can pass null.
        /// </summary>
        public void OnTouchApplyReport(Transform button) {
            if (OnApplyReport != null) {
                OnApplyReport(this);
            }
        }

        public override void Dispose() 
        {
            Debug.Log("PopupZombieAttackReport.Dispose");
            
            // Setting the dispatcher to null afterwards means a second Dispose does not dispatch
            // another pop.
            if(frontDispatcher != null) {
                frontDispatcher.DispatchEvent("EVT_CTR_PHYLACTERE_POP");
                frontDispatcher = null;
            }

            TutorialPanel.RemoveProvider(this);
            OnApplyReport = null;
            base.Dispose();
        }
        
        
        
        // === TutorialPanelProvider
        
        public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step)
        {
            // This method, along with GetHintsPoisition, GetHintsButtonVisibility,
            // GetHintsButtonDelay and GetProgressionVisibility, applies the same test; only the
            // ZNA event tutorial's SAVE1 step gets values, and every other case gets null.
            return id == TutorialId.TUT_EVT_ZNA && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_SCREEN_SAVE1
                ? true : (bool?) null;
        }
        
        public Vector3? GetHintsPoisition(TutorialId id, ITutorialLinearStep step)
        {
            // For that step the position is built from float.MaxValue as x and 70 as y.
            return id == TutorialId.TUT_EVT_ZNA && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_SCREEN_SAVE1
                ? new Vector3(float.MaxValue, 70.0f) : (Vector3?) null;
        }

        public bool? GetHintsButtonVisibility(TutorialId id, ITutorialLinearStep step)
        {
            return id == TutorialId.TUT_EVT_ZNA && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_SCREEN_SAVE1
                ? true : (bool?) null;
        }

        public float? GetHintsButtonDelay(TutorialId id, ITutorialLinearStep step)
        {
            // That step gets a button delay of 0.3.
            return id == TutorialId.TUT_EVT_ZNA && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_SCREEN_SAVE1
                ? 0.3f : (float?) null;
        }
        
        public int? GetHintsMaxWidth(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public UIContextualHints.Alignment? GetHintsAlignment(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Transform GetFocusTransform(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public ITileCoordQr GetFocusTileCoordinate(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Vector3? GetFocusPosition(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Size? GetFocusSize(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }
        
        
        
        public float? GetFocusDelay(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }
        
        public Transform GetHighlightTransform(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public float? GetArrowRotation(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public string GetArrowText(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step)
        {
            // Progression is hidden for that step, while hints and their button are shown.
            return id == TutorialId.TUT_EVT_ZNA && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_SCREEN_SAVE1
                ? false : (bool?) null;
        }

        public bool? GetMeetConditions(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }
        
        public bool? GetActionCallback(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        /// <summary>
        /// The lifecycle callbacks are left empty; Load and Dispose handle the tutorial check and
        /// provider removal.
        /// </summary>
        public void OnLoadTutorial(TutorialId id, ITutorialLinearStep step)
        {
        }

        public void OnChangeTutorialStep(TutorialId id, ITutorialLinearStep currentStep, ITutorialLinearStep previousStep)
        {
        }

        public void OnCompleteTutorial(TutorialId id)
        {
        }
    }
}
