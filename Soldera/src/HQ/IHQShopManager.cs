/*
 * Shop provider plus mutable access to a vehicle for sale.
 */
using Com.NordeVo.Core.Event;
using System;

namespace HQ
{
	public interface IHQShopManager : IDisposable, IEventDispatcher, IHQShopProvider
	{
		
		VehicleForSale GetMutableVehicleForSale(VehicleType vehicleType);
	}
}
