using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Utils;
namespace SOLDERA.Map.Location {
	
	/// <summary>
	/// A location event is a SOLDERA event that can be broadcasted through an EventDispatcher.
	/// </summary>
	public class LocationEvent : IEventData {
		/// <summary>
		/// Notification names raised after changes; the EVT_CTR constants below are requests
		/// handled by CmdLocationControl.
		/// </summary>
		public static readonly string EVT_DID_UPDATE_LOCATION_STATE = "EVT_DID_UPDATE_LOCATION_STATE"; // LocationState
		public static readonly string EVT_DID_UPDATE_LOCATION_MODE = "EVT_DID_UPDATE_LOCATION_MODE";
		public static readonly string EVT_DID_UPDATE_LOCATION = "EVT_DID_UPDATE_LOCATION";
		public static readonly string EVT_DID_UPDATE_TERRITORY = "EVT_DID_UPDATE_TERRITORY";
		public static readonly string EVT_DID_LOCATE_FIRST_TIME = "EVT_DID_LOCATE_FIRST_TIME";
		public static readonly string EVT_DID_EXCEED_MOVEMENT_DURING_LOCKED_LOCATION = "EVT_DID_EXCEED_MOVEMENT_DURING_LOCKED_LOCATION";
		public static readonly string EVT_FACTION_PLAYER_MOVE_TOO_FAR = "EVT_FACTION_PLAYER_MOVE_TOO_FAR";
		
		// API Events
		public const string EVT_CTR_REQUEST_LOCATION = "EVT_CTR_REQUEST_LOCATION";
		public const string EVT_CTR_LOCATION_AUTO_LOCATE = "EVT_CTR_LOCATION_AUTO_LOCATE";
		public const string EVT_CTR_LOCATION_SWITCH_MANUAL = "EVT_CTR_LOCATION_SWITCH_MANUAL";
    public const string EVT_CTR_LOCATION_GO_TO_SCREEN_CENTER = "EVT_CTR_LOCATION_GO_TO_SCREEN_CENTER";
    public const string EVT_CTR_LOCATION_GO_TO_COORDINATE = "EVT_CTR_LOCATION_GO_TO_COORDINATE";
		
		/// <summary>
		/// Not every field is set for each event type; handlers read only what their event fills.
		/// </summary>
		public LocationState PreviousState; // previous state of the location

		public LocationState State; // current state of heart beating
		public LocationMode Mode; // current setting of the location
		/// <summary>
		/// Location and territory tiles are null when not in manual mode, so check before use.
		/// </summary>
		public TileCoordQr OldLocation; // former location if manual else null
		public TileCoordQr NewLocation; // current location if manual else null
		public TileCoordQr OldTerritory; // former territory if manual else null
		public TileCoordQr NewTerritory; // current territory if manual else null
	}
}
