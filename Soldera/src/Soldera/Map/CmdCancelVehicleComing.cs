/*
 * Cancels, through the HQ manager, the travel of a vehicle heading to the territory named by a
 * MapEvent. The territory comes from the event or, when absent, is looked up by id. The command
 * stops quietly when there is no territory, no vehicle coming or no vehicle on that trip.
 */
namespace SOLDERA.Map {
    using Com.NordeVo.Core.Event;
    using Com.NordeVo.Core.Controller;
    using global::HQ;

    public class CmdCancelVehicleComing : BasicController {
        private IMapLogicManager _mapManager;
        private IHQManager _hqManager;

        public CmdCancelVehicleComing(
            IMapLogicManager mapManager
            ,IHQManager      hqManager
        ) {
            this._mapManager= mapManager;
            this._hqManager = hqManager;
        }

        public override void HandleEvent(string eventType, IEventData data) {
            if(data == null) {
                return;
            }
            if(!(data is MapEvent)) {
                return;
            }
            MapEvent mEvt = (MapEvent)data;

            // A Territory object on the event takes precedence over its TerritoryID, and that
            // object must be the concrete Territory class.
            var t = mEvt.Territory == null
                ? this._mapManager.GetTerritoryMutable(mEvt.TerritoryID, false)
                : (Territory)mEvt.Territory
            ;

            if (mEvt.Territory == null)
            {
                UnityEngine.Debug.Log("will cancel travel rtg " + mEvt.Territory);
            }
            if(t == null || t.VehicleComing == null) {
                return;
            }
            UnityEngine.Debug.Log("will cancel travel tfertg");
            IVehicleOwned vehicle = t.VehicleComing.Vehicle;
            if(vehicle == null) {
                return;
            }
            UnityEngine.Debug.Log("will cancel travel");
            this._hqManager.CancelTravel(vehicle);
        }

        public override void Dispose() {
            this._mapManager = null;
            this._hqManager = null;
            base.Dispose();
        }
    }
}
