using Com.NordeVo.Core.Event;
using Shop;
using System.Collections.Generic;


namespace HQ
{
	///<summary>
	/// Allow controled access for manager functions
	/// CONSTRAINTS
	/// ===========
	/// The player userss can't own buidings that exceed global 
	/// building constraint :
	/// Building.MaxGlobalCount
	/// OR HQ building max owned count
	/// </summary>
	public interface IHQInventoryProvider : System.IDisposable, IEventDispatcher
	{
		//==============================
		// VEHICULE

		///<summary>
		/// One instance of a type of vehgicle is allowed
		/// </summary>
		IVehicleOwned GetOwnedVehicleAtHighestLevel(VehicleType vehicleType);
		/// <summary>
		/// Highest-level lookups are meant for vehicle types limited to a single instance.
		/// </summary>
		IVehicleLevel GetOwnedVehicleHighestLevel(VehicleType vehicleType);
		int GetOwnedVehicleHighestLevelIndex(VehicleType vehicleType);

		List<IVehicleOwned> GetOwnedVehicles(VehicleType vehicleType);

		List<IVehicleOwned> AllOwnedVehicles { get; }

		IVehicleOwned GetOwnedVehicle(VehicleType vehicleType);

		/// <summary>
		/// Count of owned vehicles of one type.
		/// </summary>
		int GetOwnedVehiclesCount(VehicleType vehicleType);

		int AllOwnedVehiclesCount { get; }
		//=========================
		// ACTIONS

		void UpgradeVehicleToNextLevel(IVehicleOwned vehicleOwned, IPurchaseListener purchaseListener);

		///<summary>
		/// BUILDINGS ONLY
		/// </summary>
		void AccelerateConstruction(IVehicleOwned vehicleOwned, IPurchaseListener purchaseListener);

		///<summary>
		/// BUILDINGS ONLY
		/// </summary>
		bool CancelConstruction(IVehicleOwned vehicleOwned, IPurchaseListener purchaseListener);

		/// <summary>
		/// Share of the cost returned by CancelConstruction.
		/// </summary>
		double CancelConstructionRefundCoeff { get; }

		/// <summary>
		/// Collects and returns what the given vehicle has produced.
		/// </summary>
		Shop.CollectResult CollectVehicleProduction(IVehicleOwned vehicleOwned);

		List<IVehicleOwned> OwnedVehiclesToBeViewed { get; }

		/// <summary>
		/// Marks a vehicle as viewed and reports whether anything changed.
		/// </summary>
		bool SetVehicleViewed(IVehicleOwned vehicleOwned);

		bool HasVehiclesToBeViewed { get; }

		/// <summary>
		/// Used with HasVehicleCurrentlyUnderContruction to find the one build in progress.
		/// </summary>
		IVehicleOwned OwnedVehicleCurrentlyUnderContruction { get; }
		bool HasVehicleCurrentlyUnderContruction { get; }

		/// <summary>
		/// Speeding up travel is a purchase, so it takes a listener.
		/// </summary>
		void AccelerateTravel(IVehicleOwned vehicleOwned, IPurchaseListener purchaseListener);
		/// <summary>
		/// Cancelling travel has no purchase step and reports whether it worked.
		/// </summary>
		bool CancelTravel(IVehicleOwned vehicleOwned);
	}
}
