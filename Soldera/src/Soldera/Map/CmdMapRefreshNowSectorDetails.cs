/*
 * Handles a SectorEvent by asking the sector manager for that sector's full details. Other data
 * types and negative ids are ignored.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;

namespace SOLDERA.Map
{
    public class CmdMapRefreshNowSectorDetails : BasicController
    {
        public CmdMapRefreshNowSectorDetails(ISectorManager i_sectorManager)
        {
            sectorManager = i_sectorManager;
        }

        public override void HandleEvent(string eventType, IEventData data)
        {
            if (data == null || !(data is SectorEvent))
                return;

            long sectorId = (data as SectorEvent).SectorId;
            
            // Negative ids are skipped so no request goes out without a real sector. -1 is the id
            // the selection controllers use for "none".
            if (sectorId < 0)
                return;

            sectorManager.RequestFullDetailsForSector(sectorId);
        }

        public override void Dispose()
        {
            sectorManager = null;
            base.Dispose();
        }   


        private ISectorManager sectorManager;
    }
}
