/*
 * Adds a write-only RVLevel and an enumeration of mutable BuildingOwned objects to the buildings
 * provider.
 */
using Com.NordeVo.Core.Event;
using HQ;
using System;
using System.Collections;
using System.Collections.Generic;

namespace SOLDERA.Map
{
	public interface IBuildingsManager : IDisposable, IEventDispatcher, IBuildingsProvider
	{
		IVehicleLevel RVLevel{ set; }

		IEnumerator<BuildingOwned> AllMutableOwnedBuildings { get; }
	}
}
