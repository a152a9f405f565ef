/*
 * Toggle for automatic geolocation inside a settings popup. A touch asks the front dispatcher for
 * auto-locate when the provider is in manual mode, and for manual mode otherwise. Init, not Awake,
 * fetches the provider and dispatcher, subscribes to mode and state updates and sets the initial
 * look, so it must be called before OnTouch. Every visual change goes through
 * ParentPopup.TurnOnAutoGeolocalization, and each handler does nothing while ParentPopup is null.
 */
using UnityEngine;
using SOLDERA.Map.Location;
using SOLDERA.UI;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;

namespace SOLDERA.Map.UI
{	
	internal class GeolocSwitchButton : MonoBehaviour
	{
		public PopupSettings			ParentPopup { get; set; }

		private ILocationProvider 		locationProvider;
		private IEventDispatcher		frontDispatcher;

		private LocationEvent			locationEvent = new LocationEvent();
		

		private Plugin plugin
		{
			get { return Plugin.Instance; }
		}

		/// <summary>
		/// Init this button.
		/// </summary>
		public void Init()
		{
			locationProvider 			= plugin.GetGameActor<ILocationProvider>();
			
			frontDispatcher		 		= plugin.FrontDispatcher;
			
			locationProvider.AddEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_MODE, onSwitchGeolocMode);
			locationProvider.AddEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_STATE, onSwitchGeolocState);
			// ParentPopup must be set before Init for the initial look to be applied.
			setSpriteAsset();
		}

		private void setSpriteAsset()
		{
			if(ParentPopup == null) return;

			if(locationProvider.IsInManualMode)
				ParentPopup.TurnOnAutoGeolocalization(false); 
			else
				ParentPopup.TurnOnAutoGeolocalization(true);
		}

		private void onSwitchGeolocMode(IEventData data)
		{
			if(ParentPopup == null) return;
			
			LocationEvent	locationEvent = data as LocationEvent;

			if(locationEvent != null)
			{
				switch(locationEvent.Mode)
				{
				case LocationMode.MANUAL_MODE :
					ParentPopup.TurnOnAutoGeolocalization(false); 
					break;
	
				case LocationMode.AUTO_MODE :
					ParentPopup.TurnOnAutoGeolocalization(true); 
					break;
				}
			}
		}

		private void onSwitchGeolocState(IEventData data)
		{
			if(ParentPopup == null) return;
			
			locationEvent = data as LocationEvent;
			
			if(locationEvent != null)
			{
				// Native-disabled and failing states show the toggle as off, and auto-locating and
				// initializing show it as on; other states leave it unchanged.
				switch(locationEvent.State)
				{
				case LocationState.IS_DISABLED_NATIVE:
				case LocationState.IS_FAILING:
					ParentPopup.TurnOnAutoGeolocalization(false); 
					break;

				case LocationState.IS_LOCATING_AUTO :
				case LocationState.IS_INITIALIZING:
					ParentPopup.TurnOnAutoGeolocalization(true); 
					break;
				}
			}
		}

		/// <summary>
		/// Confirm button delegate.
		/// </summary>
		public void OnTouch()
		{
			Debug.Log("from switch touch - mode ? : " + locationProvider.LocationMode+ " - state ? : " + locationProvider.LocationState);

			if(locationProvider.IsInManualMode)
				requestStartAutoLocationPlayer();
			else
				requestSwitchToManualMode();

			// Reads the provider's mode right after the request, so the look shows the mode at
			// that moment; later mode and state events can change it again.
			setSpriteAsset();
		}

		private void requestStartAutoLocationPlayer()
		{
			frontDispatcher.DispatchEvent("EVT_CTR_LOCATION_AUTO_LOCATE");
		}
		
		private void requestSwitchToManualMode()
		{
			frontDispatcher.DispatchEvent("EVT_CTR_LOCATION_SWITCH_MANUAL");
		}
		
		/// <summary>
		/// Remove event listener.
		/// </summary>
		private void OnDestroy()
		{
			// The provider is null here if Init never ran, in which case nothing was subscribed.
			if(locationProvider != null)
			{
				locationProvider.RemoveEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_MODE, onSwitchGeolocMode);
				locationProvider.RemoveEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION_STATE, onSwitchGeolocState);
			}
			locationProvider = null;
		}
	}
}
