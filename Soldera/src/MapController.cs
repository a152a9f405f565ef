/*
 * Drives the game map scene. It is a Unity component reached through a lazily resolved singleton.
 * It turns events from the game-logic providers (map, sector, player, location, tutorial and
 * zombie warnings) into camera moves, highlights, sounds, music and contextual UI flow, and it
 * forwards player actions such as select, scout, send troops, fight, build and move building back
 * to those providers. Providers are fetched lazily from Plugin.Instance and cached;
 * RemoveAllEventListeners clears most of those caches. Its lifecycle is: Awake grabs the UI
 * managers, _onPluginReady binds the map, OnMapEnable(true) subscribes everything, and
 * OnMapEnable(false) and OnDestroy unsubscribe. Selection is a round trip: Request* methods
 * dispatch requests on the front dispatcher, and the providers' change events come back through
 * onDidSelectMapElement, which updates the map and rebroadcasts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using SOLDERA.Map;
using SOLDERA.Map.Managers;
using SOLDERA.Map.UI;
using SOLDERA.Map.Utils;
using SOLDERA.Map.Location;
using SOLDERA.Map.Input;

using SOLDERA.Tutorial;


using SOLDERA.Sound;

using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Error;
using Com.NordeVo.Localization;
using Com.NordeVo.Toast;

using Soldera.CommRoom;

using SOLDERA.Player;
using SOLDERA.HQ.Callbak;
using TutorialsLinearStepType = Com.NordeVo.Calls.Dto.TutorialsLinearStepType;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Listeners;
using TutorialId = SOLDERA.Tutorial.TutorialId;

using Soldera.Map.Particles;
using LocationState = SOLDERA.Map.Location.LocationState;

/// <summary>
/// Inherits DispatchEvent, AddEventListener, RemoveAllListeners, _isPluginReady and the
/// _onPluginReady hook from CorePluginScriptDispatcher. It therefore acts both as a listener of the
/// providers and as a dispatcher that other components listen to, for example for
/// EVT_MAP_TERRITORY_SELECTED_CHANGED.
/// </summary>
public class MapController : CorePluginScriptDispatcher
{
	/// <summary>
	/// Public delegate slot of type TerritoriesDelegate, receiving an enumerator of territories;
	/// other components assign it directly.
	/// </summary>
	public TerritoriesDelegate HasReceivedTerritories;
	
	/// <summary>
	/// Map component bound in _onPluginReady from SOLDERA.Map.Map.Instance and set back to null in
	/// OnApplicationQuit. That is why most methods test it before use; EnableMapUsername,
	/// EnableMapGeolocation, StartMoveBuilding and the selection handlers' later calls expect it to
	/// be bound.
	/// </summary>
	private SOLDERA.Map.Map ZZMap;
    /// <summary>
    /// Camera centring and swipe curves, set in the Inspector and handed to ZZMap.SetAnimCurve
    /// together with speedAnim once the plugin is ready.
    /// </summary>
    public AnimationCurve centerCurve;
	public AnimationCurve swipeCurve;
	public float speedAnim = 0.4f;

    /// <summary>
    /// singleton
    /// </summary>
	static MapController instance = null;
	
	public static MapController Instance {
		get {
			// On every access the current cache is passed to Tools.getMonoBehaviourInstance, and
			// whatever it returns is stored back, so the getter itself never returns a value
			// without going through that helper.
			instance = SOLDERA.Map.Utils.Tools.getMonoBehaviourInstance<MapController>( instance );
			return instance;
		}
	}
	
	/// <summary>
	/// Unity creates MonoBehaviours itself; the private constructor keeps other code from calling
	/// new on this component.
	/// </summary>
	private MapController(){}
    #region reference to navigation manager

    /// <summary>
    /// Public so it can be assigned in the Inspector, but Awake overwrites it with the component
    /// found on MapManagerProvider.MapManagers.
    /// </summary>
    public MapNavigationManager NavigationManager;// instance of navigation manager

	/// <summary>
	/// Awake overwrites this with the MapFlowUI found on MapManagerProvider.MapUIManagers. It
	/// receives ManageFlow calls for territory selections unless PreventFlowUI is set.
	/// </summary>
	public MapFlowUI FlowUIManager;// instance of manager contextual

    /// <summary>
    /// Set in Awake. It shows and hides the sector loader, switches LiteUIMode and gates map UI
    /// during zombie warnings.
    /// </summary>
    private MapUI uIManager = null;
    /// <summary>
    /// Set in Awake. _onPluginReady subscribes to its end-of-introduction event, and
    /// EnableMapGeolocation loads the first geolocation UI through it.
    /// </summary>
    private MapGeolocController geolocController = null;
    private GeolocPopupController geolocPopupController = null;

    #endregion

    #region lazy loading of refs
	
	/// <summary>
	/// Every provider below follows the same pattern. When the backing field is null, the getter
	/// asks Plugin.Instance for the actor and caches it. If the plugin returns null, the lookup
	/// repeats on every access. RemoveAllEventListeners nulls most backing fields, so the next
	/// access fetches a fresh reference.
	/// </summary>
	private IMapLogicProvider _mapLogic;
	private IMapLogicProvider mapLogic
	{
		get {
			if (_mapLogic == null)
			{
				_mapLogic = Plugin.Instance.GetGameActor<IMapLogicProvider>();
			}
			
			return _mapLogic;
		}
	}
	
	private SOLDERA.Map.ISectorProvider _sectorLogic;
	private SOLDERA.Map.ISectorProvider sectorLogic
	{
		get {
			if (_sectorLogic == null)
			{
				_sectorLogic = Plugin.Instance.GetGameActor<SOLDERA.Map.ISectorProvider>();
			}
			return _sectorLogic;
		}
	}

    /// <summary>
    /// Unlike the game actors, this comes from Plugin.Instance.FrontDispatcher. It is the channel
    /// for every EVT_CTR_*, EVT_MAP_CTRL_* and toast request this controller sends.
    /// </summary>
    private IEventDispatcher _frontDispatcher;
    private IEventDispatcher frontDispatcher
    {
        get {
            if (_frontDispatcher == null)
            {
                _frontDispatcher = Plugin.Instance.FrontDispatcher;
            }
            return _frontDispatcher;
        }
    }

    /// <summary>
    /// Linear tutorial state. Update uses it to show the quit alert first, onDidUpdateLocation uses
    /// it to skip marker placement, onDidSelectTerritory uses it to skip auto zoom, and
    /// checkLinearTuto reads its current step.
    /// </summary>
    private ITutorialLinearProvider _tutoLinearProvider;
    private ITutorialLinearProvider tutoLinearProvider
    {
        get {
            if (_tutoLinearProvider == null)
            {
                _tutoLinearProvider = Plugin.Instance.GetGameActor<ITutorialLinearProvider>();
            }
            return _tutoLinearProvider;
        }
    }

    private ILocationProvider _locationManager;
    private ILocationProvider locationManager {
        get {
            if (_locationManager == null)
            {
                _locationManager = Plugin.Instance.GetGameActor<ILocationProvider>();
            }
            return _locationManager;
        }
    }

    private Users.IUserLogicProvider _userLogic;
    private Users.IUserLogicProvider userLogic {
        get {
            if (_userLogic == null)
            {
                _userLogic = Plugin.Instance.GetGameActor<Users.IUserLogicProvider>();
            }
            return _userLogic;
        }
    }

    private Shop.IShopManager _shopManager;
    private Shop.IShopManager shopManager {
        get {
            if (_shopManager == null)
            {
                _shopManager = Plugin.Instance.GetGameActor<Shop.IShopManager>();
            }
            return _shopManager;
        }
    }

    private IDateProvider _dateProvider;
    private IDateProvider dateProvider {
        get {
            if (_dateProvider == null)
            {
                _dateProvider = Plugin.Instance.GetGameActor<IDateProvider>();
            }
            return _dateProvider;
        }
    }

    /// <summary>
    /// Its IsInWarningMode decides, in EnableMapNormal, whether the map starts locked, and
    /// playTerritoryStateSoundInMap stays silent while it is set.
    /// </summary>
    private ZombieAttacks.IZombieAttackProvider _zombieAttackProvider;
    private ZombieAttacks.IZombieAttackProvider zombieAttackProvider {
        get {
            if (_zombieAttackProvider == null)
            {
                _zombieAttackProvider = Plugin.Instance.GetGameActor<ZombieAttacks.IZombieAttackProvider>();
            }
            return _zombieAttackProvider;
        }
    }

    /// <summary>
    /// Like the zombie attack and boss providers, it only feeds onZombieAttackBegan and
    /// onZombieAttackEnded. Its backing field is not among those cleared in
    /// RemoveAllEventListeners, so it keeps the first reference found.
    /// </summary>
    private ZombieAttacks.IZombieNestProvider _nestAttackProvider;
    private ZombieAttacks.IZombieNestProvider nestAttackProvider {
        get {
            if (_nestAttackProvider == null)
            {
                _nestAttackProvider = Plugin.Instance.GetGameActor<ZombieAttacks.IZombieNestProvider>();
            }
            return _nestAttackProvider;
        }
    }

    private Boss.IZombieBossProvider _bossProvider;
    private Boss.IZombieBossProvider bossProvider {
        get {
            if (_bossProvider == null)
            {
                _bossProvider = Plugin.Instance.GetGameActor<Boss.IZombieBossProvider>();
            }
            return _bossProvider;
        }
    }

    private ILocalizer _localizer;
    private ILocalizer localizer {
        get {
            if (_localizer == null)
            {
                _localizer = Plugin.Instance.GetGameActor<ILocalizer>();
            }
            return _localizer;
        }
    }
    /// <summary>
    /// Read only in onDidSelectSector to decide whether sector selection is allowed for the user's
    /// faction status.
    /// </summary>
    private Faction.IFactionsProvider _factionsProvider;
    private Faction.IFactionsProvider factionsProvider
    {
        get
        {
            if (_factionsProvider == null)
            {
                _factionsProvider = Plugin.Instance.GetGameActor<Faction.IFactionsProvider>();
            }
            return _factionsProvider;
        }
    }

    /// <summary>
    /// Cached from the static CommRoom.instance on first non-null access. RemoveAllEventListeners
    /// does not clear it, so the same instance is reused for later subscriptions.
    /// </summary>
    private CommRoom __commRoom = null;
    private CommRoom _commRoom {
        get {
            if (null != __commRoom)
                return __commRoom;

            return __commRoom = CommRoom.instance;
        }
    }
    #endregion

    #region public vars
	
	/// <summary>
	/// True from Awake until EnableMapNormal completes. When EnableMapNormal leaves early because a
	/// zombie warning is active, the flag stays true.
	/// </summary>
	public bool IsStarting   { get; private set; }     

    /// <summary>
    /// property to enable flag to disable inputs on map
    /// </summary>
	public bool EnableInputs
	{
		set {
			if (ZZMap != null)
				ZZMap.EnableInputs = value;
		}
	}

    /// <summary>
    /// Raised by StartMoveBuilding and cleared by EndMoveBuilding. While it is set, SelectVehicle
    /// ignores requests.
    /// </summary>
    public bool IsMovingBuilding { get; private set; } 
    #endregion

    /// <summary>
    /// Reused error payload for a username that userLogic refuses locally, so the error path
    /// receives the same ErrorEvent shape a server error would.
    /// </summary>
    private ErrorEvent _evtError = new ErrorEvent();

    /// <summary>
    /// Shared, mutable map event. It is created in _onPluginReady and replaced by every handler
    /// that receives a MapEvent. EndMoveBuilding and checkLinearTuto reuse whichever event was
    /// stored last, overwriting only its TerritoryID before calling RequestSelection. It is null
    /// before the plugin is ready.
    /// </summary>
    private MapEvent mapEvent;
    private MapEvent mapEventUnselect;
    private SectorEvent sectorEvent;
    private SectorEvent sectorEventUnselect;
    /// <summary>
    /// Created in OnMapDidLoad from the map's fight animation and null until then.
    /// AddAllEventListeners therefore subscribes UnselectAll to it only if the map finished loading
    /// first.
    /// </summary>
    private LaunchFightListener launchFightListener;
    private MoveBuildingPurchaseListener moveBuildingPurchaseListener;
    /// <summary>
    /// While true, onDidSelectTerritory skips FlowUIManager.ManageFlow. StartMoveBuilding raises it
    /// so selecting the moved territory does not reopen contextual UI.
    /// </summary>
    public bool PreventFlowUI;
    /// <summary>
    /// Lets Escape clear the current selection before offering the quit alert. Each selection
    /// handler sets it, and UnselectAll clears it.
    /// </summary>
    private bool hasSomethingSelected;
    /// <summary>
    /// Makes OnMapDidLoad one-shot: islands, players and the load event are sent on the first call
    /// only.
    /// </summary>
    private bool hasNotifiedMapDidLoad;
    private SOLDERA.UI.PopupUsername popupUserName;
    /// <summary>
    /// Set when OK is pressed and cleared when either username response arrives, so repeated OK
    /// taps do not send several requests.
    /// </summary>
    private bool isWaitingForUsernameResponse;
    private UIContextualHints hint;
    /// <summary>
    /// Armed by OnDidUpdateLocationState when locating starts. The next onDidUpdateLocation centres
    /// the map on the marker once and then disarms it.
    /// </summary>
    private bool needToCenterOnLocation;
    /// <summary>
    /// Raised while the automatic zoom after a territory or sector selection is running, and
    /// cleared by the zoom completion callback. Unselect requests arriving meanwhile, such as those
    /// from UnselectAll, are ignored, so the fresh selection survives the zoom.
    /// </summary>
    private bool preventTerritoryUnselection;
    private bool preventSectorUnselection;
    /// <summary>
    /// Recorded by RequestSelection. onDidSelectTerritory plays the tap sound only for TAP_MAP or
    /// ACTIVITIES and then resets it to NONE, so a later programmatic selection is silent.
    /// </summary>
    private MapSelectionSource lastSelectionSource;
    private MapMoveBuildingUI moveBuilding;
    /// <summary>
    /// Camera offset recomputed by centerOnTerritory from the territory state on each call.
    /// </summary>
    private Vector3 offsetTerritory = Vector3.zero;
    /// <summary>
    /// Single toast payload reused by the username error and sector-loading toasts; every use
    /// overwrites its label key, default text and colour.
    /// </summary>
    private ToastEvent toastEvt = new ToastEvent();
    /// <summary>
    /// Shared purchase listener. SendScoutVehicle, SendTroops and BuildNewBuilding reconfigure its
    /// action before each request.
    /// </summary>
    private ActionPurchaseListener actionPurchaseListener = new ActionPurchaseListener();
    /// <summary>
    /// Territory IDs that RequestSelection silently refuses. RefreshTerritory adds a territory when
    /// it turns CLEAN_ZONE. AddToSelectionBlackList keeps entries unique, so a single Remove clears
    /// an ID.
    /// </summary>
    private List<long> selectionBlackList = new List<long>();
    /// <summary>
    /// Zoom levels applied after selecting a sector or territory when the current level of detail
    /// does not show that kind of element.
    /// </summary>
    private float sectorDefaultZoom = 11f;
    private float territoryDefaultZoom = 16.5f;
    /// <summary>
    /// Reused container; RequestVehicles overwrites its vehicle list before handing it to the map.
    /// </summary>
    private MapVehicleData vehicleData = new MapVehicleData();

    public delegate void TerritoriesDelegate(IEnumerator<ITerritory> territories);

    #region unity functions

    /// <summary>
    /// Runs before the plugin is ready, so it only collects scene components. geolocController must
    /// be found here because _onPluginReady subscribes to it.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        IsStarting = true;
        // The move-building purchase listener gets this controller and is reused by every
        // MoveBuilding call.
        moveBuildingPurchaseListener = new MoveBuildingPurchaseListener(this);

        uIManager = MapManagerProvider.MapUIManager;
        FlowUIManager = MapManagerProvider.MapUIManagers.GetComponent<MapFlowUI>();
        NavigationManager = MapManagerProvider.MapManagers.GetComponent<MapNavigationManager>();
        geolocController = MapManagerProvider.MapUIManagers.GetComponent<MapGeolocController>();
    }

    // Update is called once per frame
    public void Update() {

        // Escape handling works by priority. An unfinished linear tutorial always gets the quit
        // alert. Otherwise open popups or bubbles swallow the key, an open side panel is closed, a
        // selection is cleared, and only when none of these apply does the quit alert show. For
        // example, with a territory selected and no popup, the first press unselects and the
        // second press asks to quit.
        if  (   Input.GetKeyDown( KeyCode.Escape ) )
        {
            if (tutoLinearProvider != null &&
                !tutoLinearProvider.LinearIsComplete &&
                localizer != null)
            {
                // The alert result comes back through the event, and onAlertTouch unsubscribes
                // itself after a button is pressed.
                Prime31.EtceteraAndroidManager.alertButtonClickedEvent += onAlertTouch;
                Prime31.EtceteraAndroid.showAlert(
                    localizer.GetLocalizedText ("POPUP_QUIT_ZZ_TITLE", "QUIT ZOMBIE ZONE"),
                    localizer.GetLocalizedText ("LABEL_QUIT_ZZ", "Do you really want to quit Zombie Zone?"),
                    localizer.GetLocalizedText ("BUTTON_YES", "YES"),
                    localizer.GetLocalizedText ("BUTTON_NO", "NO")
                   );
                return;
            }
            // Popups and bubbles handle their own back navigation, so the key press is consumed
            // here without other effect.
            if (SOLDERA.UI.PopupManager.GetInstance().GetPopups() != null &&
                SOLDERA.UI.PopupManager.GetInstance().GetPopups().Count > 0)
            {
                return;
            }
            else if (SOLDERA.UI.BubbleManager.GetInstance().GetBubbles() != null &&
                     SOLDERA.UI.BubbleManager.GetInstance().GetBubbles().Count > 0)
            {
                return;
            }
            else if (SOLDERA.Map.UI.MapLeftMenuUI.IsSidePanelOpened())
            {
                // Clears every static open-panel flag of MapLeftMenuUI and consumes the key press
                // without touching the selection.
                SOLDERA.Map.UI.MapLeftMenuUI.isQuestPanelOpened = false;
                SOLDERA.Map.UI.MapLeftMenuUI.isActivitesPanelOpened = false;
                SOLDERA.Map.UI.MapLeftMenuUI.isBuildingsPanelOpened = false;
                SOLDERA.Map.UI.MapLeftMenuUI.isChatPanelOpened = false;
                SOLDERA.Map.UI.MapLeftMenuUI.isSectorPanelOpened = false;
                return;
            }
            else if (hasSomethingSelected)
            {
                UnselectAll();
            }
            else if (localizer != null)
            {
                Prime31.EtceteraAndroidManager.alertButtonClickedEvent += onAlertTouch;
                Prime31.EtceteraAndroid.showAlert(
                    localizer.GetLocalizedText ("POPUP_QUIT_ZZ_TITLE", "QUIT ZOMBIE ZONE"),
                    localizer.GetLocalizedText ("LABEL_QUIT_ZZ", "Do you really want to quit Zombie Zone?"),
                    localizer.GetLocalizedText ("BUTTON_YES", "YES"),
                    localizer.GetLocalizedText ("BUTTON_NO", "NO")
                   );
            }
            
        }
    }

    /// <summary>
    /// quit alert button callback, sends the application to background when the player confirms
    /// </summary>
    private void onAlertTouch(string button)
    {
        if (localizer != null)
        {
            // The pressed button's text is matched against the localized YES label, so any other
            // button, including NO, only removes the subscription.
            if (button.CompareTo(localizer.GetLocalizedText("BUTTON_YES")) == 0)
            {
                // Instead of quitting, this fetches the Android UnityPlayer's current activity and
                // calls moveTaskToBack(true) to send the app to the background. The using block
                // disposes the Java object reference.
                using (AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call<bool>("moveTaskToBack", true);
                }
            }
            // The unsubscription sits inside the localizer check, so with no localizer the handler
            // stays attached.
            Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= onAlertTouch;
        }
    }

    #endregion
    
    /// <summary>
    /// Public backing field for the lazily fetched tutorial manager; a value assigned from outside
    /// is returned as is.
    /// </summary>
    public SOLDERA.Tutorial.ITutorialManager __tutoProvider;

    private SOLDERA.Tutorial.ITutorialManager _tutoProvider {
        get {
            if (__tutoProvider != null)
                return __tutoProvider;
            
            return __tutoProvider = Plugin.Instance.GetGameActor<SOLDERA.Tutorial.ITutorialManager>();
        }
    }

    ///<summary>
    /// Called when we need to refresh a sector on map.
    /// Show the sector loader
    /// </summary>
    public void OnRefreshSector()
    {
        // Subscribed to the sector provider's start-refresh event; the matching done event hides
        // the loader in OnDidRefreshSector.
        uIManager.ShowLoader();
    }

    public void OnDidRefreshSector()
    {
        uIManager.HideLoader();
    }
    
    /// <summary>
    /// The base call runs first so the plugin is usable. Then the shared mapEvent and sectorEvent
    /// are created, which later handlers and checkLinearTuto mutate, and ZZMap is bound.
    /// </summary>
    protected override void _onPluginReady(){

        base._onPluginReady();

        // Static attach of the geolocation popup controller.
        GeolocPopupController.Attach();
        mapEvent = new MapEvent();
        sectorEvent = new SectorEvent();

        ZZMap = SOLDERA.Map.Map.Instance;

        if (ZZMap != null)
		{
			// Camera animation settings reach the map only here, so curves changed in the
			// Inspector after this point are not applied.
			ZZMap.SetAnimCurve ( centerCurve, swipeCurve, speedAnim);
		}

        // onDidUpdateLocation removes this subscription itself, so the end-of-introduction event
        // is handled once.
        geolocController.AddEventListener("EVT_CTR_ON_END_RV_INTRODUCTION", onDidUpdateLocation);
    }
    
    /// <summary>
    /// Set Classic Map Interface with all cliquables objects and updater
    /// </summary>
    public void SetClassicMapInterface()
    {
   		// Restores the full interactive map: sprites visible, input on, full UI. The data request
   		// and vehicle refresh below are sent even when ZZMap is null.
   		if (ZZMap != null)
		{
            ZZMap.HideSprites = false;
			ZZMap.EnableInputs = true;
			uIManager.LiteUIMode = false;
		}

        frontDispatcher.DispatchEvent("EVT_CTR_REQUEST_MAP_DATA");
		RequestVehicles();
    }
    
    /// <summary>
    /// Hide map details
    /// </summary>
    public void HideMapContent(bool val = true)
    {
        // RefreshIslands and RefreshPlayersOnMap return early while sprites are hidden, so hiding
        // also pauses those refreshes.
        if( ZZMap != null )
        {
            ZZMap.HideSprites = val;
        }
    }

    /// <summary>
    /// centers the map camera on the last known local position
    /// </summary>
    /// <param name="animated">bool to enable animation</param>
    public void CenterOnCurrentLocation( bool animated = false )
    {
        if (ZZMap != null)
        {
            // Delegates to the map, which centres on its last known local position; nothing
            // happens before ZZMap is bound.
            ZZMap.CenterOnCurrentLocation(animated);
        }       
    }
  
    private void centerOnCurrLocationAnimated()
    {
        // Skipped while a territory is selected so the camera stays on that selection.
        if (mapLogic.SelectedTerritory != null)
            return;
        CenterOnCurrentLocation(true);
    }

    /// <summary>
    /// Centres the map camera on the last known local position of a territory
    /// </summary>
    /// <param name="territoryId">Territory identifier.</param>
    /// <param name="animated">bool to enable animation</param>
    public void CenterOnTerritory(long territoryId, bool animated = false)
    {
        // -1 is treated as no territory; any other ID is turned into a TileCoordQr and centred
        // with no offset.
        if( -1 == territoryId )
            return;
        if (ZZMap != null)
        {
            ZZMap.CenterOnLocation(new TileCoordQr(territoryId), animated, Vector3.zero, true );
        }
    }
    
    public void GoToZoomLevel(float i_zoomLevel, float i_time)
    {
		if (ZZMap == null)
			return;
		// Zooms to i_zoomLevel over i_time; zoomOutMap calls it with level 2 over 1.
		ZZMap.ZoomMap(i_zoomLevel, i_time);
	}

	/// <summary>
    /// controller sendoff to manager, that the interface has fully loaded
    /// </summary>
	public void OnMapDidLoad()
    {        
		// Runs once. It creates the fight listener, draws islands and players, and broadcasts
		// EVENT_MapDidLoad. Later calls do nothing, even after the map is disabled and re-enabled.
		if (!hasNotifiedMapDidLoad)
        {
			hasNotifiedMapDidLoad = true;
            // Reads the fight animation from SOLDERA.Map.Map.Instance directly rather than from
            // ZZMap.
            launchFightListener = new LaunchFightListener(SOLDERA.Map.Map.Instance.fightAnimation);
            RefreshIslands();
            RefreshPlayersOnMap();
            DispatchEvent(MapControlEvents.EVENT_MapDidLoad);
        }
    }
    
    /// <summary>
    /// Centre on sector defined by id 
    /// </summary>
    /// <param name="i_sectorId">sector id identifier</param>
    public void FocusOnSector(long i_sectorId)
    {
        // Returns quietly until Awake has set uIManager.
        if (null == uIManager)
            return;
        uIManager.FocusOnSector(i_sectorId);
    }


    #region username/_geolocation
    /// <summary>
    /// enable map for username first launch
    /// </summary>
    public void EnableMapUsername()
    {        
        // First-launch username screen. It zooms out, locks drag and zoom, switches to lite UI and
        // hides sprites, then shows a hint beside the username popup. The popup's OK goes to
        // registerUsername. It expects ZZMap and localizer to be available.
        zoomOutMap();
        ZZMap.EnableDragAndZoom = false;
        
        uIManager.LiteUIMode = true;
        HideMapContent(true);

        // Kept in a field so a successful username response can hide it.
        hint = UIContextualHints.CreateContextualHints();
        hint.HideBackground(true);
        hint.Show(UIContextualHints.Alignment.Right, localizer.GetLocalizedText("TUTO_HINT_USERNAME", "But first thing first... Who should I call you ?"), true);

        // An existing popup is reused and reset to input mode, so calling this twice does not
        // stack popups.
        if (popupUserName == null)
        {
            popupUserName = SOLDERA.UI.PopupManager.GetInstance().CreatePopupUsername();
        }
        popupUserName.SetMode(SOLDERA.UI.PopupUsername.Mode.ModeInput);
        popupUserName.OnOk = registerUsername;
    }

    /// <summary>
    /// creates a marker on the last local position
    /// </summary>
    public void CreateLocationMarker()
    {
        // Without a first fix there is no position to mark, so nothing is placed.
        if (!locationManager.HasBeenLocatedOnce)
            return;
        if (ZZMap != null)
        {
            ZZMap.PlaceLocationMarker(locationManager.LastKnownPosition, true);
        }
    }

    /// <summary>
    /// username popup ok callback, check the username validity and fires the username server setter
    /// </summary>
    private void registerUsername(SOLDERA.UI.Popup popup)
    {
        // Flow: guard against double submission, switch the popup to verification mode, then ask
        // userLogic to set the name. If it accepts, the result arrives later through one of the
        // two events. If it refuses, a 403 error is built locally and sent straight to
        // onUsernameResponse. There the error matches 403, so the player sees the username error
        // toast rather than the connection one.
        if (isWaitingForUsernameResponse)
            return;
        
        if (popupUserName == null)
            return;

        isWaitingForUsernameResponse = true;
        popupUserName.SetMode(SOLDERA.UI.PopupUsername.Mode.ModeVerification);

        if (userLogic.SetUsername(popupUserName.GetName())) {
            userLogic.AddEventListener ("EVT_USER_CREATE_NAME_ON_SUCCESS", onUsernameResponse);
            userLogic.AddEventListener ("EVT_USER_CREATE_NAME_ON_ERROR", onUsernameResponse);
        } else {
            _evtError.Error = ErrorsUtils.GetError(403);

            onUsernameResponse ("EVT_USER_CREATE_NAME_ON_ERROR", _evtError);
        }
    }
    
    /// <summary>
    /// username listener for server answers
    /// </summary>
    private void onUsernameResponse( string eventType, IEventData eventData ) {

        if( eventType != "EVT_USER_CREATE_NAME_ON_SUCCESS" && eventType != "EVT_USER_CREATE_NAME_ON_ERROR" )
            return;
        
        isWaitingForUsernameResponse = false;
        userLogic.RemoveEventListener("EVT_USER_CREATE_NAME_ON_SUCCESS", onUsernameResponse);
        userLogic.RemoveEventListener("EVT_USER_CREATE_NAME_ON_ERROR", onUsernameResponse);
        
        if (eventType == "EVT_USER_CREATE_NAME_ON_SUCCESS")
        {
            if (hint != null)
            {
                hint.Hide();
                hint = null;
            }
            if (popupUserName != null)
            {
                popupUserName.Hide();
                popupUserName = null;
            }

            onMapEnableFlow();
        }
        else if (eventType == "EVT_USER_CREATE_NAME_ON_ERROR")
        {
            toastEvt.LocalizedLabelKey = "TUTO_USERNAME_ERROR_TOAST";
            if (eventData != null && eventData is ErrorEvent)
            {
                var cerror = (eventData as ErrorEvent).Error;
                if (cerror != null)
                {
                    // Any error other than 403, including server errors, is reported as an
                    // unreachable server. A 403 keeps the username-specific message.
                    if (!ErrorsUtils.Equals(cerror, 403))
                    {
                        toastEvt.LocalizedLabelKey = "MESSAGE_CANT_REACH_SERVER";
                    }
                }
            }
            popupUserName.SetMode(SOLDERA.UI.PopupUsername.Mode.ModeInput);
            
            // The label key also serves as the default text, so a missing translation shows the
            // key itself.
            toastEvt.DefaultLocalizedValue      = toastEvt.LocalizedLabelKey.ToString();
            toastEvt.colorLabel                 = Color.red;
            frontDispatcher.DispatchEvent("EVT_TOAST_CTRL_SHOW_MESSAGE", toastEvt);
        }
    }

    /// <summary>
    /// enable map before geoloc is something better than 1000m
    /// </summary>
    public void EnableMapGeolocation()
    {   
        // Same locked first-launch setup as EnableMapUsername, but it continues with the first
        // geolocation UI instead of the username popup.
        zoomOutMap();
        ZZMap.EnableDragAndZoom = false;
        
        uIManager.LiteUIMode = true;
        HideMapContent(true);

        geolocController.LoadFirstGeolocUI();
    }

    /// <summary>
    /// zoom out with a custom zoom value for tuto, called on map first launch
    /// </summary>
    private void zoomOutMap()
    {
        // Switching to AtUpdate makes the map track the zoom level during the animated zoom to
        // level 2 over 1 second. Two seconds later the string-based Invoke restores AtPinchEnd, so
        // renaming resetZoomLevelUpdateMode breaks that call.
        ZZMap.ZoomLevelUpdate = ZoomLevelUpdateMode.AtUpdate;
        GoToZoomLevel(2, 1);
        Invoke("resetZoomLevelUpdateMode", 2);
    }
    private void resetZoomLevelUpdateMode()
    {
        // Also called directly by onDidUpdateLocation, so a location update before the 2-second
        // Invoke restores AtPinchEnd early.
        ZZMap.ZoomLevelUpdate = ZoomLevelUpdateMode.AtPinchEnd;
    }
    private void updateZoomOnMap()
    {
        ZZMap.UpdateZoomLevel();
    }

    #endregion
    
    /// <summary>
    /// controller sendoff to manager, that the map is now interactable
    /// </summary>
    public void EnableMapNormal()
	{
        // Order: default music, UI on. If the plugin is ready, the classic interface is restored,
        // the marker is placed and a fresh location is requested, and the camera restores the
        // selected territory with its flow UI or else centres on the player. A zombie warning then
        // locks the map and returns early, skipping the linear tutorial check and leaving
        // IsStarting true; otherwise inputs are re-enabled.
        MusicManager.Instance.SetInterludeMode(MusicInterludeMode.DEFAULT);
		uIManager.enabled = true;

        if (_isPluginReady && mapLogic != null)
        {
            SetClassicMapInterface();

            CreateLocationMarker();
            RequestLocation();

            if (mapLogic.SelectedTerritory != null)
            { 
                // A selection kept from before the map was disabled is redrawn as SELECTED, and
                // its flow UI is rebuilt through the shared mapEvent.
                centerOnTerritory(mapLogic.SelectedTerritory, TerritoryMapUIState.SELECTED);

                mapEvent.TerritoryID = mapLogic.SelectedTerritory.TerritoryId;
                mapEvent.Territory = mapLogic.SelectedTerritory;
                FlowUIManager.ManageFlow(this, mapEvent);
            }
            else if(locationManager.HasBeenLocatedOnce)
            {
                CenterOnCurrentLocation(true);
            }

            // Checks the panel tutorial only when the unseen report has no report popup open. The
            // similar check below can also run in the same call.
            if (zombieAttackProvider.HasUnseenAppliedReport && SOLDERA.UI.PopupManager.GetInstance().GetPopup<SOLDERA.UI.PopupZombieAttackReport>() == null)
            { //Si le rapport n'a jamais été ouvert mais causera une pop-up, lancer le tuto des panels
                TutorialPanel.Check(null, CmdTutoEventTutorialStart.TAG_PANEL_HEADER);
            }
        }
        
        if (zombieAttackProvider.IsInWarningMode)
        {
            onZombieAttackBegan();
            return;
        }
        else
        {
            onZombieAttackEnded();
        }

        // Runs only when no zombie warning is active, because the warning branch above returns
        // first.
        checkLinearTuto();


        // Uses CommRoom.instance directly, so this check does not run while the comm room is
        // showing.
        if (zombieAttackProvider.HasUnseenAppliedReport && !CommRoom.instance.inCommRoom)
        { //Si le rapport n'a jamais été ouvert mais causera une pop-up, lancer le tuto des panels
            TutorialPanel.Check(null, CmdTutoEventTutorialStart.TAG_PANEL_HEADER);
        }

        IsStarting = false;
    }

    /// <summary>
    /// called from map scene when a map get enabled or disabled
    /// </summary>
    public void OnMapEnable( bool mode )
    {
        // Enabling subscribes every listener, asks the tutorial for its intro step and starts the
        // fight loop if the kept selection has troops on site. Disabling restores the default
        // theme, unsubscribes (which also drops cached providers; the mapLogic getter refetches on
        // use), hides sprites and turns input off.
        if (mode)
        {
            AddAllEventListeners();
            onMapEnableFlow();

            if (mapLogic != null && mapLogic.SelectedTerritory != null &&
                mapLogic.SelectedTerritory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED)
            {
                MusicManager.Instance.PlayTheme(SoundIds.FIGHT_LOOP, 0, true, 1);
            }
        }
        else
        {
            if (mapLogic != null && mapLogic.SelectedTerritory != null &&
                mapLogic.SelectedTerritory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED)
            {
                MusicManager.Instance.PlayTheme(SoundIds.DEFAULT_THEME_LOOP_1, 0, false, 1);
            }

            RemoveAllEventListeners();

            HideMapContent (true);
            if (null != ZZMap)
                ZZMap.EnableInputs = false;
        }
    }

    private void onMapEnableFlow()
    {
        // The tutorial controller decides which intro step to show; success in onUsernameResponse
        // reuses this to continue the first-launch flow.
        frontDispatcher.DispatchEvent("EVT_TUTO_CTRL_CHECK_CURRENT_INTRO_STEP");
    }

    private void OnTouchBuyStarterPack(SOLDERA.UI.Popup popup)
    {
        frontDispatcher.DispatchEvent("EVT_CTR_SHOP_BUY_STARTER_PACK");
    }

#region geolocation
    
    /// <summary>
    /// Requests the location. Calls system Geolocation API
    /// </summary>
    private void RequestLocation()
    {
        // The location request goes through the front dispatcher; results come back as location
        // events handled below.
        frontDispatcher.DispatchEvent("EVT_CTR_REQUEST_LOCATION");
    }
    
    /// <summary>
    /// moves local marker, and center on local position relative to state
    /// </summary>
    private void onDidUpdateLocation( IEventData data ) {
        // Handles the end of the geolocation introduction, location updates and the end of map
        // drag or zoom. The intro subscription is dropped on every call, and the zoom update mode
        // is reset.
        if (null != geolocController)
            geolocController.RemoveEventListener("EVT_CTR_ON_END_RV_INTRODUCTION", onDidUpdateLocation);

        resetZoomLevelUpdateMode();

        // While a linear tutorial is running (started but not complete), the marker is not moved.
        if(!tutoLinearProvider.LinearIsComplete && tutoLinearProvider.LinearHasBeenStarted)
            return;

        if (ZZMap != null && locationManager.LastKnownPosition != null )
        {
            // The camera follows the marker only once after a locating state armed
            // needToCenterOnLocation; later updates move the marker without recentring.
            ZZMap.PlaceLocationMarker(locationManager.LastKnownPosition, needToCenterOnLocation);
            if (needToCenterOnLocation)
                needToCenterOnLocation = false;
        }
    }
    
    private void OnDidUpdateLocationState( IEventData data ) {
        LocationEvent locE = data as LocationEvent;
        if (null != locE)
        {
            // Both automatic and manual locating arm one recentring on the next position update.
            if (LocationState.IS_LOCATING_AUTO == locE.State || LocationState.IS_LOCATING_MANUAL == locE.State)
            {
                needToCenterOnLocation = true;
            }
        }
        
    }

    private void OnExceedMovementInTutoLinear(IEventData data)
    {
        // Raised by the location provider when the player moves too far while the location is
        // locked for the linear tutorial; the popup explains that the HQ stays put.
        SOLDERA.UI.PopupManager.GetInstance().CreatePopupGeolocInfo(localizer.GetLocalizedText("TUTO_LINEAR_NO_GEOLOC_MESSAGE", "During the training phase, we'll keep your HQ at a fixed position. Once your training is done, your HQ will follow you constantly and you'll be able to expand your territory anywhere you want!"));
    }

    private void OnDidFailLocating() {
    }
    
    private void OnDidDisableGeoLocation() {
    }
    
#endregion
#region EVNTS
    
    /// <summary>
    /// will fire map refresh islands using players owned territories and visibles territories
    /// </summary>
    public void RefreshIslands()
    {
   		if( ZZMap == null )
			return;
        
        // Territory events and the ZZMap null check end up here, so while sprites are hidden the
        // refresh is skipped.
        if( ZZMap.HideSprites ) // if misplaced again, infinite loop in MapController alert !
            return;

        if (ZZMap != null)
        {
            // Islands are rebuilt from the remarkable and the visible territories as the logic
            // layer holds them now.
            ZZMap.RefreshIslands( mapLogic.RemarquableTerritories, mapLogic.VisibleTerritories );
        }        
    }
    
    /// <summary>
    /// refreshes the sprites on the map when a new playerList event is recieved, request map to prepare a new pool
    /// </summary>
    public void RefreshPlayersOnMap()
    {
   		if( ZZMap == null )
			return;
        
        if( ZZMap.HideSprites ) // if misplaced again, infinite loop in MapController alert !
            return;

        if (ZZMap != null)
        {
            // The nearby-users request is sent first, but the map is refreshed with whatever
            // mapLogic.PlayersOnMap holds at this moment.
            frontDispatcher.DispatchEvent("EVT_USER_GET_NEAR_BY_USERS_ON_UPDATE");
            ZZMap.RefreshPlayersOnMap(mapLogic.PlayersOnMap);
        }
    }

    /// <summary>
    /// Removes the territory identifier from selection black list.
    /// </summary>
    /// <param name="territoryId">Territory identifier.</param>
    public void RemoveFromSelectionBlackList( long territoryId )
    {
        // A territory leaves the blacklist only through this call; Add keeps IDs unique, so one
        // Remove is enough.
        if (selectionBlackList.Contains(territoryId))
        {
            selectionBlackList.Remove(territoryId);
        }
    }

    /// <summary>
    /// Adds the territory identifier to selection black list.
    /// </summary>
    /// <param name="territoryId">Territory identifier.</param>
    public void AddToSelectionBlackList( long territoryId)
    {
        // Duplicates are skipped, so adding the same ID twice still leaves one entry.
        if (selectionBlackList.Contains(territoryId))
        {
            return;
        }
        selectionBlackList.Add(territoryId);
    }

    /// <summary>
    /// unselect all current selected elements
    /// </summary>
    public void UnselectAll()
    {
        // Sends the three unselect requests and clears the local flag at once, even when territory
        // or sector unselection is suppressed during an automatic zoom.
        UnselectSelectedTerritory();
        UnselectSelectedSector();
        UnselectSelectedPlayer();
        
        hasSomethingSelected = false;
    }

    public void UnselectSelectedTerritory()
    {
        // Suppressed during the automatic zoom after a selection. Otherwise only a request is
        // sent; the actual change arrives as EVT_MAP_TERRITORY_SELECTED_CHANGED.
        if( preventTerritoryUnselection )
            return;

        frontDispatcher.DispatchEvent("EVT_MAP_CTRL_UNSELECT_SELECTED_TERRITORY");
    }

    public void UnselectSelectedSector()
    {
        // Same rule as territory unselection, using the sector zoom flag.
        if( preventSectorUnselection )
            return;
        
        frontDispatcher.DispatchEvent("EVT_SECTOR_CTR_UNSELECT_SELECTED_SECTOR");
    }

    public void UnselectSelectedPlayer()
    {
        // Player unselection has no suppression flag.
        frontDispatcher.DispatchEvent("EVT_CTR_UNSELECT_SELECTED_PLAYER");
    }

    /// <summary>
    /// refreshes the territory selection, triggering territory change events to plugin, requesting map to select a new territory
    /// </summary>
    /// <param name="eventData">contain the associated mapEvent</param>
    public void RequestSelection( IEventData eventData, MapSelectionSource i_source = MapSelectionSource.NONE )
    {
        // A territory request is stored in mapEvent, then filtered. Blacklisted IDs return
        // silently, and territories in fog of war return with a toast. Otherwise the source is
        // recorded and the current territory is unselected before the selection request. For
        // example, a territory that turned CLEAN_ZONE is blacklisted, so tapping it does nothing.
        if( eventData is MapEvent)
        {
            mapEvent = eventData as MapEvent;
            
            if( selectionBlackList.Contains( mapEvent.TerritoryID ) )
            {
                return;
            }
            if (mapLogic.IsInFogOfWar(mapEvent.TerritoryID))
            {
                ToastManager.GetInstance().CreateToast(localizer.GetLocalizedText("TOAST_MESSAGE_OUT_OF_VISIBLE_RANGE_ZONE", "You cannot select a zone outside your visibility range"));
                return;
            }
            lastSelectionSource = i_source;
            UnselectSelectedTerritory();
            // The same eventData is forwarded, so the provider receives the caller's event object
            // unchanged.
            frontDispatcher.DispatchEvent("EVT_MAP_CTRL_SELECT_TERRITORY", eventData);
        }
        else if( eventData is SectorEvent )
        {
            // unselect territory is done from plugin because we must wait that we can access to the territoryRef from story id
            lastSelectionSource = i_source;
            // Sector events are not filtered by the blacklist or fog of war. Event types other
            // than MapEvent and SectorEvent are ignored.
            frontDispatcher.DispatchEvent("EVT_SECTOR_CTR_SELECT_SECTOR", eventData);
        }
    }
    
    /// <summary>
    /// refreshes the player selection, triggering territory change events to plugin, requesting map to select a new territory
    /// </summary>
    /// <param name="eventData">contain the associated mapEvent</param>
    public void RequestPlayerSelection( IEventData eventData)
    {
        // Only MapEvent payloads are handled. The previous player is unselected before the new
        // selection is requested.
        if (eventData is MapEvent)
        {
            mapEvent = eventData as MapEvent;
            UnselectSelectedPlayer();
            frontDispatcher.DispatchEvent("EVT_CTR_SELECT_PLAYER_ON_MAP", eventData);
        }
    }
#endregion MOVE BUILDING

    public void StartMoveBuilding(SOLDERA.Map.ITerritory territory)
    {
        // Made first: a move still running ends while this one wakes, before its state is set.
        moveBuilding = Instantiate<GameObject>(Resources.Load<GameObject>("UI/MoveBuildingMenu")).GetComponent<MapMoveBuildingUI>();
        // PreventFlowUI keeps territory selections from reopening flow UI, and IsMovingBuilding
        // blocks vehicle selection, until EndMoveBuilding clears both.
        IsMovingBuilding = true;
        PreventFlowUI = true;
        MapManagerProvider.MapUIManagers.GetComponent<SOLDERA.Map.UI.MapUI>().ShowSideMenus(false);
        ZZMap.getLayer<MapLayerSprites>().ShowVehicles(false);

        // The move UI receives the territory, and its end event brings control back to
        // EndMoveBuilding.
        moveBuilding.territoryToMove = territory;
        moveBuilding.AddEventListener("MOVE_BUILDING_ENDED_EVENT", EndMoveBuilding);
    }

    public void EndMoveBuilding()
    {
        // Tears the move UI down, then restores the flags, side menus and vehicles. A selected
        // territory is unselected and requested again with the same ID, so the flow UI skipped
        // during the move is rebuilt now that PreventFlowUI is false. The request uses source
        // NONE, so no tap sound plays.
        moveBuilding.RemoveEventListener("MOVE_BUILDING_ENDED_EVENT", EndMoveBuilding);
        if (moveBuilding != null)
            moveBuilding.Destroy();
        PreventFlowUI = false;
        IsMovingBuilding = false;
        MapManagerProvider.MapUIManagers.GetComponent<SOLDERA.Map.UI.MapUI>().ShowSideMenus(true);
        if (mapLogic.SelectedTerritory != null)
        {
            long id = mapLogic.SelectedTerritory.TerritoryId;
            UnselectSelectedTerritory();
            mapEvent.TerritoryID = id;
            RequestSelection(mapEvent);
        }
        if (ZZMap != null)
        {
            ZZMap.getLayer<MapLayerSprites>().ShowVehicles(true);
        }
    }

    /// <summary>
    /// Handles events when one element of map is selected or unselected.
    /// It can be a player, a sector or a territory. 
    /// </summary>
    /// <param name="eventType">Type of event called. Equals EVT_MAP_TERRITORY_SELECTED_CHANGED</param>
    /// <param name="i_data">Type of behavior called. It can be SectorEvent, PlayerEvent or MapEvent, for the selected or unselected element.</param>
    private void onDidSelectMapElement( string eventType, IEventData i_data ) {
        if( null == ZZMap )
            return;
        // Routes the three selection-changed events. MapEvent payloads are split by event name; a
        // SectorEvent is handled whatever the name.
        if( i_data is MapEvent ) // concern a player or a territory. Unfortunately, player event is child of map event
        {
            if( string.Compare(eventType, "EVT_MAP_TERRITORY_SELECTED_CHANGED") == 0 ) {
                onDidSelectTerritory( i_data as MapEvent ); // cast into map event type
            }
            else if( string.Compare(eventType, "EVT_MAP_SELECTED_PLAYER_CHANGED") == 0 ) {
                onDidSelectPlayer( i_data as MapEvent ); // cast into map event type
            }
        }
        else if( i_data is SectorEvent ) {
            onDidSelectSector( i_data as SectorEvent ); // cast into sector event type
        }
    }
    
    /// <summary>
    /// Callback for sector selection event. It manage all reactions on a sector selection event 
    /// </summary>
    /// <param name="i_sectorEvent">Sector event containing selection informations.</param>
    private void onDidSelectSector(SOLDERA.Map.SectorEvent i_sectorEvent)
    {
        if (i_sectorEvent == null)
            return;

        // Kept for later handlers, then the selection is blocked entirely while the user's faction
        // status is NO_FACTION_VEHICLE or has enum value 0.
        sectorEvent = i_sectorEvent;

        // Disable sector interaction until user is not in his faction.
        if (factionsProvider.UserInFactionStatus == Faction.UserInFactionStatus.NO_FACTION_VEHICLE || (int)factionsProvider.UserInFactionStatus == 0)
        {
            return;
        }

        // Loading only adds a red toast; the selection is still processed below.
        if (sectorEvent.IsLoading)
        {
            toastEvt.LocalizedLabelKey = "SECTOR_SELECTED_STILL_LOADING_TOAST";
            toastEvt.DefaultLocalizedValue = "This sector is still loading...";
            toastEvt.colorLabel                 = Color.red;
            frontDispatcher.DispatchEvent("EVT_TOAST_CTRL_SHOW_MESSAGE", toastEvt);
        }
        
        // When the previous sector is cleared and nothing new is selected, the highlight is
        // hidden. When a new sector follows, HighlightSector below takes over. For example,
        // previous A and new null hide the highlight, clear the flag and send the menu event with
        // a null sector.
        if( null != sectorEvent.PreviousSector )
        {
            if (null == sectorEvent.Sector)
            {
                ZZMap.getLayer<MapLayerSectors>().HideHighlight();
            }
            hasSomethingSelected = false;
        }
        
        // A new sector clears any territory selection, is centred with animation and, if the level
        // of detail is not showing sectors, is zoomed to sectorDefaultZoom over 0.5 s with
        // unselection suppressed until the zoom completes.
        if( null != sectorEvent.Sector )
        {
            UnselectSelectedTerritory();

            centerOnSector(sectorEvent.Sector, true);
            
            if( !MapLodManager.MapLodLevel.IsShowingSectors )
            {
                preventSectorUnselection = true;
                ZZMap.ZoomMap(sectorDefaultZoom, 0.5f, delegate {
                                                            preventSectorUnselection = false;
                                                        });
            }
            
            hasSomethingSelected = true;
            ZZMap.getLayer<MapLayerSectors>().HighlightSector(sectorEvent.Sector);
            SoundFxManager.Instance.PlaySound(SoundIds.TAP_ZONE_DEFAULT);
        }
        
        // Sent in every case that passes the faction check, including pure deselection, so the
        // contextual menu can close.
        frontDispatcher.DispatchEvent("EVT_CTR_SECTORS_SHOW_CONTEXTUAL_MENU_SECTORS", sectorEvent);
    }
    
    /// <summary>
    /// Callback for territory selection event. It manage all reactions on a territory selection event 
    /// </summary>
    /// <param name="i_mapEvent">Map event containing selection informations.</param>
    private void onDidSelectTerritory(MapEvent i_mapEvent)
    {
        if (i_mapEvent == null)
            return;

        // Deselecting comes first: leaving a troops-arrived territory restores the default theme,
        // and the previous element is redrawn as NONE or its vehicle unselected. Selecting then
        // starts the fight loop if needed. Because this order is kept, moving between two
        // troops-arrived territories ends on the fight loop.
        mapEvent = i_mapEvent;
        //on deselectionne le territoire qui a ete precedemment selectionne
        if (mapEvent.PreviousTerritory != null)
        {
            if (mapEvent.PreviousTerritory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED)
            {
                MusicManager.Instance.PlayTheme(SoundIds.DEFAULT_THEME_LOOP_1, 0, false, 0.8f);
            }

            if( mapEvent.PreviousTerritorySelectionType == TerritorySelectionType.TERRITORY ) {
                ZZMap.RefreshTerritorySprite(mapEvent.PreviousTerritory, TerritoryMapUIState.NONE);
                hasSomethingSelected = false;
            }
            else if( mapEvent.PreviousTerritorySelectionType == TerritorySelectionType.VEHICLE ) {
                UnselectSelectedVehicle();
            }
        }

        //on centre le territoire qui vient d'etre selectionne
        if (mapEvent.Territory != null)
        {   
            UnselectSelectedSector();
            // For a territory, the tap sound plays only for taps or activities. The territory is
            // centred and drawn as SELECTED, and the zoom to territoryDefaultZoom happens only
            // when the level of detail is not showing territories and the linear tutorial is
            // complete.
            if( mapEvent.TerritorySelectionType == TerritorySelectionType.TERRITORY ) {
                if( lastSelectionSource == MapSelectionSource.TAP_MAP || lastSelectionSource == MapSelectionSource.ACTIVITIES )
                {
                    playZoneTapSound(mapEvent.Territory.Enemy, mapEvent.Territory.TerritoryStateType);
                    lastSelectionSource = MapSelectionSource.NONE;
                }
                
                centerOnTerritory(mapEvent.Territory, TerritoryMapUIState.SELECTED, true);
                if( !MapLodManager.MapLodLevel.IsShowingTerritory && tutoLinearProvider.LinearIsComplete )
                {
                    preventTerritoryUnselection = true;
                    ZZMap.ZoomMap(territoryDefaultZoom, 0.5f, delegate {
                                                            preventTerritoryUnselection = false;
                                                        });
                }
                hasSomethingSelected = true;
            }
            else if( mapEvent.TerritorySelectionType == TerritorySelectionType.VEHICLE ) {
                SelectVehicle(mapEvent.Territory);
            }

            if (mapEvent.Territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED)
            {
                MusicManager.Instance.PlayTheme(SoundIds.FIGHT_LOOP, 0, true, 0.8f);
            }
        }

        //On s'occupe du flux
        RefreshTerritoryEventListeners(mapEvent.PreviousTerritory, mapEvent.Territory);
        // The upgrade-finished listener has just moved to the new territory. Flow UI follows
        // unless a building move is running, then the island layer's selection is updated
        // (possibly to null) and the event is rebroadcast to this controller's own listeners.
        if (!PreventFlowUI)
            FlowUIManager.ManageFlow(this, mapEvent);

        //on update le territory selector
        ZZMap.getLayer<MapLayerTerritoryIslands>().SelectTerritory(mapEvent.Territory);

        // on update ce que veulent recevoir les autres observateurs
        DispatchEvent("EVT_MAP_TERRITORY_SELECTED_CHANGED", mapEvent);
    }
    
    /// <summary>
    /// Callback for player selection event. It manage all reactions on a player selection event
    /// </summary>
    /// <param name="i_mapEvent">Player event containing selection informations.</param>
    private void onDidSelectPlayer(MapEvent i_mapEvent)
    {
        if (i_mapEvent == null)
            return;

        mapEvent = i_mapEvent;
        // Deselecting a player hides the contextual bubble, clears the flag and unselects the
        // player on the faction layer.
        if (mapEvent.PreviousPlayer != null)
        {
            Debug.Log("UNSELECT PLAYER : " + mapEvent.PreviousPlayer.UserIdZZPlayer);
            // The bubble is obtained through CreateContextualBubble and hidden at once, and its
            // hadSelectedPlayer flag is reset.
            SOLDERA.UI.UIContextualBubble bubble = SOLDERA.UI.UIContextualBubble.CreateContextualBubble();
            bubble.Hide();
            bubble.hadSelectedPlayer = false;
            hasSomethingSelected = false;
            ZZMap.getLayer<MapLayerFactionPlayers>().Unselect();
        }
        
        // A new player clears sector and territory selection first. The hovered sprite is told
        // about the touch according to its type (faction or nearby player), then the layer
        // validates the clicked ID and the change is rebroadcast.
        if( mapEvent.Player != null)
        {
            IZZPlayer currentPlayer = mapEvent.Player;
            UnselectSelectedSector();
            UnselectSelectedTerritory();

            // Reads the layer through SOLDERA.Map.Map.Instance, while the validation below reads
            // the same layer type through ZZMap.
            MapLayerFactionPlayers mapLayerPlayers = SOLDERA.Map.Map.Instance.getLayer<MapLayerFactionPlayers>();
            if (mapLayerPlayers != null)
            {
                if (mapLayerPlayers.hoveredSprite is MapSpriteFactionPlayer)
                    (mapLayerPlayers.hoveredSprite as MapSpriteFactionPlayer).TouchFactionPlayerOnMap(currentPlayer);
                else if (mapLayerPlayers.hoveredSprite is MapSpriteNearbyPlayer)
                    (mapLayerPlayers.hoveredSprite as MapSpriteNearbyPlayer).TouchNearByPlayerOnMap(currentPlayer);
            }
            
            hasSomethingSelected = true;
            MapLayerFactionPlayers mapLayer = ZZMap.getLayer<MapLayerFactionPlayers>();
            if( mapLayer != null )
            {
                mapLayer.ValidateGetClickedPlayerId(currentPlayer.UserIdZZPlayer);
            }
        }
        DispatchEvent("EVT_MAP_SELECTED_PLAYER_CHANGED", mapEvent);
    }

    /// <summary>
    /// Places the whole sprite on a territory. Position is determined relatively to the state sprite is in ie the state of the territory ie like the picture
    /// A same method for sector is provided
    /// </summary>
    /// <param name="territory">Territory.</param>
    /// <param name="UIState">UIState.</param>
    /// <param name="animated">If set to <c>true</c> animated.</param>
    private void centerOnTerritory( ITerritory territory, TerritoryMapUIState UIState, bool animated = false )
    {
        // The offset is taken along -forward: 0.25 for scouted, scoutable, troops-arrived, clean
        // and hostile zones, and 0.08 for every other state. For example, a SCOUTED territory is
        // centred with offset (0, 0, -0.25). The sprite is then redrawn in the requested UI state.
        if (territory.TerritoryStateType == TerritoryStateType.SCOUTED || territory.TerritoryStateType == TerritoryStateType.SCOUTABLE
            || territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED || territory.TerritoryStateType == TerritoryStateType.CLEAN_ZONE
            || territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE)
        {
            offsetTerritory = -Vector3.forward * 0.25f;
        }
        else
        {
            offsetTerritory = -Vector3.forward * 0.08f;
        }
        ZZMap.CenterOnLocation(territory.TerritoryCoord, animated, offsetTerritory, true);
        ZZMap.RefreshTerritorySprite(territory, UIState);
    }
    
    /// <summary>
    /// Centers the on a sector
    /// </summary>
    /// <param name="sector">Sector.</param>
    /// <param name="animated">If set to <c>true</c> animated.</param>
    private void centerOnSector( ISector sector, bool animated = false )
    {
        // Sectors use the fixed 0.25 offset and the shorter CenterOnLocation overload.
        ZZMap.CenterOnLocation(sector.SectorCoord, animated, -Vector3.forward * 0.25f);
    }
    
    /// <summary>
    /// Updates contextual menu and sprite and islands for a selected territory when logique layer return an event, which can be about level up or state changing
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="mapData">Map data.</param>
    private void RefreshTerritory( string eventType, IEventData mapData ) {
        // Handles state changes and building upgrade start and finish. The territory is drawn as
        // SELECTED only if it is the currently selected one. Every one of these events refreshes
        // the island and sprite at the end; only state changes add sound, music, blacklisting and
        // recentring.
        mapEvent = mapData as MapEvent;
        
        if( mapEvent == null || mapEvent.Territory == null )
            return;

        ITerritory territory = mapEvent.Territory;
        ITerritory selectedTerritory = mapLogic.SelectedTerritory;
        var selectedState = (selectedTerritory != null && selectedTerritory.TerritoryId == territory.TerritoryId) ? TerritoryMapUIState.SELECTED : TerritoryMapUIState.NONE;

        if (eventType == "EVT_MAP_TERRITORY_STATE_CHANGED")
        {
            // The enemy type for the sound becomes NONE when the territory has no enemy, so the
            // nest sound can only play for a territory with a nest enemy.
            var enemyTypeForSound = territory.Enemy == null ? Troops.EnemyType.NONE : territory.Enemy.EnemyType;
            playTerritoryStateSoundInMap(mapEvent.Territory.TerritoryStateType, enemyTypeForSound);
            if (mapLogic.SelectedTerritory != null
                && mapLogic.SelectedTerritory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED
                && mapLogic.SelectedTerritory.TerritoryId == mapEvent.Territory.TerritoryId)
            {
                MusicManager.Instance.PlayTheme(SoundIds.FIGHT_LOOP, 0, true, 2);
            }

            // A cleared territory is unselected, blacklisted and drawn as NONE. Since
            // selectedTerritory was read before the unselect request, the recentre below can still
            // draw it SELECTED, and the final refresh then draws it NONE.
            if (mapEvent.Territory.TerritoryStateType == TerritoryStateType.CLEAN_ZONE)
            {
                UnselectSelectedTerritory();
                AddToSelectionBlackList(territory.TerritoryId);
                selectedState = TerritoryMapUIState.NONE;

            }

            if (selectedTerritory != null && selectedTerritory.TerritoryId == territory.TerritoryId)
            {
                centerOnTerritory(selectedTerritory, TerritoryMapUIState.SELECTED, true);
            }
        }

        ZZMap.RefreshTerritoryInIslands(territory);
        
        ZZMap.RefreshTerritorySprite(territory, selectedState);
    }

    /// <summary>
    /// [EVT_MAP_BUILDING_UPGRADE_FINISHED] callback to show particles when a building had been built or upgraded
    /// </summary>
    /// <param name="eventData">Map data.</param>
    private void StartBuildingUpgradeFX( IEventData eventData ) {
        // Direct cast: null data gives null and returns, so no particles are spawned.
        MapEvent eventMap = (MapEvent)eventData;
        if (eventMap == null)
            return;

		Debug.Log ("StartBuildingUpgradeFX");

        // The particle count equals the building's XpGains. Particles originate from the owned
        // building on the event's territory and are started through the front dispatcher.
        ParticleEvent particleEvent = new ParticleEvent ();
        particleEvent.ParticleType = SolderaParticleType.XP;
		particleEvent.ParticlesCount = eventMap.BuildingOwned.XpGains;
        particleEvent.SourceEntity = eventMap.BuildingOwned;
        particleEvent.TerritoryId = eventMap.TerritoryID;

        frontDispatcher.DispatchEvent ("EVT_CTRL_PARTICLE_START_NEW_SYSTEM", particleEvent);
    }

#region VEHICLES

    /// <summary>
    /// send all vehicles coming back event to map, when map get disabled the vehicles have to be reset if neccesary
    /// </summary>
    public void RequestVehicles()
    {
        // The list of incoming vehicles is refreshed even if the map is unbound; it is also a
        // listener for the end of map drag and zoom.
        vehicleData.Vehicles = mapLogic.AllVehiclesComing;
   		if( ZZMap != null )
        {
			ZZMap.OnHasReceivedVehicles(vehicleData);
        }
    }

    public void SelectVehicle( long destinationId )
    {
        // The ID is resolved to a territory; an unknown ID yields null, which the overload
        // ignores.
        SelectVehicle(mapLogic.GetTerritory( destinationId ));
    }
    
    public void SelectVehicle( ITerritory destination )
    {
   		if( destination == null )
			return;

        // Reads the flag through the singleton, and vehicle selection is ignored while a building
        // is being moved.
        if (Instance.IsMovingBuilding)
            return;

		if (ZZMap != null)
        {
            ZZMap.SelectVehicle( destination.TerritoryId );
        }
    }
    
    public void UnselectSelectedVehicle()
    {
   		// Calls the map only when it reports a selected vehicle.
   		if( ZZMap != null && ZZMap.HasSelectedVehicle )
        {
            ZZMap.UnselectSelectedVehicle();
        }
    }

    public void SendScoutVehicle(SOLDERA.Map.ITerritory territory = null)
    {
        // With no argument, the currently selected territory is used, and nothing happens when
        // none is selected. The shared purchase listener is switched to the scout action before
        // every request.
        if (territory == null)
        {
            if (mapLogic.SelectedTerritory != null)
            {
                actionPurchaseListener.SetAction(ActionPurchaseListener.Action.SendScout);
                mapLogic.SendScoutVehicle(mapLogic.SelectedTerritory, actionPurchaseListener);
            }
        }
        else
        {
            actionPurchaseListener.SetAction(ActionPurchaseListener.Action.SendScout);
            mapLogic.SendScoutVehicle(territory, actionPurchaseListener);
        }
    }
    
    public void SendTroops(SOLDERA.Map.ITerritory territory = null)
    {
        // Same pattern as SendScoutVehicle, but it uses the SendTroops action and a transport
        // vehicle.
        if (territory == null)
        {
            if (mapLogic.SelectedTerritory != null)
            {
                actionPurchaseListener.SetAction(ActionPurchaseListener.Action.SendTroops);
                mapLogic.SendTransportVehicle(mapLogic.SelectedTerritory, actionPurchaseListener);
            }
        }
        else
        {
            actionPurchaseListener.SetAction(ActionPurchaseListener.Action.SendTroops);
            mapLogic.SendTransportVehicle(territory, actionPurchaseListener);
        }
    }
    
    public void OnVehicleWasSent( IEventData mapData )
    {
        mapEvent = mapData as MapEvent;
        if( mapEvent != null ) {
            // Animates, from the player's current location, the vehicle that the event's territory
            // reports as coming.
            ZZMap.SendVehicleFromCurrentLocation( mapEvent.Territory.VehicleComing );
        }
    }
    
    public void OnVehicleHasReachedDestination( IEventData mapData )
    {
        mapEvent = mapData as MapEvent;
        if( mapEvent != null ) {
            // Vehicles are removed by territory ID, matching the key SelectVehicle uses.
            ZZMap.RemoveVehicle( mapEvent.TerritoryID );
        }
    }
#endregion

#region ACTIONS

    public void MoveBuilding(SOLDERA.Map.IBuildingOwned building, SOLDERA.Map.Utils.TileCoordQr qr)
    {
        // Uses the listener created in Awake with this controller.
        mapLogic.MoveBuilding(building, qr, moveBuildingPurchaseListener);
    }
    
    /// <summary>
    /// Request the launch of a fight
    /// </summary>
    public void LaunchFight( SOLDERA.Map.ITerritory territory = null)
    {
        // With no argument, the selected territory is fought, and nothing happens when none is
        // selected. The listener is the one from OnMapDidLoad.
        if(territory == null)
        {
            if (mapLogic.SelectedTerritory != null)
            {
                mapLogic.LaunchFight(mapLogic.SelectedTerritory, launchFightListener);
            }
        }
        else
        {
            mapLogic.LaunchFight(territory, launchFightListener);
        }
    }
    
    /// <summary>
    /// Build a new building in selected map.
    /// </summary>
    public void BuildNewBuilding( SOLDERA.Map.ITerritory territory = null)
    {
        if(territory == null)
        {
            if (mapLogic.SelectedTerritory != null)
            {
                // The shared purchase listener is told to use the current tutorial before each
                // build request; with no argument the selected territory is used.
                actionPurchaseListener.UseCurrentTutorial();
                mapLogic.BuildBuildingOnTerritory(mapLogic.SelectedTerritory, actionPurchaseListener);
            }
        }
        else
        {
            actionPurchaseListener.UseCurrentTutorial();
            mapLogic.BuildBuildingOnTerritory(territory, actionPurchaseListener);
        }
    }

#endregion

    //////////////////////////////////////////////////////////////////
    /// DESTROY
    //////////////////////////////////////////////////////////////////
    
    public override void OnDestroy()
    {
        // Cancels the OnCheckTutorial call that checkLinearTuto may have scheduled. Location
        // listeners are removed here through the getter, then again with every other listener.
        // Clearing instance lets the next Instance access find a new controller, and the tutorial
        // panel is disabled and disposed before the base cleanup runs last.
        CancelInvoke ("OnCheckTutorial");

        if (locationManager != null)
        {
            locationManager.RemoveEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION, onDidUpdateLocation);
            locationManager.RemoveEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_STATE, OnDidUpdateLocationState);
        }

        RemoveAllEventListeners();

        instance = null;
        TutorialPanel.SetTutorialCanBegin(false);
        TutorialPanel.Dispose();

        base.OnDestroy();
    }

    private void RefreshTerritoryEventListeners(ITerritory previousTerr, ITerritory selectedTerr)
    {
        // Moves the building-upgrade-finished subscription from the previous to the new selected
        // territory, so only the selection drives flow UI for upgrades. Without FlowUIManager
        // nothing is moved.
        if (FlowUIManager == null)
            return;

        if (previousTerr != null)
        {
            previousTerr.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", FlowUIManager.ManageFlow);
        }
        if (selectedTerr != null)
        {
            selectedTerr.AddEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", FlowUIManager.ManageFlow);
        }
    }

    private void onZombieAttackBegan()
    {
        // Any zombie, nest or boss warning clears the selection, locks map input, disables the map
        // UI and closes side menus.
        UnselectAll();

        if( null != ZZMap )
            ZZMap.EnableInputs = false;

        if (uIManager != null)
        {
            uIManager.EnableMapUI = false;
            uIManager.CloseAllSideMenus();
        }
    }

    private void onZombieAttackEnded()
    {
        // Undoes the warning lock. EnableMapNormal also calls it when no warning is active, so the
        // map always starts unlocked in that case.
        if( null != ZZMap )
            ZZMap.EnableInputs = true;
        
        if (uIManager != null)
        {
            uIManager.EnableMapUI = true;
        }
    }

    public void playZoneTapSound( Troops.IEnemy i_enemy, TerritoryStateType i_type )
    {
        string soundId = null;
        // Defaults to the standard tap unless the zone is HOSTILE_ZONE with a boss or nest enemy.
        // For example, a nest on HOSTILE_ZONE plays TAP_ZONE_NEST, while the same nest on
        // HOSTILE_ZONE_TROOPS_ARRIVED plays the default.
        if( null == i_enemy || i_type != TerritoryStateType.HOSTILE_ZONE || (i_enemy.EnemyType != Troops.EnemyType.ZOMBIE_BOSS && i_enemy.EnemyType != Troops.EnemyType.ZOMBIE_NEST) ) {
            soundId = SoundIds.TAP_ZONE_DEFAULT;
        }
        else if( i_enemy.EnemyType == Troops.EnemyType.ZOMBIE_BOSS && i_type == TerritoryStateType.HOSTILE_ZONE ) {
            
            soundId = SoundIds.TAP_ZONE_BOSS;
        }
        else if( i_enemy.EnemyType == Troops.EnemyType.ZOMBIE_NEST && i_type == TerritoryStateType.HOSTILE_ZONE  ) {

            soundId = SoundIds.TAP_ZONE_NEST;
        }
        
        if( !string.IsNullOrEmpty(soundId) ) {
            SoundFxManager.Instance.PlaySound(soundId);
        }
    }

    private void playTerritoryStateSoundInMap(TerritoryStateType i_type, Troops.EnemyType i_enemyType = Troops.EnemyType.NONE)
    {
        // Silent during a zombie warning or when the current scene is not the map. Four states map
        // to sounds; any other state plays nothing.
        if (zombieAttackProvider.IsInWarningMode)
            return;

        if (SceneManager.Instance.GetCurrentScene() == SceneType.SceneTypeMap)
        {
            if (i_type == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED)
            {
                SoundFxManager.Instance.PlaySound(SoundIds.ANIM_ATTACK_READY);
            }
            else if (i_type == TerritoryStateType.SCOUT_VEHICLE_COMING)
            {
                SoundFxManager.Instance.PlaySound(SoundIds.ANIM_MOVE_VEHICLE_SCOUT);
            }
            else if (i_type == TerritoryStateType.SCOUTED)
            {
                SoundFxManager.Instance.PlaySound(SoundIds.ANIM_SCOUT_READY);
            }
            else if (i_type == TerritoryStateType.HOSTILE_ZONE && i_enemyType == Troops.EnemyType.ZOMBIE_NEST)
            {
                SoundFxManager.Instance.PlaySound(SoundIds.TAP_ZONE_NEST);
            }
        }
    }

    private void AddAllEventListeners()
    {
        //mapLogic
        if( mapLogic != null)
		{
            // Both selection events share onDidSelectMapElement, which tells them apart by name.
            // Building-upgrade-finished drives both RefreshTerritory and the XP particles, and
            // state changes also reach FlowUIManager.ManageVehicleArrived.
            mapLogic.AddEventListener("EVT_MAP_TERRITORY_SELECTED_CHANGED", onDidSelectMapElement);
            mapLogic.AddEventListener("EVT_MAP_SELECTED_PLAYER_CHANGED", onDidSelectMapElement);
            mapLogic.AddEventListener("EVT_MAP_TERRITORY_STATE_CHANGED", RefreshTerritory);
            mapLogic.AddEventListener("EVT_MAP_BUILDING_UPGRADE_STARTED", RefreshTerritory);
            mapLogic.AddEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", RefreshTerritory);
            mapLogic.AddEventListener("EVT_MAP_TERRITORY_VEHICLE_COMING_NEW", OnVehicleWasSent);
            mapLogic.AddEventListener("EVT_MAP_TERRITORY_VEHICLE_COMING_REMOVED", OnVehicleHasReachedDestination);
            mapLogic.AddEventListener("EVT_MAP_PROTECTION_ZONE_CHANGED", RefreshIslands);
            mapLogic.AddEventListener("EVT_ENEMY_DID_SCOUT_NEST", OnFoundNest);
            mapLogic.AddEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", StartBuildingUpgradeFX);
            
            if( FlowUIManager != null )
            {
                mapLogic.AddEventListener("EVT_MAP_TERRITORY_STATE_CHANGED", FlowUIManager.ManageVehicleArrived);
            }
		}
        //sectorLogic
        if( sectorLogic != null )
		{
            // Sector selection uses the same router; the refresh start and done events drive the
            // loader.
            sectorLogic.AddEventListener("EVT_SECTOR_SELECTED_SECTOR_CHANGED", onDidSelectMapElement);
            sectorLogic.AddEventListener("EVT_MAP_START_REFRESH_SECTORS_ON_MAP", OnRefreshSector);
            sectorLogic.AddEventListener("EVT_SECTOR_DID_REFRESH_SECTORS_ON_MAP", OnDidRefreshSector);
        }
        // zombie attack
		if( zombieAttackProvider != null )
        {
            // The zombie, nest and boss providers all share the same lock and unlock handlers.
            zombieAttackProvider.AddEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", onZombieAttackBegan);
            zombieAttackProvider.AddEventListener("EVT_ZOMBIE_WARNING_MODE_ENDED", onZombieAttackEnded);
        }
        // nest
		if( nestAttackProvider != null )
        {
            nestAttackProvider.AddEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", onZombieAttackBegan);
            nestAttackProvider.AddEventListener("EVT_ZOMBIE_WARNING_MODE_ENDED", onZombieAttackEnded);
        }
        // boss
        if( bossProvider != null )
        {
            bossProvider.AddEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", onZombieAttackBegan);
            bossProvider.AddEventListener("EVT_ZOMBIE_WARNING_MODE_ENDED", onZombieAttackEnded);
        }
        if( locationManager != null )
        {
            // Position updates move the marker, state updates arm recentring, and leaving the
            // locked tutorial area shows the info popup.
            locationManager.AddEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION, onDidUpdateLocation);
            locationManager.AddEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_STATE, OnDidUpdateLocationState);
            locationManager.AddEventListener(LocationEvent.EVT_DID_EXCEED_MOVEMENT_DURING_LOCKED_LOCATION, OnExceedMovementInTutoLinear);
        }
        
        // external's map dispatcher events
        if(ZZMap != null)
        {
            // Vehicles received through this controller's own dispatcher are forwarded to the map.
            AddEventListener(MapControlEvents.EVENT_HasReceivedVehicles, ZZMap.OnHasReceivedVehicles);
            // Ending a drag or zoom refreshes the marker and vehicles; beginning one clears the
            // selection and hides floating UI.
            ZZMap.AddEventListener(MapInputEvents.EVENT_MapEndDrag, onDidUpdateLocation);
            ZZMap.AddEventListener(MapInputEvents.EVENT_MapEndZoom, onDidUpdateLocation);
            ZZMap.AddEventListener(MapInputEvents.EVENT_MapEndDrag, RequestVehicles);
            ZZMap.AddEventListener(MapInputEvents.EVENT_MapEndZoom, RequestVehicles);
            ZZMap.AddEventListener(MapInputEvents.EVENT_MapBeginDrag, UnselectAll);
            ZZMap.AddEventListener(MapInputEvents.EVENT_MapBeginDrag, uIManager.HideFloatingUI);
            ZZMap.AddEventListener(MapInputEvents.EVENT_MapBeginZoom, UnselectAll);
            ZZMap.AddEventListener(MapInputEvents.EVENT_MapBeginZoom, uIManager.HideFloatingUI);
        }
        
        // Only present once OnMapDidLoad has run, so an earlier enable leaves UnselectAll
        // unsubscribed here.
        if( launchFightListener != null )
        {
            launchFightListener.AddEventListener(MapControlEvents.EVENT_DidDismissMapUI, UnselectAll );
        }

        if (tutoLinearProvider != null)
        {
            // checkLinearTuto removes and re-adds this same subscription, so it is not doubled.
            tutoLinearProvider.AddEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", checkLinearTuto);
        }

        if(null != _commRoom)
        {
            _commRoom.AddEventListener("EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE", OnRestoreCurrentScene);
        }
    }

    private void RemoveAllEventListeners()
    {
        // Calls the base RemoveAllListeners first. Then each provider's subscriptions are removed
        // through the backing fields, not the getters, so a provider that was never fetched is not
        // fetched just to unsubscribe. Each add in AddAllEventListeners must have its matching
        // remove here.
        RemoveAllListeners();
        
        //mapLogic
        if( _mapLogic != null )
		{
            _mapLogic.RemoveEventListener("EVT_MAP_TERRITORY_SELECTED_CHANGED", onDidSelectMapElement);
            _mapLogic.RemoveEventListener("EVT_MAP_SELECTED_PLAYER_CHANGED", onDidSelectMapElement);
            _mapLogic.RemoveEventListener("EVT_MAP_TERRITORY_STATE_CHANGED", RefreshTerritory);
            _mapLogic.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_STARTED", RefreshTerritory);
            _mapLogic.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", RefreshTerritory);
            _mapLogic.RemoveEventListener("EVT_MAP_TERRITORY_VEHICLE_COMING_NEW", OnVehicleWasSent);
            _mapLogic.RemoveEventListener("EVT_MAP_TERRITORY_VEHICLE_COMING_REMOVED", OnVehicleHasReachedDestination);
            _mapLogic.RemoveEventListener("EVT_MAP_PROTECTION_ZONE_CHANGED", RefreshIslands);
            _mapLogic.RemoveEventListener("EVT_ENEMY_DID_SCOUT_NEST", OnFoundNest);
            _mapLogic.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", StartBuildingUpgradeFX);
            if( FlowUIManager != null )
            {
                _mapLogic.RemoveEventListener("EVT_MAP_TERRITORY_STATE_CHANGED", FlowUIManager.ManageVehicleArrived);
            }
		}
        
        //sectorLogic
        if( _sectorLogic != null )
		{
            _sectorLogic.RemoveEventListener("EVT_SECTOR_SELECTED_SECTOR_CHANGED", onDidSelectMapElement);
            _sectorLogic.RemoveEventListener("EVT_MAP_START_REFRESH_SECTORS_ON_MAP", OnRefreshSector);
            _sectorLogic.RemoveEventListener("EVT_SECTOR_DID_REFRESH_SECTORS_ON_MAP", OnDidRefreshSector);
        }

        // zombie attack
		if( _zombieAttackProvider != null )
        {
            _zombieAttackProvider.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", onZombieAttackBegan);
            _zombieAttackProvider.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_ENDED", onZombieAttackEnded);
        }
        
		if( _nestAttackProvider != null )
        {
            _nestAttackProvider.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", onZombieAttackBegan);
            _nestAttackProvider.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_ENDED", onZombieAttackEnded);
        }
        
        if( _bossProvider != null )
        {
            _bossProvider.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_BEGAN", onZombieAttackBegan);
            _bossProvider.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_ENDED", onZombieAttackEnded);
        }

        if( _locationManager != null )
        {
            _locationManager.RemoveEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION, onDidUpdateLocation);
            _locationManager.RemoveEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_STATE, OnDidUpdateLocationState);
            _locationManager.RemoveEventListener(LocationEvent.EVT_DID_EXCEED_MOVEMENT_DURING_LOCKED_LOCATION, OnExceedMovementInTutoLinear);
        }

        // external's map dispatcher events
        if(ZZMap != null)
        {
            RemoveEventListener(MapControlEvents.EVENT_HasReceivedVehicles, ZZMap.OnHasReceivedVehicles);
            ZZMap.RemoveEventListener(MapInputEvents.EVENT_MapEndDrag, onDidUpdateLocation);
            ZZMap.RemoveEventListener(MapInputEvents.EVENT_MapEndZoom, onDidUpdateLocation);
            ZZMap.RemoveEventListener(MapInputEvents.EVENT_MapEndDrag, RequestVehicles);
            ZZMap.RemoveEventListener(MapInputEvents.EVENT_MapEndZoom, RequestVehicles);
            ZZMap.RemoveEventListener(MapInputEvents.EVENT_MapBeginDrag, UnselectAll);
            ZZMap.RemoveEventListener(MapInputEvents.EVENT_MapBeginDrag, uIManager.HideFloatingUI);
            ZZMap.RemoveEventListener(MapInputEvents.EVENT_MapBeginZoom, UnselectAll);
            ZZMap.RemoveEventListener(MapInputEvents.EVENT_MapBeginZoom, uIManager.HideFloatingUI);
        }
        
        if( launchFightListener != null )
        {
            launchFightListener.RemoveEventListener(MapControlEvents.EVENT_DidDismissMapUI, UnselectAll );
        }

        if (_tutoLinearProvider != null)
        {
            _tutoLinearProvider.RemoveEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", checkLinearTuto);
        }

        if(null != _commRoom)
        {
            _commRoom.RemoveEventListener("EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE", OnRestoreCurrentScene);
        }

        // Clearing the caches makes the next getter call fetch fresh providers from
        // Plugin.Instance. _nestAttackProvider and __commRoom are not cleared and keep their
        // references.
        _mapLogic           = null;
        _sectorLogic        = null;
        _sectorLogic        = null;
        _frontDispatcher    = null;
        _tutoLinearProvider = null;
        _locationManager    = null;
        _userLogic          = null;
        _shopManager        = null;
        _dateProvider       = null;
        _zombieAttackProvider = null;
        _bossProvider       = null;
        _localizer          = null;
        _factionsProvider   = null;
    }

    /// <summary>
    /// ensure the map always gets destroyed on exit
    /// </summary>
    void OnApplicationQuit()
    {
        // Unbinding the map and destroying the GameObject lets OnDestroy run its cleanup while the
        // application shuts down.
        ZZMap = null;
        Destroy(this.gameObject);
    }

    #region FTUE

    /// <summary>
    /// Special tutorial for scouted zone with nest :
    /// from the maincamera, while it's on the second map, this method is called
    /// </summary>
    private void OnFoundNest()
    {
        // Registered without parameters for EVT_ENEMY_DID_SCOUT_NEST; it starts the
        // scouted-territory tutorial check.
        TutorialPanel.Check(null, CmdTutoEventTutorialStart.TAG_TERRITORY_SCOUTED);
    }

    public void OnRestoreCurrentScene()
    {
        // Rechecks tutorials when the comm room returns to the current scene.
        TutorialPanel.Check();
    }

    #endregion

    private void checkLinearTuto()
    {
        // Drag and zoom are re-enabled by default and locked again only while the main linear
        // tutorial is unfinished with a current step. Steps UPGRADE_1, UPGRADE_2, UPGRADE_5 and
        // UPGRADE_6 unselect the territory. Other steps except SCOUT_1, INTRODUCTION_1 and THEME
        // auto-select the tutorial territory when nothing is selected. MOVING and UPGRADE_3_GAUGE
        // also load the HQ scene. For example, STEP_MOVING with nothing selected selects the
        // tutorial territory and then switches to HQ.
        if (null == ZZMap)
            return;

        if (tutoLinearProvider == null)
            return;

        if (mapLogic == null)
            return;

        ZZMap.EnableDragAndZoom = true;

        // we don't accept intro players here
        if (!TutorialPanel.IsTutorialEnded(SOLDERA.Tutorial.TutorialId.TUT_LINEAR_MAIN))
        {
            if (tutoLinearProvider.LinearCurrentStep != null)
            {
                if (tutoLinearProvider.LinearCurrentStep.Type == TutorialsLinearStepType.STEP_UPGRADE_1_BUILDING_INFO ||
                    tutoLinearProvider.LinearCurrentStep.Type == TutorialsLinearStepType.STEP_UPGRADE_2_RESOURCES_INFO ||
                    tutoLinearProvider.LinearCurrentStep.Type == TutorialsLinearStepType.STEP_UPGRADE_5 ||
                    tutoLinearProvider.LinearCurrentStep.Type == TutorialsLinearStepType.STEP_UPGRADE_6)
                {
                    UnselectSelectedTerritory();
                }

                var territory = mapLogic.SelectedTerritory;
                
                if (territory == null &&
                    tutoLinearProvider.LinearCurrentStep.Type != TutorialsLinearStepType.STEP_SCOUT_1 &&
                    tutoLinearProvider.LinearCurrentStep.Type != TutorialsLinearStepType.STEP_INTRODUCTION_1 &&
                    tutoLinearProvider.LinearCurrentStep.Type != TutorialsLinearStepType.STEP_THEME &&
                    tutoLinearProvider.LinearCurrentStep.Type != TutorialsLinearStepType.STEP_UPGRADE_1_BUILDING_INFO &&
                    tutoLinearProvider.LinearCurrentStep.Type != TutorialsLinearStepType.STEP_UPGRADE_2_RESOURCES_INFO &&
                    tutoLinearProvider.LinearCurrentStep.Type != TutorialsLinearStepType.STEP_UPGRADE_5 &&
                    tutoLinearProvider.LinearCurrentStep.Type != TutorialsLinearStepType.STEP_UPGRADE_6)
                {
                    ITileCoordQr tileCoord = mapLogic.LinearTutorialTerrQr;
                    // Reuses the last stored mapEvent and overwrites only its ID, so other fields
                    // come from whatever event was stored before.
                    mapEvent.TerritoryID = tileCoord.id;
                    RequestSelection(mapEvent);
                }

                if (tutoLinearProvider.LinearCurrentStep.Type == TutorialsLinearStepType.STEP_MOVING ||
                    tutoLinearProvider.LinearCurrentStep.Type == TutorialsLinearStepType.STEP_UPGRADE_3_GAUGE)
                {
                    SceneManager.GetInstance().LoadScene(SceneType.SceneTypeHQ, false);
                }

                ZZMap.EnableDragAndZoom = false;
            }
            else
            {
                Debug.LogWarning("tutoLinearProvider.LinearCurrentStep is null but tutorial panel thinks that linear tutorial is still on !");
            }
        }

        // Removing before adding keeps one subscription to step changes however often this runs.
        tutoLinearProvider.RemoveEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", checkLinearTuto);

        tutoLinearProvider.AddEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", checkLinearTuto);
        //wait for player to get back to the map if the panel isn't at the right place
        CancelInvoke("OnCheckTutorial");
        // Only the latest request survives because of CancelInvoke. After 0.5 s the string-based
        // Invoke calls OnCheckTutorial, so renaming it breaks the call and the cancel in
        // OnDestroy.
        Invoke("OnCheckTutorial", 0.5f);
	}

    public void OnCheckTutorial()
    {
        // Allows tutorials to begin before checking the map-scene trigger; OnDestroy sets this
        // back to false.
        TutorialPanel.SetTutorialCanBegin(true);
        TutorialPanel.Check(null, CmdTutoEventTutorialStart.TAG_SCENE_MAP);
    }
}
