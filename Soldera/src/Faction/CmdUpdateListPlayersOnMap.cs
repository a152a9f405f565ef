/*
 * Refreshes the map's player list from faction members and nearby users, but holds off while the
 * linear tutorial is incomplete. HandleEvent either passes both enumerators to the map manager or
 * subscribes refreshPlayers to tutorial step changes. refreshPlayers waits for completion,
 * unsubscribes, and asks the user manager to refresh nearby users rather than rebuilding the list
 * itself. Dispose drops the references and detaches the tutorial listener.
 */
using System.Collections.Generic;
using SOLDERA.Map;
using SOLDERA.Player;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Users;

namespace Faction
{
    public class CmdUpdateListPlayersOnMap : BasicController
    {
        IFactionsManager factionManager;
        IUserLogicManager userLogicManager;
        SOLDERA.Map.IMapLogicManager mapLogicManager;
        SOLDERA.Tutorial.ITutorialManager tutorial;

        public CmdUpdateListPlayersOnMap(IFactionsManager i_factionManager, IUserLogicManager i_userLogicManager, SOLDERA.Map.IMapLogicManager i_mapLogicManager, SOLDERA.Tutorial.ITutorialManager i_tutorial)
        {
            factionManager = i_factionManager;
            userLogicManager = i_userLogicManager;
            mapLogicManager = i_mapLogicManager;
            tutorial = i_tutorial;
        }

        /// <summary>
        /// Executes the command based on the event type passed.
        /// </summary>
        /// <param name="eventType">The type of event dispatched.</param>
        /// <param name="data">The event's data.</param>
        public override void HandleEvent(string eventType, IEventData data)
        {
            // While the tutorial runs, the command subscribes and returns, so the map list is left
            // as it is.
            if (!tutorial.LinearIsComplete)
            {
                tutorial.AddEventListener(SOLDERA.Tutorial.TutorialEvent.EVT_TUTO_LINEAR_ON_STEP_CHANGED, refreshPlayers);
                return;
            }

            // Both enumerators are handed over unconsumed; RefreshGlobalPlayersList is the one
            // that iterates them.
            IEnumerator<IZZPlayer> faction_players = factionManager.GetMyMembers();
            IEnumerator<IZZPlayer> userLogic_players = userLogicManager.GetNearByUsersList();

            mapLogicManager.RefreshGlobalPlayersList(faction_players, userLogic_players);
        }

        void refreshPlayers()
        {
            // Step changes before completion are ignored, and the listener stays attached so the
            // next step checks again.
            if (!tutorial.LinearIsComplete)
            {
                return;
            }

            // Detaching before the refresh makes this path run at most once after the tutorial
            // completes.
            tutorial.RemoveEventListener(SOLDERA.Tutorial.TutorialEvent.EVT_TUTO_LINEAR_ON_STEP_CHANGED, refreshPlayers);

            userLogicManager.RefreshNearByUsers();
        }

        public override void Dispose()
        {
            factionManager = null;
            userLogicManager = null;
            mapLogicManager = null;

            // tutorial is set to null after detaching, so a second Dispose skips this block.
            if (tutorial != null)
            {
                tutorial.RemoveEventListener(SOLDERA.Tutorial.TutorialEvent.EVT_TUTO_LINEAR_ON_STEP_CHANGED, refreshPlayers);
                tutorial = null;
            }

            base.Dispose();
        }
    }
}
