/*
 * Event payload that carries either an enumerator of vehicles or a single vehicle; the other field
 * stays null.
 */
using Com.NordeVo.Core.Event;
using System.Collections.Generic;

namespace SOLDERA.Map
{
	public class MapVehicleData : IEventData{

		public IEnumerator<IVehicleComing> Vehicles;
		public IVehicleComing Vehicle;

		public MapVehicleData(IEnumerator<IVehicleComing> vehicles)
		{
			Vehicles = vehicles;
		}

		public MapVehicleData(IVehicleComing vehicle)
		{
			Vehicle = vehicle;
		}

		public MapVehicleData()
		{
		}

	}

}
