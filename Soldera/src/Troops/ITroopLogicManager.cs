/*
 * Mutable side of troop logic. It returns concrete Troop and TroopLevel objects and all mutable
 * troops, and takes write-only values for the recruitment vehicle level and the selected territory
 * and sector ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Com.NordeVo.Core.Event;

namespace Troops
{
	public interface ITroopLogicManager : IDisposable, IEventDispatcher, ITroopDataProvider, IZombieDataProvider, ITroopInventoryProvider, ITroopLogicProvider
	{
		Troop GetMutableTroop(TroopType troopType);
		TroopLevel GetMutableTroopLevel(TroopType troopType, Int32 levelIndex);

		IEnumerator<Troop> AllMutableTroops { get; }
		Int32 RecruitmentVehicleLevelIndex{ set; }
		Int64 SelectedTerritoryId{ set; }
		Int64 SelectedSectorId{ set; }
	}
}
