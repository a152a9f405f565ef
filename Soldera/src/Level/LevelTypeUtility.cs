/*
 * Maps server level types and HQ vehicle types onto LevelDataType. Each unmatched value becomes
 * NONE, so a new enum member falls through silently until a case is added for it.
 */
using Com.NordeVo.Calls.Dto;
using HQ;
using VehicleType = HQ.VehicleType;

namespace Level
{
	public static class LevelTypeUtility 
	{
		public static LevelDataType FromDto (LevelType dto)
		{
			switch (dto) {
			case LevelType.XP:
				{
					return LevelDataType.XP;
				}
			case LevelType.VEHICLE_RV:
				{
					return LevelDataType.VEHICLE_RV;
				}
			case LevelType.VEHICLE_TROOPS_RECRUITMENT:
				{
					return LevelDataType.VEHICLE_TROOPS_RECRUITMENT;
				}
			default:
				{
					return LevelDataType.NONE;
				}
			}
		}

		public static LevelDataType FromVehicleType (VehicleType vehicleType)
		{
			switch (vehicleType) {
			case VehicleType.RV:
				{
					return LevelDataType.VEHICLE_RV;
				}
			case VehicleType.TROOPS_RECRUITMENT:
				{
					return LevelDataType.VEHICLE_TROOPS_RECRUITMENT;
				}
			default:
				{
					return LevelDataType.NONE;
				}
			}
		}
	}
}
