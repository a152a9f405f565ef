/*
 * Runs the headquarters scene. Owned vehicles become tiles on a TileLayer grid, and a contextual
 * button menu for the selected tile sends its actions to the inventory, troop and shop providers
 * through popups. OnActive adds provider event listeners, finds the UI objects and switches the
 * shared world map into its HQ look via setHqMap. OnDeactive removes the same listeners, clears
 * the tiles and calls restoreHqMap, except while OnDestroy is running. Tile selection and popup
 * callbacks drive the menu, and its appear and disappear callbacks reload it when the selection
 * changed during an animation. As a tutorial panel provider it answers per-step hint, focus and
 * arrow queries, and it hides or locks navigation buttons during the main linear tutorial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Faction;
using HQ;
using VehicleType = HQ.VehicleType;
using Soldera.CommRoom;
using SOLDERA.Header;
using SOLDERA.HQ.Callbak;
using SOLDERA.Map;
using SOLDERA.Map.Location;
using SOLDERA.Map.Managers;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.UI;
using SOLDERA.Primitive;
using Index = SOLDERA.Primitive.Index;
using SOLDERA.Sound;
using SOLDERA.Tile;
using SOLDERA.Tutorial;
using TutorialId = SOLDERA.Tutorial.TutorialId;
using SOLDERA.UI;
using SOLDERA.Utility;
using Prime31;
using Quests;
using Shop;
using CurrencyType = Shop.CurrencyType;
using Troops;
using UnityEngine;
using ZombieAttacks;
using Boss;

namespace SOLDERA.HQ {
    using Tile = SOLDERA.Tile.Tile;

    /// <summary>
    /// The four interfaces make this scene a callback target for several managers. Faction action
    /// results are only logged. Popup appear and disappear events close and reopen the contextual
    /// menu. Tile layer events write grid positions back into the vehicles. TutorialPanel asks for
    /// hint and focus settings through TutorialPanelProvider.
    /// </summary>
    public class HQUI : Scene, IFactionActionHandler, IPopupListener, TileLayerListener, TutorialPanelProvider {
        private Transform root;

        private Camera cameraReference;

        private Transform menu;

        private Transform contextualMenu;

        private Transform shopButton;
        private Transform mapButton;

        private Transform questsButton;
        private Transform questsButtonNotification;
        /// <summary>
        /// Collectable quest count from the previous check, starting at -1. No real count is
        /// negative, so the first nonzero count always counts as a change and shows the badge.
        /// OnDeactive puts it back to -1 so the next activation starts the same way.
        /// </summary>
        private int lastQuestsCollectableCount = -1;
        private UILabel questsButtonNotificationCount;
        private UIBumper questsButtonNotificationBumper;

        private Transform chatButton;
        private Transform chatButtonNotification;
        private UIBumper chatButtonNotificationBumper;

        private TileLayer tileLayer;

        private UIButton infoButton;
        private UIButton cancelButton;
        private UIButton accelerateButton;
        private UIButton upgradeButton;
        private UIButton collectButton;
        private UIButton upgradeTroopsButton;
        private UIButton locateButton;
        private UIButton factionButton;

        private Transform shopNotification;
        private UIBumper shopNotificationBumper;
        private UIMenuContextual menuContextual;

        private Com.NordeVo.Localization.ILocalizer localizer;
        private IQuestsProvider questsProvider;
        private IZombieAttackProvider zombieAttackProvider;
        private IZombieBossProvider bossProvider;

        /// <summary>
        /// A single event object reused by every OnTouchLocate call. Only its Vehicle is
        /// overwritten before it is dispatched.
        /// </summary>
        HQEvent hqEvent = new HQEvent();

        private IEventDispatcher frontDispatcher;

        /// <summary>
        /// One listener shared by the accelerate, upgrade and cancel-construction calls. SetPopup
        /// is called on it before each accelerate or upgrade request so it knows which popup the
        /// purchase came from.
        /// </summary>
        private ActionPurchaseListener actionPurchaseListener = new ActionPurchaseListener();

        /// <summary>
        /// The vehicle whose construction cancel is waiting for the confirm popup. OnTouchCancel
        /// sets it, and onDidTouchNo or onDidConfirmCancel clear it.
        /// </summary>
        private IVehicleOwned vehicleToCancel;

        private global::Shop.IPromoPackProvider __promoPackProvider;
        /// <summary>
        /// Lazy lookup of the promo pack provider on first use. A null result is not cached, so the
        /// lookup is tried again on the next access.
        /// </summary>
        private IPromoPackProvider _promoPackProvider {
            get {
                if( __promoPackProvider == null ) {
                    __promoPackProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<global::Shop.IPromoPackProvider>(); 
                }
                return __promoPackProvider; 
            }
        }

        private Com.NordeVo.Core.Plugin _plugin;
        private IHQShopProvider _hqShopProvider;
        private IHQInventoryProvider _hqInventoryProvider;
        private ITroopLogicProvider _troopsProvider;
        private Chat.IChatProvider _chatProvider;
        /// <summary>
        /// Set only by OnDestroy before it calls OnDeactive, so OnDeactive knows to skip
        /// restoreHqMap.
        /// </summary>
        private bool isDestroying;

        private SOLDERA.Tutorial.ITutorialLinearProvider _tutoLinearProvider;
        /// <summary>
        /// Lazy lookup like _promoPackProvider. Update reads it on Escape to decide whether to show
        /// the quit alert.
        /// </summary>
        private SOLDERA.Tutorial.ITutorialLinearProvider tutoLinearProvider {
            get {
                if( _tutoLinearProvider == null ) {
                    _tutoLinearProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<SOLDERA.Tutorial.ITutorialLinearProvider>();
                }
                return _tutoLinearProvider;
            }
        }

        /// <summary>
        /// Static handle set in Awake and returned by GetInstance, so other code can reach the
        /// active HQ scene.
        /// </summary>
        private static HQUI instance = null;

        private CommRoom __commRoom;
        /// <summary>
        /// Caches CommRoom.instance the first time it is non-null. Until then every access reads
        /// the static again.
        /// </summary>
        private CommRoom _commRoom {
            get {
                if( null != __commRoom ) return __commRoom;
                return __commRoom = CommRoom.instance;
            }
        }

        /// <summary>
        /// SavedZoom is the zoom that restoreHqMap gives the map when leaving the HQ.
        /// SavedOffsetFromInitialPosition is negated by delayedMoveMap to choose where the map pans
        /// back to.
        /// </summary>
        public static float SavedZoom = 17.0f;
        public static Vector3 SavedOffsetFromInitialPosition = Vector3.zero;
        /// <summary>
        /// Read and then reset to false by Update every frame. Code that wants the grid shown must
        /// set it true again each frame.
        /// </summary>
        public static bool ShowHqGrid = false;

        /// <summary>
        /// Animated grid opacity, starting at 0. Update copies its current value into the _HqAlpha
        /// shader global every frame.
        /// </summary>
        private SOLDERA.Map.Sprite.FloatInterpolator hqGridAlpha = new SOLDERA.Map.Sprite.FloatInterpolator(0);

        /// <summary>
        /// Target opacity that setHqMap animates hqGridAlpha toward.
        /// </summary>
        private float alpha = 1.0f;


        /// <summary>
        /// Finds the scene camera under the root and looks up the providers once, so later code
        /// reads the fields instead of going back to the plugin.
        /// </summary>
        public override void Awake() {
            base.Awake();

            this.root = base.gameObject.transform;

            this.cameraReference = this.root.FindChild("Camera").GetComponent<Camera>();

            // GetComponent on this object returns this component, so the static ends up pointing
            // at this scene instance.
            HQUI.instance = base.gameObject.GetComponent<HQUI>();

            this._plugin = Com.NordeVo.Core.Plugin.Instance;
            this._hqShopProvider = this._plugin.GetGameActor<IHQShopProvider>();
            this._hqInventoryProvider = this._plugin.GetGameActor<IHQInventoryProvider>();
            this._troopsProvider = this._plugin.GetGameActor<ITroopLogicProvider>();
            this._chatProvider = this._plugin.GetGameActor<Chat.IChatProvider>();
            this.frontDispatcher = this._plugin.FrontDispatcher;
            this.zombieAttackProvider = this._plugin.GetGameActor<IZombieAttackGlobalManager>();
            this.bossProvider = this._plugin.GetGameActor<IZombieBossProvider>();

            SetAsReady();
        }

        public static HQUI GetInstance() {
            return HQUI.instance;
        }

        public override Camera GetSceneCamera() {
            return this.cameraReference;
        }

        /// <summary>
        /// Draws map and HQ in that order into the same target, then gives each camera back its
        /// usual output. The map camera returns to the map's FrameBuffer and the HQ camera to the
        /// screen (null). The header camera renders into the shared CommRoom.snapshot texture
        /// instead of target.
        /// </summary>
        public override void TakeSnapshot(RenderTexture target) {
            // map render
            var mapCamera = SOLDERA.Map.Map.Instance.mapCamera;
            mapCamera.targetTexture = target;
            mapCamera.Render();
            // Without this the map camera would keep drawing into the snapshot texture on later
            // frames.
            mapCamera.targetTexture = SOLDERA.Map.Map.Instance.FrameBuffer;

            // hq render
            var cam = this.GetSceneCamera();
            cam.targetTexture = target;
            cam.Render();
            cam.targetTexture = null;

            // header render
            var headerCam = SOLDERA.Header.HeaderManager.GetInstance().GetCamera();
            headerCam.targetTexture = CommRoom.snapshot;
            headerCam.Render();
            headerCam.targetTexture = null;
        }

        public override void Start() {
            base.Start();
        }

        /// <summary>
        /// The header enable, side panel, bubble and popup cleanup runs on every activation.
        /// Everything after the pause check runs only when the scene is not coming back from a
        /// pause, so listeners and UI lookups are set up once per real activation.
        /// </summary>
        public override void OnActive() {
            base.OnActive();

            SOLDERA.Header.HeaderManager.GetInstance().Enable(true);
            SOLDERA.Header.HeaderManager.GetInstance().RestoreCameraDepth();
            SOLDERA.Map.UI.MapLeftMenuUI.CloseAllSidePanels();

            SOLDERA.UI.BubbleManager.GetInstance().CloseAllBubbles();
            SOLDERA.UI.PopupManager.GetInstance().ClosePopupsWithCategory(Popup.Category.Default);

            // OnPause leaves listeners and tiles in place, so a resume only needs the header and
            // popup reset above.
            if (GetPreviousSceneState() == SceneState.SceneStatePause) {
                return;
            }

            this.localizer = this._plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();

            this.questsProvider = this._plugin.GetGameActor<IQuestsProvider>();
            // These listeners are the counterparts of the RemoveEventListener calls in OnDeactive.
            // Adding one here without removing it there would leave a handler subscribed after the
            // scene is gone.
            this.questsProvider.AddEventListener("EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED", OnChangeQuestsCollectableCount);
            this._chatProvider.AddEventListener("EVT_CHAT_UPDATED", OnChatUpdated);
            this._chatProvider.AddEventListener("EVT_CHAT_HAS_NEW_MESSAGES_CHANGED", OnChatUpdated);

            this.addSoundEvents();
			
            this.menu = NGUIUtility.GetInstance().Find(this.root, "Menu");

            this.contextualMenu = NGUIUtility.GetInstance().Find(this.root, "ContextualMenu");

            this.shopButton = NGUIUtility.GetInstance().Find(this.root, "ShopButton");
            this.mapButton = NGUIUtility.GetInstance().Find(this.root, "MapButton");

            this.questsButton = NGUIUtility.GetInstance().Find(this.root, "QuestsButton");
            this.chatButton = NGUIUtility.GetInstance().Find(this.root, "ChatButton");

            this.questsButtonNotification = this.questsButton.FindChild("Notification");
            this.questsButtonNotificationCount = this.questsButtonNotification.FindChild("Label").GetComponent<UILabel>();
            this.questsButtonNotificationBumper = this.questsButtonNotification.GetComponent<UIBumper>();
            // The badge starts hidden and is then shown only if the initial check finds
            // collectable quests. Passing true marks the check as initial, so Bump gets false as
            // its first argument.
            this.questsButtonNotification.gameObject.SetActive(false);
            OnCheckQuestsNotification(true);

            this.chatButtonNotification = this.chatButton.FindChild("Notification");
            this.chatButtonNotificationBumper = this.chatButtonNotification.GetComponent<UIBumper>();
            this.chatButtonNotification.gameObject.SetActive(false);
            OnCheckChatNotification(true);
            


            // The layer is found anywhere in the loaded scene, not under root. Default() resets it
            // before this scene becomes its listener.
            this.tileLayer = UnityEngine.Object.FindObjectOfType(typeof(TileLayer)) as TileLayer;
            this.tileLayer.AddListener(this);
            this.tileLayer.Default();

            // Removing the map before adding it again leaves a single map registration, however
            // many times OnActive runs.
            this.tileLayer.RemoveListener(Map.Map.Instance);
            this.tileLayer.AddListener(Map.Map.Instance);

            // Every contextual button starts hidden with a localized title. LoadContextualMenu
            // later chooses which ones to show for the selected tile.
            this.infoButton = this.contextualMenu.FindChild("InfoButton").GetComponent<UIButton>();
            this.infoButton.transform.FindChild("Title").GetComponent<UILabel>().text = this.localizer.GetLocalizedText("BUTTON_INFO", "INFO");
            this.infoButton.gameObject.SetActive(false);

            this.cancelButton = this.contextualMenu.FindChild("CancelButton").GetComponent<UIButton>();
            this.cancelButton.transform.FindChild("Title").GetComponent<UILabel>().text = this.localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");
            this.cancelButton.gameObject.SetActive(false);

            this.accelerateButton = this.contextualMenu.FindChild("AccelerateButton").GetComponent<UIButton>();
            this.accelerateButton.transform.FindChild("Title").GetComponent<UILabel>().text = this.localizer.GetLocalizedText("BUTTON_ACCELERATE", "ACCELERATE");
            this.accelerateButton.gameObject.SetActive(false);

            this.upgradeButton = this.contextualMenu.FindChild("UpgradeButton").GetComponent<UIButton>();
            this.upgradeButton.transform.FindChild("Title").GetComponent<UILabel>().text = this.localizer.GetLocalizedText("BUTTON_UPGRADE", "UPGRADE");
            this.upgradeButton.gameObject.SetActive(false);

            this.collectButton = this.contextualMenu.FindChild("CollectButton").GetComponent<UIButton>();
            this.collectButton.transform.FindChild("Title").GetComponent<UILabel>().text = this.localizer.GetLocalizedText("BUTTON_COLLECT", "COLLECT");
            this.collectButton.gameObject.SetActive(false);

            this.upgradeTroopsButton = this.contextualMenu.FindChild("UpgradeTroopsButton").GetComponent<UIButton>();
            this.upgradeTroopsButton.transform.FindChild("Title").GetComponent<UILabel>().text = this.localizer.GetLocalizedText("BUTTON_UPGRADE", "UPGRADE");
            this.upgradeTroopsButton.gameObject.SetActive(false);

            this.locateButton = this.contextualMenu.FindChild("LocateButton").GetComponent<UIButton>();
            this.locateButton.transform.FindChild("Title").GetComponent<UILabel>().text = this.localizer.GetLocalizedText("BUTTON_LOCATE", "LOCATE");
            this.locateButton.gameObject.SetActive(false);

            this.factionButton = this.contextualMenu.FindChild("FactionButton").GetComponent<UIButton>();
            this.factionButton.transform.FindChild("Title").GetComponent<UILabel>().text = this.localizer.GetLocalizedText("BUTTON_FACTION", "FACTION");
            this.factionButton.gameObject.SetActive(false);

            this.shopButton.GetComponentInChildren<UILabel>().text = this.localizer.GetLocalizedText("BUTTON_SHOP", "SHOP");
            // Raises the widget depths under the shop button by 100. The map button gets the same
            // treatment below.
            NGUIUtility.GetInstance().AdjustWidgetDepths(this.shopButton.gameObject, 100);

            this.mapButton.GetChild(0).FindChild("Background").GetComponentInChildren<UILabel>().text = this.localizer.GetLocalizedText("LABEL_ZONES", "ZONES");
            NGUIUtility.GetInstance().AdjustWidgetDepths(this.mapButton.gameObject, 100);


            // On a second activation the menu from the last run is reset before its callbacks are
            // set again. Plain assignment replaces the old delegates instead of adding to them.
            if (this.menuContextual != null) {
                this.menuContextual.Reset();
            }
            this.menuContextual = this.contextualMenu.GetComponent<UIMenuContextual>();
            this.menuContextual.OnWillAppear = OnMenuContextualWillAppear;
            this.menuContextual.OnDidAppear = OnMenuContextualDidAppear;
            this.menuContextual.OnWillDisappear = OnMenuContextualWillDisappear;
            this.menuContextual.OnDidDisappear = OnMenuContextualDidDisappear;

            this.shopNotification = this.shopButton.FindChild("ShopNotification");
            this.shopNotificationBumper = this.shopNotification.GetComponent<UIBumper>();
            this.shopNotification.gameObject.SetActive(false);
            NGUITools.BringForward(this.shopNotification.gameObject);

            // Clears the tile layer and builds one tile per owned vehicle before the popup
            // listener and tutorial checks run, so those see the full grid.
            this.OnLoadVehicles();

            PopupManager.GetInstance().AddListener(this);

            UIPanel panel = this.menu.GetComponent<UIPanel>();
            panel.depth = ZZConstants.DEPTH_HQ_MENU;

            // Sets the shop badge from the current purchasable count without the non-initial bump,
            // then listens for later changes.
            this.OnVehiclesUnlockedNumberChanged(true);
            IHQShopProvider shopProvider = this._hqShopProvider;    
            shopProvider.AddEventListener("EVT_HQ_VEHICLE_UNLOCKED_NUM_CHANGED", OnVehiclesUnlockedNumberChanged);

            // Check on scene param if we have to open the shop or not
            if( SceneManager.GetInstance().GetData() != null ) {
                // The scene data is cleared right after use, so a later activation doesn't open
                // the shop again with the same data.
                OpenVehicleShop( SceneManager.GetInstance().GetData() );
                SceneManager.GetInstance().SetData ( null );
            }

            // If a zombie warning is already running, inputs are locked at once instead of waiting
            // for the "began" event. The "began" and "ended" listeners are always added, so later
            // warnings lock inputs too and inputs come back when a warning stops.
            if (this.zombieAttackProvider != null) {
                if (this.zombieAttackProvider.IsInWarningMode) {
                    this.onZombieAttackBegan();
                }
                this.zombieAttackProvider.AddEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", this.onZombieAttackBegan);
                this.zombieAttackProvider.AddEventListener("EVT_ZOMBIE_WARNING_MODE_ENDED", this.onZombieAttackEnded);
            }
            if (this.bossProvider != null) {
                if (this.bossProvider.IsInRunwayMode) {
                    this.onZombieAttackBegan();
                }
                this.bossProvider.AddEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", this.onZombieAttackBegan);
                this.bossProvider.AddEventListener("EVT_ZOMBIE_WARNING_MODE_ENDED", this.onZombieAttackEnded);
            }

            // Include particles for upgrades (troop & vehicle)

            if ( this._troopsProvider != null ) {
                // Each finished troop or vehicle construction starts an XP particle burst. Both
                // listeners are removed again in OnDeactive.
                this._troopsProvider.AddEventListener( "EVT_HQ_TROOP_CONSTRUCTION_FINISHED", StartTroopUpgradeFX );
            }
            if ( this._hqInventoryProvider != null ) {
                this._hqInventoryProvider.AddEventListener( "EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", StartVehicleUpgradeFX );
            }

            // Switches the map into HQ mode only after the tiles exist, because the zoom in
            // setHqMap reads the tile layer's current scale.
            this.setHqMap();

            _commRoom.AddEventListener("EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE", this.OnRestoreCurrentScene);

            // Default state for the four navigation buttons. TutorialPanel.Check runs after it, so
            // a tutorial step's OnChangeTutorialStep can still hide or lock them.
            this.questsButton.gameObject.SetActive(true);
            NGUITools.BringForward(this.questsButton.gameObject);
            this.chatButton.gameObject.SetActive(true);
            NGUITools.BringForward(this.chatButton.gameObject);
            this.mapButton.gameObject.SetActive(true);
            NGUITools.BringForward(this.mapButton.gameObject);
            this.shopButton.gameObject.SetActive(true);
            NGUITools.BringForward(this.shopButton.gameObject);
            this.shopButton.GetComponent<UIColorState>().SetState(UIColorState.State.Unlock);

            TutorialPanel.Check(this, CmdTutoEventTutorialStart.TAG_SCENE_HQ);

            // A starter pack purchase rebuilds every vehicle tile through onBoughtStarterPack.
            this._promoPackProvider.AddEventListener("EVT_STARTER_PACK_BOUGHT", onBoughtStarterPack);
        }

        /// <summary>
        /// Puts the shared map into HQ look: map camera on, HQ shader on, territory islands hidden,
        /// fog of war off, map centred on the last known position. Each change has a counterpart in
        /// restoreHqMap.
        /// </summary>
        private void setHqMap() {
            //Map
            Map.Map.Instance.mapCamera.enabled = true;
            Map.Map.Instance.UseHqShader(true);
            MapLayerTerritoryIslands islands = Map.Map.Instance.getLayer<MapLayerTerritoryIslands>();
            islands.SetActive(false);
            islands.ShowNgui(false);

            // Zoom target is the map's initial orthographic size times 0.5625 (0.75 squared),
            // scaled by the tile layer's default scale over its current scale. With an initial
            // size of 8 and scale equal to the default, the size is 8 × 0.5625 = 4.5 before
            // conversion to a zoom. A layer scaled to twice its default halves that to 2.25.
            float zoom = Map.Map.Instance.ConvertOrthographicSizeToZoom(Map.Map.Instance.initialOrthographicSize*0.75f*0.75f*tileLayer.GetDefaultScale()/tileLayer.GetScale());
            Map.Map.Instance.ZoomMap (zoom, 0.5f);

            Map.Map.Instance.moveLayersTo(this._plugin.GetGameActor<Map.Location.ILocationProvider>().LastKnownPosition,0, false);

            Vector3 offset = Vector3.zero;
            // The HQ offset shader global is always zero here.
            Shader.SetGlobalVector("_HqOffset", offset);

            Map.FogOfWar.Instance.enabled = false;

            // Setting 0 first makes the fade start from fully transparent even if the interpolator
            // still held a value from an earlier visit. It then animates linearly toward alpha.
            this.hqGridAlpha.setTarget(0f);
            this.hqGridAlpha.setTarget(this.alpha, 0.5f, 0.25f, AnimatedInterpolationMode.Linear);

            if (QualityManager.IsLowQuality())
            {
                // Invoke finds the method by its name string, so renaming lowQualityDeactivateMap
                // would silently stop this call.
                Invoke("lowQualityDeactivateMap", 0.6f);
            }
        }

        /// <summary>
        /// Undoes setHqMap in roughly reverse order. The low-quality frame buffer is dropped first,
        /// then grid, camera, islands, shader, fog and LOD are restored. The map zooms back to
        /// SavedZoom and is repositioned two frames later by delayedMoveMap.
        /// </summary>
        private void restoreHqMap() {
            //Restore Map
            if (QualityManager.IsLowQuality())
            {
                lowQualityReactivateMap();
            }

            this.hqGridAlpha.setTarget(0f);


            Map.Map.Instance.mapCamera.enabled = false;

            Map.Map.Instance.getLayer<MapLayerTerritoryIslands>().SetActive(true);
            Map.Map.Instance.UseHqShader(false);
            Map.FogOfWar.Instance.enabled = true;
            // LOD updates are turned back on and the current level is applied at once, so the map
            // doesn't wait for the next LOD change to show the right detail.
            MapLodManager.PreventLodUpdate = false;
            MapLodManager.Instance.ApplyCurrentLevel();

            Map.Map.Instance.ZoomMap (SavedZoom, 0.5f);

            StartCoroutine(delayedMoveMap());
        }

        /// <summary>
        /// Low-quality path, run 0.6 seconds after setHqMap. It asks the controller to deactivate
        /// the map, then shows the CommRoom.snapshot texture on a black-cleared full-screen quad in
        /// place of the live map.
        /// </summary>
        private void lowQualityDeactivateMap() {
            this._plugin.DispatchEventToController("EVT_CTR_ACTIVATE_DEACTIVATE_MAP", new Map.MapActivationEvent(this, false, true));

            Map.Map.Instance.mapCamera.gameObject.SetActive(true);
            // The full-resolution camera copies the map camera's size, so the quad sized below
            // fills exactly what it sees.
            Map.Map.Instance.FullResolutionLayersCamera.orthographicSize = Map.Map.Instance.mapCamera.orthographicSize;
            Map.Map.Instance.FullResolutionLayersCamera.clearFlags = CameraClearFlags.SolidColor;
            Map.Map.Instance.FullResolutionLayersCamera.backgroundColor = Color.black;
            Map.Map.Instance.HqMapFrameBuffer.transform.position = Vector3.zero;
            Map.Map.Instance.HqMapFrameBuffer.GetComponent<MeshRenderer>().enabled = true;
            Map.Map.Instance.HqMapFrameBuffer.GetComponent<MeshRenderer>().material.mainTexture = CommRoom.snapshot;
            // Quad size is the map camera's view in world units: width = aspect × orthographicSize
            // × 2 and height = orthographicSize × 2. With aspect 1.5 and size 5 the scale is (15,
            // 10, 10).
            Map.Map.Instance.HqMapFrameBuffer.transform.localScale = new Vector3(Map.Map.Instance.mapCamera.aspect,1,1) * Map.Map.Instance.mapCamera.orthographicSize * 2;
            // The normal frame buffer quad is hidden while the snapshot quad stands in for it.
            // lowQualityReactivateMap shows it again.
            QualityManager.FrameBufferQuadTransform.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// Reverses lowQualityDeactivateMap. Each Unity object is tested first because it may
        /// already be destroyed by the time the scene is left. A destroyed object compares equal to
        /// null and converts to false.
        /// </summary>
        private void lowQualityReactivateMap() {
            this._plugin.DispatchEventToController("EVT_CTR_ACTIVATE_DEACTIVATE_MAP", new Map.MapActivationEvent(this, true, false));
            
            if(Map.Map.Instance.HqMapFrameBuffer != null) {
                Map.Map.Instance.HqMapFrameBuffer.GetComponent<MeshRenderer>().enabled = false;
            }

            if (Map.Map.Instance.FullResolutionLayersCamera)
            {
                Map.Map.Instance.FullResolutionLayersCamera.clearFlags = CameraClearFlags.Nothing;
            }

            if (QualityManager.FrameBufferQuadTransform)
            {
                QualityManager.FrameBufferQuadTransform.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Two frames are skipped before the map is positioned, giving the zoom started in
        /// restoreHqMap and the reactivated layers time to apply.
        /// </summary>
        private IEnumerator delayedMoveMap() {
            yield return null;
            yield return null;

            var mapLogic = this._plugin.GetGameActor<Map.IMapLogicProvider>();
            // Until the scout hint has been seen the map goes back to the player's last known
            // position. Otherwise it returns to the saved offset, or centres on the selected
            // territory if there is one.
            if ( !this._plugin.GetGameActor<Tutorial.IContextualHintProvider>().HasSeen("CONTEXTUAL_HINT_TAP_TO_SCOUT") ) {
                Map.Map.Instance.moveLayersTo(this._plugin.GetGameActor<Map.Location.ILocationProvider>().LastKnownPosition,0, false);
            }
            else if (mapLogic.SelectedTerritory == null) {
                // Target is the negated saved offset minus the map's world offset. A saved offset
                // of (2,0,1) with a world offset of (1,0,0) moves the layers to (-3,0,-1).
                Map.Map.Instance.moveLayersTo(-SavedOffsetFromInitialPosition - Map.Map.Instance.worldOffset,0.5f, false);
            }
            else {
                Map.Map.Instance.CenterOnLocation(mapLogic.SelectedTerritory.TerritoryCoord, true, Vector3.zero, false);
            }
        }

        private void OnChangeQuestsCollectableCount() {
            this.OnCheckQuestsNotification();
        }

        private void OnCheckQuestsNotification() {
            this.OnCheckQuestsNotification(false);
        }

        /// <summary>
        /// Updates the quests badge from the provider's collectable count. The badge hides at zero,
        /// and the label updates and bumps only when the count changed since the last check.
        /// </summary>
        private void OnCheckQuestsNotification(bool initialize) {
            if (this.questsProvider == null) {
                return;
            }

            int collectableCount = this.questsProvider.CollectableQuestsCount;

            if (collectableCount == 0) {
                this.questsButtonNotification.gameObject.SetActive(false);
            } else if (collectableCount != this.lastQuestsCollectableCount) {
                this.questsButtonNotification.gameObject.SetActive(true);
                this.questsButtonNotificationCount.text = collectableCount.ToString();
                this.questsButtonNotificationBumper.Bump ((initialize == false), true);
            }

            // Stored every time, zero included. Going from 0 back to 2 therefore counts as a
            // change and shows the badge again.
            this.lastQuestsCollectableCount = collectableCount;
        }


        public void OnChatUpdated() {
            this.OnCheckChatNotification();
        }

        private void OnCheckChatNotification() {
            this.OnCheckChatNotification(false);
        }

        /// <summary>
        /// The chat badge simply mirrors HasNewMessages on the global chat provider. There is no
        /// stored last value, so every chat event that arrives while messages are pending bumps the
        /// badge again.
        /// </summary>
        private void OnCheckChatNotification(bool initialize) {
            if (this._chatProvider == null) {
                return;
            }

            if ( ( this._chatProvider as Chat.IGlobalChatProvider ).HasNewMessages == false ) {
                this.chatButtonNotification.gameObject.SetActive(false);
            } else  {
                this.chatButtonNotification.gameObject.SetActive(true);
                this.chatButtonNotificationBumper.Bump ((initialize == false), false);
            }
        }

        

        private void OnVehiclesUnlockedNumberChanged() {
            this.OnVehiclesUnlockedNumberChanged(false);
        }

        /// <summary>
        /// The shop badge shows the count of purchasable vehicles, or hides at zero. Like the chat
        /// badge, it bumps on every change event while the count is nonzero.
        /// </summary>
        private void OnVehiclesUnlockedNumberChanged(bool initialize) {
            IHQShopProvider provider = this._hqShopProvider;
            int number = provider.AllPurchasableVehiclesCount;
            if (number == 0) {
                this.shopNotification.gameObject.SetActive(false);
            } else {
                this.shopNotification.gameObject.SetActive(true);
                this.shopNotification.GetComponentInChildren<UILabel>().text = number.ToString();
                this.shopNotificationBumper.Bump ((initialize == false), true);
            }
        }

        /// <summary>
        /// Runs for both zombie warnings and boss runway mode. A tile being placed for purchase is
        /// cancelled first, so a half-finished buy doesn't stay on the grid while input is locked.
        /// </summary>
        private void onZombieAttackBegan() {
            if (this.tileLayer != null) {
                if ( this.tileLayer.GetSelectedTile() != null && this.tileLayer.IsBuyMode() ) {
                    HQTileUI tileUI = (HQTileUI)this.tileLayer.GetSelectedTile().GetData();
                    tileUI.OnTouchCancel(null);
                }
                // Tile input stays off until onZombieAttackEnded or an OnChangeState to active
                // turns it back on.
                this.GetTileLayer().SetAllowInputs(false);
            }
        }

        private void onZombieAttackEnded() {
            if (this.GetTileLayer() != null) {
                this.GetTileLayer().SetAllowInputs(true);
            }
        }

        /// <summary>
        /// Handler for a finished vehicle construction. Events that aren't HQEvent are ignored. The
        /// burst has one XP particle per point of the vehicle's XpGains and starts from that
        /// vehicle.
        /// </summary>
        private void StartVehicleUpgradeFX( IEventData eventData )
        {
            HQEvent evt = eventData as HQEvent;
            if( evt == null ) return;

            Debug.Log( "StartVehicleUpgradeFX: " + evt.Vehicle.PurchasableName );

            Soldera.Map.Particles.ParticleEvent _particleEvent = new Soldera.Map.Particles.ParticleEvent();
            _particleEvent.ParticleType = Soldera.Map.Particles.SolderaParticleType.XP;
            _particleEvent.ParticlesCount = evt.Vehicle.XpGains;
            _particleEvent.SourceEntity = evt.Vehicle;
            this.frontDispatcher.DispatchEvent( "EVT_CTRL_PARTICLE_START_NEW_SYSTEM", _particleEvent );
        }

        /// <summary>
        /// Handler for a finished troop construction. The particle count comes from the troop's
        /// XpGains, but the burst starts from the owned TROOPS_RECRUITMENT vehicle instead of from
        /// the troop.
        /// </summary>
        private void StartTroopUpgradeFX( IEventData eventData )
        {
            TroopEvent evt = eventData as TroopEvent;
            if( evt == null ) return;

            Soldera.Map.Particles.ParticleEvent _particleEvent = new Soldera.Map.Particles.ParticleEvent();
            _particleEvent.ParticleType = Soldera.Map.Particles.SolderaParticleType.XP;
            _particleEvent.ParticlesCount = evt.Troop.XpGains;
            _particleEvent.SourceEntity = this._hqInventoryProvider.GetOwnedVehicle( VehicleType.TROOPS_RECRUITMENT );
            this.frontDispatcher.DispatchEvent( "EVT_CTRL_PARTICLE_START_NEW_SYSTEM", _particleEvent );
        }

        public TileLayer GetTileLayer() {
            return this.tileLayer;
        }

        /// <summary>
        /// Empties the tile layer. It does nothing if OnActive has not found a layer yet.
        /// </summary>
        public void OnUnloadVehicles() {
            if (this.GetTileLayer() == null) {
                return;
            }
            this.GetTileLayer().Clean();
        }

        /// <summary>
        /// Full rebuild: existing tiles are cleared first, so calling it again (for example after a
        /// starter pack purchase) doesn't create duplicates. A null vehicle list leaves the grid
        /// empty.
        /// </summary>
        public void OnLoadVehicles() {
            this.OnUnloadVehicles();

            IHQInventoryProvider provider = this._hqInventoryProvider;
            List<IVehicleOwned> vehicles = provider.AllOwnedVehicles;

            if (vehicles == null) {
                return;
            }

            foreach (IVehicleOwned vehicle in vehicles) {
                this.PlaceVehicle(vehicle);
            }
        }

        /// <summary>
        /// Instantiates an HQTileUI prefab, binds the vehicle to it and creates a tile at the
        /// vehicle's grid coordinate. Returns the tile so callers such as BuyVehicle can change its
        /// state.
        /// </summary>
        public Tile PlaceVehicle(IVehicle vehicle) {
            GameObject gameObject = MonoBehaviour.Instantiate(Resources.Load("Prefabs/HQ/HQTileUI")) as GameObject;
            HQTileUI tileUI = gameObject.transform.GetComponent<HQTileUI>();

            // A coordinate of (0,0) means the vehicle has no position yet, and it gets the layer's
            // next placement index. RV vehicles are the exception and keep (0,0). A vehicle at
            // column 0, row 3 keeps its coordinate.
            if (vehicle.GridCoord.column == 0) {
                if (vehicle.GridCoord.row == 0 && vehicle.VehicleType != VehicleType.RV) {
                    Index placementIndex = this.GetTileLayer().GetTilePlacementIndex();
                    vehicle.SetGridCoord(placementIndex.column, placementIndex.row);
                }
            }

            tileUI.SetVehicle(vehicle);
            // The tile is created at the coordinate read back from tileUI after SetVehicle, which
            // includes any placement index given just above.
            Tile tile = this.GetTileLayer().CreateTileAtIndex(tileUI.GetVehicle().GridCoord);
            tile.SetData(tileUI);

            // Only owned vehicles decide whether their tile can be moved. For any other IVehicle
            // the tile keeps the layer's default.
            IVehicleOwned vehicleOwned = vehicle as IVehicleOwned;
            if (vehicleOwned != null) {
                tile.SetMovable(vehicleOwned.IsMovableOnGrid);
            }
            tileUI.SetParent(tile.transform);
            tileUI.SetPosition(Vector3.zero);
            tileUI.SetScale(1.0f);
            NGUITools.BringForward(tileUI.gameObject);

            return tile;
        }

        /// <summary>
        /// Linear search by reference equality over all tiles. Returns null when no tile holds this
        /// exact vehicle object.
        /// </summary>
        public Tile GetVehicleTile(IVehicle vehicle) {
            foreach (Tile tile in this.GetTileLayer().GetTiles()) {
                HQTileUI tileUI = (HQTileUI)tile.GetData();
                IVehicleOwned vehicleOwned = (IVehicleOwned)tileUI.GetVehicle();
                if (vehicleOwned == vehicle) {
                    return tile;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a tile for a vehicle being bought and puts it at the layer's placement index in Buy
        /// mode with its buy buttons shown. It is selected so the player can drag it before
        /// confirming.
        /// </summary>
        public void BuyVehicle(IVehicle vehicle) {
            Tile tile = this.PlaceVehicle(vehicle);
            Index index = this.GetTileLayer().GetTilePlacementIndex();
            tile.SetPosition(this.GetTileLayer().GetTilePosition(index));
            tile.SetState(SOLDERA.Tile.Tile.State.Move);
            HQTileUI tileUI = (HQTileUI)tile.GetData();
            tileUI.ShowBuyButtons(true);

            this.GetTileLayer().SetSelectedTile(tile);
            // The selected tile's state is Place when IsPlaceable() returns false and Move when it
            // returns true.
            this.GetTileLayer().GetSelectedTile().SetState((!this.GetTileLayer().GetSelectedTile().IsPlaceable()) ? SOLDERA.Tile.Tile.State.Place : SOLDERA.Tile.Tile.State.Move);
            this.GetTileLayer().GetSelectedTile().SetMode(SOLDERA.Tile.Tile.Mode.Buy);

            // Production bubbles are hidden while a purchase is being placed. ShowBubbles brings
            // them back through each tile's production handler.
            this.HideBubbles();

            TutorialPanel.Check(this);
        }

        public void HideBubbles() {
            foreach (Tile tile in this.GetTileLayer().GetTiles()) {
                HQTileUI tileUI = (HQTileUI)tile.GetData();
                tileUI.GetBubble().gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Bubbles aren't simply switched on. Each tile re-runs its production-changed handler, so
        /// a bubble comes back only where that handler shows it.
        /// </summary>
        public void ShowBubbles() {
            foreach (Tile tile in this.GetTileLayer().GetTiles()) {
                HQTileUI tileUI = (HQTileUI)tile.GetData();
                tileUI.OnProductionToCollectChanged(tileUI.GetVehicle());
            }
        }

        /// <summary>
        /// On Escape while the HQ is the current scene, the first matching case wins. The quit
        /// alert shows during an unfinished linear tutorial. Open popups or bubbles make Escape do
        /// nothing here. Open side panels get their flags cleared. Otherwise the map scene is
        /// loaded.
        /// </summary>
        void Update() {
            if( Input.GetKeyDown( KeyCode.Escape ) && SceneManager.GetInstance().GetCurrentScene() == SceneType.SceneTypeHQ ) {
                if( this.tutoLinearProvider != null && !this.tutoLinearProvider.LinearIsComplete && this.localizer != null )
                {
                    // Display an alert when player click "Escape" button during the tutorial/gap
                    EtceteraAndroidManager.alertButtonClickedEvent += onAlertTouch;
                    // onAlertTouch is subscribed before the alert appears and unsubscribes itself
                    // once a button is handled.
                    EtceteraAndroid.showAlert(
                        this.localizer.GetLocalizedText("POPUP_QUIT_ZZ_TITLE", "QUIT ZOMBIE ZONE"),
                        this.localizer.GetLocalizedText("LABEL_QUIT_ZZ", "Do you really want to quit Zombie Zone?"),
                        this.localizer.GetLocalizedText("BUTTON_YES", "YES"),
                        this.localizer.GetLocalizedText("BUTTON_NO", "NO")
                    );
                }
                else if( PopupManager.GetInstance().GetPopups() != null && PopupManager.GetInstance().GetPopups().Count > 0 ) {
                    return;
                }
                else if( BubbleManager.GetInstance().GetBubbles() != null && BubbleManager.GetInstance().GetBubbles().Count > 0 ) {
                    return;
                }
                else if( MapLeftMenuUI.IsSidePanelOpened() ) {
                    // Clearing these static flags is how the side panels get closed from here. No
                    // panel method is called.
                    MapLeftMenuUI.isQuestPanelOpened = false;
                    MapLeftMenuUI.isActivitesPanelOpened = false;
                    MapLeftMenuUI.isBuildingsPanelOpened = false;
                    MapLeftMenuUI.isChatPanelOpened = false;
                    MapLeftMenuUI.isSectorPanelOpened = false;
                }
                else {
                    this.OnTouchMap( null );
                }
                // The Escape frame returns before the shader update, so the grid globals and
                // HqUpdate skip that one frame.
                return;
            }

            // The grid opacity and visibility go to global shader values each frame. HqUpdate runs
            // before ShowHqGrid is reset, so the flag set for this frame has already been written
            // to the shader.
            Shader.SetGlobalFloat("_HqAlpha", hqGridAlpha.value);
            Shader.SetGlobalFloat("_ShowHqGrid", ShowHqGrid ? 1 : 0 );

            Map.Map.Instance.HqUpdate();
            ShowHqGrid = false;
        }

        /// <summary>
        /// Compares the pressed button label with the localized YES text. A match sends the app
        /// task to the background through the current Android activity.
        /// </summary>
        private void onAlertTouch(string button)
        {
            if( this.localizer != null )
            {
                if( button.CompareTo(this.localizer.GetLocalizedText("BUTTON_YES")) == 0 ) {
                    using(AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")) {
                        currentActivity.Call<bool>("moveTaskToBack", true);
                    }
                }
                EtceteraAndroidManager.alertButtonClickedEvent -= onAlertTouch;
            }
        }

        /// <summary>
        /// Any popup appearing closes the contextual menu, so menu buttons can't be pressed behind
        /// a popup.
        /// </summary>
        public void OnAppearPopup(Popup popup) {
            this.UnloadContextualMenu();
        }

        /// <summary>
        /// Once the last popup closes, the menu reopens for the tile that is still selected, and
        /// the tutorial gets a chance to start on the vehicle-constructed tag.
        /// </summary>
        public void OnDisappearPopup(Popup popup) {
            if( PopupManager.GetInstance().GetPopups().Count == 0 ) {
                if( this.GetTileLayer().GetSelectedTile() != null ) {
                    this.LoadContextualMenu(this.GetTileLayer().GetSelectedTile());
                } 
                TutorialPanel.Check( null, CmdTutoEventTutorialStart.TAG_VEHICLE_CONSTRUCTED );
            }
        }

        /// <summary>
        /// The menu's data is the Tile it was loaded for, or null when no menu is bound.
        /// </summary>
        public Tile GetContextualMenuTile() {
            if (this.menuContextual.GetData() == null) {
                return null;
            }
            return (Tile)this.menuContextual.GetData();
        }

        public HQTileUI GetContextualMenuHQTileUI() {
            Tile tile = this.GetContextualMenuTile();
            if (tile == null) {
                return null;
            }
            return (HQTileUI)tile.GetData();
        }

        public void LoadContextualMenu(Tile tile) {
            this.LoadContextualMenu(tile, false);
        }

        /// <summary>
        /// Fills and shows the contextual menu for a tile, or toggles it closed. With isRefresh the
        /// buttons are rebuilt in place without another Show animation.
        /// </summary>
        public void LoadContextualMenu(Tile tile, bool isRefresh) {
            // Calls that arrive while the menu is animating are dropped. The appear and disappear
            // callbacks below compare the selection afterwards and catch up.
            if (tile == null || this.menuContextual.IsAnimating()) {
                return;
            }

            // If a menu is already bound and this is not a refresh, the call closes it instead.
            // Unload stores the new tile as data, and OnMenuContextualDidDisappear reopens the
            // menu for whatever tile is selected by then.
            if (this.menuContextual.GetData() == null || isRefresh) {
                HQTileUI tileUI = (HQTileUI)tile.GetData();
                if (tileUI == null) {
                    return;
                }

                // Only owned vehicles get a menu. A tile holding any other vehicle, or no vehicle,
                // leaves the menu unchanged.
                IVehicleOwned vehicle = tileUI.GetVehicle() as IVehicleOwned;
                if (vehicle == null) {
                    return;
                }

                ITroop troop = tileUI.GetTroopUnderConstruction();

                this.infoButton.gameObject.SetActive(true);

                // Collect shows only for currency producers with something to collect. Its icon
                // follows the unique currency type of the vehicle's max stock. A type not matched
                // below keeps the previous icon.
                if (vehicle.IsCurrenciesProducer && vehicle.ProductionValueToCollect > 0) {
                    this.collectButton.gameObject.SetActive(true);

                    UISprite collectIcon = this.collectButton.transform.FindChild("Icon").GetComponentInChildren<UISprite>();
                    if (vehicle.MaxCurrenciesStock.GetUniqueItemCurrencyType() == CurrencyType.TROOP_CURRENCY) {
                        collectIcon.spriteName = "icon_tc";
                    } else if (vehicle.MaxCurrenciesStock.GetUniqueItemCurrencyType() == CurrencyType.CONSTRUCTION_CURRENCY_1) {
                        collectIcon.spriteName = "icon_cc1";
                    } else if (vehicle.MaxCurrenciesStock.GetUniqueItemCurrencyType() == CurrencyType.CONSTRUCTION_CURRENCY_2) {
                        collectIcon.spriteName = "icon_cc2";
                    } else if (vehicle.MaxCurrenciesStock.GetUniqueItemCurrencyType() == CurrencyType.CONSTRUCTION_CURRENCY_3) {
                        collectIcon.spriteName = "icon_cc3";
                    }

                    // A vehicle that has production but can't collect right now turns every color
                    // state of the button red. The button stays visible and keeps receiving taps.
                    Color collectColor = Color.white;
                    if (!vehicle.CanCollect) {
                        collectColor = Color.red;
                    }

                    this.collectButton.GetComponent<UIButton>().defaultColor = collectColor;
                    this.collectButton.GetComponent<UIButton>().hover = collectColor;
                    this.collectButton.GetComponent<UIButton>().pressed = collectColor;
                    this.collectButton.GetComponent<UIButton>().disabledColor = collectColor;

                } else {
                    this.collectButton.gameObject.SetActive(false);
                }

                // Locate is offered only for scout and troop transport vehicles, and only while
                // they are travelling.
                if (vehicle.VehicleType == VehicleType.SCOUT || vehicle.VehicleType == VehicleType.TROOPS_TRANSPORT) {
                    this.locateButton.gameObject.SetActive(vehicle.IsTravelling);
                } else {
                    this.locateButton.gameObject.SetActive(false);
                }

                // The faction button needs a FACTION vehicle that has an active level.
                if (vehicle.VehicleType == VehicleType.FACTION && vehicle.ActiveLevel != null) {
                    this.factionButton.gameObject.SetActive(true);
                } else {
                    this.factionButton.gameObject.SetActive(false);
                }

                // This is the base layout for a travelling vehicle: its travel can be cancelled
                // or accelerated. The nested block below overrides it when the vehicle is under
                // construction, so construction wins if both flags are set. The price label is
                // filled in both cases.
                if (vehicle.IsTravelling || vehicle.IsUnderConstruction) {
                    this.cancelButton.gameObject.SetActive(true);
                    this.upgradeButton.gameObject.SetActive(vehicle.HasNextLevel);
                    this.accelerateButton.gameObject.SetActive(true);
                    this.upgradeTroopsButton.gameObject.SetActive(false);

                    if (vehicle.IsUnderConstruction) {
                        this.cancelButton.gameObject.SetActive(true);
                        this.upgradeButton.gameObject.SetActive(false);
                        this.accelerateButton.gameObject.SetActive(true);
                        this.upgradeTroopsButton.gameObject.SetActive(false);
                    }


                    UILabel accelerationPriceText = this.accelerateButton.transform.FindChild("Price").GetComponent<UILabel>();
                    // The price is cast to int before Math.Abs, so the fraction is dropped and a
                    // negative value shows as its magnitude. A value of -12.7 becomes -12 and is
                    // displayed as "12".
                    accelerationPriceText.text = Math.Abs((int)vehicle.AccelerationPrice.Value).ToString();

                } else if ( troop != null && troop.IsUnderConstruction ) {
                    this.cancelButton.gameObject.SetActive(true);
                    this.upgradeButton.gameObject.SetActive(false);

                    this.accelerateButton.gameObject.SetActive(true);
                    UILabel accelerationPriceText = this.accelerateButton.transform.FindChild("Price").GetComponent<UILabel>();
                    accelerationPriceText.text = Math.Abs((int)troop.AccelerationPrice.Value).ToString();

                    this.upgradeTroopsButton.gameObject.SetActive(false);
                } else {
                    this.cancelButton.gameObject.SetActive(false);
                    // The idle vehicle case: no cancel or accelerate, upgrade only if a next level
                    // exists, and troop upgrades only on the recruitment vehicle.
                    if (vehicle.HasNextLevel) {
                        this.upgradeButton.gameObject.SetActive(true);
                    } else {
                        this.upgradeButton.gameObject.SetActive(false);
                    }

                    this.accelerateButton.gameObject.SetActive(false);

                    if (vehicle.VehicleType == VehicleType.TROOPS_RECRUITMENT) {
                        this.upgradeTroopsButton.gameObject.SetActive(true);
                    } else {
                        this.upgradeTroopsButton.gameObject.SetActive(false);
                    }
                }

                // A refresh changes the buttons on a menu already on screen, so the Show animation
                // is skipped.
                if( !isRefresh ) {
                    this.menuContextual.Show();
                }

                // The tile is stored as menu data in both cases. GetContextualMenuTile and the
                // touch handlers read it to find their vehicle.
                this.menuContextual.SetData(tile);
            } else {
                this.UnloadContextualMenu(tile);
            }
        }

        /// <summary>
        /// Does nothing when no menu is bound, which avoids starting a Hide animation on an empty
        /// menu.
        /// </summary>
        public void UnloadContextualMenu() {
            if (this.menuContextual.GetData() == null) {
                return;
            }

            this.UnloadContextualMenu(null);
        }

        /// <summary>
        /// Stores the given tile (or null) as data and starts the hide animation. It does nothing
        /// while an animation is running.
        /// </summary>
        public void UnloadContextualMenu(Tile tile) {
            if (this.menuContextual.IsAnimating()) {
                return;
            }

            this.menuContextual.SetData(tile);
            this.menuContextual.Hide();
        }

        private void OnMenuContextualWillAppear(UIMenuContextual menu) {
        }

        /// <summary>
        /// When the show animation ends, the menu closes if nothing is selected anymore. If another
        /// tile was selected during the animation, LoadContextualMenu runs, and since data is set
        /// it closes the menu so the disappear callback can reopen it for the new tile.
        /// </summary>
        private void OnMenuContextualDidAppear(UIMenuContextual menu) {
            if (this.GetTileLayer().GetSelectedTile() == null) {
                this.UnloadContextualMenu();
            } else if (this.GetTileLayer().GetSelectedTile() != menu.GetData()) {
                this.LoadContextualMenu(this.GetTileLayer().GetSelectedTile());
            }
        }

        private void OnMenuContextualWillDisappear(UIMenuContextual menu) {
        }

        /// <summary>
        /// After hiding, data is cleared and the menu reopens for the selected tile unless a popup
        /// is open. That is how a tap on a second tile swaps the menu: close, then reopen.
        /// </summary>
        private void OnMenuContextualDidDisappear(UIMenuContextual menu) {
            if (this.GetTileLayer() == null) {
                return;
            }

            Tile selectedTile = this.GetTileLayer().GetSelectedTile();
            this.menuContextual.SetData(null);
            if( selectedTile != null && PopupManager.GetInstance().GetPopups().Count == 0 ) {
                this.LoadContextualMenu(selectedTile);
            }
        }

        /// <summary>
        /// This handler and the other contextual button handlers first hide the contextual hint
        /// header. Most then do nothing during a zombie warning or when no menu tile is bound.
        /// </summary>
        public void OnTouchInfo(Transform transform) {
            UIContextualHintHeader.Hide();

            if (this.zombieAttackProvider.IsInWarningMode) {
                return;
            }

            HQTileUI tileUI = this.GetContextualMenuHQTileUI();
            if (tileUI == null) {
                return;
            }
            IVehicleOwned vehicle = (IVehicleOwned)tileUI.GetVehicle();

            PopupVehicleInfo popup = PopupManager.GetInstance().CreatePopupVehicleInfo(vehicle);
            popup.OnCancel = OnTouchPopupCancel;
        }

        public void OnTouchLocate(Transform transform) {
            UIContextualHintHeader.Hide();

            if ( this.zombieAttackProvider.IsInWarningMode ) {
                return;
            }

            HQTileUI tileUI = this.GetContextualMenuHQTileUI();
            if (tileUI == null) {
                return;
            }
            IVehicleOwned vehicle = (IVehicleOwned)tileUI.GetVehicle();

            // The shared hqEvent carries the vehicle to the map controller, which selects its
            // territory before the map scene loads.
            hqEvent.Vehicle = vehicle;
            frontDispatcher.DispatchEvent("EVT_MAP_CTRL_SELECT_TERRITORY", hqEvent);

            SceneManager.GetInstance().LoadScene(SceneType.SceneTypeMap);
        }

        public void OnTouchFaction(Transform transform) {
            UIContextualHintHeader.Hide();

            if (this.zombieAttackProvider.IsInWarningMode) {
                return;
            }

            HQTileUI tileUI = this.GetContextualMenuHQTileUI();
            if (tileUI == null) {
                return;
            }
            // The tile lookup only acts as a guard. The faction popup itself takes no vehicle.
            PopupManager.GetInstance().CreatePopupUserFaction();

        }

        /// <summary>
        /// Cancels the first thing that applies, in this order: vehicle construction (after a
        /// confirm popup), vehicle travel (at once), or a troop upgrade at this vehicle (at once).
        /// </summary>
        public void OnTouchCancel(Transform transform) {
            UIContextualHintHeader.Hide();

            if (this.zombieAttackProvider.IsInWarningMode) {
                return;
            }

            HQTileUI tileUI = this.GetContextualMenuHQTileUI();
            if (tileUI == null) {
                return;
            }

            IVehicleOwned vehicle = (IVehicleOwned)tileUI.GetVehicle();
            ITroop troop = tileUI.GetTroopUnderConstruction();

            IHQInventoryProvider provider = this._hqInventoryProvider;
            ITroopLogicProvider troopProvider = this._troopsProvider;

            if ( vehicle.IsUnderConstruction ) {
                vehicleToCancel = vehicle;
                PopupQuestion popup = PopupManager.GetInstance().CreatePopupQuestion(
                    this.localizer.GetLocalizedText("TITLE_CANCEL_UPGRADE", "Cancel this upgrade ?"),
                    this.localizer.GetLocalizedText("LABEL_CANCEL_UPGRADE", "Are you sure you want to cancel this upgrade ? You will only get back half of your spendings."),
                    this.localizer.GetLocalizedText("BUTTON_NO", "NO"),
                    this.localizer.GetLocalizedText("BUTTON_YES", "YES")
                );
                // The popup is created with NO as its first button and YES as its second. OnYes
                // confirms the cancel, and both OnNo and OnCancel forget the pending vehicle.
                popup.OnYes += onDidConfirmCancel;
                popup.OnNo  += onDidTouchNo;
                popup.OnCancel += onDidTouchNo;
            }
            else if ( vehicle.IsTravelling ) {
                provider.CancelTravel(vehicle);
            }
            else if ( troop != null && troop.IsUnderConstruction ) {
                troopProvider.CancelUpgrade(troop, null);
            }
        }

        private void onDidTouchNo(Popup popup)
        {
            if(null == popup) return;
            vehicleToCancel = null;
            popup.Hide();
        }

        private void onDidConfirmCancel(Popup popup)
        {
            if(null == popup) return;
            if(vehicleToCancel == null) return;

            // The level index is read before CancelConstruction, so the check below uses the level
            // the vehicle had when the player confirmed.
            int vehicleToCancelLevelIndex = vehicleToCancel.LevelIndex;
            IHQInventoryProvider provider = this._hqInventoryProvider;
            // When the provider accepts the cancel and the vehicle was at level index 0, its tile
            // is also taken off the grid. The menu is closed first and the layer neutralized so
            // nothing points at the removed tile.
            if( provider.CancelConstruction(vehicleToCancel, this.actionPurchaseListener) && vehicleToCancelLevelIndex == 0 ) {
                

                this.UnloadContextualMenu();
                Tile tile = this.GetVehicleTile(vehicleToCancel);
                this.GetTileLayer().Neutralize();
                tile.RemoveFromParent();
            }

            vehicleToCancel = null;
            popup.Hide();
        }

        public void OnTouchAccelerate(Transform transform) {
            UIContextualHintHeader.Hide();

            if (this.zombieAttackProvider.IsInWarningMode) {
                return;
            }

            HQTileUI tileUI = this.GetContextualMenuHQTileUI();
            if (tileUI == null) {
                return;
            }

            IVehicleOwned vehicle = (IVehicleOwned)tileUI.GetVehicle();
            ITroop troop = tileUI.GetTroopUnderConstruction();

            // Vehicle travel or construction is accelerated ahead of a troop upgrade. The troop is
            // used only when the vehicle itself is idle.
            if ( vehicle.IsTravelling || vehicle.IsUnderConstruction ) {
                OnAccelerate(vehicle);
            }
            else if ( troop != null && troop.IsUnderConstruction ) {
                OnAccelerate(tileUI.GetTroopUnderConstruction());
            }
        }

        /// <summary>
        /// Opens an accelerate popup with a title and a message built from the purchasable's name.
        /// OnTouchAccelerateOk receives the popup back when it is confirmed.
        /// </summary>
        public void OnAccelerate(IPurchasable purchasable) {
            String title = this.localizer.GetLocalizedText("POPUP_ACCELERATE_TITLE", "Accelerate");
            String message = this.localizer.GetLocalizedText("POPUP_ACCELERATE_MESSAGE", new String[] { purchasable.PurchasableName }, "Accelerate {0}");
            PopupAccelerate popup = PopupManager.GetInstance().CreatePopupAccelerate(title, message, purchasable);
            popup.OnOk = OnTouchAccelerateOk;
        }

        /// <summary>
        /// Picks the call from the runtime type of the popup's data. An owned vehicle gets travel
        /// or construction acceleration depending on IsTravelling, and a troop gets upgrade
        /// acceleration. Any other data type does nothing.
        /// </summary>
        public void OnTouchAccelerateOk( Popup popup ) {
            UIContextualHintHeader.Hide();

            if( popup.GetData() is IVehicleOwned ) {
                this.actionPurchaseListener.SetPopup( popup );

                IVehicleOwned vehicle = (IVehicleOwned)popup.GetData();
                IHQInventoryProvider provider = this._hqInventoryProvider;
                if ( vehicle.IsTravelling == true ) {
                    provider.AccelerateTravel( vehicle, this.actionPurchaseListener );
                } else {
                    provider.AccelerateConstruction( vehicle, this.actionPurchaseListener );
                }
            }
            else if ( popup.GetData() is ITroop ) {
                this.actionPurchaseListener.SetPopup( popup );

                ITroop troop = (ITroop)popup.GetData();
                ITroopLogicProvider provider = this._troopsProvider;
                provider.AccelerateUpgrade( troop, this.actionPurchaseListener );
            }
        }

        public void OnTouchQuests(Transform transform) {
            UIContextualHintHeader.Hide();

            if (this.zombieAttackProvider.IsInWarningMode) {
                return;
            }
            // Quests, chat and shop are blocked while a tile is being placed for purchase.
            // Otherwise the layer is neutralized and the menu closed before the panel opens.
            if (this.GetTileLayer().IsBuyMode() == true) {
                return;
            }

            this.GetTileLayer().Neutralize();
            this.UnloadContextualMenu();
            MapManagerProvider.MapUIManagers.GetComponent<MapLeftMenuUI>().OnQuestsButton();
        }

        public void OnTouchChat(Transform transform) {
            UIContextualHintHeader.Hide();

            if (this.zombieAttackProvider.IsInWarningMode) {
                return;
            }
            if (this.GetTileLayer().IsBuyMode() == true) {
                return;
            }

            this.GetTileLayer().Neutralize();
            this.UnloadContextualMenu();
            MapManagerProvider.MapUIManagers.GetComponent<MapLeftMenuUI>().OnChatButton();
        }

        public void OnTouchShop(Transform transform) {
            UIContextualHintHeader.Hide();

            if (this.zombieAttackProvider.IsInWarningMode) {
                return;
            }
            if (this.GetTileLayer().IsBuyMode() == true) {
                return;
            }

            this.GetTileLayer().Neutralize();
            this.UnloadContextualMenu();
            OpenVehicleShop( null );
        }

        /// <summary>
        /// Opens the vehicle shop only when none is already open, then brings the header camera
        /// forward.
        /// </summary>
        public void OpenVehicleShop( object data ) {
            if( PopupManager.GetInstance().GetPopup<PopupVehicleShop>() != null ) {
                return;
            }
            PopupManager.GetInstance().CreatePopupVehicleShop( data );
            HeaderManager.GetInstance().BringCameraForward();
        }

        public void OnTouchUpgrade(Transform transform) {
            UIContextualHintHeader.Hide();

            if (this.zombieAttackProvider.IsInWarningMode) {
                return;
            }

            HQTileUI tileUI = this.GetContextualMenuHQTileUI();
            if (tileUI == null) {
                return;
            }
            IVehicleOwned vehicle = (IVehicleOwned)tileUI.GetVehicle();

            // Opens the upgrade popup for the menu's vehicle. Confirming calls
            // OnTouchVehicleUpgradeOk and cancelling only hides the hint header.
            PopupVehicleUpgrade popup = PopupManager.GetInstance().CreatePopupVehicleUpgrade(vehicle);
            popup.OnUpgrade = OnTouchVehicleUpgradeOk;
            popup.OnCancel = OnTouchPopupCancel;
        }

        public void OnTouchVehicleUpgradeOk( Popup popup ) {
            UIContextualHintHeader.Hide();

            // The vehicle comes from the layer's selected tile, not from the menu data, so the
            // upgrade targets whatever is selected when the popup is confirmed.
            HQTileUI tileUI = (HQTileUI) this.GetTileLayer().GetSelectedTile().GetData();
            IVehicle vehicle = tileUI.GetVehicle();

            this.actionPurchaseListener.SetPopup( popup );
            
            IHQInventoryProvider provider = this._hqInventoryProvider;
            provider.UpgradeVehicleToNextLevel( (IVehicleOwned) vehicle, this.actionPurchaseListener );
        }

        /// <summary>
        /// Unlike the handlers above, collect and troop upgrade have no zombie warning check. They
        /// only need a bound menu tile.
        /// </summary>
        public void OnTouchCollect(Transform transform) {
            UIContextualHintHeader.Hide();

            HQTileUI tileUI = this.GetContextualMenuHQTileUI();
            if (tileUI == null) {
                return;
            }
            IVehicle vehicle = tileUI.GetVehicle();

            IHQInventoryProvider provider = this._hqInventoryProvider;
            provider.CollectVehicleProduction((IVehicleOwned) vehicle);
        }

        public void OnTouchUpgradeTroops(Transform transform) {
            UIContextualHintHeader.Hide();

            HQTileUI tileUI = this.GetContextualMenuHQTileUI();
            if (tileUI == null) {
                return;
            }

            PopupTroopsUpgrade popup = PopupManager.GetInstance().CreatePopupTroopsUpgrade();
            popup.OnCancel = OnTouchPopupCancel;
        }

        /// <summary>
        /// Loads the map scene. Escape in Update uses this too, passing null for the transform.
        /// </summary>
        public void OnTouchMap(Transform transform) {
            UIContextualHintHeader.Hide();

            if (this.zombieAttackProvider.IsInWarningMode) {
                return;
            }

            SceneManager.GetInstance().LoadScene(SceneType.SceneTypeMap);
        }

        public void OnTouchPopupCancel( Popup popup ) {
            UIContextualHintHeader.Hide();
        }

        /// <summary>
        /// Quests and chat panels are disposed, then the menu loads for the tile, which is brought
        /// forward and bumped. A tap sound plays and the tile index is logged.
        /// </summary>
        public void OnSelectTile(Tile tile) {
            QuestsPanelUI.Dispose();
            ChatPanelUI.Dispose();

            this.LoadContextualMenu(tile);
            HQTileUI tileUI = (HQTileUI)tile.GetData();
            NGUITools.BringForward(tileUI.gameObject);
            tileUI.Bump();

            SoundFxManager.Instance.PlaySound(SoundIds.TAP_ZONE_DEFAULT);

            Debug.Log("Tile: (" + tile.GetIndex().column + ", " + tile.GetIndex().row + ")");
        }

        /// <summary>
        /// The menu closes only when the deselection leaves nothing selected. Switching to another
        /// tile is handled by OnSelectTile and the menu callbacks.
        /// </summary>
        public void OnDeselectTile(Tile tile, Tile select) {
            if (select == null) {
                this.UnloadContextualMenu();
            }
        }

        /// <summary>
        /// Move, place and restore all copy the tile's index back into the owned vehicle's
        /// GridCoord, so the vehicle data always matches where its tile sits.
        /// </summary>
        public void OnMoveTile(Tile tile) {
            HQTileUI tileUI = (HQTileUI)tile.GetData();
            IVehicleOwned vehicleOwned = tileUI.GetVehicle() as IVehicleOwned;
            if (vehicleOwned != null) {
                vehicleOwned.GridCoord = tile.GetIndex();
            }
        }

        public void OnPlaceTile(Tile tile) {
            HQTileUI tileUI = (HQTileUI)tile.GetData();
            IVehicleOwned vehicleOwned = tileUI.GetVehicle() as IVehicleOwned;
            if (vehicleOwned != null) {
                vehicleOwned.GridCoord = tile.GetIndex();
            }
            SoundFxManager.Instance.PlaySound(SoundIds.TAP_BUTTON_DEFAULT);
        }

        public void OnRestoreTile(Tile tile) {
            HQTileUI tileUI = (HQTileUI)tile.GetData();
            IVehicleOwned vehicleOwned = tileUI.GetVehicle() as IVehicleOwned;
            if (vehicleOwned != null) {
                vehicleOwned.GridCoord = tile.GetIndex();
            }
        }

        /// <summary>
        /// Tap, pan and pinch on the layer are part of the listener interface but need no action
        /// here.
        /// </summary>
        public void OnTapTileLayer(TileLayer tileLayer, Vector3 position) {
        }

        public void OnPanTileLayer(TileLayer tileLayer, Vector3 distance) {
        }

        public void OnPinchTileLayer(TileLayer tileLayer, Vector3 position, float scale) {
        }

        /// <summary>
        /// Camera, tile input and every BoxCollider under the root are on only in the active state.
        /// Passing true to GetComponentsInChildren also reaches colliders on inactive objects.
        /// </summary>
        public override void OnChangeState(SceneState state) {
            this.GetSceneCamera().enabled = (state == SceneState.SceneStateActive);

            if (this.GetTileLayer() != null) {
                this.GetTileLayer().SetAllowInputs(state == SceneState.SceneStateActive);
            }

            BoxCollider[] colliders = this.root.GetComponentsInChildren<BoxCollider>(true);
            foreach (BoxCollider collider in colliders) {
                collider.enabled = (state == SceneState.SceneStateActive);
            }
        }

        /// <summary>
        /// Unlike OnDeactive, pausing keeps listeners and tiles. It only hides the header and
        /// closes panels, bubbles and default popups.
        /// </summary>
        public override void OnPause() {
            base.OnPause();

            HeaderManager.GetInstance().Enable(false);

            MapLeftMenuUI.CloseAllSidePanels();
            SOLDERA.UI.BubbleManager.GetInstance().CloseAllBubbles();
            SOLDERA.UI.PopupManager.GetInstance().ClosePopupsWithCategory(Popup.Category.Default);
        }

        /// <summary>
        /// Removes every listener added in OnActive and addSoundEvents, then resets the tile layer,
        /// removes the tiles and resets the menu. Finally the map leaves HQ mode.
        /// </summary>
        public override void OnDeactive() {
            base.OnDeactive();

            this.removeSoundEvents();

            if( null != Com.NordeVo.Core.Plugin.Instance && this._hqShopProvider != null ) {
                IHQShopProvider shopProvider = this._hqShopProvider;    
                shopProvider.RemoveEventListener("EVT_HQ_VEHICLE_UNLOCKED_NUM_CHANGED", OnVehiclesUnlockedNumberChanged);
            }
            if (this.zombieAttackProvider != null) {
                this.zombieAttackProvider.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", this.onZombieAttackBegan);
                this.zombieAttackProvider.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_ENDED", this.onZombieAttackEnded);
            }

            if (this.bossProvider != null) {
                this.bossProvider.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", this.onZombieAttackBegan);
                this.bossProvider.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_ENDED", this.onZombieAttackEnded);
            }
            
            if (this.questsProvider != null) {
                this.questsProvider.RemoveEventListener("EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED", OnChangeQuestsCollectableCount);
            }

            if (this._chatProvider != null) {
                this._chatProvider.RemoveEventListener("EVT_CHAT_UPDATED", OnChatUpdated);
                this._chatProvider.RemoveEventListener("EVT_CHAT_HAS_NEW_MESSAGES_CHANGED", OnChatUpdated);
            }

            if( this._troopsProvider != null ) {
                this._troopsProvider.RemoveEventListener( "EVT_HQ_TROOP_CONSTRUCTION_FINISHED", StartTroopUpgradeFX );
            }
            if( this._hqInventoryProvider != null ) {
                this._hqInventoryProvider.RemoveEventListener( "EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", StartVehicleUpgradeFX );
            }

            if (this._commRoom != null) {
                this._commRoom.RemoveEventListener("EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE", this.OnRestoreCurrentScene);
            }


            // The layer is reset to default before this scene stops listening, so any tile state
            // change during the reset still reaches these handlers.
            if (this.GetTileLayer() != null) {
                this.GetTileLayer().Default();
                this.GetTileLayer().RemoveListener(this);
            }

            this.OnUnloadVehicles();


            if (this.menuContextual != null) {
                this.menuContextual.Reset();
            }

            PopupManager.GetInstance().RemoveListener(this);

            // Going back to -1 makes the next activation's first nonzero quest count show and bump
            // the badge.
            this.lastQuestsCollectableCount = -1;
            this._promoPackProvider.RemoveEventListener("EVT_STARTER_PACK_BOUGHT", onBoughtStarterPack);

            // During OnDestroy the map is left in its current mode instead of being restored.
            if( !this.isDestroying ) {
                this.restoreHqMap();
            }

            TutorialPanel.RemoveProvider(this);
        }

        /// <summary>
        /// Raised when the comm room returns to the current scene. During the main linear tutorial
        /// at the DISPLAY_SHOP_VEHICLE step, it reopens the vehicle shop if the HQ is current, the
        /// comm room is closed and no shop is open.
        /// </summary>
        public void OnRestoreCurrentScene() {

            if( TutorialPanel.IsTutorial( TutorialId.TUT_LINEAR_MAIN ) ) {
                ITutorialLinearStep tutoStep = ( ( ITutorialLinearProvider )TutorialPanel.GetTutorialManager() ).LinearCurrentStep;
                if ( tutoStep != null && tutoStep.Type == TutorialsLinearStepType.DISPLAY_SHOP_VEHICLE && !CommRoom.instance.inCommRoom && SceneManager.GetInstance().GetCurrentScene() == SceneType.SceneTypeHQ && PopupManager.GetInstance().GetPopup<PopupVehicleShop>() == null ) {
                    PopupManager.GetInstance().CreatePopupVehicleShop();
                }
            }

            TutorialPanel.Check();
        }

        public override void OnDestroy() {
            // The flag is set before OnDeactive runs so that restoreHqMap is skipped on this path.
            this.isDestroying = true;

            this.OnDeactive();

            actionPurchaseListener = null;

            base.OnDestroy();
        }

        /// <summary>
        /// One handler covers three construction events. It is added only when the plugin and shop
        /// provider exist, and removeSoundEvents checks the same way.
        /// </summary>
        private void addSoundEvents() {
            if( null == Com.NordeVo.Core.Plugin.Instance || this._hqShopProvider == null ) {
                return;
            }
            this._hqShopProvider.AddEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_STARTED", playSound);
            this._hqShopProvider.AddEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", playSound);
            this._troopsProvider.AddEventListener("EVT_HQ_TROOP_CONSTRUCTION_FINISHED", playSound);
        }

        private void removeSoundEvents() {
            if( null == Com.NordeVo.Core.Plugin.Instance || this._hqShopProvider == null ) {
                return;
            }
            this._hqShopProvider.RemoveEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_STARTED", playSound);
            this._hqShopProvider.RemoveEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", playSound);
            this._troopsProvider.RemoveEventListener("EVT_HQ_TROOP_CONSTRUCTION_FINISHED", playSound);
        }

        /// <summary>
        /// Matches the event type string against the three subscribed events. Any other string
        /// plays nothing.
        /// </summary>
        private void playSound(string eventType) {
            if (eventType == "EVT_HQ_VEHICLE_CONSTRUCTION_STARTED") {
                SoundFxManager.Instance.PlaySound(SoundIds.ANIM_UPGRADE_VEHICLE);
            } else if (eventType == "EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED") {
                SoundFxManager.Instance.PlaySound(SoundIds.ANIM_UPGRADE_VEHICLE_COMPLETE);
            } else if (eventType == "EVT_HQ_TROOP_CONSTRUCTION_FINISHED") {
                SoundFxManager.Instance.PlaySound(SoundIds.ANIM_UPGRADE_TROOP_COMPLETE);
            }
        }

        /*
         * IFactionActionHandler implementation  
         */
        private FactionEvent GetFactionEvent( string name = "13013", string tag = null ) {
            // Builds a FactionEvent with this scene as its handler. Only the name and tag come
            // from the arguments; every other field is fixed.
            return new FactionEvent() {
                FactionActionHandler = this,
                Description          = "13013",
                RecruitmentType      = FactionRecruitmentType.OPEN,
                BlasonId             = 13,
                Name                 = name,
                Tag                  = tag,
                OriginCode           = "FR-fr"
            };
        }

        /// <summary>
        /// The three faction callbacks only write to the log.
        /// </summary>
        public void OnFactionActionServerCallStart(FactionActionType actionType)
        {
            Debug.Log ("HQUI.OnFactionActionServerCallStart: " + actionType);
        }
        
        public void OnFactionActionError(FactionActionType actionType, Com.NordeVo.Calls.Dto.CallError error)
        {
            Debug.Log ("HQUI.OnFactionActionError: " + actionType);
        }
        
        public void OnFactionActionSuccess(FactionActionType actionType, Com.NordeVo.Core.Event.IEventData data, string successEventType)
        {
            Debug.Log ("HQUI.OnFactionActionSuccess: " + actionType);
            Debug.Log ("factionEditEvent OK");
        }

        /*
         * Firsttime user experience
         */

        private void onBoughtStarterPack() {
            // A starter pack can add vehicles, so the whole grid is rebuilt from the inventory.
            this.OnLoadVehicles();
        }

        /// <summary>
        /// Answers true for the main-tutorial display steps and the DISPLAY_WHEN_HQ_OPEN steps of
        /// the HQ and troop-unlock event tutorials, and null for every other id and step pair.
        /// </summary>
        public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step) {
            if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_MAP_PROGRESSION ) {
                return true;
            }
            if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_SHOP_VEHICLE_PROGRESSION ) {
                return true;
            }
            if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_SHOP_PURCHASE ) {
                return true;
            }
            if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_MAP ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_HQ_RV && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_HQ_RECRUITMENT_VAN && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_HQ_TRANSPORT_VEHICLE && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_FACTION_VEHICLE && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY && step.Type == TutorialsLinearStepType.DISPLAY_SHOP_VEHICLE_PROGRESSION_WITHOUT_FADE ) {
                return true;
            }
            return null;
        }

        public Vector3? GetHintsPoisition(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        /// <summary>
        /// The hint button, its 0.3 second delay, full screen width and right alignment all cover
        /// the same DISPLAY_WHEN_HQ_OPEN steps. Width and alignment also cover the faction vehicle
        /// buy step.
        /// </summary>
        public bool? GetHintsButtonVisibility(TutorialId id, ITutorialLinearStep step) {
            if( id == TutorialId.TUT_EVT_HQ_RV && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_HQ_RECRUITMENT_VAN && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_HQ_TRANSPORT_VEHICLE && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_FACTION_VEHICLE && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return true;
            }
            return null;
        }

        public float? GetHintsButtonDelay(TutorialId id, ITutorialLinearStep step) {
            if( id == TutorialId.TUT_EVT_HQ_RV && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return 0.3f;
            }
            if( id == TutorialId.TUT_EVT_HQ_RECRUITMENT_VAN && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return 0.3f;
            }
            if( id == TutorialId.TUT_EVT_HQ_TRANSPORT_VEHICLE && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return 0.3f;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return 0.3f;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return 0.3f;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return 0.3f;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return 0.3f;
            }
            if( id == TutorialId.TUT_EVT_FACTION_VEHICLE && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return 0.3f;
            }
            return null;
        }

        /// <summary>
        /// The width is the screen width truncated to int, so 1280.6 becomes 1280.
        /// </summary>
        public int? GetHintsMaxWidth(TutorialId id, ITutorialLinearStep step) {
            if( id == TutorialId.TUT_EVT_HQ_RV && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return (int)NGUIUtility.GetInstance().GetScreenSize().width;
            }
            if( id == TutorialId.TUT_EVT_HQ_RECRUITMENT_VAN && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return (int)NGUIUtility.GetInstance().GetScreenSize().width;
            }
            if( id == TutorialId.TUT_EVT_HQ_TRANSPORT_VEHICLE && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return (int)NGUIUtility.GetInstance().GetScreenSize().width;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return (int)NGUIUtility.GetInstance().GetScreenSize().width;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return (int)NGUIUtility.GetInstance().GetScreenSize().width;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return (int)NGUIUtility.GetInstance().GetScreenSize().width;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return (int)NGUIUtility.GetInstance().GetScreenSize().width;
            }
            if( id == TutorialId.TUT_EVT_FACTION_VEHICLE && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return (int)NGUIUtility.GetInstance().GetScreenSize().width;
            }
            if( id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY && step.Type == TutorialsLinearStepType.DISPLAY_SHOP_VEHICLE_PROGRESSION_WITHOUT_FADE ) {
                return (int)NGUIUtility.GetInstance().GetScreenSize().width;
            }
            return null;
        }  

        public UIContextualHints.Alignment? GetHintsAlignment(TutorialId id, ITutorialLinearStep step) {
            if( id == TutorialId.TUT_EVT_HQ_RV && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return UIContextualHints.Alignment.Right;
            }
            if( id == TutorialId.TUT_EVT_HQ_RECRUITMENT_VAN && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return UIContextualHints.Alignment.Right;
            }
            if( id == TutorialId.TUT_EVT_HQ_TRANSPORT_VEHICLE && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return UIContextualHints.Alignment.Right;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return UIContextualHints.Alignment.Right;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return UIContextualHints.Alignment.Right;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return UIContextualHints.Alignment.Right;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return UIContextualHints.Alignment.Right;
            }
            if( id == TutorialId.TUT_EVT_FACTION_VEHICLE && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return UIContextualHints.Alignment.Right;
            }
            if( id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY && step.Type == TutorialsLinearStepType.DISPLAY_SHOP_VEHICLE_PROGRESSION_WITHOUT_FADE ) {
                return UIContextualHints.Alignment.Right;
            }
            return null;
        }  

        /// <summary>
        /// The focus for the main tutorial's progression step is the bubble of the first tile whose
        /// production should be prompted. If no tile qualifies the method falls through and returns
        /// null.
        /// </summary>
        public Transform GetFocusTransform(TutorialId id, ITutorialLinearStep step) {
            if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_MAP_PROGRESSION ) {
                IList<Tile> tiles = GetTileLayer().GetTiles();
                for( int i = 0; i < tiles.Count; i++ ) {
                    Tile tile = tiles[i];
                    HQTileUI tileUI = ( HQTileUI )tile.GetData();
                    IVehicleOwned vehicle = ( IVehicleOwned )tileUI.GetVehicle();
                    if( vehicle.ProductionValueToCollectShouldBePrompted == true ) {
                        return tileUI.GetBubble();
                    }
                }
            } else if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_SHOP_VEHICLE_PROGRESSION ) {
                return shopButton;
            } else if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_SHOP_PURCHASE ) {
                Tile tile = GetTileLayer().GetSelectedTile();
                if (tile != null) {
                    HQTileUI tileUI = (HQTileUI)tile.GetData();
                    // The purchase step points at the OK button only while the selected tile is
                    // still in Buy mode. After the purchase is confirmed it returns null.
                    if (tile.GetMode() == Tile.Mode.Buy) {
                        return tileUI.GetOk();
                    }
                }
            } else if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_MAP ) {
                return mapButton;  
            } else if( id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY && step.Type == TutorialsLinearStepType.DISPLAY_SHOP_VEHICLE_PROGRESSION_WITHOUT_FADE ) {
                return shopButton;
            }
            return null;
        }

        public Map.Utils.ITileCoordQr GetFocusTileCoordinate(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        public Vector3? GetFocusPosition(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        public Size? GetFocusSize(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        public float? GetFocusDelay(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        /// <summary>
        /// The highlight is the first tile whose vehicle has the type that belongs to the tutorial.
        /// For example, the RV event highlights the RV tile, and the recruitment van and
        /// troop-unlock events highlight the TROOPS_RECRUITMENT tile. Null is returned when no such
        /// tile exists.
        /// </summary>
        public Transform GetHighlightTransform(TutorialId id, ITutorialLinearStep step) {
            if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_MAP_PROGRESSION ) {
                IList<Tile> tiles = GetTileLayer().GetTiles();
                for( int i = 0; i < tiles.Count; i++ ) {
                    Tile tile = tiles[i];
                    HQTileUI tileUI = ( HQTileUI )tile.GetData();
                    IVehicleOwned vehicle = ( IVehicleOwned )tileUI.GetVehicle();
                    if( vehicle.ProductionValueToCollectShouldBePrompted == true ) {
                        return tileUI.GetBubble();
                    }
                }
            } else if( id == TutorialId.TUT_EVT_HQ_RV && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                IList<Tile> tiles = GetTileLayer().GetTiles();
                for( int i = 0; i < tiles.Count; i++ ) {
                    Tile tile = tiles[i];
                    HQTileUI tileUI = ( HQTileUI )tile.GetData();
                    IVehicleOwned vehicle = ( IVehicleOwned )tileUI.GetVehicle();
                    if( vehicle.VehicleType == VehicleType.RV ) {
                        return tile.transform;
                    }
                }
            } else if( ( id == TutorialId.TUT_EVT_HQ_RECRUITMENT_VAN && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) ||
                    ( id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) ||
                    ( id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) ||
                    ( id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) ||
                    ( id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) ) {
                IList<Tile> tiles = GetTileLayer().GetTiles();
                for( int i = 0; i < tiles.Count; i++ ) {
                    Tile tile = tiles[i];
                    HQTileUI tileUI = ( HQTileUI )tile.GetData();
                    IVehicleOwned vehicle = ( IVehicleOwned )tileUI.GetVehicle();
                    if( vehicle.VehicleType == VehicleType.TROOPS_RECRUITMENT ) {
                        return tile.transform;
                    }
                }
            } else if( id == TutorialId.TUT_EVT_HQ_TRANSPORT_VEHICLE && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                IList<Tile> tiles = GetTileLayer().GetTiles();
                for( int i = 0; i < tiles.Count; i++ ) {
                    Tile tile = tiles[i];
                    HQTileUI tileUI = ( HQTileUI )tile.GetData();
                    IVehicleOwned vehicle = ( IVehicleOwned )tileUI.GetVehicle();
                    if( vehicle.VehicleType == VehicleType.TROOPS_TRANSPORT ) {
                        return tile.transform;
                    }
                }
            } else if( id == TutorialId.TUT_EVT_FACTION_VEHICLE && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                IList<Tile> tiles = GetTileLayer().GetTiles();
                for( int i = 0; i < tiles.Count; i++ ) {
                    Tile tile = tiles[i];
                    HQTileUI tileUI = ( HQTileUI )tile.GetData();
                    IVehicleOwned vehicle = ( IVehicleOwned )tileUI.GetVehicle();
                    if( vehicle.VehicleType == VehicleType.FACTION ) {
                        return tile.transform;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Fixed arrow angles for the main-tutorial steps and the faction vehicle buy step, null
        /// elsewhere.
        /// </summary>
        public float? GetArrowRotation(TutorialId id, ITutorialLinearStep step) {
            if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_MAP_PROGRESSION ) {
                return 225.0f;
            }
            if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_SHOP_VEHICLE_PROGRESSION ) {
                return 0.0f;
            }
            if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_SHOP_PURCHASE ) {
                return 135.0f;
            }
            if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_MAP ) {
                return 270.0f;
            }
            if( id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY && step.Type == TutorialsLinearStepType.DISPLAY_SHOP_VEHICLE_PROGRESSION_WITHOUT_FADE ) {
                return 0.0f;
            }
            return null;
        }

        public string GetArrowText(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        /// <summary>
        /// Progression shows for the main-tutorial steps and is hidden for the event-tutorial
        /// steps. Any other pair gets null.
        /// </summary>
        public bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step) {
            if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_MAP_PROGRESSION ) {
                return true;
            }
            if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_SHOP_VEHICLE_PROGRESSION ) {
                return true;
            }
            if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_SHOP_PURCHASE ) {
                return true;
            }
            if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.DISPLAY_MAP ) {
                return true;
            }
            if( id == TutorialId.TUT_EVT_HQ_RV && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return false;
            }
            if( id == TutorialId.TUT_EVT_HQ_RECRUITMENT_VAN && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return false;
            }
            if( id == TutorialId.TUT_EVT_HQ_TRANSPORT_VEHICLE && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return false;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return false;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return false;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return false;
            }
            if( id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return false;
            }
            if( id == TutorialId.TUT_EVT_FACTION_VEHICLE && step.Type == TutorialsLinearStepType.DISPLAY_WHEN_HQ_OPEN ) {
                return false;
            }
            if( id == TutorialId.TUT_EVT_FACTION_VEHICLE_BUY && step.Type == TutorialsLinearStepType.DISPLAY_SHOP_VEHICLE_PROGRESSION_WITHOUT_FADE ) {
                return false;
            }
            return null;
        }

        public bool? GetMeetConditions(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        public bool? GetActionCallback(TutorialId id, ITutorialLinearStep step) {
            return null;
        }

        /// <summary>
        /// Loading a tutorial applies the same button layout as a step change, with no previous
        /// step.
        /// </summary>
        public void OnLoadTutorial(TutorialId id, ITutorialLinearStep step) {
            this.OnChangeTutorialStep(id, step, null);
        }

        /// <summary>
        /// During the main tutorial each step shows only the navigation buttons it needs, and tile
        /// input is turned off for every step. Any other tutorial restores all four buttons with
        /// the shop unlocked, but tile input is left as it is.
        /// </summary>
        public void OnChangeTutorialStep(TutorialId id, ITutorialLinearStep currentStep, ITutorialLinearStep previousStep) {
            if( id == TutorialId.TUT_LINEAR_MAIN ) {
             	if ( currentStep.Type == TutorialsLinearStepType.DISPLAY_SHOP_VEHICLE_PROGRESSION ) {
             		this.questsButton.gameObject.SetActive(false);
            		this.chatButton.gameObject.SetActive(false);
            		this.mapButton.gameObject.SetActive(false);
                    this.shopButton.gameObject.SetActive(true);
                    NGUITools.BringForward(this.shopButton.gameObject);
            	}
				else if ( currentStep.Type == TutorialsLinearStepType.DISPLAY_SHOP_PURCHASE ) {
             		this.questsButton.gameObject.SetActive(false);
            		this.chatButton.gameObject.SetActive(false);
            		this.mapButton.gameObject.SetActive(false);
                    this.shopButton.gameObject.SetActive(true);
                    NGUITools.BringForward(this.shopButton.gameObject);
            		// The purchase and map steps keep the shop button visible but switch it to its
            		// locked color state.
            		this.shopButton.GetComponent<UIColorState>().SetState(UIColorState.State.Lock);
            	}
				else if ( currentStep.Type == TutorialsLinearStepType.DISPLAY_MAP ) {
             		this.questsButton.gameObject.SetActive(false);
            		this.chatButton.gameObject.SetActive(false);
                    this.mapButton.gameObject.SetActive(true);
                    NGUITools.BringForward(this.mapButton.gameObject);
                    this.shopButton.gameObject.SetActive(true);
                    NGUITools.BringForward(this.shopButton.gameObject);
            		this.shopButton.GetComponent<UIColorState>().SetState(UIColorState.State.Lock);
            	}
             	else {
             		this.questsButton.gameObject.SetActive(false);
            		this.chatButton.gameObject.SetActive(false);
            		this.mapButton.gameObject.SetActive(false);
            		this.shopButton.gameObject.SetActive(false);
            	}
                
                this.GetTileLayer().SetAllowInputs(false);
            } else {
                this.questsButton.gameObject.SetActive(true);
                NGUITools.BringForward(this.questsButton.gameObject);
                this.chatButton.gameObject.SetActive(true);
                NGUITools.BringForward(this.chatButton.gameObject);
                this.mapButton.gameObject.SetActive(true);
                NGUITools.BringForward(this.mapButton.gameObject);
                this.shopButton.gameObject.SetActive(true);
                NGUITools.BringForward(this.shopButton.gameObject);
                this.shopButton.GetComponent<UIColorState>().SetState(UIColorState.State.Unlock);
            }
        }

        /// <summary>
        /// Every tutorial completion restores all four buttons and unlocks the shop. Tile input
        /// comes back only when the main tutorial completes, since only that tutorial turns it off.
        /// </summary>
        public void OnCompleteTutorial(TutorialId id) {
            this.questsButton.gameObject.SetActive(true);
            NGUITools.BringForward(this.questsButton.gameObject);
            this.chatButton.gameObject.SetActive(true);
            NGUITools.BringForward(this.chatButton.gameObject);
            this.mapButton.gameObject.SetActive(true);
            NGUITools.BringForward(this.mapButton.gameObject);
            this.shopButton.gameObject.SetActive(true);
            NGUITools.BringForward(this.shopButton.gameObject);
            this.shopButton.GetComponent<UIColorState>().SetState(UIColorState.State.Unlock);
            if( id == TutorialId.TUT_LINEAR_MAIN ) {
                this.GetTileLayer().SetAllowInputs(true);
            }
        }

    }
}
