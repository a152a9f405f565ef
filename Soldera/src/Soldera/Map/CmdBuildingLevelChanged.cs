/*
 * Updates quests when an owned building's level changes. A building at level index 0 counts as
 * newly built and reports the total number of owned buildings; any higher level reports an upgrade
 * of that building.
 */
namespace SOLDERA.Map {
    using Com.NordeVo.Core.Event;
    using Com.NordeVo.Core.Controller;
    using UnityEngine;
    using Quests;

    public class CmdBuildingLevelChanged : BasicController {
        private IMapLogicManager _mapManager;
        private IQuestsLogicManager _questsManager;

        public CmdBuildingLevelChanged(
            IMapLogicManager mapManager,
            IQuestsLogicManager questsManager
        ) {
            this._mapManager = mapManager;
            this._questsManager = questsManager;
        }

        public override void HandleEvent(string eventType, IEventData data) {
            if(data == null || !(data is MapEvent)) return;
            var mEvt = (MapEvent)data;
            // Events without a building are ignored. The building itself must be a BuildingOwned
            // for the cast below to succeed.
            if(mEvt.BuildingOwned == null || !(mEvt.BuildingOwned is IBuildingOwned)) return;
            var bOwned = (BuildingOwned)mEvt.BuildingOwned;

            // Quest updates go through the concrete QuestsLogicManager, so the injected manager
            // must be that class. A building without an active level reports nothing.
            QuestsLogicManager questsMgr = (QuestsLogicManager)this._questsManager;
            if(bOwned.ActiveLevel != null) {
                if(bOwned.ActiveLevel.LevelIndex == 0) {
                    questsMgr.UpdateQuests(QuestType.COUNT_BUILDING_BUILD, this._mapManager.AllOwnedBuildingsCount);
                } else {
                    questsMgr.UpdateQuests(QuestType.UPGRADE_BUILDING, bOwned);
                }
            }
        }

        public override void Dispose() {
            this._questsManager = null;
            base.Dispose();
        }
    }
}
