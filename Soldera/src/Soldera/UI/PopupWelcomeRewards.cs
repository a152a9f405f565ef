/*
 * Shows a welcome-bonus popup. Its title and collect-button text are localized on Awake. During
 * the main linear tutorial, Load fills the reward label with the strong-currency amount of the
 * tutorial manager's welcome reward. Load passes the popup to TutorialPanel.Check and OnDestroy
 * calls RemoveProvider. For the popup-collect step of the main tutorial, the provider members hide
 * hints and progression, focus the collect button and turn the arrow 180 degrees. Touching collect
 * forwards the popup to the owner's OnCollect handler. The plugin, localizer and tutorial manager
 * are each fetched on first use and then cached.
 */
using System;
using UnityEngine;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Localization;
using SOLDERA.Map.Utils;
using SOLDERA.Tutorial;
using SOLDERA.Utility;
using TutorialId = SOLDERA.Tutorial.TutorialId;

namespace SOLDERA.UI
{
	public class PopupWelcomeRewards : PopupMessage, TutorialPanelProvider
	{
        public Transform rewardsTransform;
        /// <summary>
        /// Any value set on this field in the Inspector is replaced in Awake by the first UILabel
        /// found under rewardsTransform.
        /// </summary>
        public UILabel  rewardsLabel;
        public UIButton collectButton;
        public delegate void Callback(Popup popup);
        /// <summary>
        /// Called with this popup when collect is touched; OnDestroy sets it to null, dropping the
        /// reference to the owner's handler.
        /// </summary>
        public Callback OnCollect;
        
        private Com.NordeVo.Core.Plugin __plugin = null;
        private Com.NordeVo.Core.Plugin _plugin
        {
            // Plugin.Instance is read only while the cached field is null, so later accesses reuse
            // the first instance obtained.
            get { return (null != __plugin) ? __plugin : __plugin = Com.NordeVo.Core.Plugin.Instance; }
        }
        
        private ILocalizer __localizer;
        private ILocalizer _localizer
        {
            // Built on _plugin, so the first use of the localizer (in Awake) also resolves the
            // plugin.
            get { return (__localizer != null) ? __localizer : __localizer = _plugin.GetGameActor<ILocalizer>(); }
        }
        
        private ITutorialManager __tutoManager;
        private ITutorialManager _tutoManager
        {
            get { return (__tutoManager != null) ? __tutoManager : __tutoManager = _plugin.GetGameActor<ITutorialManager>(); }
        }

        public override void Awake()
        {
            base.Awake();
            
            string title = _localizer.GetLocalizedText("POPUP_WECOLME_REWARDS", "WELCOME BONUS");
            SetTitle(title);
            
            // If rewardsTransform has no UILabel child this stays null, and the tutorial branch of
            // Load then fails when it writes rewardsLabel.text.
            rewardsLabel = rewardsTransform.GetComponentInChildren<UILabel> ();
            
            UILabel label = collectButton.GetComponentInChildren<UILabel>();
            label.text = _localizer.GetLocalizedText("BUTTON_COLLECT", "COLLECT");
        }

        // Popup
        public override void Load()
        {
            base.Load();
            
            // Passes no tag, unlike the zombie attack report popup, which supplies its own tag to
            // the same check.
            TutorialPanel.Check(this, null);
            // Both conditions are needed: outside the main tutorial, or when the manager has no
            // welcome reward, the label keeps whatever text it already had.
            if (TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN) && _tutoManager.LinearWelcomeReward != null)
            {
                rewardsLabel.text = _tutoManager.LinearWelcomeReward.GetItemValue(Shop.CurrencyType.STRONG_CURRENCY).ToString();
            }
        }
        
        // Events
        public void OnTouchCollect(Transform transform)
        {
            // Without a handler the touch does nothing.
            if (OnCollect != null)
            {
                OnCollect(this);
            }
        }

        // Popup
        public override void OnDestroy()
        {
            TutorialPanel.RemoveProvider(this);
            OnCollect = null;
            
            base.OnDestroy();
        }


        // === TutorialPanelProvider

        public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step)
        {
            // Returns false for the main tutorial's popup-collect step and null otherwise;
            // GetFocusTransform, GetArrowRotation and GetProgressionVisibility use the same test,
            // so all four act on that single step.
            return (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_POPUP_COLLECT) ? false : (bool?) null;
        }
        
        public Vector3? GetHintsPoisition(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public bool? GetHintsButtonVisibility(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public float? GetHintsButtonDelay(TutorialId id, ITutorialLinearStep step)
        {
            return null;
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
            // Points the tutorial focus at the collect button for that step, the same button whose
            // label Awake localizes.
            return (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_POPUP_COLLECT) ? collectButton.transform : null;
        }

        public ITileCoordQr GetFocusTileCoordinate(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Vector3? GetFocusPosition(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Primitive.Size? GetFocusSize(TutorialId id, ITutorialLinearStep step)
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
            // A value of 180 for the collect step only; every other tutorial or step gets null.
            return (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_POPUP_COLLECT) ? 180.0f : (float?) null;
        }

        public string GetArrowText(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step)
        {
            return (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_POPUP_COLLECT) ? false : (bool?) null;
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
        /// The tutorial lifecycle callbacks need no handling here; Load and OnDestroy take care of
        /// setup and removal.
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
