/*
 * Runs the sectors panel as one shared instance. Create instantiates the prefab when none exists,
 * Awake caches child transforms, localizes the titles and registers with the popup manager, and
 * Start calls OnLoad to fill the scroll view with the faction's sectors. Touching a sector item
 * leads to OnSelectSector, which can open the information view and then asks the map UI to zoom on
 * that sector. OnTouchCancel fires OnCancel and then the static Dispose, and OnDestroy undoes the
 * registrations. The panel also supplies the scroll view's child layout and answers tutorial
 * queries.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.Map.Managers;
using SOLDERA.Map.UI;
using SOLDERA.Map.Utils;
using SOLDERA.Primitive;
using SOLDERA.Sound;
using SOLDERA.Tutorial;
using SOLDERA.UI;
using SOLDERA.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;
using TutorialId = SOLDERA.Tutorial.TutorialId;

namespace SOLDERA.Map
{
	public class SectorsPanelUI : MonoBehaviour, IPopupListener, TutorialPanelProvider, UIScrollViewContainerChildProvider
	{
		public delegate void CancelCallback(Transform transform);

		public delegate void OnOpenInformationsCallback(Transform transform);

		public delegate void OnCloseInformationsCallback(Transform transform);

		private Com.NordeVo.Core.Plugin plugin;

		private Transform root;

		private Transform sectorsTransform;

		private Transform titleSectorsTransform;

		private Transform combatReportsButton;

		private UISprite notificationCombatReports;

		private Transform cancelButtonTransform;

		private UIScrollViewContainer scrollViewContainerSectors;

		private Transform informationsTransform;

		private SectorInformationsUI informationsUI;

		public SectorsPanelUI.CancelCallback OnCancel;

		/// <summary>
		/// When true, selecting a sector shows the information view and hides the cancel button;
		/// when false, OnLoad hides that view. OnTouchCancelInformation and OnDestroy set it back
		/// to false.
		/// </summary>
		public bool OpenInformations;

		public SectorsPanelUI.OnOpenInformationsCallback OnOpenInformations;

		public SectorsPanelUI.OnCloseInformationsCallback OnCloseInformations;

		private MapUI mapUI;

		/// <summary>
		/// Shared by every GetChildSize call, which sets only its height; the width stays as
		/// Size.Zero() left it.
		/// </summary>
		private Size sizeChild = Size.Zero();
		/// <summary>
		/// Lets OnSetup run its reset only once per instance.
		/// </summary>
		private bool isInitialized;

		private SectorTabDetails detailsTab;
		/// <summary>
		/// Resolved from the plugin on first read and then cached, so it must not be read before
		/// Awake assigns plugin; _sectorProvider and _frontDispatcher follow the same pattern.
		/// </summary>
		private ILocalizer _localizer
		{
			get
			{
				if (__localizer != null)
				{
					return __localizer;
				}
				return __localizer = plugin.GetGameActor<ILocalizer>();
			}
		}

		private ILocalizer __localizer;
		private ISectorProvider _sectorProvider
		{
			get
			{
				if (__sectorProvider != null)
				{
					return __sectorProvider;
				}
				return __sectorProvider = plugin.GetGameActor<ISectorProvider>();
			}
		}
		private ISectorProvider __sectorProvider;
		private IEventDispatcher _frontDispatcher
		{
			get
			{
				if (__frontDispatcher != null)
				{
					return __frontDispatcher;
				}
				return __frontDispatcher = plugin.FrontDispatcher;
			}
		}
		private IEventDispatcher __frontDispatcher;

		/// <summary>
		/// Children are found by fixed names, so a renamed prefab child leaves these fields null.
		/// plugin is assigned before the labels are localized because _localizer reads it. Setting
		/// instance here also covers a panel created without Create.
		/// </summary>
		public void Awake()
		{
			plugin = Com.NordeVo.Core.Plugin.Instance;
			root = base.gameObject.transform;
			root.localScale = Vector3.one;

			sectorsTransform = root.FindChild("Sectors");
			titleSectorsTransform = sectorsTransform.FindChild("Title");
			combatReportsButton = sectorsTransform.FindChild("CombatReportsButton");
			notificationCombatReports = combatReportsButton.FindChild("Notification").GetComponent<UISprite>();
			cancelButtonTransform = sectorsTransform.FindChild("Cancel");

			scrollViewContainerSectors = sectorsTransform.GetComponentInChildren<UIScrollViewContainer>();
			scrollViewContainerSectors.SetChildrenProvider(this);

			informationsTransform = root.FindChild("Informations");
			informationsUI = informationsTransform.GetComponent<SectorInformationsUI>();

			titleSectorsTransform.GetComponent<UILabel>().text = _localizer.GetLocalizedText("SECTORS_PANEL_TITLE", "SECTORS");
			combatReportsButton.FindChild("Title").GetComponent<UILabel>().text = _localizer.GetLocalizedText("BUTTON_COMBAT_REPORTS", "Combat Reports");

			detailsTab = root.GetComponentInChildren<SectorTabDetails>();

			mapUI = MapManagerProvider.MapUIManager;
			PopupManager.GetInstance().AddListener(this);

			instance = this;
		}

		public void Start()
		{
			OnLoad();
		}

		/// <summary>
		/// Instantiates the prefab and plays the open sound only when no panel exists. In every
		/// case it marks the left menu's sector panel as open and hides contextual bubbles and the
		/// hint header.
		/// </summary>
		public static SectorsPanelUI Create()
		{
			if (instance == null)
			{
				instance = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Map/Sectors/SectorsPanelUI"))).GetComponent<SectorsPanelUI>();
				SoundFxManager.Instance.PlaySound(SoundIds.OPEN_PANEL_DEFAULT);
			}

			MapLeftMenuUI.isSectorPanelOpened = true;
			UIContextualBubble.HideAllContextualBubbles();
			UIContextualHintHeader.Hide();
			return instance;
		}

		/// <summary>
		/// Never instantiates; it returns null when there is no panel and sets the open flag only
		/// when there is one.
		/// </summary>
		public static SectorsPanelUI GetInstance()
		{
			if (instance != null)
			{
				MapLeftMenuUI.isSectorPanelOpened = true;
			}
			return instance;
		}

		/// <summary>
		/// Clears the static reference even when it was already null. Unity destroys the object at
		/// the end of the frame, so OnDestroy runs after this method returns.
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

		/// <summary>
		/// Hides the information view and passes null through OnSelectSector.
		/// </summary>
		public void OnSetup()
		{
			if (isInitialized)
			{
				return;
			}
			informationsUI.gameObject.SetActive(false);
			OnSelectSector(null);
			isInitialized = true;
		}

		/// <summary>
		/// Rebuilds the list from the current faction sectors each time it runs, so a second call
		/// refreshes the view. The red notification sprite stays visible only while the provider
		/// reports a fight to collect.
		/// </summary>
		public void OnLoad()
		{
			if (OpenInformations == false)
			{
				informationsUI.gameObject.SetActive(false);
			}

			if (_sectorProvider.HasFightToCollectInGlobalHistory)
			{
				notificationCombatReports.gameObject.SetActive(true);
				notificationCombatReports.spriteName = "notification_red";
			}
			else
			{
				notificationCombatReports.gameObject.SetActive(false);
			}

			List<object> sectors = new List<object>();
			var sectorEnumerator = _sectorProvider.MyFactionSectors;
			// An empty enumerator gives an empty list.
			while (sectorEnumerator.MoveNext())
			{
				sectors.Add(sectorEnumerator.Current);
			}

			scrollViewContainerSectors.Load(sectors);
			// Cancelling first keeps repeated loads from stacking tutorial checks, so one check
			// runs 0.25 seconds after the last load.
			CancelInvoke("OnCheckTutorial");
			Invoke("OnCheckTutorial", 0.25f);
		}

		public void OnCheckTutorial()
		{
			TutorialPanel.Check(this, CmdTutoEventTutorialStart.TAG_PANEL_SECTORS);
		}

		/// <summary>
		/// Does nothing while a map UI exists but is disabled. With OpenInformations set, it fills
		/// the information view, hides the cancel button and fires OnOpenInformations with root.
		/// The zoom request runs in both cases.
		/// </summary>
		public void OnSelectSector(ISector sector)
		{
			if (mapUI != null && !mapUI.EnableMapUI)
			{
				return;
			}

			SoundFxManager.Instance.PlaySound(SoundIds.OPEN_PANEL_DEFAULT);

			if (OpenInformations)
			{
				informationsUI.gameObject.SetActive(true);
				informationsUI.SetData(sector);
				cancelButtonTransform.gameObject.SetActive(false);
				if (OnOpenInformations != null)
				{
					OnOpenInformations(root);
				}
			}
			mapUI.OnClickToSectorZoomCenter(sector);
		}

		public void OnOpenHistory()
		{
			informationsUI.OpenHistory();
		}

		public void OnOpenLeaderboard()
		{
			informationsUI.OpenLeaderboard();
		}

		/// <summary>
		/// The cast holds when the item carries one of the sectors that OnLoad loaded; any other
		/// data throws InvalidCastException.
		/// </summary>
		public void OnTouchSectorItem(SectorItemUI item)
		{
			ISector sector = (ISector)item.GetData();
			OnSelectSector(sector);
		}

		/// <summary>
		/// Closes only the information view and shows the cancel button again that OnSelectSector
		/// hid.
		/// </summary>
		public void OnTouchCancelInformation(Transform transform)
		{
			if (mapUI != null && !mapUI.EnableMapUI)
			{
				return;
			}

			SoundFxManager.Instance.PlaySound(SoundIds.CLOSE_PANEL_DEFAULT);

			OpenInformations = false;

			SceneManager.GetInstance().sectorWasOpened = false;

			informationsUI.gameObject.SetActive(false);
			cancelButtonTransform.gameObject.SetActive(true);
			if (OnCloseInformations != null)
			{
				OnCloseInformations(root);
			}
		}

		/// <summary>
		/// OnCancel receives root before Dispose runs, so subscribers still get a live transform;
		/// after this call the static instance is null.
		/// </summary>
		public void OnTouchCancel(Transform transform)
		{
			RemoveListeners();

			SceneManager.GetInstance().sectorWasOpened = false;

			if (OnCancel != null)
			{
				OnCancel(root);
			}
			Dispose();

		}

		public void OnTouchCombatReports(Transform transform)
		{
			PopupManager.GetInstance().CreatePopupCombatHistory();
		}

		public long GetChildID(object data, int index)
		{
			return (long)0;
		}

		/// <summary>
		/// Every row has height SectorItemUI.HEIGHT, and each row is spaced by the constant offset
		/// that GetChildOffset returns.
		/// </summary>
		public Size GetChildSize(object data, int index)
		{
			sizeChild.height = SectorItemUI.HEIGHT;
			return sizeChild;
		}

		public int GetChildOffset(object data, int index)
		{
			return 10;
		}

		public Transform GetChildTransform(object data, int index)
		{
			return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_SECTOR_ITEM_UI_PREFAB).transform;
		}

		/// <summary>
		/// The item's selection is wired here and cleared in OnChildDisappear, so a pooled item
		/// that leaves the view no longer calls into this panel.
		/// </summary>
		public void OnChildAppear(UIScrollViewContainerChild child, int index)
		{
			if (child is SectorItemUI)
			{
				SectorItemUI sectorItemUI = (SectorItemUI)child;
				sectorItemUI.OnSelect = OnTouchSectorItem;
			}
		}

		public void OnChildDisappear(UIScrollViewContainerChild child, int index)
		{
			if (child is SectorItemUI)
			{
				SectorItemUI sectorItemUI = (SectorItemUI)child;
				sectorItemUI.OnSelect = (SectorItemUI.Callback)null;
			}
		}

		public void OnAppearPopup(Popup popup)
		{
		}

		public void OnDisappearPopup(Popup popup)
		{
		}

		private void AddListeners()
		{
		}

		private void RemoveListeners()
		{
		}

		private static SectorsPanelUI instance = null;

		/// <summary>
		/// Cancels the pending tutorial check, removes the popup listener added in Awake and
		/// withdraws this panel as a tutorial provider.
		/// </summary>
		public void OnDestroy()
		{
			OpenInformations = false;
			CancelInvoke("OnCheckTutorial");
			PopupManager.GetInstance().RemoveListener(this);
			TutorialPanel.RemoveProvider(this);
		}

		#region Tutoriel

		/// <summary>
		/// A DISPLAY_HINT step shows hints for the two sector details tutorials only while the
		/// details tab is selected, and for the sector panel tutorial on any tab; any other case
		/// returns null. The hint, delay, alignment and progression methods below repeat these
		/// three checks.
		/// </summary>
		public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step)
		{
			if (detailsTab.IsSelected() && id == TutorialId.TUT_EVT_SECTOR_DETAILS && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return true;
			}

			if (detailsTab.IsSelected() && id == TutorialId.TUT_EVT_SECTOR_DETAILS_RECRUIT && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return true;
			}

			// event de secteurs
			if (id == TutorialId.TUT_EVT_SECTOR_PANEL && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return true;
			}

			return null;
		}

		/// <summary>
		/// The x offset of 220 is scaled by the screen ratio and the y offset of 155 is not: ratio
		/// 2, left -640 and top 360 give (-200, 205, 0).
		/// </summary>
		public Vector3? GetHintsPoisition(TutorialId id, ITutorialLinearStep step)
		{
			// event de secteurs
			if (id == TutorialId.TUT_EVT_SECTOR_PANEL && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				float ratio = NGUIUtility.GetInstance().GetScreenRatio();
				Boundary screenBoundary = NGUIUtility.GetInstance().GetScreenBoundary();
				return new Vector3(screenBoundary.left + 220 * ratio, screenBoundary.top - 155, 0);
			}

			return null;
		}

		public bool? GetHintsButtonVisibility(TutorialId id, ITutorialLinearStep step)
		{
			if (detailsTab.IsSelected() && id == TutorialId.TUT_EVT_SECTOR_DETAILS && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return true;
			}

			if (detailsTab.IsSelected() && id == TutorialId.TUT_EVT_SECTOR_DETAILS_RECRUIT && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return true;
			}

			// event de secteurs
			if (id == TutorialId.TUT_EVT_SECTOR_PANEL && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return true;
			}

			return null;
		}

		public float? GetHintsButtonDelay(TutorialId id, ITutorialLinearStep step)
		{
			if (detailsTab.IsSelected() && id == TutorialId.TUT_EVT_SECTOR_DETAILS && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return 0.3f;
			}

			if (detailsTab.IsSelected() && id == TutorialId.TUT_EVT_SECTOR_DETAILS_RECRUIT && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return 0.3f;
			}

			// event de secteurs
			if (id == TutorialId.TUT_EVT_SECTOR_PANEL && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return 0.3f;
			}

			return null;
		}

		/// <summary>
		/// A details hint may span the full screen width and the panel hint half of it, so a
		/// 1280-wide screen gives 1280 and 640.
		/// </summary>
		public int? GetHintsMaxWidth(TutorialId id, ITutorialLinearStep step)
		{
			if (detailsTab.IsSelected() && id == TutorialId.TUT_EVT_SECTOR_DETAILS && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return (int)NGUIUtility.GetInstance().GetScreenSize().width;
			}

			if (detailsTab.IsSelected() && id == TutorialId.TUT_EVT_SECTOR_DETAILS_RECRUIT && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return (int)NGUIUtility.GetInstance().GetScreenSize().width;
			}

			// event de secteurs
			if (id == TutorialId.TUT_EVT_SECTOR_PANEL && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return (int)(NGUIUtility.GetInstance().GetScreenSize().width * 0.5f);
			}

			return null;
		}

		public UIContextualHints.Alignment? GetHintsAlignment(TutorialId id, ITutorialLinearStep step)
		{
			if (detailsTab.IsSelected() && id == TutorialId.TUT_EVT_SECTOR_DETAILS && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return UIContextualHints.Alignment.Right;
			}

			if (detailsTab.IsSelected() && id == TutorialId.TUT_EVT_SECTOR_DETAILS_RECRUIT && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return UIContextualHints.Alignment.Right;
			}

			// event de secteurs
			if (id == TutorialId.TUT_EVT_SECTOR_PANEL && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return UIContextualHints.Alignment.Right;
			}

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

		/// <summary>
		/// Returns the factions block title for the details tutorial and the recruit contribution
		/// button for the recruit tutorial, in both cases only while the details tab is selected.
		/// </summary>
		public Transform GetHighlightTransform(TutorialId id, ITutorialLinearStep step)
		{
			if (detailsTab.IsSelected() && id == TutorialId.TUT_EVT_SECTOR_DETAILS && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return detailsTab.factionsMainTransform.FindChild("Title");
			}

			if (detailsTab.IsSelected() && id == TutorialId.TUT_EVT_SECTOR_DETAILS_RECRUIT && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return detailsTab.recruitContributionDetailsMainButton.transform;
			}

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
			if (detailsTab.IsSelected() && id == TutorialId.TUT_EVT_SECTOR_DETAILS && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return false;
			}

			if (detailsTab.IsSelected() && id == TutorialId.TUT_EVT_SECTOR_DETAILS_RECRUIT && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return false;
			}

			// event de secteurs
			if (id == TutorialId.TUT_EVT_SECTOR_PANEL && step.Type == TutorialsLinearStepType.DISPLAY_HINT)
			{
				return false;
			}

			return null;
		}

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

		#endregion
	}
}
