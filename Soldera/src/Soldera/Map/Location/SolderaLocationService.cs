/*
 * Reports location authorization without asking the platform: NotDetermined inside the editor,
 * Authorized in any device build.
 */
using UnityEngine;

namespace SOLDERA.Map.Location
{
	public static class SolderaLocationService
	{
		// Get the current location authorization status
		public static MapLocationAuthorizationStatus GetLocationAuthorizationStatus()
		{
			MapLocationAuthorizationStatus res = MapLocationAuthorizationStatus.kCLAuthorizationStatusNotDetermined;
			if (!Application.isEditor)
			{
                res = MapLocationAuthorizationStatus.kCLAuthorizationStatusAuthorized;
			}
			return res;
		}
	}
}
