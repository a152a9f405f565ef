/*
 * On a MapEvent, removes the event's territory id from the map controller's selection blacklist.
 * Nothing happens when no map controller instance exists.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;

namespace SOLDERA.Map
{
    public class CmdNotifyTerritoryStateIsReady : BasicController
    {
        public CmdNotifyTerritoryStateIsReady()
        {
        }

        public override void HandleEvent(string eventType, IEventData data)
    	{
            if (data == null)
            {
                return;
            }

            if (!(data is MapEvent))
            {
                return;
            }

            MapEvent mapEvt = (MapEvent)data;

            // MapController is looked up through its static Instance on every event and no
            // reference is kept. Dispose therefore has nothing of its own to release.
            if (MapController.Instance != null)
            {
                MapController.Instance.RemoveFromSelectionBlackList(mapEvt.TerritoryID);
            }
    	}

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
