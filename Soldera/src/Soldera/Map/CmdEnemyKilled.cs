/*
 * Reports quest progress after an enemy on a territory is beaten: a boss kill with the current
 * boss index, a nest kill, a kill count per zombie type from the fight results, and one total of
 * zombies killed. The map manager passed to the constructor is not stored.
 */
namespace SOLDERA.Map {
    using Com.NordeVo.Core.Controller;
    using Com.NordeVo.Core.Event;
    using Troops;
    using Quests;

    public class CmdEnemyKilled : BasicController {
        private IQuestsLogicManager _questsManager;
        private Boss.IZombieBossManager _zombieBossManager;

        public CmdEnemyKilled(
            IMapLogicManager mapManager
            ,IQuestsLogicManager questsManager
            ,Boss.IZombieBossManager zombieBossManager
        ) {
            this._questsManager = questsManager;
            this._zombieBossManager = zombieBossManager;
        }
        

        public override void HandleEvent(string eventType, IEventData data) {
            if(data == null) {
                return;
            }
            if(!(data is MapEvent)) {
                return;
            }
            MapEvent mEvt = (MapEvent)data;
            // The event must carry a territory, since its Enemy is read without a null check.
            var t = mEvt.Territory;
            QuestsLogicManager qMgr = (QuestsLogicManager)this._questsManager;
            var enemy = t.Enemy;
            if(enemy != null) {
                if(enemy.EnemyType == EnemyType.ZOMBIE_BOSS) {
                    // Without current boss data, no boss quest is updated.
                    if(this._zombieBossManager.CurrentBossData != null) {
                        var index = this._zombieBossManager.CurrentBossData.BossIndex;
                        qMgr.UpdateQuests(QuestType.KILL_BOSS, index);
                    }
                } else
                if (enemy.EnemyType == EnemyType.ZOMBIE_NEST && enemy.CurrentAttackRange == 0) //increment the nest counter only when the very first range is destroyed don't count others ranges (when the action "destroy nest was finished")
                {
                    qMgr.UpdateQuests(QuestType.COUNT_NEST_KILL);
                }
            }
            // Example: losses of 3 of one type and 2 of another send two per-type updates, each
            // with the type id and count, then one total of 5. Types with 0 fighters send nothing
            // and add nothing.
            int totalZombies = 0;
            if (t.FightingResults != null)
            {
                var fight = t.FightingResults;
                var losses = fight.OpponentLosses;
                while(losses.MoveNext()) {
                    var state = losses.Current;
                    var c = state.FightersCount;
                    if (c > 0) qMgr.UpdateQuests(QuestType.COUNT_ZOMBIE_TYPE_KILL, new int[] { (int)state.FighterId.TroopType, state.FightersCount });
                    totalZombies += c;
                }
            }
            if (totalZombies > 0) qMgr.UpdateQuests(QuestType.COUNT_ZOMBIE_KILL, totalZombies);
        }

        public override void Dispose() {
            this._questsManager = null;
            base.Dispose();
        }
    }
}
