/*
 * Drives the map's geolocation onboarding by listening to the location provider's state, mode and
 * first-fix events and swapping contextual hints, the first-geoloc and manual-geoloc prefabs and
 * popups to match. Awake registers the listeners and OnDestroy removes them. User choices are not
 * applied here; they are sent as events on the plugin's front dispatcher. When the first fix
 * arrives, all onboarding UI is torn down and a one-time intro runs: the map centers and zooms to
 * level 17 with inputs locked, and once the zoom-end event fires, timed calls create the location
 * marker and then restore the classic map interface.
 */
using SOLDERA.Map.Location;
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Users;
using SOLDERA.Map.Managers;
using SOLDERA.Utility;
using SOLDERA.Sound;
using Com.NordeVo.Localization;
using SOLDERA.Primitive;
using SOLDERA.UI;

namespace SOLDERA.Map.UI
{
  public class MapGeolocController : MonoBehaviourDispatcher
  {
    //providers
    ILocationProvider _locationProvider = null;
    /// <summary>
    /// Fetched from the plugin on first access and cached in the backing field; OnDestroy clears
    /// the cache, so a later access fetches it again.
    /// </summary>
    private ILocationProvider locationProvider {
      get {
        if (_locationProvider == null) {
          _locationProvider = Plugin.Instance.GetGameActor < ILocationProvider > ();
        }
        
        return _locationProvider;
      }
    }

    IUserLogicProvider _mUser = null;
    Plugin plugin {
      get {
        return Plugin.Instance;
      }
    }

    NGUIUtility nguiUtility {
      get {
        return NGUIUtility.GetInstance();
      }
        }
    


    GeolocPopupController popupController;
    MapUI mapUI;
    MapController mapController;
    
    /// <summary>
    /// Set only when the user declines or native location is disabled before any fix.
    /// loadManualGeolocUI builds nothing unless this is true, and the state handler clears it on
    /// manual or auto locating.
    /// </summary>
    bool isInFirstManualGeolocMode = false;
    
    IEventDispatcher frontDispatcher = null;
    
    LocationEvent locationEvent = new LocationEvent();

    ILocalizer localizer;

    SceneManager sceneManager;

    /// <summary>
    /// Keeps delayedRvAnimation to a single run per instance, even if the first-fix event arrives
    /// again.
    /// </summary>
    bool hasPlayedLocationMakerAnim = false;

    /// <summary>
    /// Used once in LoadFirstGeolocUI, then disposed and nulled there; that method recreates it if
    /// it is null.
    /// </summary>
    StringParameters stringParameters = StringParameters.Create();

    public LocationMarkerFxComponent LocationMakerFx;

    //popups
    UIContextualHints hint;
    GameObject firstGeolocGo;
    GameObject manualGeolocGo;
    PopupGeolocInfo geolocInfo;

    public override void Awake()
    {
      base.Awake();
      
      //fetch providers
      localizer = plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer> ();
      frontDispatcher = plugin.FrontDispatcher;
      _mUser = plugin.GetGameActor < IUserLogicProvider > ();

      //fetchManagers
      mapUI = MapManagerProvider.MapUIManager;
      mapController = MapManagerProvider.MapController;
      popupController = GeolocPopupController.Instance;
      sceneManager = SceneManager.Instance;
            // The fx is moved under the NGUI root and hidden until one of the onboarding UIs
            // activates it.
            if (LocationMakerFx != null)
            {
             nguiUtility.RelateParentChild(nguiUtility.GetRoot ().transform, LocationMakerFx.transform);
             LocationMakerFx.gameObject.SetActive(false);
            }
      #region listeners
      locationProvider.AddEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_STATE, ManageStateUI);
      locationProvider.AddEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_MODE, ManageModeUI);
      locationProvider.AddEventListener(LocationEvent.EVT_DID_LOCATE_FIRST_TIME, onFirstLocation);
            // A cancel after a failed first geoloc sends the user straight into manual mode.
            popupController.OnDidCancelAfterFailureOnFirstGeoloc = forceLoadManualGeolocUI;
      #endregion
    }
    
    /// <summary>
    /// The provider outlives this component, so the listeners must be removed here with the same
    /// handlers registered in Awake, or it would keep calling into a destroyed object.
    /// </summary>
    public override void OnDestroy()
    {
      mapUI = null;
      mapController = null;
      popupController = null;
      
      //this is a GameActor so .. don't destroy it
      if (locationProvider != null)
      {
        locationProvider.RemoveEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_STATE, ManageStateUI);
        locationProvider.RemoveEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_MODE, ManageModeUI);
        locationProvider.RemoveEventListener(LocationEvent.EVT_DID_LOCATE_FIRST_TIME, onFirstLocation);
        _locationProvider = null;
      }

      base.OnDestroy();
    }

    public void ManageStateUI(IEventData data)
    {
      // Overwrites the shared locationEvent field; data of any other type is ignored.
      locationEvent = data as LocationEvent;
      if (locationEvent != null)
        SelectStateUI(locationEvent.State);
    }

    public void ManageModeUI(IEventData data)
    {
      locationEvent = data as LocationEvent;
      if (locationEvent != null)
        SelectModeUI(locationEvent.Mode);
    }





    /// <summary>
    /// Only manual mode maps to a UI state, treated as manual locating; other modes change nothing.
    /// </summary>
    private void SelectModeUI(LocationMode mode)
    {
      if (mode == LocationMode.MANUAL_MODE){
        SelectStateUI(LocationState.IS_LOCATING_MANUAL);
      }
    }

    /// <summary>
    /// Each onboarding UI is hidden through its component when present, otherwise its bare
    /// GameObject is destroyed. The references are nulled so the load methods can build them again.
    /// </summary>
    private void onFirstLocation()
    {
      refreshHint(null);

      if (null != manualGeolocGo){
        ManualGeolocUI manualGeolocUI = manualGeolocGo.GetComponent<ManualGeolocUI>();
        if (null != manualGeolocUI){
          manualGeolocUI.Hide();
        }else{
          GameObject.Destroy(manualGeolocGo);
        }
        manualGeolocGo = null;
      }

      if (null != firstGeolocGo){
        FirstGeolocUI firstGeolocUI = firstGeolocGo.GetComponent<FirstGeolocUI>();
        if (null != firstGeolocUI){
          firstGeolocUI.Hide();
        }else{
          GameObject.Destroy(firstGeolocGo);
        }
        firstGeolocGo = null;
      }

      if(null != geolocInfo){
        geolocInfo.Hide();
        geolocInfo = null;
      }

      if (mapController == null)
        return;

      delayedRvAnimation();
    }

    /// <summary>
    /// Every hint branch clears the hint first. Only the "wait" hint with a loader survives, when
    /// the state is initializing or no best geoloc is known and no fix has happened yet. The first
    /// branch reads the cached field, which Awake fills when it registers listeners.
    /// </summary>
    private void SelectStateUI(LocationState state)
    {
      refreshHint(null);

      if (state != LocationState.IS_INITIALIZING && _locationProvider.HadBestGeoloc()){
        refreshHint(null);

      }else if (!locationProvider.HasBeenLocatedOnce){
        refreshHint(localizer.GetLocalizedText("TUTO_HINT_WAIT_GEOLOC", "Please wait a second..."),true);

      }else{
        refreshHint(null);
      }

      switch (state)
      {
      //if manual and already located, just move the map no more ui hint (dragging while loading is removed)
      case LocationState.IS_LOCATING_MANUAL :
        refreshHint(null);
        isInFirstManualGeolocMode = false; 
        break;
      
      case LocationState.IS_LOCATING_AUTO:
          isInFirstManualGeolocMode = false;
        break;
      
      // With native location disabled before any fix, the order matters: switching to manual mode
      // first sets the flag that loadManualGeolocUI requires, then the disabled popup is shown.
      case LocationState.IS_DISABLED_NATIVE:
        if(!locationProvider.HasBeenLocatedOnce){
          SwitchToFirstManualMode();
          loadManualGeolocUI();
          showGeolocDispabledPopup();
        }
        break;
      }
    }

    #region FIRST GEOLOC
    
    /// <summary>
    /// Clears the manual flag, instantiates the first-geoloc prefab and wires its yes, no and
    /// dismiss callbacks. The hint text is filled with the user name as a string parameter.
    /// </summary>
    public void LoadFirstGeolocUI()
    {
      SwitchToFirstGeolocMode();
      
      firstGeolocGo = Instantiate(Resources.Load("Prefabs/UI/GeolocUI/FirstGeolocUI")) as GameObject; 
      if (null != firstGeolocGo){
        FirstGeolocUI firstGeolocUI = firstGeolocGo.GetComponent<FirstGeolocUI>();
        if (firstGeolocUI != null) {
          firstGeolocUI.OnYes = onYes;
          firstGeolocUI.OnNo = onNo;
          firstGeolocUI.OnDimissUI = onDismiss;
          firstGeolocUI.Show();

          if (LocationMakerFx !=null && LocationMakerFx.gameObject != null)
          {
            LocationMakerFx.gameObject.SetActive(true);
          }
          if(stringParameters == null){
            stringParameters = StringParameters.Create();
          }
          stringParameters.AddValue(_mUser.UserName, 6);
          refreshHint(localizer.GetLocalizedText ("TUTO_HINT_FIRST_GEOLOC", stringParameters.GetParameters ()));
          stringParameters.Dispose ();
          stringParameters = null;
        }
      }
    }

    /// <summary>
    /// Keeps at most one hint on screen: any existing hint is hidden before a new one is created,
    /// and null text only clears.
    /// </summary>
    void refreshHint(string i_text, bool hasLoader = false){
      if(hint != null){
        hint.Hide();
        hint = null;
      }
      if(i_text == null){
        return;
      }
      hint = UIContextualHints.CreateContextualHints();
      hint.HideBackground(true);
      if(hasLoader){
        hint.ShowWithLoader(UIContextualHints.Alignment.Right, i_text, true);
      }else{
        hint.Show(UIContextualHints.Alignment.Right, i_text, true);
        }
    }
    #endregion
    
    #region MANUA GEOLOC UI


    /// <summary>
    /// Three guards block the manual UI: it only appears in first-manual mode, before any fix, and
    /// when it is not already showing.
    /// </summary>
    void loadManualGeolocUI()
    {
      //do not show this state when it was already loaded by user, ie manually selected
      if(!isInFirstManualGeolocMode){
        return;
      }

      //if automode is up do not show this interface'
      if(locationProvider.HasBeenLocatedOnce){
        return;
      }
      
      //the onboarding interface is already on screen
      if(null != manualGeolocGo){
        return;
      }

      //go in lite ui mode 
             mapUI.LiteUIMode = true; 
      
      //Display onboarding interface
      manualGeolocGo = Instantiate(Resources.Load("Prefabs/UI/GeolocUI/ManualGeolocUI")) as GameObject; 
      // Lite UI mode has already been switched on at this point, even if the prefab fails to load.
      if(null != manualGeolocGo){
        ManualGeolocUI manualGeolocUI = manualGeolocGo.GetComponent<ManualGeolocUI>();
        if (manualGeolocUI != null) {
          manualGeolocUI.OnAutoLocate = onAutoLocate;
          manualGeolocUI.OnConfirm = onConfirm;
          manualGeolocUI.Show();

          //fx
          if (LocationMakerFx !=null)
          {
            LocationMakerFx.gameObject.SetActive(true);
          }
                refreshHint(localizer.GetLocalizedText("TUTO_HINT_MANUAL_GEOLOC", "Choose where you would like to be located. Pinch and drag the map !"));
          }
      }
    }
    
    
    /// <summary>
    /// This is called when user reject the activation of geoloc
    /// It will open the manual geoloc ui
    /// </summary>
    private void forceLoadManualGeolocUI()
    {
      SwitchToFirstManualMode();
      loadManualGeolocUI();
    }
      #endregion


      #region UI TRANSITION
      private void SwitchToFirstGeolocMode()
      {
        isInFirstManualGeolocMode = false;
      }
    
    /// <summary>
    /// Dragging and zooming are enabled so the user can pan the map to the spot they want to be
    /// located at.
    /// </summary>
    private void SwitchToFirstManualMode()
    {
      Map.Instance.EnableDragAndZoom = true;
      isInFirstManualGeolocMode = true;
    }


      #endregion

      #region CALLBACK
      private void onAutoLocate()
      {
      onYes();
    }

    /// <summary>
    /// The switch to manual is requested before the move to the screen center, so the center
    /// request is handled with manual mode already in place.
    /// </summary>
    private void onConfirm()
    {
        requestSwitchToManualMode();
        requestGoToScreenCenter();
    }
    
    #endregion
    
     /*
     * BEGIN SETUP MAP AND GEOLOCATION TOOLS.
     */

    void delayedRvAnimation()
    {
      // Skipped entirely when there is no fx to animate, which also leaves the map inputs
      // untouched.
      if (LocationMakerFx == null)
        return;

      if (hasPlayedLocationMakerAnim==true)
        return;

      SoundFxManager.Instance.PlaySound(SoundIds.OPEN_HQ);
      
      mapController.CenterOnCurrentLocation(true);
      mapController.GoToZoomLevel(17f, 1f);
      hasPlayedLocationMakerAnim = true;
      mapController.EnableInputs = false;
      // onZoomEnded removes this listener, so each intro handles the zoom-end event once.
      Map.Instance.AddEventListener("EVT_MAP_END_ANIMATED_ZOOM", onZoomEnded);

    }

    void onZoomEnded()
    {
      Map.Instance.RemoveEventListener("EVT_MAP_END_ANIMATED_ZOOM", onZoomEnded);

      Map.Instance.UpdateZoomLevel();

      // Invoke looks the methods up by name, so renaming animateRV or reactivateMap silently stops
      // the intro. The marker appears 0.2 s after the zoom ends and the map is restored at 1.5 s.
      Invoke ("animateRV", 0.2f);
      Invoke ("reactivateMap", 1.5f);
    }

    void animateRV()
    {
      createLocationMarker();
      LocationMakerFx.Animate = true;
    }

    



    /// <summary>
    /// Dispatches on this component's own dispatcher; reactivateMap later sends the same event name
    /// on the front dispatcher.
    /// </summary>
    void createLocationMarker()
    {
      mapController.CreateLocationMarker ();
      DispatchEvent("EVT_CTR_ON_END_RV_INTRODUCTION");
    }

  #region ONBOARDING AUTO FIRST GEOLOC
    private void onYes()
    {
      requestStartAutoLocationPlayer ();
    }
    
    /// <summary>
    /// Only sets manual mode. The manual UI appears when the first-geoloc UI's dismiss callback
    /// calls loadManualGeolocUI. After "yes" the flag stays false, so a dismiss shows nothing.
    /// </summary>
    private void onNo()
    {
      SwitchToFirstManualMode();
    }
    
    private void onDismiss()
    {
      loadManualGeolocUI();
    }
    #endregion

    #region REQUESTS
    /// <summary>
    /// Requests travel as front-dispatcher events instead of calls on the location provider.
    /// </summary>
    private void requestStartAutoLocationPlayer()
    {
      frontDispatcher.DispatchEvent("EVT_CTR_LOCATION_AUTO_LOCATE");
    }
    
    private void requestSwitchToManualMode()
    {
      frontDispatcher.DispatchEvent("EVT_CTR_LOCATION_SWITCH_MANUAL");
    }

    private void requestGoToScreenCenter()
    {
      frontDispatcher.DispatchEvent("EVT_CTR_LOCATION_GO_TO_SCREEN_CENTER");
    }

    #endregion

    #region popup
    /// <summary>
    /// Acts only in the map scene, and closes any open info popup before loading the settings
    /// reminder.
    /// </summary>
    private void showGeolocReminder()
    {
       if(null != popupController && sceneManager != null && sceneManager.GetCurrentScene () == SceneType.SceneTypeMap){
        if(null != geolocInfo){
          geolocInfo.Hide();
          geolocInfo = null;
        }
        popupController.LoadGeolocSettingsReminderPopup();
      }
    }
    
    /// <summary>
    /// The returned popup is kept so that onFirstLocation can hide it once a fix arrives.
    /// </summary>
    private void showGeolocDispabledPopup()
    {
      if(null != popupController){
        if(null != geolocInfo){
          geolocInfo.Hide();
          geolocInfo = null;
        }
        geolocInfo = popupController.LoadGeolocDisabledNativePopup(true);
      }
    }

    #endregion

    /// <summary>
    /// Re-centers the map, which may have moved during the intro, before restoring the classic
    /// interface and announcing the end of the introduction.
    /// </summary>
    private void reactivateMap(){
      mapController.CenterOnCurrentLocation(true);
      mapController.SetClassicMapInterface ();
      frontDispatcher.DispatchEvent("EVT_CTR_ON_END_RV_INTRODUCTION");
    }

  }
  
  // end of namespace
}
