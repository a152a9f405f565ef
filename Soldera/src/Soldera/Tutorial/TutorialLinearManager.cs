/*
 * Tracks a player's progress through one linear tutorial: ordered sections of ordered steps, one
 * current step, and progress fractions. Init builds the step and section objects from the tutorial
 * database and, for TUT_LINEAR_MAIN, restores progress from the manager's UserDataTutorial. Start
 * then announces the state. LinearSetStepComplete advances exactly one step per call, saves key
 * steps to user data, and raises step-changed and analytics events. After the last step it marks
 * the tutorial finished and discards all step data. Until then, most queries return null or 0 once
 * the tutorial is complete or while the manager is not ready, so Init must run before any of them.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using System;
using System.Collections.Generic;

namespace SOLDERA.Tutorial {
	public class TutorialLinearManager : EventDispatcher, ITutorialLinearManager, ITutorialLinearProvider {
		public bool IsReady { get { return _manager != null && _manager.IsReady; } }

		public TutorialId TutorialId { get { return _tutorialId; } }

		/// <summary>
		/// The guard matters because the step and section collections are set to null once the
		/// tutorial completes, so counts read 0 from then on.
		/// </summary>
		public int LinearStepsCount { get { return (!LinearIsComplete && _manager.IsReady) ? _aLinearSteps.Count : 0; } }

		public int LinearSectionsCount { get { return (!LinearIsComplete && _manager.IsReady) ? _aLinearSections.Count : 0; } }

		public Shop.Transaction LinearWelcomeReward { get { return (!LinearIsComplete && _manager.IsReady) ? _welcomeReward : null; } }

		public ITutorialLinearStep LinearGetStep(int stepGlobalIndex) {
			// Out-of-range indices give null. LinearSetStepComplete relies on this to detect that
			// the current step was the last one.
			return (!LinearIsComplete && _manager.IsReady && stepGlobalIndex >= 0 && stepGlobalIndex < _aiLinearSteps.Count) ? _aiLinearSteps[stepGlobalIndex] : null;
		}

		public ITutorialLinearStep LinearGetStep(TutorialsLinearStepType stepType) {
			if (LinearIsComplete || !_manager.IsReady) {
				return null;
			}
			TutorialLinearStep result = null;
			// TryGetValue leaves result null when the type is not part of this tutorial, so an
			// unknown type returns null.
			_dLinearSteps.TryGetValue(stepType, out result);
			return result;
		}

		public ITutorialLinearSection LinearGetSection(int sectionIndex) {
			return (!LinearIsComplete && _manager.IsReady && sectionIndex >= 0 && sectionIndex < _aiLinearSections.Count) ? _aiLinearSections[sectionIndex] : null;
		}

		public ITutorialLinearSection LinearGetSection(TutorialsLinearSectionType sectionType) {
			if (LinearIsComplete || !_manager.IsReady) {
				return null;
			}
			TutorialLinearSection result = null;
			_dLinearSections.TryGetValue(sectionType, out result);
			return result;
		}

		public bool LinearHasBeenStarted { get { return _linearHasBeenStarted; } }

		public bool LinearIsComplete { get { return _linearIsComplete; } }

		public IEnumerator<ITutorialLinearSection> GetLinearSections() {
			// The same step objects are also kept in concretely typed lists. These interface-typed
			// lists exist so they can be handed out directly. Each call returns a fresh enumerator
			// positioned before the first item.
			return (!LinearIsComplete && _manager.IsReady) ? (IEnumerator<ITutorialLinearSection>)_aiLinearSections.GetEnumerator() : null;
		}

		public IEnumerator<ITutorialLinearStep> GetLinearSteps() {
			return (!LinearIsComplete && _manager.IsReady) ? (IEnumerator<ITutorialLinearStep>)_aiLinearSteps.GetEnumerator() : null;
		}

		public ITutorialLinearSection LinearCurrentSection {
			get {
				if (LinearIsComplete || !_manager.IsReady) {
					return null;
				}
				// Init sets _linearCurrentStep to at least the first step, so this is non-null
				// whenever the tutorial has steps.
				return _linearCurrentStep.Section;
			}
		}

		public ITutorialLinearStep LinearCurrentStep { get { return (!LinearIsComplete && _manager.IsReady) ? _linearCurrentStep : null; } }

		public ITutorialLinearStep LinearPreviousStep {
			get {
				if (LinearIsComplete || !_manager.IsReady) {
					return null;
				}
				var current = LinearCurrentStep;
				if (current == null) {
					return null;
				}
				// For the first step this asks for index -1, which LinearGetStep's bounds check
				// turns into null.
				return LinearGetStep(current.IndexInGlobal - 1);
			}
		}

		public double LinearProgressionInCurrentSection {
			get {
				// A finished tutorial reports full progress even when the manager is not ready.
				if (LinearIsComplete) {
					return 1d;
				}
				if (!_manager.IsReady) {
					return 0;
				}
				return _linearProgressInCurrentSection;
			}
		}

		public double LinearProgressionInGlobal {
			get {
				if (LinearIsComplete) {
					return 1d;
				}
				if (!_manager.IsReady) {
					return 0;
				}
				return _linearProgressInGlobal;
			}
		}

		/// <summary>
		/// Builds the whole tutorial from i_tutoDb. It assigns the global step indices in database
		/// order across sections, restores completion flags, chooses the current step, and then
		/// computes progress. Nothing is built when the tutorial is already complete.
		/// </summary>
		public void Init(IEventDispatcher i_frontDispatcher, TutorialManager i_manager, string i_evtSetUserBackupChanged, ILocalizer i_localizer, LinearTutorialDb i_tutoDb) {
			_frontDispatcher = i_frontDispatcher;
			_manager = i_manager;
			_evtSetUserBackupChanged = i_evtSetUserBackupChanged;

			_welcomeReward = Shop.Transaction.FromDto(i_tutoDb.end_reward);
			_tutorialId = TutorialIdUtility.FromDto(i_tutoDb.tutorial_id);

			// Only the main tutorial reads saved completion and started flags. Other tutorials ask
			// the manager whether they are complete and always start in the not-started state.
			if (_tutorialId == TutorialId.TUT_LINEAR_MAIN) {
				_linearIsComplete = _manager.UserDataTutorial.LinearData.IsLinearTotallyComplete;
				_linearHasBeenStarted = _manager.UserDataTutorial.LinearData.HasLinearBeenStarted;
			} else {
				_linearIsComplete = _manager.IsTutorialComplete(_tutorialId);
				_linearHasBeenStarted = false;
			}

			if (!_linearIsComplete) {
				// On a first run of the main tutorial, the saved step is seeded with the
				// database's first step. This requires at least one section containing at least
				// one step.
				if (_tutorialId == TutorialId.TUT_LINEAR_MAIN && _manager.UserDataTutorial.LinearData.Step == null) {
					_manager.UserDataTutorial.LinearData.Step = new Users.UserDataTutorialLinearStep();
					_manager.UserDataTutorial.LinearData.Step.IsComplete = false;
					_manager.UserDataTutorial.LinearData.Step.StepType = i_tutoDb.sections[0].steps[0].type;
				}

				_aiLinearSections = new List<ITutorialLinearSection>();
				_aiLinearSteps = new List<ITutorialLinearStep>();
				_aLinearSections = new List<TutorialLinearSection>();
				_aLinearSteps = new List<TutorialLinearStep>();
				_dLinearSections = new Dictionary<TutorialsLinearSectionType, TutorialLinearSection>();
				_dLinearSteps = new Dictionary<TutorialsLinearStepType, TutorialLinearStep>();

				var sectionsCount = i_tutoDb.sections.Count;
				int i, j, stepsCount;
				TutorialLinearStep step = null;
				TutorialLinearSection section;
				LinearTutorialSection sectionDto;
				LinearTutorialStep stepDto;
				// Steps before the saved step count as complete and steps after it as incomplete.
				// The flag flips to false when the saved step type is reached. lastKeyStepInDb
				// stays int.MaxValue until then.
				var stepCompleteByDefault = true;
				var lastKeyStepInDb = int.MaxValue;
				for (i = 0; i < sectionsCount; ++i) {
					sectionDto = i_tutoDb.sections[i];
					section = new TutorialLinearSection();
					section.Index = _aLinearSections.Count;
					section.Type = sectionDto.type;
					section.Text = i_localizer.GetLocalizedText(sectionDto.title, sectionDto.title);

					for (stepsCount = sectionDto.steps.Count, j = 0; j < stepsCount; ++j) {
						stepDto = sectionDto.steps[j];
						step = new TutorialLinearStep();
						step.IndexInGlobal = _aLinearSteps.Count;
						step.Type = stepDto.type;
						step.IsKeyStep = stepDto.is_key_step;
						step.Text = i_localizer.GetLocalizedText(stepDto.text, stepDto.text);

						// Example: steps A, B, C(key), D with saved step C marked incomplete. A
						// and B get true, C gets the saved false, and D gets false. Other
						// tutorials always start every step incomplete.
						if (_tutorialId == TutorialId.TUT_LINEAR_MAIN) {
							if (step.Type == _manager.UserDataTutorial.LinearData.Step.StepType) {
								lastKeyStepInDb = step.IndexInGlobal;
								step.IsComplete = _manager.UserDataTutorial.LinearData.Step.IsComplete;
								stepCompleteByDefault = false;
							} else {
								step.IsComplete = stepCompleteByDefault;
							}
						} else {
							step.IsComplete = false;
						}

						// The first step is the default current step. Each later key step up to
						// and including the saved step's index is reset to incomplete and becomes
						// current in turn, so the last one wins. In the example this is C. If the
						// saved type is missing, every key step qualifies and the current step
						// ends on the last key step.
						if (i == 0 && j == 0) {
							_linearCurrentStep = step;
						} else if (_tutorialId == TutorialId.TUT_LINEAR_MAIN && step != null && step.IsKeyStep && step.IndexInGlobal <= lastKeyStepInDb) {
							step.IsComplete = false;
							_linearCurrentStep = step;
						}

						section.AddStep(step);
						_aiLinearSteps.Add(step);
						_aLinearSteps.Add(step);
						// Dictionary.Add throws on a duplicate key, so step types must be unique
						// across the whole tutorial, and section types across sections.
						_dLinearSteps.Add(step.Type, step);
						// This runs only for a section's last step, after AddStep. It marks the
						// section complete when that restored step is complete.
						if (j == stepsCount - 1) {
							_checkSectionCompletion(step);
						}
					}

					_aiLinearSections.Add(section);
					_aLinearSections.Add(section);
					_dLinearSections.Add(section.Type, section);
				}
			}

			// Runs in both branches. For a complete tutorial it just sets both fractions to 1.
			_calcLinearProgression();
        }

		public void Start() {
			// Broadcasts the state restored by Init, with this manager as payload. It then logs
			// analytics for the current step and, for the main tutorial, lets the manager contact
			// the server if needed.
			_manager.RedispatchEvent("EVT_TUTO_LINEAR_ON_STEP_CHANGED", true, true, this);
			_sendAnalytics();
			if (_tutorialId == TutorialId.TUT_LINEAR_MAIN) {
				_manager.LinearCallServerNowIfNeeded();
			}
		}

		public override void Dispose() {
			_disposeLinearData();
			base.Dispose();
		}

		public bool LinearSetStepComplete(TutorialsLinearStepType completeStepType) {
			// Only the current step can be completed. Any other type, or a call after completion,
			// changes nothing and returns false.
			if (LinearIsComplete || !_manager.IsReady || completeStepType != _linearCurrentStep.Type) {
				return false;
			}

			_linearCurrentStep.IsComplete = true;
			_checkSectionCompletion(_linearCurrentStep);

			var saveToUser = false;
            // Only key steps of the main tutorial are written to user data. Progress through
            // non-key steps lives in memory only, so a reload resumes at the saved key step.
            if (_tutorialId == TutorialId.TUT_LINEAR_MAIN && _linearCurrentStep.IsKeyStep) {
				saveToUser = true;
				_manager.UserDataTutorial.LinearData.Step.IsComplete = true;
			}

			var newLinearCurrentStep = LinearGetStep(_linearCurrentStep.IndexInGlobal + 1);
			// No next step means the tutorial is finished. It is recorded as a finished tutorial,
			// the saved step is cleared, and completion is flagged as not yet sent so that
			// LinearCallServerNowIfNeeded reports it.
			if (newLinearCurrentStep == null) {
				saveToUser = true;
				_linearIsComplete = true;
				_manager.UserDataTutorial.AddFinishedTuto(_tutorialId);
				if (_tutorialId == TutorialId.TUT_LINEAR_MAIN) {
					_manager.UserDataTutorial.LinearData.IsLinearTotallyComplete = true;
					_manager.UserDataTutorial.LinearData.WasLinearCompletionSentToServer = false;
					_manager.UserDataTutorial.LinearData.Step = null;
				}
				// The step data is discarded here, after _linearIsComplete is set. This way
				// _calcLinearProgression below takes its complete branch and never reads the
				// discarded lists.
				_disposeLinearData();
				if (_tutorialId == TutorialId.TUT_LINEAR_MAIN) {
					_manager.LinearCallServerNowIfNeeded();
				}
			} else {
				_linearCurrentStep = (TutorialLinearStep)newLinearCurrentStep;
				// A newly reached key step is saved as incomplete so that a reload resumes on it.
				if (_tutorialId == TutorialId.TUT_LINEAR_MAIN && _linearCurrentStep.IsKeyStep) {
					saveToUser = true;
					_manager.UserDataTutorial.LinearData.Step.IsComplete = false;
					_manager.UserDataTutorial.LinearData.Step.StepType = _linearCurrentStep.Type;
				}
			}

			if (saveToUser) {
				// Raises the event name supplied to Init at most once per call, and only when user
				// data changed.
				_frontDispatcher.DispatchEvent(_evtSetUserBackupChanged);
			}

			// Progress is recomputed before the step-changed event so that listeners read the
			// updated fractions and current step.
			_calcLinearProgression();

			_manager.RedispatchEvent("EVT_TUTO_LINEAR_ON_STEP_CHANGED", true, true, this);
			_sendAnalytics();

			// The manager's running tutorial is cleared only when this call finished the tutorial
			// and the running one is this same tutorial.
			if (newLinearCurrentStep == null && _manager.RunningTutorial != null && _manager.RunningTutorial.LinearIsComplete && _manager.RunningTutorial.TutorialId == _tutorialId) {
				_manager.ResetRunningTutorial();
			}

			return true;
		}

		/// <summary>
		/// Repeated calls do nothing. The first call persists the flag for the main tutorial and
		/// logs analytics that _sendAnalytics skipped earlier, because it requires the started
		/// flag.
		/// </summary>
		public void SetLinearTutoStarted() {
			if (_linearHasBeenStarted || LinearIsComplete) {
				return;
			}

			_linearHasBeenStarted = true;
			if (_tutorialId == TutorialId.TUT_LINEAR_MAIN) {
				_manager.UserDataTutorial.LinearData.HasLinearBeenStarted = true;
			}
			_manager.RedispatchEvent("EVT_TUTO_LINEAR_ON_STEP_CHANGED", true, true, this);
			_sendAnalytics();
		}

		void _sendAnalytics() {
			// Analytics are sent only for the main and event-quest tutorials, and only when there
			// is a current step and the tutorial has been started.
			if (_tutorialId != TutorialId.TUT_LINEAR_MAIN && _tutorialId != TutorialId.TUT_EVT_QUESTS) {
				return;
			}
			if (_linearCurrentStep == null) {
				return;
			}
			if (!_linearHasBeenStarted) {
				return;
			}

			AnalyticsClientTutoLinEventType eventType;
			switch (_linearCurrentStep.Type) {
				case TutorialsLinearStepType.EVT_QUEST_1:
					eventType = AnalyticsClientTutoLinEventType.eventQuest1;
					break;

				case TutorialsLinearStepType.EVT_QUEST_2:
					eventType = AnalyticsClientTutoLinEventType.eventQuest2;
					break;

				case TutorialsLinearStepType.HC_RUNNING_GOS_1:
					eventType = AnalyticsClientTutoLinEventType.runningGO;
					break;

				case TutorialsLinearStepType.HC_RUNNING_GOS_2:
					eventType = AnalyticsClientTutoLinEventType.runningGOComplete;
					break;

				case TutorialsLinearStepType.HC_CLAIM_QUESTS:
					eventType = AnalyticsClientTutoLinEventType.claimQuest;
					break;

				case TutorialsLinearStepType.HC_MARKET_CHANGE_PARTS:
					eventType = AnalyticsClientTutoLinEventType.swapPart;
					break;

				case TutorialsLinearStepType.HC_MARKET_GO_TO_MARKET:
					eventType = AnalyticsClientTutoLinEventType.goToMarket;
					break;

				case TutorialsLinearStepType.HC_MARKET_UPGRADE_PARTS:
					eventType = AnalyticsClientTutoLinEventType.upgradePart;
					break;

				case TutorialsLinearStepType.HC_MARKET_BUY_PARTS:
					eventType = AnalyticsClientTutoLinEventType.buyPart;
					break;

				case TutorialsLinearStepType.HC_TUTO_20:
					eventType = AnalyticsClientTutoLinEventType.clickOnLevelUp;
					break;

				case TutorialsLinearStepType.HC_RUNNING_GOS_1_RUSTY_METAL:
					eventType = AnalyticsClientTutoLinEventType.moneyForRefill;
					break;

				case TutorialsLinearStepType.HC_CLAIM_QUESTS_2:
					eventType = AnalyticsClientTutoLinEventType.goToClaimQuests;
					break;

				case TutorialsLinearStepType.HC_BUY_NIGHT_CLUB:
					eventType = AnalyticsClientTutoLinEventType.clickOnShop;
					break;

				case TutorialsLinearStepType.HC_RUNNING_GOS_4:
					eventType = AnalyticsClientTutoLinEventType.goBackToStructure;
					break;

				case TutorialsLinearStepType.HC_QUEST_TRACKER:
					eventType = AnalyticsClientTutoLinEventType.questTracker;
					break;

				case TutorialsLinearStepType.HC_CLAIM_QUESTS_3:
					eventType = AnalyticsClientTutoLinEventType.goToQuests;
					break;

				case TutorialsLinearStepType.HC_CLAIM_QUESTS_4:
					eventType = AnalyticsClientTutoLinEventType.claimEventQuests;
					break;

				case TutorialsLinearStepType.HC_CLAIM_QUESTS_FINISH:
					eventType = AnalyticsClientTutoLinEventType.finishLinearTuto;
					break;

				case TutorialsLinearStepType.HC_UPGRADE_STRUCTURE:
					eventType = AnalyticsClientTutoLinEventType.upgradeSiteTuto;
					break;

				case TutorialsLinearStepType.HC_UPGRADE_STRUCTURE_CHOOSE:
					eventType = AnalyticsClientTutoLinEventType.chooseSite;
					break;

				case TutorialsLinearStepType.HC_UPGRADE_STRUCTURE_NEW:
					eventType = AnalyticsClientTutoLinEventType.createSite;
					break;

				case TutorialsLinearStepType.HC_UPGRADE_STRUCTURE_CLICK:
					eventType = AnalyticsClientTutoLinEventType.upgradeSite;
					break;

				case TutorialsLinearStepType.HC_UPGRADE_STRUCTURE_NO:
					eventType = AnalyticsClientTutoLinEventType.noMoreSite;
					break;

				case TutorialsLinearStepType.HC_COMPLETE_GO:
					eventType = AnalyticsClientTutoLinEventType.completeGO;
					break;

				case TutorialsLinearStepType.HC_UPGRADE_STRUCTURE_NO_ETERNUM:
					eventType = AnalyticsClientTutoLinEventType.notEnoughEternum;
					break;

				case TutorialsLinearStepType.HC_TASK_DOING:
					eventType = AnalyticsClientTutoLinEventType.taskDoing;
					break;

				case TutorialsLinearStepType.HC_UPGRADE_STRUCTURE_TO_5:
					eventType = AnalyticsClientTutoLinEventType.goUpgradeSiteToLVL5;
					break;

				case TutorialsLinearStepType.HC_TASK_FIRST_TASK:
					eventType = AnalyticsClientTutoLinEventType.firstTask;
					break;

				case TutorialsLinearStepType.HC_CLAIM_TASK_REWARD:
					eventType = AnalyticsClientTutoLinEventType.claimTaskReward;
					break;

				case TutorialsLinearStepType.HC_CLAIM_QUESTS_5:
					eventType = AnalyticsClientTutoLinEventType.goToClaimQuests5;
					break;

				// Step types without a mapping send no analytics at all.
				default:
					return;
			}

			// The event name is the enum member's name. The single readonly event object is
			// refilled for each dispatch rather than allocated anew.
			var data = Analytics.AnalyticsEventData.Create(eventType.ToString());
			_evtAnalytics.EventData = data;
			_evtAnalytics.SenderType = Analytics.AnalyticsSenderType.Unity;
			_frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);

			// Adjust
			if (eventType == AnalyticsClientTutoLinEventType.finishLinearTuto) {
				// The finishing step additionally sends a fixed-name event through the other
				// sender type, reusing the same event object after the first dispatch.
				data = Analytics.AnalyticsEventData.Create("END_TUTO_LIN");
				_evtAnalytics.EventData = data;
				_evtAnalytics.SenderType = Analytics.AnalyticsSenderType.Adjust;
				_frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);
			}
		}

		/// <summary>
		/// A section becomes complete only when its last step is complete. For a section of 3
		/// steps, that is the step at IndexInSection 2. The section is never marked incomplete
		/// again.
		/// </summary>
		void _checkSectionCompletion(ITutorialLinearStep step) {
			if (step == null) {
				return;
			}
			if (!step.IsComplete) {
				return;
			}
			if (step.IndexInSection < step.Section.StepsCount - 1) {
				return;
			}
			((TutorialLinearSection)step.Section).IsComplete = true;
		}

		/// <summary>
		/// Disposes every section and drops all collections. The null check makes a second call,
		/// such as Dispose after completion, skip straight to resetting the current step, the
		/// progress and the reward.
		/// </summary>
		void _disposeLinearData() {
			if (_aLinearSections != null) {
				for (int i = _aLinearSections.Count, j = 0; j < i; ++j) {
					_aLinearSections[j].Dispose();
				}
				_aiLinearSections = null;
				_aiLinearSteps = null;
				_aLinearSections = null;
				_aLinearSteps = null;
				_dLinearSections = null;
				_dLinearSteps = null;
			}
			_linearCurrentStep = null;
			_linearProgressInCurrentSection = 0d;
			_linearProgressInGlobal = 0d;
			_welcomeReward = null;
		}

		/// <summary>
		/// Progress counts the steps before the current one. With 10 steps and the current
		/// IndexInGlobal 4, global progress is 4/10 = 0.4. In a 5-step section with IndexInSection
		/// 2, section progress is 2/5 = 0.4. Progress is therefore 0 at the first step and reaches
		/// 1 only on completion.
		/// </summary>
		void _calcLinearProgression() {
			if (LinearIsComplete) {
				_linearProgressInCurrentSection = _linearProgressInGlobal = 1d;
				return;
			}
			var total = Convert.ToDouble(_aLinearSteps.Count);
			var current = Convert.ToDouble(_linearCurrentStep.IndexInGlobal);
			_linearProgressInGlobal = current / total;

			total = Convert.ToDouble(_linearCurrentStep.Section.StepsCount);
			current = Convert.ToDouble(_linearCurrentStep.IndexInSection);
			_linearProgressInCurrentSection = current / total;
		}

		bool _linearIsComplete;
		bool _linearHasBeenStarted;
		/// <summary>
		/// The concrete and interface-typed lists hold the same objects in global order. The
		/// dictionaries index those objects by type for the type-based lookups.
		/// </summary>
		List<TutorialLinearSection> _aLinearSections;
		List<ITutorialLinearSection> _aiLinearSections;
		List<TutorialLinearStep> _aLinearSteps;
		List<ITutorialLinearStep> _aiLinearSteps;
		Dictionary<TutorialsLinearSectionType, TutorialLinearSection> _dLinearSections;
		Dictionary<TutorialsLinearStepType, TutorialLinearStep> _dLinearSteps;
		/// <summary>
		/// The step the player must complete next. It stays null only when nothing was built or
		/// after the data has been discarded.
		/// </summary>
		TutorialLinearStep _linearCurrentStep;
		double _linearProgressInCurrentSection;
		double _linearProgressInGlobal;
		Shop.Transaction _welcomeReward;
		/// <summary>
		/// Until Init runs, the tutorial identifies as the main tutorial.
		/// </summary>
		TutorialId _tutorialId = TutorialId.TUT_LINEAR_MAIN;

		IEventDispatcher _frontDispatcher;
		TutorialManager _manager;
		string _evtSetUserBackupChanged;

		readonly Analytics.AnalyticsEvent _evtAnalytics = new Analytics.AnalyticsEvent();
	}
}
