/*
 * Answers a ShopAccelerateEvent by writing into it the one in-progress purchasable that an
 * acceleration should target, chosen from the purchasable the player started with. Vehicles and
 * buildings share one check: a vehicle under construction at the HQ, otherwise a building
 * upgrading on the map. A troop-recruitment vehicle that finds neither falls back to the troop
 * currently upgrading. Troops check that troop first, then a troop-recruitment vehicle under
 * construction. When nothing matches, the result stays null.
 */
namespace Shop
{
	using Com.NordeVo.Core.Controller;
	using Com.NordeVo.Core.Event;
	using HQ;
	using SOLDERA.Map;
	using Troops;

	/// <summary>
	/// Get the purchasable to accelerate.
	/// </summary>
	public class CmdShopGetPurchasableToAccelerate : BasicController
	{
		/// <summary>
		/// The troop provider.
		/// </summary>
		private ITroopLogicProvider _troopProvider;

		/// <summary>
		/// The HQ manager.
		/// </summary>
		private IHQManager _hqManager;

		/// <summary>
		/// Map Manager
		/// </summary>
		private MapLogicManager _mapManager;

		/// <summary>
		/// All data are ready: 
		/// </summary>
		/// <param name='troopProvider'>
		/// Troop provider.
		/// </param>
		/// <param name='hqManager'>
		/// HQ manager.
		/// </param>
		public CmdShopGetPurchasableToAccelerate(ITroopLogicProvider troopProvider, IHQManager hqManager, MapLogicManager mapManager)
		{
			_troopProvider = troopProvider;
			_hqManager = hqManager;
			_mapManager = mapManager;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			if (!(data is ShopAccelerateEvent))
			{
				return;
			}

			ShopAccelerateEvent evt = (ShopAccelerateEvent)data;
			// Reset first so that a null or unrecognised purchasable, or no match, leaves null
			// rather than a value from an earlier use of the same event object.
			evt.ToBeAccelerated = null;

			if (null == evt.InitialPurchasable)
			{
				return;
			}

			if (evt.InitialPurchasable is IVehicle)
			{
				// Construction and building upgrades take priority, and the troop check runs only
				// if neither is in progress.
				_checkVehicleAndBuilding(evt);

				if (null != evt.ToBeAccelerated)
				{
					return;
				}

				var vehicle = (IVehicle)evt.InitialPurchasable;

				// Only recruitment vehicles are linked to troop upgrades, so other vehicle types
				// end with null here.
				if (vehicle.Type == VehicleType.TROOPS_RECRUITMENT)
				{
					if (_troopProvider.HasTroopCurrentlyUpgrading)
					{
						evt.ToBeAccelerated = _troopProvider.TroopCurrentlyUpgrading;
					}
				}
			}
			else if (evt.InitialPurchasable is IBuilding)
			{
				_checkVehicleAndBuilding(evt);
			}
			else if (evt.InitialPurchasable is ITroop)
			{
				if (_troopProvider.HasTroopCurrentlyUpgrading)
				{
					evt.ToBeAccelerated = _troopProvider.TroopCurrentlyUpgrading;
				}
				else if (_hqManager.HasVehicleCurrentlyUnderContruction && _hqManager.OwnedVehicleCurrentlyUnderContruction.Type == VehicleType.TROOPS_RECRUITMENT)
				{
					evt.ToBeAccelerated = _hqManager.OwnedVehicleCurrentlyUnderContruction;
				}
			}
		}

		/// <summary>
		/// Checks the vehicle and building.
		/// </summary>
		/// <param name='evt'>
		/// Evt.
		/// </param>
		private void _checkVehicleAndBuilding(ShopAccelerateEvent evt)
		{
			// The HQ vehicle wins: if a building is also upgrading, the building is not returned.
			if (_hqManager.HasVehicleCurrentlyUnderContruction)
			{
				evt.ToBeAccelerated = _hqManager.OwnedVehicleCurrentlyUnderContruction;
			}
			else if (_mapManager.HasBuildingCurrentlyUpgrading)
			{
				evt.ToBeAccelerated = _mapManager.OwnedBuildingCurrentlyUpgrading;
			}
		}
	    
		/// <see cref="Com.NordeVo.Core.Event.IEventHandler.Dispose"/>
		public override void Dispose()
		{
			_troopProvider = null;
			_hqManager = null;
			_mapManager = null;

			base.Dispose();
		}
	}
}
