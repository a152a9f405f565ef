/*
 * Converts location modes between the game enum and the DTO enum by matching their names.
 */
using DtoLocationMode = Com.NordeVo.Calls.Dto.LocationMode;

namespace SOLDERA.Map.Location
{
	public static class LocationModeUtility {
		public static DtoLocationMode ToDto (LocationMode locationMode) {
			switch (locationMode) {
			case LocationMode.NONE: return DtoLocationMode.NONE;
			case LocationMode.AUTO_MODE: return DtoLocationMode.AUTO_MODE;
			case LocationMode.MANUAL_MODE: return DtoLocationMode.MANUAL_MODE;
			// Any value outside NONE, AUTO_MODE and MANUAL_MODE maps to NONE, so an unknown mode
			// never throws.
			default: return DtoLocationMode.NONE;
			}
		}
		
		public static LocationMode FromDto (DtoLocationMode dto) {
			switch (dto) {
			case DtoLocationMode.NONE: return LocationMode.NONE;
			case DtoLocationMode.AUTO_MODE: return LocationMode.AUTO_MODE;
			case DtoLocationMode.MANUAL_MODE: return LocationMode.MANUAL_MODE;
			// The reverse direction uses the same fallback, so an unknown DTO value becomes NONE.
			default: return LocationMode.NONE;
			}
		}
	}
}
