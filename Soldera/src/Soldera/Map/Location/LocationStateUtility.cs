/*
 * Converts location states between the game enum and the DTO enum by matching the six states by
 * name. A round trip returns the same state for each of them.
 */
using DtoLocationState = Com.NordeVo.Calls.Dto.LocationState;

namespace SOLDERA.Map.Location
{
	public static class LocationStateUtility {
		public static DtoLocationState ToDto (LocationState locationState) {
			switch (locationState) {
			case LocationState.NONE: return DtoLocationState.NONE;
			case LocationState.IS_INITIALIZING: return DtoLocationState.IS_INITIALIZING;
			case LocationState.IS_LOCATING_AUTO: return DtoLocationState.IS_LOCATING_AUTO;
			case LocationState.IS_LOCATING_MANUAL: return DtoLocationState.IS_LOCATING_MANUAL;
			case LocationState.IS_DISABLED_NATIVE: return DtoLocationState.IS_DISABLED_NATIVE;
			case LocationState.IS_FAILING: return DtoLocationState.IS_FAILING;
			// Values outside the six named states map to NONE instead of throwing, so a caller
			// cannot tell an unknown state from NONE.
			default: return DtoLocationState.NONE;
			}
		}
		
		public static LocationState FromDto (DtoLocationState dto) {
			switch (dto) {
			case DtoLocationState.NONE: return LocationState.NONE;
			case DtoLocationState.IS_INITIALIZING: return LocationState.IS_INITIALIZING;
			case DtoLocationState.IS_LOCATING_AUTO: return LocationState.IS_LOCATING_AUTO;
			case DtoLocationState.IS_LOCATING_MANUAL: return LocationState.IS_LOCATING_MANUAL;
			case DtoLocationState.IS_DISABLED_NATIVE: return LocationState.IS_DISABLED_NATIVE;
			case DtoLocationState.IS_FAILING: return LocationState.IS_FAILING;
			// The DTO direction uses the same NONE fallback, so an unrecognized DTO value is read
			// as NONE.
			default: return LocationState.NONE;
			}
		}
	}
}
