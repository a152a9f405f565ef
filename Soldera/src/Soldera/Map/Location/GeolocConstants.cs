/*
 * Holds the state of a geolocation update loop and fixed bounds for accuracy, update distance and
 * timeouts.
 */
namespace SOLDERA.Map.Location
{
	/// <summary>
	/// The state of a geolocation measure updater.
	/// </summary>
	internal class GeolocUpdateState
	{
		public int NextUpdateDelay;
		public int CountPreviousUpdates;
		
		public GeolocUpdateState(int nextUpdateDelay, int countPreviousUpdates)
		{
			this.NextUpdateDelay = nextUpdateDelay;
			this.CountPreviousUpdates = countPreviousUpdates;
		}
		
		public void Reset()
		{
			// Sets both counters to zero, the same state as constructing with (0, 0).
			NextUpdateDelay = 0;
			CountPreviousUpdates = 0;
		}
	}

	internal class GeolocConstants
	{
		/// <summary>
		/// Accuracy and update distance each span a best and a worst bound: 5 to 100 meters for
		/// accuracy and 5 to 50 meters for update distance.
		/// </summary>
		public static readonly float bestAccuracyInMeters = 5f;
		public static readonly float bestUpdateDistanceInMeters = 5f;
		public static readonly float worstAccuracyInMeters = 100f;
		public static readonly float worstUpdateDistanceInMeters = 50f;
		public static readonly short geolocTimeOutDefault = 10;
		public static readonly short geolocGPSTimeOutDefault = 60;
	}
}
