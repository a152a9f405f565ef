/*
 * Shows the player's owned buildings as a scrollable NGUI list. When a territory is selected, it
 * highlights the matching item and can open the information and tasks tabs for that building.
 * Awake finds the child transforms, localizes the three tab titles, builds the list through OnLoad
 * and subscribes to the map events for territory selection and new buildings. Start then runs
 * OnSetup once, which hides the detail tabs and applies the current selection. Touching an item
 * does not select it directly: it dispatches a select-territory request, and highlighting happens
 * only in OnSelectTerritory, which is reached from the selection-changed listener, OnSetup and
 * OnLoad. One static instance is shared through Create, GetInstance and Dispose, and the class
 * also answers tutorial-hint queries for three building tutorials.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLDERA.UI;
using SOLDERA.Map.UI;
using SOLDERA.Map.Managers;
using SOLDERA.Map.Utils;
using SOLDERA.Tutorial;
using Com.NordeVo.Core;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.Utility;
using SOLDERA.Sound;
using TutorialId = SOLDERA.Tutorial.TutorialId;

namespace SOLDERA.Map
{
	public class BuildingsPanelUI : MonoBehaviour, SOLDERA.UI.IPopupListener, TutorialPanelProvider
	{
		/// <summary>
		/// Each callback receives the panel's root transform. OnCancel fires from OnTouchCancel
		/// after destruction is requested, OnOpenInformations when OnSelectTerritory opens the
		/// detail tabs, and OnCloseInformations when OnTouchHide closes them.
		/// </summary>
		public delegate void CancelCallback(Transform transform);
		public delegate void OnCloseInformationsCallback(Transform transform);
		public delegate void OnOpenInformationsCallback(Transform transform);

		private Transform root;

		private Transform buildingsUI;
		private Transform buildingsTabTitle;
		private Transform cancelButton;

		private Transform informationUI;
		private Transform informationTabTitle;

		private UIScrollView scrollView;

		private BuildingInfoUI buildingInfo;
		private BuildingTasksUI buildingTasks;

		private Transform tasksUI;
		private Transform tasksTabTitle;

		/// <summary>
		/// Set by OnSetup so that its tab hiding and selection run only once, even if OnSetup is
		/// called again after Start.
		/// </summary>
		private bool isInitialized;

		private Plugin plugin;

		public CancelCallback OnCancel;

		public OnOpenInformationsCallback OnOpenInformations;
		public OnCloseInformationsCallback OnCloseInformations;

		/// <summary>
		/// When false, OnSelectTerritory only highlights the item and leaves the information and
		/// tasks tabs as they are. OnTouchHide and OnDestroy reset it to false.
		/// </summary>
		public bool OpenInformations;

		private MapUI mapUI;

		private ILocalizer __localizer;
		private IMapLogicProvider __mapLogicProvider;
		private IEventDispatcher __frontDispatcher;
		private IContextualHintProvider __contextualHintProvider;

		/// <summary>
		/// A single event object reused for every select-territory dispatch in OnTouchBuildingItem.
		/// </summary>
		private MapEvent mapEvent = new MapEvent();

		/// <summary>
		/// Owned buildings that have no active level yet. Each one carries a level-changed listener
		/// that rebuilds the list; entries are unsubscribed and cleared on every reload and on
		/// destroy.
		/// </summary>
		private IList<IBuildingOwned> buildingsUnderConstruction = new List<IBuildingOwned>();

		/// <summary>
		/// These accessors resolve their service from the plugin on first use and cache it, so they
		/// need plugin set by Awake first. A null result is looked up again on the next access.
		/// </summary>
		private ILocalizer _localizer
		{
			get { return __localizer != null ? __localizer : __localizer = plugin.GetGameActor<ILocalizer>(); }
		}

		private IMapLogicProvider _mapLogicProvider
		{
			get { return __mapLogicProvider != null ? __mapLogicProvider : __mapLogicProvider = plugin.GetGameActor<IMapLogicProvider>(); }
		}

		private IEventDispatcher _frontDispatcher
		{
			get { return __frontDispatcher != null ? __frontDispatcher : __frontDispatcher = plugin.FrontDispatcher; }
		}

		private IContextualHintProvider _contextualHintProvider
		{
			get { return __contextualHintProvider != null ? __contextualHintProvider : __contextualHintProvider = plugin.GetGameActor<IContextualHintProvider>(); }
		}

		#region public function
		/// <summary>
		/// The prefab must contain BuildingsUI, InformationUI and TasksUI, each with a TabTitle
		/// child. A missing one leaves a null that the next chained call dereferences.
		/// </summary>
		public void Awake()
		{
			root = gameObject.transform;
			plugin = Plugin.Instance;
			mapUI = MapManagerProvider.MapUIManager;

			#region ui

			buildingsUI = root.FindChild("BuildingsUI");
			buildingsTabTitle = buildingsUI.FindChild ("TabTitle");
			buildingsTabTitle.GetComponent<UILabel>().text = this._localizer.GetLocalizedText("BUILDINGS_PANEL_TAB_BUILDINGS_TITLE", "BUILDINGS");
			cancelButton = buildingsUI.FindChild("Cancel");

			scrollView = buildingsUI.GetComponentInChildren<UIScrollView>();

			informationUI = root.FindChild("InformationUI");
			informationTabTitle = informationUI.FindChild ("TabTitle");
			informationTabTitle.GetComponent<UILabel>().text = this._localizer.GetLocalizedText("BUILDINGS_PANEL_TAB_INFORMATIONS_TITLE", "INFORMATION");
			buildingInfo = informationUI.GetComponent<BuildingInfoUI>();

			tasksUI = root.FindChild("TasksUI");
			tasksTabTitle = tasksUI.FindChild ("TabTitle");
			tasksTabTitle.GetComponent<UILabel>().text = this._localizer.GetLocalizedText("BUILDINGS_PANEL_TAB_TASKS_TITLE", "TASKS");
			buildingTasks = tasksUI.GetComponent<BuildingTasksUI>();

			#endregion

			// If OpenInformations is already true here, the tabs this first load opens are hidden
			// again by OnSetup in Start, which then reapplies the selection.
			OnLoad();

			this._mapLogicProvider.AddEventListener("EVT_MAP_TERRITORY_SELECTED_CHANGED", OnChangeTerritory);
			this._mapLogicProvider.AddEventListener("EVT_MAP_INVENTORY_NEW_BUILDING_OWNED", OnNewBuildingOwned);
			gameObject.transform.localScale = Vector3.one;

			PopupManager.GetInstance().AddListener(this);
			// Setting the static reference in Awake makes a panel reachable through GetInstance
			// however it was instantiated, not only through Create.
			instance = this;
		}
		private static BuildingsPanelUI instance = null;
		/// <summary>
		/// The prefab is instantiated and the open sound played only when no instance exists. The
		/// left-menu opened flag and the hiding of contextual bubbles and the hint header happen on
		/// every call.
		/// </summary>
		public static BuildingsPanelUI Create()
		{
			if (instance == null)
			{
				GameObject go = Instantiate(Resources.Load("Prefabs/Map/BuildingsPanelUI")) as GameObject;
				instance = go.GetComponent<BuildingsPanelUI>();

				SoundFxManager.Instance.PlaySound(SoundIds.OPEN_PANEL_DEFAULT);
			}
			MapLeftMenuUI.isBuildingsPanelOpened = true;
			UIContextualBubble.HideAllContextualBubbles();
			UIContextualHintHeader.Hide();
			return instance;
		}
		/// <summary>
		/// Returns null when no panel exists. A non-null result also sets the left menu's opened
		/// flag, so this is not a side-effect-free lookup.
		/// </summary>
		public static BuildingsPanelUI GetInstance()
		{
			if (instance != null)
			{
				MapLeftMenuUI.isBuildingsPanelOpened = true;
			}

			return instance;
		}
		/// <summary>
		/// Destroying the GameObject leads Unity to call OnDestroy for cleanup. The static
		/// reference is cleared and the tutorial check runs even when no instance existed.
		/// </summary>
		public static void Dispose()
		{
			if (instance != null)
			{
				GameObject.DestroyObject (instance.gameObject);
			}
			instance = null;

			TutorialPanel.Check(null, CmdTutoEventTutorialStart.TAG_VEHICLE_CONSTRUCTED);
		}

		/// <summary>
		/// Required by IPopupListener; the panel takes no action when popups appear or disappear.
		/// </summary>
		public void OnAppearPopup(Popup popup)
		{

		}

		public void OnDisappearPopup(Popup popup)
		{

		}

		public void OnSetup()
		{
			if (!isInitialized)
			{
				informationUI.gameObject.SetActive (false);
				tasksUI.gameObject.SetActive(false);

				// A selection made before the panel opened is shown right away instead of waiting
				// for the next selection-changed event.
				if (_mapLogicProvider.SelectedTerritory != null)
				{
					OnSelectTerritory(_mapLogicProvider.SelectedTerritory);
				}

				isInitialized = true;
			}
		}
		
		public void Start()
		{
			OnSetup();
		}
		#endregion

		#region private function
		/// <summary>
		/// Removes entries from the front until the list is empty, unsubscribing each building so a
		/// rebuild does not register the same listener twice.
		/// </summary>
		private void OnCleanBuildingsUnderConstruction()
		{
			while(buildingsUnderConstruction.Count > 0)
			{
				IBuildingOwned building = buildingsUnderConstruction[0];
				building.RemoveEventListener("EVT_MAP_BUILDING_ACTIVE_LEVEL_CHANGED", OnRefreshBuildingsList);
				buildingsUnderConstruction.Remove(building);
			}
		}
		/// <summary>
		/// Clears the list items and the under-construction watchers, leaving the scroll view
		/// empty.
		/// </summary>
		private void OnUnload()
		{
			OnCleanBuildingsUnderConstruction ();

			if (scrollView != null)
			{
				while (scrollView.transform.childCount > 0)
				{
					Transform child = scrollView.transform.GetChild(0);
					// Destroy is deferred to the end of the frame, so the child is moved off the
					// scroll view first. Otherwise childCount would never drop and this loop would
					// not end, and code iterating the scroll view right after would still see the
					// old items.
					child.parent = NGUIUtility.GetInstance().GetTemporary();
					
					Destroy(child.gameObject);
				}
				// Returns the scroll view to its starting offset once the content is gone.
				scrollView.ResetPosition();
			}
		}

		/// <summary>
		/// Rebuilds the whole list on each call. For example, buildings A (with a level), B (no
		/// level) and C (with a level) give items indexed 1 and 2 for A and C, while B is only
		/// watched until its level changes and this runs again.
		/// </summary>
		private void OnLoad()
		{
			OnUnload();

            IEnumerator<IBuildingOwned> buildingsEnumerator = _mapLogicProvider.AllOwnedBuildings;

            int index = 1;

            while (buildingsEnumerator.MoveNext())
            {
                IBuildingOwned building = buildingsEnumerator.Current;

                // Buildings without an active level get no item, so GetTerritoryBuildingItem can
                // never return one for their territory.
                if (building.ActiveLevel == null)
                {
                    buildingsUnderConstruction.Add(building);
                    building.AddEventListener("EVT_MAP_BUILDING_ACTIVE_LEVEL_CHANGED", OnRefreshBuildingsList);
                    continue;
                }

                GameObject buildingItemGObj = Instantiate(Resources.Load("Prefabs/Map/BuildingItemUI")) as GameObject;
                // The parent is set before the local scale and position so that both are relative
                // to the scroll view.
                buildingItemGObj.transform.parent = scrollView.transform;
                buildingItemGObj.transform.localScale = Vector3.one;
                buildingItemGObj.transform.localPosition = Vector3.zero;

                BuildingItemUI buildingItem = buildingItemGObj.GetComponent<BuildingItemUI>();
                buildingItem.SetIndex(index++);
                buildingItem.OnTouch = OnTouchBuildingItem;
                buildingItem.SetBuilding(building);
            }

			// New items start unselected, so the current selection is applied again after each
			// rebuild.
			if (_mapLogicProvider.SelectedTerritory != null)
			{
				OnSelectTerritory(_mapLogicProvider.SelectedTerritory);
			}
        }

		/// <summary>
		/// Every scroll-view child is expected to carry BuildingItemUI, as OnLoad creates them. The
		/// same holds for GetTerritoryBuildingItem.
		/// </summary>
		public void DeselectAllBuildingItems()
		{
			foreach (Transform child in scrollView.transform)
			{
				BuildingItemUI buildingItem = child.GetComponent<BuildingItemUI>();
				buildingItem.Deselect();
			}
		}

		/// <summary>
		/// Ignored while the map UI exists but is disabled, or when the item's territory is already
		/// selected. Otherwise it asks for the selection through EVT_MAP_CTRL_SELECT_TERRITORY and
		/// leaves the highlight to OnSelectTerritory.
		/// </summary>
		public void OnTouchBuildingItem(BuildingItemUI buildingItem)
		{
			if (mapUI != null && !mapUI.EnableMapUI)
			{
                return;
            }

			if (_mapLogicProvider.SelectedTerritory != null && buildingItem.GetBuilding().Territory.TerritoryId == _mapLogicProvider.SelectedTerritory.TerritoryId)
			{
				return;
			}
			
			mapEvent.Territory = buildingItem.GetBuilding().Territory;
			mapEvent.TerritoryID = buildingItem.GetBuilding().Territory.TerritoryId;
			plugin.FrontDispatcher.DispatchEvent ("EVT_MAP_CTRL_SELECT_TERRITORY", mapEvent);
		}

		/// <summary>
		/// Linear search that returns the first item whose building's territory id matches, or null
		/// if none does.
		/// </summary>
		public BuildingItemUI GetTerritoryBuildingItem(long territoryID)
		{
			foreach (Transform child in scrollView.transform)
			{
				BuildingItemUI buildingItem = child.GetComponent<BuildingItemUI>();
				
				if (buildingItem.GetBuilding().Territory.TerritoryId == territoryID)
				{
					return buildingItem;
				}
			}
			
			return null;
		}

		public void OnNewBuildingOwned()
		{
			OnLoad();
		}

		public void OnChangeTerritory(IEventData eventData)
		{
			// The cast assumes every selection-changed event carries a MapEvent.
			MapEvent mapEvent = (MapEvent)eventData;
			OnSelectTerritory(mapEvent.Territory);
		}

		/// <summary>
		/// Runs when a watched building's level changes. The full rebuild unsubscribes every
		/// watcher and lists the building once it has a level.
		/// </summary>
		public void OnRefreshBuildingsList()
		{
			OnLoad();
		}

		/// <summary>
		/// Every item is deselected first, so a null territory only clears the highlight and leaves
		/// the tabs untouched. A territory with no listed building hides both tabs and shows the
		/// cancel button. Otherwise the item is selected, and only when OpenInformations is true
		/// are both tabs rebound to its building.
		/// </summary>
		public void OnSelectTerritory(ITerritory territory)
		{
			DeselectAllBuildingItems();

			if (territory == null)
			{
				return;
			}

			BuildingItemUI buildingItem = GetTerritoryBuildingItem (territory.TerritoryId);

			if (buildingItem == null)
			{
				informationUI.gameObject.SetActive(false);
				tasksUI.gameObject.SetActive(false);
				cancelButton.gameObject.SetActive(true);
				return;
			}

			buildingItem.Select ();
			
			if (OpenInformations)
			{
				// The open sound plays only when the information tab was hidden, so switching
				// buildings with the tabs already open is silent.
				if (!informationUI.gameObject.activeSelf)
				{
					SoundFxManager.Instance.PlaySound(SoundIds.OPEN_PANEL_DEFAULT);
				}

				// The same pair of calls OnTouchHide makes, done here before both tabs are
				// reactivated and given the new building.
				informationUI.GetComponent<BuildingInfoUI>().OnRemoveListeners();
				tasksUI.GetComponent<BuildingTasksUI>().OnRemoveListeners();

				informationUI.gameObject.SetActive(true);
				tasksUI.gameObject.SetActive(true);

				buildingInfo.SetBuilding(buildingItem.GetBuilding());
				buildingTasks.SetBuilding(buildingItem.GetBuilding());

				// The cancel button stays hidden while the detail tabs are open. OnTouchHide, or
				// selecting a territory without a listed building, shows it again.
				cancelButton.gameObject.SetActive(false);

				if (OnOpenInformations != null)
				{
					OnOpenInformations(root);
				}

				TutorialPanel.Check(this, CmdTutoEventTutorialStart.TAG_PANEL_BUILDINGS);
			}
		}

		/// <summary>
		/// Because Destroy is deferred, root is still valid when OnCancel receives it after the
		/// destroy request.
		/// </summary>
		public void OnTouchCancel(Transform transform)
		{
			if (mapUI != null && !mapUI.EnableMapUI)
			{
                return;
            }

			RemoveListeners();
			UnityEngine.Object.Destroy(gameObject);
			
			if (OnCancel != null)
			{
				OnCancel(root);
			}
		}

		/// <summary>
		/// Closes the detail tabs. Later selections then only highlight items until
		/// OpenInformations is set true again.
		/// </summary>
		public void OnTouchHide(Transform transform)
		{
			if (mapUI != null && !mapUI.EnableMapUI)
			{
                return;
            }

			SoundFxManager.Instance.PlaySound(SoundIds.CLOSE_PANEL_DEFAULT);
			
			OpenInformations = false;
			informationUI.GetComponent<BuildingInfoUI>().OnRemoveListeners();
			informationUI.gameObject.SetActive(false);
			tasksUI.GetComponent<BuildingTasksUI>().OnRemoveListeners();
			tasksUI.gameObject.SetActive(false);
			cancelButton.gameObject.SetActive(true);
			
			if (OnCloseInformations != null)
			{
				OnCloseInformations(root);
			}
		}

		public void Update()
		{
			
		}
		
		public void OnGUI()
		{
		}

		public void RemoveListeners()
		{
			// plugin is assigned in Awake, so this skips unsubscribing only when Awake never ran.
			if (plugin != null)
			{
				this._mapLogicProvider.RemoveEventListener("EVT_MAP_TERRITORY_SELECTED_CHANGED", OnChangeTerritory);
				this._mapLogicProvider.RemoveEventListener("EVT_MAP_INVENTORY_NEW_BUILDING_OWNED", OnNewBuildingOwned);
			}
		}
		
		/// <summary>
		/// Destruction also unsubscribes the panel from the popup manager and removes it as a
		/// tutorial provider.
		/// </summary>
		public void OnDestroy()
		{
			OnCleanBuildingsUnderConstruction ();

			OpenInformations = false;
			SoundFxManager.Instance.PlaySound (SoundIds.CLOSE_PANEL_DEFAULT);
			RemoveListeners();

			PopupManager.GetInstance().RemoveListener(this);

			TutorialPanel.RemoveProvider (this);
		}
		#endregion

		#region TutorialPanelProvider implementation

		/// <summary>
		/// Like the other hint queries below, this answers only the condition step of the
		/// info-production, recruit-hunter and tasks-unlocked tutorials, and returns null for any
		/// other id or step.
		/// </summary>
		public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step)
		{
			if (id == TutorialId.TUT_EVT_BUILDING_INFO_PROD && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return true;

			if (id == TutorialId.TUT_EVT_BUILDING_RECRUIT_HUNTER && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return true;

			if (id == TutorialId.TUT_EVT_BUILDING_TASKS_UNLOCKED && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return true;

			return null;
		}

		public Vector3? GetHintsPoisition(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public bool? GetHintsButtonVisibility(TutorialId id, ITutorialLinearStep step)
		{
			if (id == TutorialId.TUT_EVT_BUILDING_INFO_PROD && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return true;

			if (id == TutorialId.TUT_EVT_BUILDING_RECRUIT_HUNTER && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return true;

			if (id == TutorialId.TUT_EVT_BUILDING_TASKS_UNLOCKED && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return true;

			return null;
		}

		/// <summary>
		/// All three handled tutorials use the same 0.3 delay.
		/// </summary>
		public float? GetHintsButtonDelay(TutorialId id, ITutorialLinearStep step)
		{
			if (id == TutorialId.TUT_EVT_BUILDING_INFO_PROD && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return 0.3f;

			if (id == TutorialId.TUT_EVT_BUILDING_RECRUIT_HUNTER && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return 0.3f;

			if (id == TutorialId.TUT_EVT_BUILDING_TASKS_UNLOCKED && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return 0.3f;

			return null;
		}

		/// <summary>
		/// The two info-tab tutorials get the full screen width, while the tasks tutorial gets half
		/// of it, truncated to int. For example, a width of 1280 gives 640.
		/// </summary>
		public int? GetHintsMaxWidth(TutorialId id, ITutorialLinearStep step)
		{
			if (id == TutorialId.TUT_EVT_BUILDING_INFO_PROD && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return (int)NGUIUtility.GetInstance().GetScreenSize().width;

			if (id == TutorialId.TUT_EVT_BUILDING_RECRUIT_HUNTER && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return (int)NGUIUtility.GetInstance().GetScreenSize().width;

			if (id == TutorialId.TUT_EVT_BUILDING_TASKS_UNLOCKED && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return (int)(NGUIUtility.GetInstance().GetScreenSize().width * 0.5f);

			return null;
		}

		public UIContextualHints.Alignment? GetHintsAlignment(TutorialId id, ITutorialLinearStep step)
		{
			if (id == TutorialId.TUT_EVT_BUILDING_INFO_PROD && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return UIContextualHints.Alignment.Right;

			if (id == TutorialId.TUT_EVT_BUILDING_RECRUIT_HUNTER && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return UIContextualHints.Alignment.Right;

			if (id == TutorialId.TUT_EVT_BUILDING_TASKS_UNLOCKED && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return UIContextualHints.Alignment.Right;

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

		public Primitive.Size? GetFocusSize(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public float? GetFocusDelay(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		/// <summary>
		/// Targets a child of the information tab for the first two tutorials and the tasks tab
		/// title for the third. FindChild returns null if the named child is missing.
		/// </summary>
		public Transform GetHighlightTransform(TutorialId id, ITutorialLinearStep step)
		{
			if (id == TutorialId.TUT_EVT_BUILDING_INFO_PROD && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return buildingInfo.GetProductionTransform().FindChild("ProductionLabel");

			if (id == TutorialId.TUT_EVT_BUILDING_RECRUIT_HUNTER && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return buildingInfo.GetTroopsTransform().FindChild("TroopsLabel");

			if (id == TutorialId.TUT_EVT_BUILDING_TASKS_UNLOCKED && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return buildingTasks.transform.FindChild("TabTitle");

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
		/// The progression display is turned off for the three handled tutorials.
		/// </summary>
		public bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step)
		{
			if (id == TutorialId.TUT_EVT_BUILDING_INFO_PROD && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return false;

			if (id == TutorialId.TUT_EVT_BUILDING_RECRUIT_HUNTER && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return false;

			if (id == TutorialId.TUT_EVT_BUILDING_TASKS_UNLOCKED && step.Type == TutorialsLinearStepType.TUTORIAL_STEP_CONDITION)
				return false;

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

		/// <summary>
		/// Tutorial lifecycle notifications require no response from this panel.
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
		#endregion
	}
}
