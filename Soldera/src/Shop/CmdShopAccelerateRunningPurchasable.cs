/*
 * Sends an acceleration request to the manager that owns the target item, checking the target type
 * in order. An owned vehicle goes to HQ construction, a territory to the map, an owned building to
 * a map upgrade, and a troop to a troop upgrade. Each manager also receives the event's purchase
 * listener. Other event data, a null target or an unmatched type does nothing.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using Troops;
using HQ;

namespace Shop
{
	public class CmdShopAccelerateRunningPurchasable:BasicController
	{
		private ITroopLogicProvider _troopProvider;
		private IHQManager _hqManager;
		private MapLogicManager _mapManager;
		
		public CmdShopAccelerateRunningPurchasable(ITroopLogicProvider troopProvider, 
													IHQManager hqManager, 
													MapLogicManager mapManager):base()
		{
			_troopProvider = troopProvider;
			_hqManager = hqManager;
			_mapManager = mapManager;
		}
		
		public override void HandleEvent (string eventType, IEventData data)
		{
			if (!(data is ShopAccelerateEvent)) return;
			
			ShopAccelerateEvent evt = ((ShopAccelerateEvent)data);
			if(evt.ToBeAccelerated == null) 
			{
				return;	
			}
			
			// An object implementing several of these interfaces goes to the first matching
			// branch.
			if(evt.ToBeAccelerated is IVehicleOwned)
			{
				_hqManager.AccelerateConstruction(((IVehicleOwned)evt.ToBeAccelerated), evt.AccelerationPurchaseListener);
			} 
			else if(evt.ToBeAccelerated is ITerritory) 
			{
				_mapManager.Accelerate((ITerritory)evt.ToBeAccelerated, evt.AccelerationPurchaseListener);
			}
			else if(evt.ToBeAccelerated is IBuildingOwned)
			{
				_mapManager.AccelerateUpgrade((IBuildingOwned)evt.ToBeAccelerated, evt.AccelerationPurchaseListener);
			}
			else if(evt.ToBeAccelerated is ITroop)
			{
				_troopProvider.AccelerateUpgrade((ITroop)evt.ToBeAccelerated, evt.AccelerationPurchaseListener);
			}
		}
		
		public override void Dispose ()
		{
			_troopProvider = null;
			_hqManager = null;
			_mapManager = null;
			
			base.Dispose ();
		}
	}
}
