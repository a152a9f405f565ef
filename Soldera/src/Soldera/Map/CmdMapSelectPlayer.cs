/*
 * Selects or clears the selected player on the map. Selecting a player first dispatches unselect
 * events for the territory and sector, so only one kind of selection is active at a time. The
 * player id is then stored in the map logic.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;

namespace SOLDERA.Map
{
    public class CmdMapSelectPlayer : BasicController
    {
        public CmdMapSelectPlayer(IMapLogicManager i_mapLogic,
            IEventDispatcher i_frontDispatcher)
        {
            mapLogic = i_mapLogic;
            frontDispatcher = i_frontDispatcher;
        }

        public override void HandleEvent(string eventType, IEventData data)
        {
            // The unselect check comes before any data check, so it works with null data. The
            // sector and territory controllers dispatch this event when they select something.
            if (eventType == "EVT_CTR_UNSELECT_SELECTED_PLAYER")
            {
                mapLogic.SetSelectedPlayer(null);
                return;
            }
            
            MapEvent mapEvent = data as MapEvent;
            
            if (mapEvent == null)
                return;
            
            frontDispatcher.DispatchEvent("EVT_MAP_CTRL_UNSELECT_SELECTED_TERRITORY");
            frontDispatcher.DispatchEvent("EVT_SECTOR_CTR_UNSELECT_SELECTED_SECTOR");

            string playerId = mapEvent.PlayerId;

            // The id on the event wins; the player object's id is the fallback. If both are
            // missing, null is stored, which clears the selection just as unselect does.
            if (playerId == null && mapEvent.Player != null)
            {
                playerId = mapEvent.Player.UserIdZZPlayer;
            }

            mapLogic.SetSelectedPlayer(playerId);
        }

        public override void Dispose()
        {
            mapLogic = null;
            frontDispatcher = null;
            base.Dispose();
        }


        private IMapLogicManager mapLogic;
        private IEventDispatcher frontDispatcher;
    }
}
