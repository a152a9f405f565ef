/*
 * Event data asking for the map to be activated or deactivated, with the requesting object and an
 * optional snapshot flag.
 */
using Com.NordeVo.Core.Event;

namespace SOLDERA.Map
{
    public class MapActivationEvent : IEventData 
    {
        public const string EVT_CTR_ACTIVATE_DEACTIVATE_MAP = "EVT_CTR_ACTIVATE_DEACTIVATE_MAP";

        public object Requestor;
        public bool ActivateMap;

        public bool TakeSnapshot;

        public MapActivationEvent() : base()
        {        
        }

        public MapActivationEvent( object requestor, bool activate, bool takeSnapshot = false ) : this()
        {
            SetParam(requestor, activate, takeSnapshot);
        }

        /// <summary>
        /// Returns this so a single instance can be refilled and dispatched again; takeSnapshot
        /// defaults to false.
        /// </summary>
        public MapActivationEvent SetParam( object requestor, bool activate, bool takeSnapshot = false)
        {
            Requestor = requestor;
            ActivateMap = activate;
            TakeSnapshot = takeSnapshot;
            return this;
        }
    }
}
