/*
 * Write side of the HQ inventory. It extends the read provider with mutable owned vehicles,
 * currency stock caps, and travel start with a duration and timestamp, plus user level and
 * transport army setters.
 */
using Com.NordeVo.Core.Event;
using Shop;
using System.Collections.Generic;

namespace HQ
{
	public interface IHQInventoryManager : System.IDisposable, Com.NordeVo.Core.Event.IEventDispatcher, IHQInventoryProvider
	{
		List<VehicleOwned> GetMutableOwnedVehicles(VehicleType vehicleType, bool copy = false);

		List<VehicleOwned> AllMutableOwnedVehicles { get; }

		VehicleOwned GetMutableOwnedVehicle(VehicleType vehicleType);

		void UpdateCurrenciesMaxStocks(Dictionary<CurrencyType, int> dMaxStocks);
		void StartTravel(VehicleOwned vehicle, int durationInSecond, long startTimestamp);
		//=========================
		// ACTIONS

		void SetUserLevelIndex(int index);
		void SetTransportOwnedVehicleArmy(Troops.ITroopArmy army);
	}
}
