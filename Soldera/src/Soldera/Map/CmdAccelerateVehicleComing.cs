/*
 * Handles a map event by finding the vehicle currently heading to a territory and asking the HQ
 * manager to speed up its travel. The territory comes from the event itself or, when the event
 * carries none, is looked up by its ID through the map manager. Any missing link (null or foreign
 * event data, no territory, nothing incoming, no vehicle) ends the handler without feedback.
 */
namespace SOLDERA.Map
{
    public class CmdAccelerateVehicleComing : Com.NordeVo.Core.Controller.BasicController
    {

        private IMapLogicManager _mapManager;
        private global::HQ.IHQManager _hqManager;

        public CmdAccelerateVehicleComing(IMapLogicManager mapManager, global::HQ.IHQManager hqManager)
        {
            _mapManager = mapManager;
            _hqManager = hqManager;
        }


	    override public void HandleEvent(string eventType, Com.NordeVo.Core.Event.IEventData data)
        {
            if (data == null)
            {
                return;
            }

            if (!(data is MapEvent))
            {
                return;
            }

            MapEvent evt = (MapEvent)data;

            Territory territory = (evt.Territory == null) ? _mapManager.GetTerritoryMutable(evt.TerritoryID, false) : (Territory)evt.Territory;
            if (territory == null || territory.VehicleComing == null)
            {
                return;
            }

            global::HQ.IVehicleOwned vehicle = territory.VehicleComing.Vehicle;
            if (vehicle == null)
            {
                return;
            }

            // The event's purchase listener is handed on so the outcome of the acceleration goes
            // back to whoever raised the event.
            _hqManager.AccelerateTravel(vehicle, evt.PurchaseListener);
        }


        override public void Dispose()
        {
            _mapManager = null;
            _hqManager = null;

            base.Dispose();
        }

    }
}
