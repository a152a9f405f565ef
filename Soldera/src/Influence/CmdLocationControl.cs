/*
 * Routes location command events to the location manager. Each recognized event type calls one
 * manager method, and unrecognized types are ignored.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Location;

namespace Influence {
	/// <summary>
	/// Command::Influence::Location
	/// </summary>
	public class CmdLocationControl : BasicController {
		
		private ILocationManager _locationManager; // Location Manager Dependency

    private LocationEvent locationEvent;
		
    public CmdLocationControl(ILocationManager locationManager) : base() {
      _locationManager = locationManager;
    }

    public override void HandleEvent(string eventType, IEventData data)
		{
      if (eventType == LocationEvent.EVT_CTR_REQUEST_LOCATION) {
				_locationManager.RequestLocation();
			} else if (eventType == LocationEvent.EVT_CTR_LOCATION_AUTO_LOCATE) {
				_locationManager.StartAutoLocatingPlayer();
			} else if (eventType == LocationEvent.EVT_CTR_LOCATION_SWITCH_MANUAL) {
				_locationManager.SwitchToManualMode();
			} else if (eventType == LocationEvent.EVT_CTR_LOCATION_GO_TO_SCREEN_CENTER) {
				_locationManager.PlacePlayerAtScreenCenter();
			} else if (eventType == LocationEvent.EVT_CTR_LOCATION_GO_TO_COORDINATE) {
        // Moving to a coordinate needs a LocationEvent that carries a non-null NewLocation, and
        // any other payload is ignored. The cast result stays in the field after the call.
        locationEvent = data as LocationEvent;
        if (locationEvent != null) {
          SOLDERA.Map.Utils.TileCoordQr newLocation = locationEvent.NewLocation;
          if (newLocation != null) {
            _locationManager.PlacePlayerAtPosition(newLocation);
          }
        }
      }
		}
		
		override public void Dispose()
		{
			base.Dispose();
		}
		
		
	} // class
} // namespace
