/*
 * Selects or clears the map sector. The troop manager's SelectedSectorId always mirrors the sector
 * manager's result. Selecting a sector first dispatches unselect events for the territory and
 * player, so only one selection is active. Unselecting resets both ids to -1 and closes the sector
 * panel if one exists.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;

namespace SOLDERA.Map
{
    public class CmdMapSelectSector : BasicController
    {
        public CmdMapSelectSector(ISectorManager i_sectorManager,
            Troops.ITroopLogicManager troopManager, IEventDispatcher frontDispatcher)
        {
            sectorManager = i_sectorManager;
            _troopManager = troopManager;
            _frontDispatcher = frontDispatcher;
        }

        public override void HandleEvent(string eventType, IEventData data)
        {
            // The unselect branch dispatches nothing. That stops the three selection controllers
            // from bouncing unselect events between each other.
            if (eventType == "EVT_SECTOR_CTR_UNSELECT_SELECTED_SECTOR")
            {
                sectorManager.SetSelectedSector(-1);
                _troopManager.SelectedSectorId = -1;

                SectorsPanelUI sectorDetUI = SectorsPanelUI.GetInstance();
                if(null != sectorDetUI)
                {
                    // The panel is a singleton that may not exist, so it is only told to close
                    // when an instance is found.
                    sectorDetUI.OnTouchCancelInformation(null);
                }

                return;
            }
            
            SectorEvent sectorEvent = data as SectorEvent;
            
            if (sectorEvent == null)
                return;

            // The other selections are cleared before this one is set, so the map never shows two
            // selections at once.
            _frontDispatcher.DispatchEvent("EVT_MAP_CTRL_UNSELECT_SELECTED_TERRITORY");
            _frontDispatcher.DispatchEvent("EVT_CTR_UNSELECT_SELECTED_PLAYER");

            long sectorId = sectorEvent.SectorId;

            // When the event has no id (negative), the id is taken from the attached Sector
            // object. If neither exists, the negative id is passed on and treated as no selection.
            if (sectorId < 0 && sectorEvent.Sector != null)
            {
                sectorId = sectorEvent.Sector.SectorId;
            }

            sectorManager.SetSelectedSector(sectorId);
            // The troop id is read back from the manager rather than copied from the event. If the
            // manager did not resolve the id to a sector, troops get -1.
            _troopManager.SelectedSectorId = sectorManager.SelectedSector == null ?
                                                -1 : sectorManager.SelectedSector.SectorId;
        }

        public override void Dispose()
        {
            sectorManager = null;
            _troopManager = null;
            _frontDispatcher = null;
            base.Dispose();
        }


        private ISectorManager sectorManager;
        private Troops.ITroopLogicManager _troopManager;
        private IEventDispatcher _frontDispatcher;
    }
}
