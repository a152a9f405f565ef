/*
 * Runs the single quests panel, which hosts a daily tab and a survival tab and answers layout
 * questions from the tutorial system. Create instantiates the prefab only when no instance exists,
 * and Dispose destroys it and clears the static reference. Awake caches the tabs, localizes the
 * title and registers with PopupManager. Start loads both tabs, selects the survival tab during
 * the TUT_EVT_QUESTS tutorial or the daily tab otherwise, and schedules a tutorial check 0.25 s
 * later. The provider methods answer only when the selected tab matches the asked tutorial and
 * step type, and return null for anything else.
 */
using System;
using System.Linq;
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using SOLDERA.Tutorial;
using SOLDERA.UI;
using SOLDERA.Map.UI;
using SOLDERA.Sound;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Localization;
using TutorialId = SOLDERA.Tutorial.TutorialId;

namespace SOLDERA.Map
{
	public class QuestsPanelUI : MonoBehaviour, SOLDERA.UI.IPopupListener, TutorialPanelProvider
	{
		public delegate void CancelCallback(Transform transform);

		private Transform root;
		/// <summary>
		/// QuestsTab.OnTouchTab ignores tab taps while this is set.
		/// </summary>
		private bool isLocked;
		private Transform contentTransform;
		private Transform titleTransform;
		private Plugin plugin;
		/// <summary>
		/// Called with the panel root just before the panel disposes itself on cancel.
		/// </summary>
		public CancelCallback OnCancel;

		private QuestsTabDaily dailyTab;
		private QuestsTabSurvival survivalTab;

		/// <summary>
		/// Set by both Create and Awake, and cleared by Dispose.
		/// </summary>
		private static QuestsPanelUI instance = null;

		public void Awake()
		{
			root = ((GameObject) gameObject).transform;
			root.localScale = Vector3.one;
			plugin = Plugin.Instance;

			contentTransform = root.FindChild("Content");
			titleTransform = contentTransform.FindChild("Title");
			titleTransform.GetComponent<UILabel>().text = plugin.GetGameActor<ILocalizer>().GetLocalizedText("QUESTS_PANEL_TITLE", "QUESTS");

			dailyTab = root.GetComponentInChildren<QuestsTabDaily>();
			survivalTab = root.GetComponentInChildren<QuestsTabSurvival>();

			PopupManager.GetInstance().AddListener(this);
			// Assigning the static here also makes a panel instantiated some other way the current
			// instance.
			instance = this;
		}

		public bool IsLocked()
		{
			return isLocked;
		}

		public void Lock()
		{
			isLocked = true;
		}

		public void Unlock()
		{
			isLocked = false;
		}

		/// <summary>
		/// The open sound plays only when a new panel is built. Repeated calls return the same
		/// panel but still set the menu flag and hide the contextual bubbles and hint header.
		/// </summary>
		public static QuestsPanelUI Create()
		{
			if (instance == null)
			{
				UnityEngine.Object prefab = Resources.Load("Prefabs/Map/Quests/QuestsPanelUI");
				GameObject gameObject = (GameObject) UnityEngine.Object.Instantiate(prefab);
				instance = gameObject.GetComponent<QuestsPanelUI>();

				SoundFxManager.Instance.PlaySound(SoundIds.OPEN_PANEL_DEFAULT);
			}

			MapLeftMenuUI.isQuestPanelOpened = true;
			UIContextualBubble.HideAllContextualBubbles ();
			UIContextualHintHeader.Hide ();
			return instance;
		}

		/// <summary>
		/// When a panel exists, this also sets the left menu's quest-panel flag as a side effect.
		/// </summary>
		public static QuestsPanelUI GetInstance()
		{
			if (instance != null)
			{
				MapLeftMenuUI.isQuestPanelOpened = true;
			}

			return instance;
		}

		/// <summary>
		/// The static reference is cleared even if destruction is still pending, so the next Create
		/// builds a fresh panel. A tutorial check for the vehicle-constructed tag then runs with no
		/// provider.
		/// </summary>
		public static void Dispose()
		{
			if (instance != null)
			{
				UnityEngine.Object.DestroyObject(instance.gameObject);
			}

			instance = null;

			TutorialPanel.Check(null, CmdTutoEventTutorialStart.TAG_VEHICLE_CONSTRUCTED);
		}

		public void OnAppearPopup(Popup popup)
		{

		}

		public void OnDisappearPopup(Popup popup)
		{

		}

		public void Start()
		{
			// Load ends by deselecting each tab, so after the branch below exactly one tab is
			// selected.
			dailyTab.Load();
			survivalTab.Load();

			if (TutorialPanel.IsTutorial(TutorialId.TUT_EVT_QUESTS) == true)
			{
				survivalTab.Select();
			}
			else
			{
				dailyTab.Select();
			}

			// Cancelling first keeps at most one check pending; OnDestroy cancels it as well.
			CancelInvoke("OnCheckTutorial");
			Invoke("OnCheckTutorial", 0.25f);
		}

		private void OnCheckTutorial()
		{
			TutorialPanel.Check(this, CmdTutoEventTutorialStart.TAG_SCENE_MAP);
		}

		/// <summary>
		/// Hides the hint header, notifies OnCancel, then disposes the panel.
		/// </summary>
		public void OnTouchCancel(Transform transform)
		{
			UIContextualHintHeader.Hide ();

			if (OnCancel != null)
			{
				OnCancel(root);
			}

			Dispose();
		}

		public void Update()
		{

		}

		public void OnGUI()
		{

		}

		public void OnDestroy()
		{
			CancelInvoke("OnCheckTutorial");

			// Closing plays the same sound as opening, then unregisters from the popup manager and
			// the tutorial providers.
			SoundFxManager.Instance.PlaySound(SoundIds.OPEN_PANEL_DEFAULT);
			PopupManager.GetInstance().RemoveListener(this);
			TutorialPanel.RemoveProvider(this);
		}

		/// <summary>
		/// The same two cases appear in every answering method: the survival tab with
		/// TUT_EVT_QUESTS and a TutorialHelpSurvivialQuests step, or the daily tab with
		/// TUT_EVT_QUESTS_DAILY and a TutorialHelpDailyQuests step.
		/// </summary>
		public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step)
		{
			if (survivalTab.IsSelected() == true && id == TutorialId.TUT_EVT_QUESTS && step.Type == TutorialsLinearStepType.TutorialHelpSurvivialQuests)
			{
				return true;
			}
			else if (dailyTab.IsSelected() == true && id == TutorialId.TUT_EVT_QUESTS_DAILY && step.Type == TutorialsLinearStepType.TutorialHelpDailyQuests)
			{
				return true;
			}

			return null;
		}

		public Vector3? GetHintsPoisition(TutorialId id, ITutorialLinearStep step)
		{
			if (survivalTab.IsSelected() == true && id == TutorialId.TUT_EVT_QUESTS && step.Type == TutorialsLinearStepType.TutorialHelpSurvivialQuests)
			{
				float m = Utility.NGUIUtility.GetInstance().GetScreenRatio();
				Primitive.Boundary b = Utility.NGUIUtility.GetInstance().GetScreenBoundary();

				// Only the horizontal offset is scaled by the screen ratio: with ratio 2, right
				// 1000 and top 500, the hint is placed at (550, 345, 0).
				return new Vector3(b.right - (225f * m), b.top - 155f, 0f);
			}
			else if (dailyTab.IsSelected() == true && id == TutorialId.TUT_EVT_QUESTS_DAILY && step.Type == TutorialsLinearStepType.TutorialHelpDailyQuests)
			{
				float m = Utility.NGUIUtility.GetInstance().GetScreenRatio();
				Primitive.Boundary b = Utility.NGUIUtility.GetInstance().GetScreenBoundary();

				return new Vector3(b.right - (225f * m), b.top - 155f, 0f);
			}

			return null;
		}

		public bool? GetHintsButtonVisibility(TutorialId id, ITutorialLinearStep step)
		{
			if (survivalTab.IsSelected() == true && id == TutorialId.TUT_EVT_QUESTS && step.Type == TutorialsLinearStepType.TutorialHelpSurvivialQuests)
			{
				return true;
			}
			else if (dailyTab.IsSelected() == true && id == TutorialId.TUT_EVT_QUESTS_DAILY && step.Type == TutorialsLinearStepType.TutorialHelpDailyQuests)
			{
				return true;
			}

			return null;
		}

		public float? GetHintsButtonDelay(TutorialId id, ITutorialLinearStep step)
		{
			if (survivalTab.IsSelected() == true && id == TutorialId.TUT_EVT_QUESTS && step.Type == TutorialsLinearStepType.TutorialHelpSurvivialQuests)
			{
				// Both matching cases use a 0.3 s delay.
				return 0.3f;
			}
			else if (dailyTab.IsSelected() == true && id == TutorialId.TUT_EVT_QUESTS_DAILY && step.Type == TutorialsLinearStepType.TutorialHelpDailyQuests)
			{
				return 0.3f;
			}

			return null;
		}

		/// <summary>
		/// This getter and the ones below through GetArrowText return null for every tutorial and
		/// step.
		/// </summary>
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

		public SOLDERA.Map.Utils.ITileCoordQr GetFocusTileCoordinate(TutorialId id, ITutorialLinearStep step)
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
			return null;
		}

		public string GetArrowText(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		/// <summary>
		/// For the two matching cases, the tutorial progression display is hidden.
		/// </summary>
		public bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step)
		{
			if (survivalTab.IsSelected() && id == TutorialId.TUT_EVT_QUESTS && step.Type == TutorialsLinearStepType.TutorialHelpSurvivialQuests)
			{
				return false;
			}
			else if (dailyTab.IsSelected() && id == TutorialId.TUT_EVT_QUESTS_DAILY && step.Type == TutorialsLinearStepType.TutorialHelpDailyQuests)
			{
				return false;
			}

			return null;
		}

		/// <summary>
		/// These two getters return null for every input, and the three callbacks below take no
		/// action.
		/// </summary>
		public bool? GetMeetConditions(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public bool? GetActionCallback(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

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
