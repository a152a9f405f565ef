/*
 * Reacts to a change in the number of owned territories by refreshing grades, updating
 * territory-size quests, and sending the count as a leaderboard score. When the count exactly
 * matches the first grade's minimum, and the secured-zone congratulation hint has not been seen,
 * it shows that hint. Off the map scene, it waits for the comm room's scene event before showing
 * it.
 */
using Com.NordeVo.Core;
using UnityEngine;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Core.Model;
using Leaderboard.Grade;
using Quests;
using Soldera.CommRoom;
using Social;
using SOLDERA.Map;

namespace SOLDERA.Map
{
    internal class CmdTerritoryCountChanged: BasicController
    {
        private IGradeManager _gradeManager;
        private IMapLogicManager _mapManager;
        private IQuestsLogicManager _questsManager;
        private SOLDERA.Tutorial.IContextualHintProvider _contextualHintProvider;
        private SceneManager _sceneManager;

        private IEventDispatcher _frontDispatcher;
        /// <summary>
        /// A single event instance is reused for every score dispatch, and only its Score is
        /// overwritten each time.
        /// </summary>
        private SocialLeaderboardEvent socialLeaderboardEvent = new SocialLeaderboardEvent();

        public CmdTerritoryCountChanged(IGradeManager gradeManager, IMapLogicManager mapManager, IQuestsLogicManager questsManager, SOLDERA.Tutorial.IContextualHintProvider contextualHintProvider, IEventDispatcher frontDispatcher)
        {
            _gradeManager = gradeManager;
            _mapManager = mapManager;
            _questsManager = questsManager;
            _contextualHintProvider = contextualHintProvider;
            _sceneManager = SceneManager.GetInstance();
            _frontDispatcher = frontDispatcher;
        }

        override public void HandleEvent(string eventType, IEventData data)
        {
            // The quests and grade managers are cast to concrete types, so the injected objects
            // must be QuestsLogicManager and implement IGradeProvider, or the casts throw.
            _gradeManager.RefreshData();
            ((QuestsLogicManager)_questsManager).UpdateQuests(QuestType.TERRITORY_SIZE, _mapManager.OwnedTerritoriesCount);

            // The check is an equality, so the hint fires only when the count is exactly grade 0's
            // minimum, e.g. a minimum of 5 matches only at 5 territories.
            if (_mapManager.OwnedTerritoriesCount == ((IGradeProvider)_gradeManager).GetGradeData(0).MinimumTerritoriesCount
                && !_contextualHintProvider.HasSeen("CONTEXTUAL_HINT_CONGRATS_SECURED_ZONE")
                && CommRoom.instance != null)
            {
                if (_sceneManager.GetCurrentScene() == SceneType.SceneTypeMap)
                {
                    showHint();
                }
                else
                {
                    // Off the map scene, showHint is deferred until the comm room reports it went
                    // to the current scene.
                    CommRoom.instance.AddEventListener("EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE", showHint);
                }
            }

            socialLeaderboardEvent.Score = _mapManager.OwnedTerritoriesCount;
            _frontDispatcher.DispatchEvent("EVT_CTRL_SCORE_SEND", socialLeaderboardEvent);
        }

        private void showHint()
        {
            // The listener stays registered until a scene event finds the map active, and only
            // then is it removed and the hint shown.
            if (_sceneManager.GetCurrentScene() != SceneType.SceneTypeMap)
            {
                return;
            }

            CommRoom.instance.RemoveEventListener("EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE", showHint);
            _contextualHintProvider.ShowHint("CONTEXTUAL_HINT_CONGRATS_SECURED_ZONE");
        }

        override public void Dispose()
        {
            _gradeManager = null;
            _sceneManager = null;

            base.Dispose();
        }
    }
}
