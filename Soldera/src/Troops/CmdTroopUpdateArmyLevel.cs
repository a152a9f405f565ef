/*
 * Carries a troop's level change into the armies already placed in the world. For the troop type
 * named by the event, the matching unit is switched to the global level kept by the troop manager.
 * This applies to the troop transport vehicle's army and to each owned territory's army. Armies
 * without a unit of that type are left untouched.
 */
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using HQ;
using Fight;
using SOLDERA.Map;

namespace Troops
{
	public class CmdTroopUpdateArmyLevel : BasicController
	{
		private ITroopLogicManager _troopManager;

		private IHQInventoryManager _hqManager;

		private IMapLogicManager _mapManager;

		public CmdTroopUpdateArmyLevel(ITroopLogicManager troopManager, IHQInventoryManager hqManager, IMapLogicManager mapManager, IEventDispatcher frontDispatcher)
		{
			_troopManager = troopManager;
			_hqManager = hqManager;
			_mapManager = mapManager;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			if (data == null || !(data is TroopEventToController))
			{
				return;
			}
			TroopEventToController troopEventToController = (TroopEventToController)data;
			ITroop troop = troopEventToController.Troop;
			// Requires the inventory to return a vehicle for TROOPS_TRANSPORT; only its army may
			// be null.
			IVehicleOwned ownedVehicle = ((IHQInventoryProvider)_hqManager).GetOwnedVehicle(VehicleType.TROOPS_TRANSPORT);
			if (ownedVehicle.Army != null)
			{
				TroopUnit troopUnit = (TroopUnit)ownedVehicle.Army.GetUnit(((IFighterId)troop).TroopType);
				if (troopUnit != null)
				{
					troopUnit.UseGlobalLevel(_troopManager, true, false);
				}
			}
			// Each owned territory is visited; those with no army or no unit of this type are
			// skipped.
			IList<ITerritory> ownedTerritories = ((ITerritoriesProvider)_mapManager).OwnedTerritories;
			for (int i = 0; i < ownedTerritories.Count; i++)
			{
				ITerritory territory = ownedTerritories[i];
				if (territory.Army != null)
				{
					TroopUnit troopUnit2 = (TroopUnit)territory.Army.GetUnit(((IFighterId)troop).TroopType);
					if (troopUnit2 != null)
					{
						troopUnit2.UseGlobalLevel(_troopManager, true, false);
					}
				}
			}
		}

		public override void Dispose()
		{
			_troopManager = null;
			_hqManager = null;
			_mapManager = null;
			base.Dispose();
		}
	}
}
