using Soldera.Utils;
using SOLDERA.Map.Utils;

namespace SOLDERA.Map.Location
{
	/// <summary>
	/// Device geolocation control, with the last known position snapped to a tile.
	/// </summary>
	public interface IGeolocationManager
	{
		bool IsEnabled { get; }
		bool IsAuthorized { get; }
		/// <summary>
		/// Remembered across pauses so that changes made on resume can be detected.
		/// </summary>
		bool WasEnabledLastActive { get; set; }
		bool WasAuthorizedLastActive { get; set; }
		bool IsStopped { get; }
		bool IsRunning { get; }

		TileCoordQr LastKnownGeolocation { get; }

		void StartGeolocatingPlayer();
		void StopGeolocatingPlayer();

		/// <summary>
		/// Overrides the accuracy and update distance in meters until ResetAccuracySettings is
		/// called.
		/// </summary>
		void ForceAccuracySettings( float desiredAccuracyInMeters, float desiredUpdateDistanceInMeters );
		void ForceMinimalAccuracy();
		void ResetAccuracySettings();

		void PlacePlayerAtPosition( TileCoordQr coord );
		/// <summary>
		/// Whether the best accuracy was reached.
		/// </summary>
		bool HadBestGeoloc();
	}


	/// <summary>
	/// Values follow the native location authorization status and rely on its ordering.
	/// </summary>
	public enum MapLocationAuthorizationStatus
	{
		kCLAuthorizationStatusNotDetermined = 0,	// User has not yet made a choice with regards to this application
		kCLAuthorizationStatusRestricted,			// This application is not authorized to use location services. 
													//  Due to active restrictions on location services, the user cannot change this status, and may not have personally denied authorization.
		kCLAuthorizationStatusDenied,				// User has explicitly denied authorization for this application, or location services are disabled in Settings.
		kCLAuthorizationStatusAuthorized,
		/// <summary>
		/// Aliases Authorized, so the two values are equal; WhenInUse follows as the next value.
		/// </summary>
		kCLAuthorizationStatusAuthorizedAlways = kCLAuthorizationStatusAuthorized,			// User has granted authorization to use their location at any time, including monitoring for regions, visits, or significant location changes.
		kCLAuthorizationStatusAuthorizedWhenInUse			// User has granted authorization to use their location only while they are using your app.
	}
	
	
}
