/*
 * Shop catalogue of vehicles for sale by category or type, with counts of purchasable ones. Its
 * purchase actions buy through a purchase listener, query the level constraint that raises owned
 * caps, and build a free vehicle.
 */
using Com.NordeVo.Core.Event;
using Shop;
using System.Collections.Generic;

namespace HQ
{
	/// <summary>
	/// Ref provider for vehicles available for purchase
	/// </summary>
	public interface IHQShopProvider : System.IDisposable, IEventDispatcher
	{

		VehicleCateg GetCategory(VehicleCategType type);

		VehicleCateg GetCategory(VehicleType type);

		List<VehicleCateg> Categories { get; }

		//===========================
		// VEHICULES

		List<IVehicleForSale> GetVechiclesForSale(VehicleCategType categType);

		List<IVehicleForSale> AllVehiclesForSale { get; }

		IVehicleForSale GetVechicleForSale(VehicleType vehicleType);

		int GetPurchasableVehiclesCount(VehicleCategType categType);

		int AllPurchasableVehiclesCount { get; }

		//=========================
		// ACTIONS

		void BuyVehicle(IVehicleForSale vehicleForSale, IPurchaseListener purchaseListener);
		Level.LevelDataConstraint GetLevelConstraintToIncreaseMaxOwnableCounts(IVehicleForSale vehicleForSale);
		/// <summary>
		/// Takes x and y and no purchase listener, unlike BuyVehicle.
		/// </summary>
		void BuildFreeVehicle(VehicleType type, int x, int y);
	}
}
