/*
 * Vehicle catalogue: categories by category or vehicle type, vehicle data, and the types unlocked
 * at an unlocker's level. It also gives the upgrade refund coefficient and the global building
 * cap.
 */
using Com.NordeVo.Core.Event;
using System.Collections.Generic;


namespace HQ
{
	public interface IHQDataProvider : System.IDisposable, IEventDispatcher
	{
		bool IsReady { get; }

		VehicleCateg GetCategory(VehicleCategType type);

		VehicleCateg GetCategory(VehicleType type);

		List<VehicleCateg> Categories { get; }

		//===========================
		// VEHICULES

		VehicleData GetVehicle(VehicleType type);

		List<VehicleData> Vehicles { get; }

		List<VehicleType> GetNewVehiclesUnlocks(VehicleType unlockerType, int unlockerLevel);

		double UpgradeRefundCoeff { get; }

		int GlobalMaxBuildingsCount { get; }
	}
}
