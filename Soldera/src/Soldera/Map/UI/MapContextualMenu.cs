/*
 * Drives the map's contextual action menu for a selected territory: it decides which buttons are
 * visible, shows live acceleration prices, and turns button taps into upgrade, accelerate, cancel,
 * recruit, move or manage actions. The UIMenuContextual component holds the current territory as
 * its data, and its four appear/disappear callbacks run the flow. Switching territories works by
 * hiding the menu with the new territory as data and reopening it once the hide finishes. Popups
 * opened through PopupManager close the menu, and when the last popup closes the menu is reopened
 * through MapFlowUI if a territory is still selected. Purchases go through one shared purchase
 * listener and the map logic provider.
 */
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.HQ;
using SOLDERA.Map.Managers;
using SOLDERA.Tutorial;
using SOLDERA.UI;
using UnityEngine;

namespace SOLDERA.Map.UI
{
    /// <summary>
    /// Registered as a popup listener so it can react whenever any popup opens or closes, not only
    /// the popups it creates.
    /// </summary>
    public class MapContextualMenu : MonoBehaviour, SOLDERA.UI.IPopupListener
    {
        // managers
        private MapController mapController = null;

        /// <summary>
        /// Root of the menu; it must hold a UIMenuContextual component and children named
        /// UpgradeButton, AccelerateButton, CancelButton, InfoButton, RecruitButton and MoveButton,
        /// which Awake finds by name.
        /// </summary>
        public Transform ContextualMenu;
        public UILabel contextualMenuMessage; // Message, if have, when perform the display of the menu
        /// <summary>
        /// Filled by SetLabels on map load, and copied into contextualMenuMessage by
        /// OnMenuContextualDidAppear for buildings that have an active level but are not activated.
        /// </summary>
        private string contextualMenuMessageText; // Store the different message text
        private UIMenuContextual menuContextual;
        private UIWidget contextualMenuWidget;
        private TweenAlpha contextualMenuTweenAlpha;
        private TweenPosition contextualMenuTweenPosition;
        private Transform infoButton;
        private Transform upgradeButton;
        private Transform accelerateButton;
        private Transform cancelButton;
        private Transform recruitButton;
        private Transform moveButton;
        private UILabel accelerationPriceLabel;
        private BuildingsPanelUI buildingsPanel;
        private I_UI_HighlighterProvider uiHighlighterProvider;
        /// <summary>
        /// At most one territory is subscribed to acceleration price events at a time;
        /// SetAccelerateButton unsubscribes it before choosing a new one.
        /// </summary>
        private ITerritory listenedTerritory;
        /// <summary>
        /// A single instance serves upgrade, accelerate and cancel requests; SetPopup rebinds it to
        /// the popup that started the request.
        /// </summary>
        private SOLDERA.HQ.Callbak.ActionPurchaseListener actionPurchaseListener = new SOLDERA.HQ.Callbak.ActionPurchaseListener();

        private void Awake()
        {
            //MapController
            mapController = MapManagerProvider.MapController;

            //MapController Event
            mapController.AddEventListener(MapControlEvents.EVENT_MapDidLoad, SetLabels);

            menuContextual = ContextualMenu.GetComponent<UIMenuContextual>();
            // From here on the menu's own animation events drive button selection, message display
            // and re-showing after a hide.
            menuContextual.OnWillAppear = OnMenuContextualWillAppear;
            menuContextual.OnDidAppear = OnMenuContextualDidAppear;
            menuContextual.OnWillDisappear = OnMenuContextualWillDisappear;
            menuContextual.OnDidDisappear = OnMenuContextualDidDisappear;
            
            upgradeButton = ContextualMenu.FindChild("UpgradeButton");
            accelerateButton = ContextualMenu.FindChild("AccelerateButton");
            cancelButton = ContextualMenu.FindChild("CancelButton");
            infoButton = ContextualMenu.FindChild("InfoButton");
            recruitButton = ContextualMenu.FindChild("RecruitButton");
            moveButton = ContextualMenu.FindChild("MoveButton");

            if (accelerateButton != null)
            {
                // The price label is looked up under a child named Price; if that child is
                // missing, accelerationPriceLabel stays null.
                Transform accelerationPrice = accelerateButton.FindChild("Price");
                if (accelerationPrice != null)
                {
                    accelerationPriceLabel = accelerationPrice.GetComponent<UILabel>();
                }
            }

            // UI manager
            uiHighlighterProvider = Plugin.Instance.UiHighlighter;
            // Paired with RemoveListener in OnDestroy so the popup manager stops calling this
            // component once it is destroyed.
            SOLDERA.UI.PopupManager.GetInstance().AddListener(this);
        }

        #region PLUGINS

        private Plugin __plugin = null;
        /// <summary>
        /// Lazily caches Plugin.Instance; while the instance is still null, each access queries it
        /// again.
        /// </summary>
        private Plugin _plugin
        {
            get
            {
                if (null != __plugin) { return __plugin; }
                return __plugin = Plugin.Instance;
            }
        }
        private ILocalizer __localizer = null;
        private ILocalizer _localizer
        {
            get
            {
                if (null != __localizer) { return __localizer; }
                // Resolved through the plugin on first use and cached from then on; a null result
                // is queried again on the next access.
                return __localizer = _plugin.GetGameActor<ILocalizer>();
            }
        }
        private IMapLogicProvider __mapLogicProvider = null;
        private IMapLogicProvider _mapLogicProvider
        {
            get
            {
                if (null != __mapLogicProvider) { return __mapLogicProvider; }
                return __mapLogicProvider = _plugin.GetGameActor<IMapLogicProvider>();
            }
        }


        #endregion PLUGINS


        #region Listeners
        /// <summary>
        /// Runs on the map-loaded event and fills every button label, using the English fallback
        /// text when the localizer has no entry for a key. It stops early if the plugin or
        /// localizer is not yet available.
        /// </summary>
        private void SetLabels()
        {
			Plugin plugin = _plugin;
			if (null == plugin){
				return;
			}

            ILocalizer localizer = _localizer;
            if (localizer == null){
                return;
            }

            UILabel upgradeLabel = upgradeButton . FindChild("Label").GetComponent<UILabel>();
            // The accelerate button keeps its caption in a child named Title, because its Price
            // child holds the cost.
            UILabel accelerateLabel = accelerateButton . FindChild("Title").GetComponent<UILabel>();
            UILabel cancelLabel = cancelButton . FindChild ("Label")  . GetComponent<UILabel>();
            UILabel infoLabel = infoButton.FindChild("Label").GetComponent<UILabel>();
            UILabel recruitLabel = recruitButton.FindChild("Label").GetComponent<UILabel>();
            UILabel moveLabel = moveButton.FindChild("Label").GetComponent<UILabel>();
            
            upgradeLabel.text = localizer.GetLocalizedText("BUTTON_UPGRADE", "UPGRADE");
            accelerateLabel.text = localizer.GetLocalizedText("BUTTON_ACCELERATE", "ACCELERATE");
            cancelLabel.text = localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");
            infoLabel.text = localizer.GetLocalizedText("BUTTON_MANAGE", "MANAGE");
            recruitLabel.text = localizer.GetLocalizedText("BUTTON_RECRUIT", "RECRUIT");
            moveLabel.text = localizer.GetLocalizedText("BUTTON_MOVE", "MOVE");

            // Stored here rather than shown now; it only appears for a building that has an active
            // level but is not activated.
            contextualMenuMessageText = localizer.GetLocalizedText("LABEL_RECRUIT_TO_ACTIVATE_THE_BUILDING", "RECRUIT TO ACTIVATE THE BUILDING");

            contextualMenuMessage.text = string.Empty;
            contextualMenuMessage.gameObject.SetActive(false);
        }

        public Transform GetAccelerateButton()
        {
            return accelerateButton;
        }

        public Transform GetRecruitButton()
        {
            return recruitButton;
        }

        #endregion Listeners


        /// <summary>
        /// Undoes the map event and popup listener registrations made in Awake so no callback
        /// reaches a destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            if (mapController != null) {
                 mapController.RemoveEventListener(MapControlEvents.EVENT_MapDidLoad, SetLabels);
            }
            mapController = null;

            this.actionPurchaseListener = null;

            SOLDERA.UI.PopupManager.GetInstance().RemoveListener(this);
        }

        /// <summary>
        /// Opens the troops scene only while the menu holds a territory.
        /// </summary>
        public void OnTouchRecruit(Transform transform)
        {
            ITerritory territory = (ITerritory)menuContextual.GetData();
            if(territory == null)
            {
                return;
            }
            SceneManager.GetInstance().LoadScene(SceneType.SceneTypeTroops, false);
        }

        /// <summary>
        /// Shows the menu only when a territory is passed, no territory is currently held, and its
        /// state is BUILDING_OWNED, HOSTILE_ZONE_TROOPS_COMING or SCOUT_VEHICLE_COMING. Otherwise
        /// it hides the menu with the passed territory as the new data. For example, tapping
        /// territory B while A is shown hides the menu holding B, and OnMenuContextualDidAppear or
        /// OnMenuContextualDidDisappear then shows it again for B if B is still the selected
        /// territory.
        /// </summary>
        public void LoadContextualMenu(ITerritory territory)
        {
            // Requests made during a show or hide animation are dropped; OnMenuContextualDidAppear
            // compares against the current selection afterwards to catch up.
            if (menuContextual.IsAnimating()) return;

            if(territory!=null && menuContextual.GetData()==null)
            {
                TerritoryStateType territoryStateType = territory.TerritoryStateType;
                if(territoryStateType== TerritoryStateType.BUILDING_OWNED)
                {
                    menuContextual.SetData(territory);
                    menuContextual.Show();
                }
                else if (territoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING || territoryStateType == TerritoryStateType.SCOUT_VEHICLE_COMING)
                {
                    menuContextual.SetData(territory);
                    menuContextual.Show();
                }
            }
            else
            {
                // A null territory here means the menu is simply closed, and
                // OnMenuContextualDidDisappear will not reopen it.
                UnloadContextualMenu(territory);
            }

            // Hide all bubbles
            BubbleManager.GetInstance().HideAllBubbles();
        }



        /// <summary>
        /// Called before each show to choose visible buttons from the held territory's state. It
        /// reads the territory without a null check, so it relies on SetData having been called
        /// before Show.
        /// </summary>
        private void SelectActiveButtons()
        {
            ITerritory territory = (ITerritory)menuContextual.GetData();
            
            // Building specifications
            IBuildingOwned buildingOwned = territory.BuildingOwned;
            TerritoryStateType territoryStateType = territory.TerritoryStateType;
            // Show buttons
            if (territoryStateType == TerritoryStateType.BUILDING_OWNED && buildingOwned != null)
            {
                if (buildingOwned.IsUpgrading)
                {
                    // A building that is upgrading with no active level is being built for the
                    // first time, so only cancel and accelerate are offered.
                    if (buildingOwned.ActiveLevel==null)
                    {
                        // New buiding, not activated
                        infoButton.gameObject.SetActive(false);
                        recruitButton.gameObject.SetActive(false);
                        moveButton.gameObject.SetActive(false);
                        upgradeButton.gameObject.SetActive(false);
                        cancelButton.gameObject.SetActive(true);
                    }
                    else
                    {
                        //Upgrading
                        infoButton.gameObject.SetActive(true);
                        recruitButton.gameObject.SetActive(true);
                        moveButton.gameObject.SetActive(false);
                        upgradeButton.gameObject.SetActive(false);
                        cancelButton.gameObject.SetActive(true);
                    }
                    SetAccelerateButton(territory, true);
                }
                else
                {
                    // Nominal state
                    infoButton.gameObject.SetActive(true);
                    recruitButton.gameObject.SetActive(true);
                    moveButton.gameObject.SetActive(true);
                    upgradeButton.gameObject.SetActive(false);
                    // Upgrade stays hidden for a building at its last level.
                    if (buildingOwned.HasNextLevel) { upgradeButton.gameObject.SetActive(true); }
                    cancelButton.gameObject.SetActive(false);
                    SetAccelerateButton(territory, false);
                }
            }
            else if (territoryStateType == TerritoryStateType.CLEAN_ZONE)
            {
                // Clean zone
                upgradeButton.gameObject.SetActive(false);
                infoButton.gameObject.SetActive(false);
                recruitButton.gameObject.SetActive(false);
                cancelButton.gameObject.SetActive(false);
                moveButton.gameObject.SetActive(false);

                SetAccelerateButton(territory, false);
            }
            else if (territoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING || territoryStateType == TerritoryStateType.SCOUT_VEHICLE_COMING)
            {
                upgradeButton.gameObject.SetActive(false);
                infoButton.gameObject.SetActive(false);
                recruitButton.gameObject.SetActive(false);
                cancelButton.gameObject.SetActive(true);
                moveButton.gameObject.SetActive(false);

                SetAccelerateButton(territory, true);
            }

            
            // The main linear tutorial hides upgrade, manage, cancel and move after the
            // state-based choice, leaving recruit and accelerate as the state decided.
            if (TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN))
            {
                upgradeButton.gameObject.SetActive(false);
                infoButton.gameObject.SetActive(false);
                cancelButton.gameObject.SetActive(false);
                moveButton.gameObject.SetActive(false);
            }  
              
        }

        /// <summary>
        /// Hides the menu only if it holds a territory. Passing null as the new data means
        /// OnMenuContextualDidDisappear will not reopen it.
        /// </summary>
        public void UnloadContextualMenu()
        {
            if (menuContextual.GetData() == null) return;
            UnloadContextualMenu(null);
        }
        /// <summary>
        /// Sets the data before hiding, so the territory passed here is what
        /// OnMenuContextualDidDisappear sees and may reopen.
        /// </summary>
        public void UnloadContextualMenu(ITerritory territory)
        {
            if (menuContextual.IsAnimating()) return;

            menuContextual.SetData(territory);
            menuContextual.Hide();
        }

        public void ResetContextualMenu()
        {
            menuContextual.Reset();
        }

        /// <summary>
        /// Shows or hides the accelerate button and, when active, writes its price. The previous
        /// price subscription is always dropped first, and a new one is added only for the three
        /// states that can be accelerated.
        /// </summary>
        private void SetAccelerateButton(ITerritory territory, bool active)
        {
            TerritoryStateType territoryStateType = territory . TerritoryStateType;
            if (listenedTerritory != null)
            {
                listenedTerritory.RemoveEventListener("EVT_MAP_TERRITORY_ACCELERATION_PRICE_CHANGED", OnAccelerationPriceChanged);
                listenedTerritory = null;
            }
            if (territoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING || territoryStateType == TerritoryStateType.SCOUT_VEHICLE_COMING
                || territoryStateType == TerritoryStateType.BUILDING_OWNED)
            {
                if (active)
                {
                    // Listened territory event
                    listenedTerritory = territory;
                    // Add listener
                    listenedTerritory.AddEventListener("EVT_MAP_TERRITORY_ACCELERATION_PRICE_CHANGED", OnAccelerationPriceChanged);
                }   
            }
            if (active) {
                // The price is cast to int, which drops any fraction, and then made positive: a
                // Value of -25.7 becomes -25 and is shown as 25.
                accelerationPriceLabel.text = System.Math.Abs((int)territory . AccelerationPrice . Value).ToString();
            }
            accelerateButton.gameObject.SetActive(active);
        }

        /// <summary>
        /// Keeps the shown price current while the menu stays open. It updates only while the price
        /// label's own GameObject is active.
        /// </summary>
        private void OnAccelerationPriceChanged() {
            ITerritory territory = (ITerritory)menuContextual.GetData();
            if (territory==null) return;
            if (accelerationPriceLabel.gameObject.activeSelf) {
                accelerationPriceLabel.text = System.Math.Abs((int)territory . AccelerationPrice . Value).ToString();
            }
        }


        #region UIMenuContextual.MenuContextualCallback

        private void OnMenuContextualWillAppear(UIMenuContextual menu)
        {
            // Buttons are chosen before the show animation starts so the user never sees the wrong
            // set.
            SelectActiveButtons();
        }

        /// <summary>
        /// After the show animation ends, updates the activation message and highlights the recruit
        /// button, then checks whether the selection changed while the menu was animating.
        /// </summary>
        private void OnMenuContextualDidAppear(UIMenuContextual menu)
        {
            ITerritory territory = (ITerritory)menuContextual.GetData();
            if (territory != null && territory . BuildingOwned != null)
            {
                if (territory . BuildingOwned . IsActivated)
                {
                    contextualMenuMessage.text = string.Empty;
                    contextualMenuMessage.gameObject.SetActive(false);
                }
                else if (territory.BuildingOwned.ActiveLevel != null)
                {
                    contextualMenuMessage.text = contextualMenuMessageText;
                    contextualMenuMessage.gameObject.SetActive(true);
                }

                // Recruiting is what activates a building, so the recruit button is highlighted
                // until the building is activated.
                if (!territory . BuildingOwned . IsActivated) {
                    uiHighlighterProvider.HighlightWidgets(new UIWidget[]{ recruitButton . GetComponent<UIWidget>() });
                } else {
                    uiHighlighterProvider.StopHighlights();
                }
            }
             
            // Because Load requests are ignored while animating, a selection made during the show
            // is applied here: no selection hides the menu, and a different one swaps the menu to
            // it.
            ITerritory selectedTerritory = _mapLogicProvider.SelectedTerritory;
            if (selectedTerritory == null) {
                UnloadContextualMenu();
            }
            else if (selectedTerritory != menu.GetData()) {
                LoadContextualMenu(selectedTerritory);
            }

            TutorialPanel.Check();
        }
        
        private void OnMenuContextualWillDisappear(UIMenuContextual menu)
        {
            // UI hightlighting
            contextualMenuMessage.text = string.Empty;
            contextualMenuMessage.gameObject.SetActive(false);  

            uiHighlighterProvider.StopHighlights();
        }

        /// <summary>
        /// After a hide, clears the held data and shows the menu again for that territory only if
        /// it is still the selected territory, no popup or bubble is open, and the buildings panel
        /// is not showing its information view. This second step completes a territory swap started
        /// by LoadContextualMenu.
        /// </summary>
        private void OnMenuContextualDidDisappear(UIMenuContextual menu)
        {
            BuildingsPanelUI buildingsPanelUI = BuildingsPanelUI.GetInstance();
            // Remove preselected territory
            ITerritory territory = (ITerritory)menuContextual.GetData();
            menuContextual.SetData(null);
            // Remove territory selection, only if it wasn't changed before
            if (_mapLogicProvider.SelectedTerritory != territory)
            {
		        territory = null;
            }
            // Show contextual menu again
            if (territory != null)
            {
                // Any open popup or bubble keeps the menu closed; OnDisappearPopup handles
                // reopening once the popups are gone.
                if (PopupManager.GetInstance().GetPopups().Count == 0 && BubbleManager.GetInstance().GetBubbles().Count == 0)
                {
                    if (buildingsPanelUI == null || buildingsPanelUI != null && !buildingsPanelUI.OpenInformations)
                        LoadContextualMenu(territory);
                }
            }
        }

        #endregion UIMenuContextual.MenuContextualCallback

        #region Upgrade

        /// <summary>
        /// Opens the upgrade popup for the held territory's building; the actual purchase happens
        /// only if the popup's upgrade callback fires.
        /// </summary>
        public void OnUpgradeButton()
        {
            ITerritory territory = (ITerritory)menuContextual.GetData();
            if (territory == null) { return; }
            // Building specifications
            IBuildingOwned buildingOwned = territory.BuildingOwned;
            PopupBuildingUpgrade popupBuilding = PopupManager.GetInstance().CreatePopupBuildingUpgrade(buildingOwned);
            popupBuilding.OnUpgrade = OnTouchBuildingUpgradeOk;
        }

        // Callback

        public void OnTouchBuildingUpgradeOk(Popup popup)
        {
            // The popup's data is taken to be the building passed to CreatePopupBuildingUpgrade,
            // and binding the popup lets the purchase listener act on it when the request
            // completes.
            actionPurchaseListener . SetPopup (popup);
            IBuildingOwned buildingOwned = (IBuildingOwned)popup.GetData();
			_mapLogicProvider.UpgradeBuildingToNextLevel(buildingOwned, actionPurchaseListener);
        }



        #endregion Upgrade

        #region Info/Info

        /// <summary>
        /// The quest, activity and sector panels are closed even when no territory is held; the
        /// buildings panel then opens on the held territory.
        /// </summary>
        public void OnInfoButton()
        {
            QuestsPanelUI.Dispose();
            ActivitiesPanelUI.Dispose();
            SectorsPanelUI.Dispose();

            ITerritory territory = (ITerritory)menuContextual.GetData();
            if (territory == null) { return; }

            // Buildings panel
            buildingsPanel = BuildingsPanelUI.GetInstance();
            if (buildingsPanel == null) { buildingsPanel = BuildingsPanelUI.Create(); }
            // With this flag set, OnMenuContextualDidDisappear will not reopen the menu while the
            // information view is open.
            buildingsPanel.OpenInformations = true;
            buildingsPanel.OnSelectTerritory(territory);
        }

        #endregion Info/Info


        #region Accelerate

        public void OnAccelerateButton()
        {
            Debug.Log("OnAccelerateButton");
            ITerritory territory = (ITerritory)menuContextual.GetData();
            if (territory == null) { return; }

            // During the main linear tutorial the request is sent at once with no confirmation
            // popup.
            if (TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN))
            {
                OnAccelerateTerritory(territory, null);
                return;
            }

            // The message follows the territory's state; any other state leaves it null, and then
            // no popup is created.
            string contextualMessage = null;
            TerritoryStateType territoryStateType = territory.TerritoryStateType;
            if (territory.BuildingOwned != null)
            {
                contextualMessage = _localizer.GetLocalizedText("POPUP_BUILDING_ACCELERATE_MESSAGE", "Accelerate this building.");
            }
            else if (territoryStateType == TerritoryStateType.SCOUT_VEHICLE_COMING)
            {
                contextualMessage = _localizer.GetLocalizedText("POPUP_SCOUT_ACCELERATE_MESSAGE", "Accelerate the scout");
            }
            else if (territoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING)
            {
                contextualMessage = _localizer.GetLocalizedText("POPUP_TROOPS_COMING_ACCELERATE_MESSAGE", "Accelerate the troops transport");
            }

            if (contextualMessage != null)
            {
                string title = _localizer.GetLocalizedText("POPUP_BUILDING_ACCELERATE_TITLE", "Accelerate");
                PopupAccelerate popupAccelerate = PopupManager.GetInstance().CreatePopupAccelerate(title, contextualMessage, territory);
                popupAccelerate.OnOk = OnTouchAccelerateOk;
            }
        }

        /// <summary>
        /// The popup's data is the territory given to CreatePopupAccelerate.
        /// </summary>
        public void OnTouchAccelerateOk(Popup popup)
        {
            ITerritory territory = (ITerritory)popup.GetData();
            OnAccelerateTerritory(territory, popup);
        }

        /// <summary>
        /// Sends the acceleration request for a building, or for an incoming scout or troop
        /// transport, and does nothing for other states. A null popup, as in the tutorial path,
        /// leaves the listener's previously bound popup in place.
        /// </summary>
        public void OnAccelerateTerritory(ITerritory territory, Popup popup)
        {
            TerritoryStateType territoryStateType = territory.TerritoryStateType;
            if (territory.BuildingOwned != null)
            {
                if (popup != null) { actionPurchaseListener . SetPopup(popup); }
                // Tutorial context is attached to every acceleration request, both from the
                // confirmation popup and from the tutorial shortcut.
                actionPurchaseListener . UseCurrentTutorial();
                _mapLogicProvider.Accelerate(territory, actionPurchaseListener);
            }
            else if (territoryStateType == TerritoryStateType.SCOUT_VEHICLE_COMING || territoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING)
            {
                if (popup != null) { actionPurchaseListener . SetPopup(popup); }
                actionPurchaseListener . UseCurrentTutorial();
                _mapLogicProvider.Accelerate(territory, actionPurchaseListener);
            }
        }

        #endregion Accelerate


        #region Cancel

        /// <summary>
        /// Building cancellations ask for confirmation first; an incoming scout or troop transport
        /// is cancelled at once.
        /// </summary>
        public void OnCancelButton()
        {
            ITerritory territory = (ITerritory)menuContextual.GetData();
            if (territory == null) { return; }

            // Building specifications
            TerritoryStateType territoryStateType = territory.TerritoryStateType;
            IBuildingOwned buildingOwned = territory.BuildingOwned;

            if (buildingOwned != null)
            {
                // Kept until the user answers, because the question popup's callbacks receive only
                // the popup, not the territory.
                this.terrToCancel = territory;

                PopupQuestion popupBuildingCancel = PopupManager.GetInstance().CreatePopupQuestion
                (
                     _localizer.GetLocalizedText("TITLE_CANCEL_UPGRADE", "Cancel this upgrade ?"),
                    _localizer.GetLocalizedText("LABEL_CANCEL_UPGRADE", "Are you sure you want to cancel this upgrade ? You will only get back half of your spendings."),
                     _localizer.GetLocalizedText("BUTTON_NO", "NO"),
                    _localizer.GetLocalizedText("BUTTON_YES", "YES")
                    );
                popupBuildingCancel.OnYes += onDidConfirmCancel;
                popupBuildingCancel.OnNo += onDidTouchNo;
                // Closing the popup any other way counts as a No, so the pending territory is
                // cleared either way.
                popupBuildingCancel.OnCancel += onDidTouchNo;
            }
            else if (territoryStateType == TerritoryStateType.SCOUT_VEHICLE_COMING || territoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING)
            {
                _mapLogicProvider.Cancel(territory, actionPurchaseListener);
            }
        }

        /// <summary>
        /// Holds the territory waiting for the cancel answer; set by OnCancelButton and cleared by
        /// either answer.
        /// </summary>
        ITerritory terrToCancel;

        void onDidTouchNo(Popup popup)
        {
            if (null == popup) { return; }
            this.terrToCancel = null;
            popup.Hide();
        }

        /// <summary>
        /// Does nothing if no cancellation is pending, so a second Yes after the first has been
        /// handled sends no further request.
        /// </summary>
        void onDidConfirmCancel(Popup popup)
        {
            if (null == popup) { return; }
            if (null == this.terrToCancel) { return; }
            _mapLogicProvider.Cancel(terrToCancel, actionPurchaseListener);

            this.terrToCancel = null;
            popup.Hide();
        }

        #endregion Cancel

        public void OnTouchBuildButton()
        {
        }

        /// <summary>
        /// Starts the building move flow for the held territory through the map UI manager.
        /// </summary>
        public void OnTouchMoveButton()
        {
            ITerritory territory = (ITerritory)menuContextual.GetData();
            if (territory == null) { return; }
            // Building Position
            MapManagerProvider.MapUIManager.ShowMoveBuilding(territory);
        }

        #region IPopupListener callbacks
        /// <summary>
        /// Any popup opening, including those this menu creates, closes the menu.
        /// </summary>
        public void OnAppearPopup(Popup popup)
        {
            UnloadContextualMenu();
        }
        /// <summary>
        /// Reopens the menu through the map flow once the last popup and bubble are gone and a
        /// territory is still selected. It does nothing outside the map scene or for CommRoom
        /// popups.
        /// </summary>
        public void OnDisappearPopup(Popup popup)
        {
            if (SceneManager.GetInstance().GetCurrentScene() != SceneType.SceneTypeMap)
            {
                return;
            }
            
            if(popup.category==Popup.Category.CommRoom)
            {
                return;
            }
            // Reopen contextual menu if territory is still selected
            ITerritory selectedTerritory = _mapLogicProvider.SelectedTerritory;
            MapFlowUI flowUI = MapManagerProvider.MapUIManagers.GetComponent<MapFlowUI>();
            if (selectedTerritory != null && PopupManager.GetInstance().GetPopups().Count == 0 && BubbleManager.GetInstance().GetBubbles().Count == 0)
            {
                flowUI.SelectFlow(selectedTerritory);
            }
        }
        #endregion IPopupListener callbacks
    }
}
