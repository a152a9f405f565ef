/*
 * Completes a scouted territory whose next state holds an enemy, in a way that depends on the
 * enemy type. For zombies the scout is finalized at once; for a zombie boss a local timer is
 * started first; for a zombie nest the end time comes from a server call. That call goes through
 * the calls maker, and this class is its result handler. Each finished path calls FinalizeScout
 * and dispatches EVT_MAP_CTRL_ON_SCOUT_COLLECTED, while any failure dispatches
 * EVT_CTR_SIMULATE_BG_FG instead.
 */
using UnityEngine;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Core.Event;
using Enemy = Troops.Enemy;
using EnemyType = Troops.EnemyType;

namespace SOLDERA.Map
{
    public class CmdSetHostileZone: BasicController, ICallActionHandler
    {
        private MapLogicManager _mapManager;
        private ICallsMaker _callsMaker;
        private CallActionIn _startTimerCAIn;
        private IEventDispatcher _frontDispatcher;
        private IDateManager _dates;

        public CmdSetHostileZone(MapLogicManager mapManager, ICallsMaker i_callsMaker, IEventDispatcher frontDispatcher, IDateManager i_dateManager)
        {
            this._callsMaker = i_callsMaker;
            this._mapManager = mapManager;
            this._frontDispatcher = frontDispatcher;
            _dates = i_dateManager;
        }

        override public void HandleEvent(string eventType, IEventData data)
        {
            // Only MapEvent data is handled; any other payload is ignored.
            if (data == null || !(data is MapEvent))
            {
                return;
            }

            MapEvent mapEvt = data as MapEvent;
            Territory territory = mapEvt.Territory as Territory;

            // Only territories in the SCOUTED state that have a pending next state with an enemy
            // are processed.
            if (   territory.TerritoryStateType != TerritoryStateType.SCOUTED 
                || territory.State.NextState == null || territory.State.NextState.Enemy == null)
            {
                return;
            }

            //Change zone enemy depending on enemy type
            var enemy = territory.State.NextState.Enemy;
            var type = enemy.EnemyType;

            //Other enemy than zombies: we need to start timer for zombie nest, or we need to update zone info for zombie boss
            if (type == EnemyType.ZOMBIES)
            {
                _mapManager.FinalizeScout(territory);
                _frontDispatcher.DispatchEvent("EVT_MAP_CTRL_ON_SCOUT_COLLECTED");
            }
            else if (type == EnemyType.ZOMBIE_NEST)
            {
                // The nest's timer end is decided by the server, so finalizing waits for
                // OnCallActionResult.
                askStartTimer(territory.TerritoryId, (Enemy)enemy);
            }
            else if (type == EnemyType.ZOMBIE_BOSS)
            {
                Enemy enemyImpl = enemy as Enemy;

                if (enemyImpl != null)
                {
                    // The end time is the safe current UTC time plus TotalTimeSec, e.g. 3600
                    // seconds ends the timer one hour from now.
                    enemyImpl.StartTimer(DateUtils.GetTimestampUTC(_dates.SafeNowUTC.AddSeconds(enemy.TotalTimeSec)));

                    _mapManager.FinalizeScout(territory);
                    _frontDispatcher.DispatchEvent("EVT_MAP_CTRL_ON_SCOUT_COLLECTED");
                }
            }
        }

        private void askStartTimer(long territoryId, Enemy enemy)
        {
            // Only one start-timer call is kept in flight; a request while one is pending is
            // ignored.
            if (_startTimerCAIn != null)
            {
                return;
            }

            _startTimerCAIn = _callsMaker.AddCallAction(CallActionsUtility.Instance.BuildStartEnemyTimer(territoryId, enemy), this);
        }

        private bool isResultFromStartTimer(CallActionOut result)
        {
            // Results are matched by action_id, so results from other actions on the same calls
            // maker are skipped.
            return _startTimerCAIn != null && result.action_id == _startTimerCAIn.action_id;
        }

        public void OnCallActionError(CallActionOut result)
        {
            // Clearing the pending call allows a new request; the result argument is not read, so
            // callers pass null.
            _startTimerCAIn = null;
            _frontDispatcher.DispatchEvent("EVT_CTR_SIMULATE_BG_FG");
        }

        public void OnCallActionResult(CallActionOut result)
        {
            if (_callsMaker != null && isResultFromStartTimer(result))
            {
                _startTimerCAIn = null;

                // Each missing piece (payload, territory, enemy) is routed through the error path
                // instead of finalizing the scout.
                if (result.start_enemy_timer == null)
                {
                    OnCallActionError(null);
                    return;
                }

                long endTime = result.start_enemy_timer.end_timer_date;
                long terId = result.start_enemy_timer.territory_id;

                Territory territory = _mapManager.GetTerritoryMutable(terId, false);

                if (territory == null)
                {
                    OnCallActionError(null);
                    return;
                }

                // The enemy is cast to the concrete Enemy class, which StartTimer needs; a null
                // enemy passes the cast and is then rejected below.
                Enemy enemy = (Enemy)territory.Enemy;

                if (enemy == null)
                {
                    OnCallActionError(null);
                    return;
                }

                enemy.StartTimer(endTime);
                _mapManager.FinalizeScout(territory);

                _frontDispatcher.DispatchEvent("EVT_MAP_CTRL_ON_SCOUT_COLLECTED");
            }
        }

        override public void Dispose()
        {
            // Clearing _startTimerCAIn after disposal makes isResultFromStartTimer false, so late
            // results are ignored.
            _mapManager = null;
            _callsMaker = null;
            _startTimerCAIn = null;

            base.Dispose();
        }
    }
}
