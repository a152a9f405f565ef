using Com.NordeVo.Core.Event;
using System;
using System.Collections.Generic;

namespace HQ
{
	
	/// <summary>
	/// One level of a vehicle.
	/// </summary>
	public interface IVehicleLevel : IDisposable, IEventDispatcher, IVehicleLevelData
	{
		bool IsLocked { get; }

		string LevelName { get; }

		/// <summary>
		/// Que debloque le passage a un nouveau level
		/// </summary>
		List<VehicleType> Unlocks { get; }
	}
}
