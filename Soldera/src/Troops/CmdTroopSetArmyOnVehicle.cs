/*
 * Sets the army carried by the owned troop transport vehicle from an event. If the event carries
 * an army, that army is stored as it is. Otherwise a new army is built from the fighter states
 * that the event's fight yields through MeEnd, each converted to a troop unit. An event without a
 * fight stores an empty army.
 */
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Fight;
using HQ;
using SOLDERA.Map;

namespace Troops
{
	public class CmdTroopSetArmyOnVehicle : BasicController
	{
		private IHQManager _hqManager;

		private ITroopLogicProvider _troopsProvider;

		private TroopEventToController _evt;

		public CmdTroopSetArmyOnVehicle(IHQManager hqManager, ITroopLogicProvider troopsProvider)
		{
			_hqManager = hqManager;
			_troopsProvider = troopsProvider;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			if (data == null || !(data is TroopEventToController))
			{
				return;
			}
			TroopEventToController obj = (TroopEventToController)data;
			TroopArmy troopArmy = obj.Army;
			if (troopArmy != null)
			{
				((IHQInventoryManager)_hqManager).SetTransportOwnedVehicleArmy(troopArmy);
				return;
			}
			// Starts empty, so an event with neither army nor fight still assigns an empty army
			// rather than keeping the previous one.
			troopArmy = new TroopArmy(new TroopUnit[0]);
			if (obj.Fight != null)
			{
				IEnumerator<IFighterState> meEnd = obj.Fight.MeEnd;
				while (((IEnumerator)meEnd).MoveNext())
				{
					troopArmy.AddUnit((TroopUnit)meEnd.Current.ToUnit(_troopsProvider));
				}
			}
			((IHQInventoryManager)_hqManager).SetTransportOwnedVehicleArmy(troopArmy);
		}

		public override void Dispose()
		{
			_hqManager = null;
			_troopsProvider = null;
			base.Dispose();
		}
	}
}
