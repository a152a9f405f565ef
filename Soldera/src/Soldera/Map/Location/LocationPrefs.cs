namespace SOLDERA.Map.Location
{
	/// <summary>
	/// PlayerPrefs keys for persisted location data.
	/// </summary>
	public class LocationPrefs
	{
		public static readonly string LastKnownPositionPref = "LastKnownPositionPref"; // stores a TileCoordQr
		/// <summary>
		/// The stored key spells "inGame" with a lower-case i; changing it would lose existing
		/// saved values.
		/// </summary>
		public static readonly string GeolocDisabledInGameCountPref = "GeolocDisabledinGameCountPref";// stores an int
		public static readonly string HasBeenLocatedOncePref = "HasBeenLocatedOncePref"; // stores a bool
		public static readonly string LocationStatePref = "LocationStatePref"; // stores an int
		public static readonly string LocationModePref = "LocationModePref"; // stores an int
		public static readonly string NeedToSwitchToAutoModeOnEnablePref = "NeedToSwitchToAutoModeOnEnablePref"; // stores an int corresponding to a boolean state
	}
}
