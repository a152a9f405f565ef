/*
 * Selects or clears the map territory from either a MapEvent or an HQEvent, whose vehicle is
 * resolved to a territory. Before selecting, it dispatches unselect events for the sector and
 * player. While the linear tutorial is running, only the tutorial territory can be selected. The
 * troop manager's SelectedTerritoryId is always copied from the map manager's result.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using SOLDERA.Tutorial;
using HQ;

namespace SOLDERA.Map
{
    public class CmdMapSelectTerritory : BasicController
    {
        public CmdMapSelectTerritory(IMapLogicManager mapManager,
            Troops.ITroopLogicManager troopManager, IEventDispatcher frontDispatcher,
            ITutorialLinearProvider linearTuto)
        {
            _mapManager = mapManager;
            _troopManager = troopManager;
            _frontDispatcher = frontDispatcher;
            _linearTuto = linearTuto;
        }

        public override void HandleEvent(string eventType, IEventData data)
        {
            // Unselecting resets to -1 with type NONE and hides the buildings panel if it exists.
            // Like the other unselect branches, it dispatches no further events.
            if (eventType == "EVT_MAP_CTRL_UNSELECT_SELECTED_TERRITORY")
            {
                _mapManager.SetSelectedTerritory(-1, TerritorySelectionType.NONE);
                _troopManager.SelectedTerritoryId = -1;

                BuildingsPanelUI buildingsUi = BuildingsPanelUI.GetInstance();
                if (null != buildingsUi)
                {
                    buildingsUi.OnTouchHide(null);
                }
                return;
            }

            if (data == null)
            {
                return;
            }

            if (!(data is MapEvent) && !(data is HQEvent))
            {
                return;
            }

            long territoryId = -1;
            TerritorySelectionType territoryType = TerritorySelectionType.NONE;

            if (data is MapEvent)
            {
                MapEvent mapEvt = (MapEvent)data;
                territoryId = mapEvt.TerritoryID;
                // When the event has no id (negative), the id is taken from the attached territory
                // object.
                if (territoryId < 0 && mapEvt.Territory != null)
                {
                    territoryId = mapEvt.Territory.TerritoryId;
                }
                territoryType = mapEvt.TerritorySelectionType;
            }
            else if (data is HQEvent)
            {
                HQEvent hqEvt = (HQEvent)data;
                // An HQ event selects the territory that holds the owned vehicle and always uses
                // the TERRITORY selection type.
                territoryId = _mapManager.GetTerritoryIDFromOwnedVehicle(hqEvt.Vehicle);
                territoryType = TerritorySelectionType.TERRITORY;
            }

            // The sector and player selections are cleared even if the tutorial gate below blocks
            // this selection.
            _frontDispatcher.DispatchEvent("EVT_SECTOR_CTR_UNSELECT_SELECTED_SECTOR");
            _frontDispatcher.DispatchEvent("EVT_CTR_UNSELECT_SELECTED_PLAYER");

            // While the linear tutorial is incomplete and a tutorial territory is set, only that
            // territory or -1 may be selected. Example: with tutorial territory 42, selecting 17
            // is refused and the previous selection stays; selecting 42 or -1 goes through.
            bool linearCtrl = true;
            if (!_linearTuto.LinearIsComplete && _mapManager.LinearTutorialTerrQr != null
                 && territoryId != _mapManager.LinearTutorialTerrQr.id && territoryId != -1)
            {
                linearCtrl = false;
            }

            if (linearCtrl)
            {
                _mapManager.SetSelectedTerritory(territoryId, territoryType);
            }

            // The troop id is copied from whatever the map manager now holds, so a refused
            // selection leaves troops on the previous territory.
            _troopManager.SelectedTerritoryId = _mapManager.SelectedTerritory == null ? -1 : _mapManager.SelectedTerritory.TerritoryId;
        }

        public override void Dispose()
        {
            _mapManager = null;
            _troopManager = null;
            base.Dispose();
        }


        private IMapLogicManager _mapManager;
        private Troops.ITroopLogicManager _troopManager;
        private IEventDispatcher _frontDispatcher;
        private ITutorialLinearProvider _linearTuto;
    }
}
