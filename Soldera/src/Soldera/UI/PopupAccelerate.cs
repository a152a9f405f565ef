/*
 * Shows the acceleration price for a vehicle, a territory or a troop on the popup's OK button and
 * keeps it current. Load picks the target from the popup data, subscribes to its price-change and
 * completion events, and fills the label right away. Each price event rewrites the label through
 * SetOk, and each completion event hides the popup. OnDestroy unsubscribes from whichever targets
 * Load set and drops the OK callback.
 */
using System;
using UnityEngine;
using Com.NordeVo.Localization;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Faction;
using Analytics;
using HQ;
using Troops;
using SOLDERA.Loader;
using SOLDERA.Map;
using SOLDERA.HQ;
using SOLDERA.Utility;

namespace SOLDERA.UI
{
	public class PopupAccelerate : PopupMessage
	{
		public delegate void OkCallback(Popup popup);

		public UIButton ok;
		/// <summary>
		/// Invoked with this popup when OK is touched. The popup does not hide itself here, so the
		/// callback decides what follows.
		/// </summary>
		public OkCallback OnOk;
		public ITerritory territory;
		public IVehicleOwned vehicleOwned;
		public ITroop troop;

		public PopupAccelerate()
		{
		}

		public override void Awake()
		{
			base.Awake();
		}

		public override void Load()
		{
			base.Load();

			object data = GetData();
			// A building is handled through its territory, so building data falls through to the
			// territory branch below.
			if (data is IBuildingOwned)
				data = ((IBuilding)data).Territory;

			if (data is IVehicleOwned)
			{
				vehicleOwned = ((IVehicleOwned)data);
				vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_ACCELERATION_PRICE_CHANGED", OnVehicleAccelerationPriceChanged);
				vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", OnOperationFinished);
				vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_TRAVEL_FINISHED", OnOperationFinished);
				OnVehicleAccelerationPriceChanged(vehicleOwned);
			}
			else if (data is Territory)
			{
				territory = ((ITerritory)data);
				territory.AddEventListener("EVT_MAP_TERRITORY_ACCELERATION_PRICE_CHANGED", OnTerritoryAccelerationPriceChanged);
				territory.AddEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", OnOperationFinished);
				// While a scout vehicle or hostile troops are on their way, the popup also watches
				// that vehicle so it closes when the travel ends. The vehicle is kept in
				// vehicleOwned so that OnDestroy removes this listener.
				if (territory.TerritoryStateType == TerritoryStateType.SCOUT_VEHICLE_COMING ||
					territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING)
				{
					vehicleOwned = territory.VehicleComing.Vehicle;
					vehicleOwned.AddEventListener("EVT_HQ_VEHICLE_TRAVEL_FINISHED", OnOperationFinished);
				}
				// Called directly so the label shows the current price before any change event
				// arrives.
				OnTerritoryAccelerationPriceChanged(territory);
			}
			else if (data is ITroop)
			{
				troop = ((ITroop)data);
				troop.AddEventListener("EVT_TROOP_ACCELERATION_PRICE_CHANGED", OnTroopAccelerationPriceChanged);
				troop.AddEventListener("EVT_HQ_TROOP_CONSTRUCTION_FINISHED", OnOperationFinished);
				OnTroopAccelerationPriceChanged(troop);
			}
		}

		void OnVehicleAccelerationPriceChanged(IEventDispatcher target)
		{
			IVehicleOwned vehicle = (IVehicleOwned)target;
			// The price is cast to int and then made positive, so a price of -250 shows as "250".
			SetOk(Math.Abs((int)vehicle.AccelerationPrice.Value).ToString());
		}

		void OnTerritoryAccelerationPriceChanged(IEventDispatcher target)
		{
			ITerritory territory = (ITerritory)target;
			SetOk(Math.Abs((int)territory.AccelerationPrice.Value).ToString());
		}

		void OnTroopAccelerationPriceChanged(IEventDispatcher target)
		{
			ITroop troop = (ITroop)target;
			SetOk(Math.Abs((int)troop.AccelerationPrice.Value).ToString());
		}

		public void OnOperationFinished()
		{
			Hide();
		}

		public void SetOk(string ok)
		{
			// The label is the first UILabel found under the OK button's transform.
			UILabel label = this.ok.transform.GetComponentInChildren<UILabel>();
			label.text = ok;
		}

		public void OnTouchOk(Transform transform)
		{
			if (OnOk != null)
				OnOk(this);
		}

		public override void OnDestroy()
		{
			// Only targets that Load assigned are unsubscribed, which matches the listeners added
			// there.
			if (vehicleOwned != null)
			{
				vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_ACCELERATION_PRICE_CHANGED", OnVehicleAccelerationPriceChanged);
				vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_CONSTRUCTION_FINISHED", OnOperationFinished);
				vehicleOwned.RemoveEventListener("EVT_HQ_VEHICLE_TRAVEL_FINISHED", OnOperationFinished);
			}

			if (territory != null)
			{
				territory.RemoveEventListener("EVT_MAP_TERRITORY_ACCELERATION_PRICE_CHANGED", OnTerritoryAccelerationPriceChanged);
				territory.RemoveEventListener("EVT_MAP_BUILDING_UPGRADE_FINISHED", OnOperationFinished);
			}

			if (troop != null)
			{
				troop.RemoveEventListener("EVT_TROOP_ACCELERATION_PRICE_CHANGED", OnTroopAccelerationPriceChanged);
				troop.RemoveEventListener("EVT_HQ_TROOP_CONSTRUCTION_FINISHED", OnOperationFinished);
			}

			OnOk = null;

			base.OnDestroy();
		}
	}
}
