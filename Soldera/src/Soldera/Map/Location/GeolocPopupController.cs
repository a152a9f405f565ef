/*
 * Shows geolocation popups in response to location-provider events, and sends auto-locate or
 * switch-to-manual requests on the plugin's front dispatcher. Awake caches the provider and
 * dispatcher and subscribes ManageStateUI and ManageModeUI to state and mode updates. Each of
 * these casts the event data to LocationEvent and passes the state or mode to a selector that
 * picks a popup. SelectStateUI remembers the last state, so a move from failing to manual locating
 * can fire OnDidCancelAfterFailureOnFirstGeoloc. A single instance is kept through Attach and
 * Instance, and OnDestroy clears it.
 */
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.UI;
using SOLDERA.Tutorial;

namespace SOLDERA.Map.Location
{	
	public class GeolocPopupController : MonoBehaviour
	{
		public delegate void	VoidCallback();
		/// <summary>
		/// Invoked by SelectStateUI when the state goes from IS_FAILING straight to
		/// IS_LOCATING_MANUAL before the player has ever been located.
		/// </summary>
		public VoidCallback		OnDidCancelAfterFailureOnFirstGeoloc = null;
		private static GeolocPopupController instance = null;

		private ILocationProvider 				locationProvider;
		private IEventDispatcher				frontDispatcher;
		private PopupGeolocFailed				popupGeolocFailed = null;

		
		private Com.NordeVo.Core.Plugin 		__plugin;
		private ILocalizer 						__localizer;
		private ILocationProvider 				__locationProvider;
		private ITutorialManager				__tutorialProvider;
		
		private Com.NordeVo.Core.Plugin plugin
		{
			get { if(null != __plugin) return __plugin; return __plugin = Com.NordeVo.Core.Plugin.Instance; }
		}

		private ILocalizer 						_localizer				{ get { return __localizer 					?? ( __localizer 					= plugin.GetGameActor<ILocalizer>()); }}
		private ILocationProvider 				_locationProvider		{ get { return __locationProvider 			?? ( __locationProvider 			= plugin.GetGameActor<ILocationProvider>()); }}
		private ITutorialManager 				_tutorialProvider		{ get { return __tutorialProvider 			?? ( __tutorialProvider				= plugin.GetGameActor<ITutorialManager>()); }}
		

		#region Event Handler
		
		private LocationState 		previousState;
		/// <summary>
		/// Holds the last event received by either handler. SelectModeUI reads its State, so the
		/// state carried by a mode event decides whether the manual reminder appears.
		/// </summary>
		private LocationEvent		locationEvent = new LocationEvent();
		
		public void ManageModeUI(IEventData data)
		{
			locationEvent = data as LocationEvent;
			if( locationEvent != null)
			{
				SelectModeUI( locationEvent.Mode );
			}
		}

		private void SelectModeUI( LocationMode mode )
		{
			// The manual reminder appears only in manual mode, when geolocation is not natively
			// disabled and the player has been located at least once.
			if(mode == LocationMode.MANUAL_MODE 
				&& locationEvent.State != LocationState.IS_DISABLED_NATIVE
			   	&& locationProvider.HasBeenLocatedOnce)
				LoadGeolocManualReminderPopup();

		}

		public void ManageStateUI( IEventData data )
		{
			locationEvent = data as LocationEvent;
			
			if( locationEvent != null )
				SelectStateUI( locationEvent.State );
		}

		private void SelectStateUI( LocationState state )
		{
			switch(state)
			{
			case LocationState.IS_LOCATING_MANUAL :
				DismissLoader();
				if(previousState == LocationState.IS_FAILING 
				   && !locationProvider.HasBeenLocatedOnce
				   && OnDidCancelAfterFailureOnFirstGeoloc != null)
				{
					OnDidCancelAfterFailureOnFirstGeoloc();
				}
				break;
			case LocationState.IS_DISABLED_NATIVE : 
				LoadGeolocDisabledNativePopup();
				break;
			case LocationState.IS_FAILING : 
				// Before the first successful location, a failure shows the failed popup; after
				// it, a failure only requests another auto-locate, with no popup.
				if(!_locationProvider.HasBeenLocatedOnce)
				{
					LoadGeolocFailedPopup();
				}
				else
				{
					requestStartAutoLocationPlayer();
				}
				break;
			}

			// Recorded after the switch, so the IS_LOCATING_MANUAL case compares against the state
			// that came before it.
			previousState = state;
		}
		#endregion

		#region "Populate geoloc info"
		
		public PopupGeolocInfo LoadGeolocDisabledNativePopup(bool force = false)
		{
			// Returns null without creating a popup while the linear tutorial is unfinished,
			// unless force is true.
			if(!_tutorialProvider.LinearIsComplete && !force) return null;

			PopupGeolocInfo popupGeolocInfo = PopupManager.GetInstance().CreatePopupGeolocInfo(_localizer.GetLocalizedText("POPUP_GEOLOC_INFO_MESSAGE_NATIVE_DISABLED", "Geolocation has been natively disabled. Please go to your phone settings and enable it."));
			
			return popupGeolocInfo;
		}
		
		public void LoadGeolocManualReminderPopup()
		{
			if(!_tutorialProvider.LinearIsComplete) return;
			
			PopupManager.GetInstance().CreatePopupGeolocInfo(_localizer.GetLocalizedText("POPUP_GEOLOC_INFO_MESSAGE_MANUAL_REMINDER", "You are now manually located. To enable geolocation, go to the in game settings."));
		}
		
		public void LoadGeolocSettingsReminderPopup()
		{
			if(!_tutorialProvider.LinearIsComplete) return;
			
			if(locationProvider.HasBeenLocatedOnce)
				PopupManager.GetInstance().CreatePopupGeolocInfo(_localizer.GetLocalizedText("POPUP_GEOLOC_INFO_MESSAGE_SETTINGS_REMINDER", "To change your geolocation settings, go to the GPS settings of your device."));
		}

		private void LoadGeolocFailedPopup()
		{
			// This field blocks a second failed popup while one is open; releaseGeolocFailedPopup
			// clears it so the next failure can open a new one.
			if(popupGeolocFailed != null) return;
			
			popupGeolocFailed				= PopupManager.GetInstance().CreatePopupGeolocFailed();
			popupGeolocFailed.OnRetryGeoloc += requestStartAutoLocationPlayer;
			popupGeolocFailed.OnCancelGeoloc += requestSwitchToManualMode;
			popupGeolocFailed.OnDismissUI 	+= releaseGeolocFailedPopup;
			
			// While the popup exists, every location-state update also requests an auto-locate;
			// releaseGeolocFailedPopup removes this listener.
			locationProvider.AddEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_STATE, requestStartAutoLocationPlayer);
		}
		
		private void releaseGeolocFailedPopup(string i_eventType)
		{
			if(popupGeolocFailed == null) return;
			
			UnityEngine.Debug.Log( "GeolocPopupManager handling : " + i_eventType );
			
			// The popup is hidden here only when the release comes from a state update and the
			// provider is no longer failing. For other event types, only the listener and the
			// field are cleared.
			if(i_eventType == LocationEvent.EVT_DID_UPDATE_LOCATION_STATE
			   && locationProvider.LocationState != LocationState.IS_FAILING)
			{
				popupGeolocFailed.Hide();
			}

			locationProvider.RemoveEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_STATE, requestStartAutoLocationPlayer);

			popupGeolocFailed = null;
		}
		
		private void requestStartAutoLocationPlayer()
		{
			frontDispatcher.DispatchEvent("EVT_CTR_LOCATION_AUTO_LOCATE");
		}

		private void requestSwitchToManualMode()
		{
			frontDispatcher.DispatchEvent("EVT_CTR_LOCATION_SWITCH_MANUAL");
		}
		
		private void ShowGeolocLoader()
		{
			if(locationProvider.HasBeenLocatedOnce) return;
		}
		
		/// <summary>
		/// Dismiss the localozation loader
		/// </summary>
		private void DismissLoader()
		{
			if(locationProvider.HasBeenLocatedOnce) return;
		}
		
		#endregion

		private void OnApplicationQuit()
		{
			// Destroying the GameObject runs OnDestroy, which unsubscribes from the provider and
			// clears the static instance.
			GameObject.Destroy(this.gameObject);
		}

		public void Awake()
		{
			// The handlers use these cached fields, so Awake must run before any location event
			// arrives. On an active object, AddComponent in Attach runs Awake immediately.
			locationProvider = _locationProvider;
			frontDispatcher = plugin.FrontDispatcher;
			locationProvider.AddEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_STATE, ManageStateUI);
			locationProvider.AddEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_MODE, ManageModeUI);
		}

		public void Start()
		{
		}

		public void OnDestroy()
		{
			if(locationProvider != null)
			{
				locationProvider.RemoveEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_STATE, ManageStateUI);
				locationProvider.RemoveEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_MODE, ManageModeUI);
				locationProvider = null;
			}
			instance = null;
		}


		/// <summary>
		/// Attaches this instance.
		/// </summary>
		public static void Attach() 
		{	
			// Casting to object compares references only, so Unity's overloaded null check for
			// destroyed objects is not applied here. The field only becomes null again through
			// OnDestroy.
			if ( (object)instance == null )
			{	
				// An existing controller in the scene is reused before a new GameObject is created
				// under the plugin's GameObject.
				instance = GameObject.FindObjectOfType(typeof(GeolocPopupController)) as GeolocPopupController;
				
				if ((object)instance == null)
				{
					GameObject gameObject = new GameObject("GeolocPopupController");				
					gameObject.transform.parent = Com.NordeVo.Core.Plugin.Instance.gameObject.transform;

					if (gameObject != null)
						instance = gameObject.AddComponent<GeolocPopupController>();
				}
			}
		}
		
		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static GeolocPopupController Instance
		{	
			get
			{
				// Every read goes through Attach, so the first read creates the controller if none
				// exists in the scene.
				Attach ();
				return instance;
			}
		}
	}
}
