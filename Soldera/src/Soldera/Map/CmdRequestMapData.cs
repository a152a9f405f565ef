/*
 * Refreshes what the map shows, based on its current zoom mode. In territory mode it redraws
 * territories from the map logic's notable and visible lists. In sector mode it finds the sector
 * at the view centre and how many rings of sectors fit on screen, then asks the sector manager to
 * refresh them. The faction's own sectors are refreshed at most once every five seconds.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using Faction;
using SOLDERA.Map.Utils;
using SOLDERA.Map.Input;

namespace SOLDERA.Map
{
    public class CmdRequestMapData : BasicController
    {
        public CmdRequestMapData
        (
            ISectorManager        i_sectorManager,
            IMapLogicManager      i_mapLogicManager,
            IFactionsProvider     i_factionsProvider
        )
        {
            sectorManager   = i_sectorManager;
            mapLogicManager = i_mapLogicManager;
            factionsProvider = i_factionsProvider;
        }


        // --------
        // Retrieve data from the map(controller)
        // --------
        
        private SOLDERA.Map.Map ZZMap
        {
            get
            {
                return SOLDERA.Map.Map.Instance;
            }
        }
        
        
        // --------
        // Check to see which purpose
        // --------
        
        public override void HandleEvent(string eventType, IEventData data)
        {
            // The map singleton may not exist yet, and hidden sprites mean there is nothing to
            // redraw.
            if (ZZMap == null)
                return;


            if (ZZMap.HideSprites)
                return;

            MapZoomLevelInfoMode previousMapInfoMode = ZZMap.GetMapInfoMode();

            // In territory mode, EVT_CTR_REQUEST_SECTOR_DATA falls through to the sector branch,
            // which needs SECTORS mode, so the event does nothing.
            if (previousMapInfoMode == MapZoomLevelInfoMode.TERRITORIES &&
                eventType != "EVT_CTR_REQUEST_SECTOR_DATA")

            {
                ZZMap.RefreshTerritories(mapLogicManager.RemarquableTerritories, mapLogicManager.VisibleTerritories);
            }
            else if (previousMapInfoMode == MapZoomLevelInfoMode.SECTORS && 
                    factionsProvider.UserInFactionStatus != UserInFactionStatus.NO_FACTION_VEHICLE)
            {
            	// A full redraw is requested only when a drag or zoom ends. Other events refresh
            	// without redrawing.
            	bool sectorRedraw = eventType == MapInputEvents.EVENT_MapEndDrag || eventType == MapInputEvents.EVENT_MapEndZoom;
                
                // The view centre in local map space is the negated sum of both offsets. Converted
                // to odd-q sector coordinates, its id names the centre sector.
                UnityEngine.Vector3 localPos = -ZZMap.offsetFromInitialLocation - ZZMap.worldOffset;
                IOddQr centerQr = MapCoordConvert.OddQ.worldDoubleToSectorOddq(localPos);
                
                long sectorId = centerQr.id;

                UnityEngine.Camera camera = SOLDERA.Map.Map.Instance.mapCamera;
                float sectorDiameterInTiles = 20f;
                // The half-width of the view (orthographicSize × aspect) is divided by the 20-tile
                // sector diameter, rounded up and clamped to 0–4 rings. Example: size 30 and
                // aspect 1.5 give 45 / 20 = 2.25, so 3 rings.
                int sectorRingsVisible = UnityEngine.Mathf.Clamp(UnityEngine.Mathf.CeilToInt((camera.orthographicSize * camera.aspect / (0.5f*sectorDiameterInTiles*2))), 0, 4);
    			
                float time = UnityEngine.Time.time;
                // Time.time counts seconds since start and the stored time begins at 0. The
                // faction refresh therefore first runs once more than five seconds have passed,
                // then at most every five seconds.
                if (time - lastRefreshMySectorsTime > 5)
                {
                    sectorManager.RefreshSectorsOfMyFaction();
                    lastRefreshMySectorsTime = time;
                }

                sectorManager.RefreshSectorsOnMap(sectorId, sectorRingsVisible, sectorRedraw);
            }
        }

        public override void Dispose()
        {
            sectorManager = null;
            mapLogicManager = null;
            factionsProvider = null;
            base.Dispose();
        }


        private ISectorManager        sectorManager;
        private IMapLogicManager      mapLogicManager;
        private IFactionsProvider     factionsProvider;
        private float lastRefreshMySectorsTime = 0;
    }
}
