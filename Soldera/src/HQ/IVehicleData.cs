/*
 * Vehicle type data: category, level list, the type its max count depends on, slot unlock levels
 * and global building cap.
 */
using System.Collections.Generic;

namespace HQ
{
	public interface IVehicleData
	{
		VehicleCateg Category { get; }

		List<VehicleLevelData> Levels { get; }

		VehicleType MaxVehiclesCountDependent { get; }

		VehicleType Type { get; }

		int GetRequiredLevelToUnlockSlotAtIndex(int index);

		//=======================
		// GAME CONSTRAINTS

		int GlobalMaxBuildingsCount { get; }
	}
}
