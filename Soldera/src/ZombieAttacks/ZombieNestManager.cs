/*
 * Keeps zombie-nest attacks in step with the server. load() first builds a get-zombie-nests call
 * action, then builds it again for each remarkable territory holding a ZOMBIE_NEST enemy, passing
 * that territory's id, attack range and end timestamp. Results update nest timers and armies on
 * the map, rebuild the shared attack report from nest attacks and may start warning mode.
 * getNestsCAIn is the one in-flight slot: while it is set, load() and ForceLoadAttacks do nothing,
 * and responses are matched by its action_id. Retries run through a single coroutine whose id is
 * kept in waitAndAskForNestsId.
 */
using System.Collections.Generic;

using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;

using SOLDERA.Map;


using Troops;
using Enemy = Troops.Enemy;
using EnemyType = Troops.EnemyType;
using TroopArmy = Troops.TroopArmy;

using UnityEngine;

namespace ZombieAttacks
{
    public class ZombieNestManager : ZombieAttackBaseManager, IZombieNestManager
    {
        #region --------------------------------------------------------------- 			G E T T E R S  /  S E T T E R S

        #endregion






        #region --------------------------------------------------------------- 			V A R I A B L E S 

        /// <summary>
        /// Holds the nest call action in flight, or null when none is; every result and error path
        /// for this action must clear it, or no later load() can run.
        /// </summary>
        private CallActionIn                    getNestsCAIn;

        /// <summary>
        /// ID de la nest qui a ete detruite par le joueur
        /// </summary>
        readonly private List<long>             destroyedNestIds                    = new List<long>();

        /// <summary>
        /// Signifie si le joueur vient de detruire une nest
        /// </summary>
        private bool                            isInImminentMode;

        /// <summary>
        /// Seconds before the retry coroutine calls load() again: 10 at start and when a result has
        /// no attack list, 30 after a failed call, 1 when ended nests are still missing from the
        /// report.
        /// </summary>
        private float                           waitTime                            = 10;

        /// <summary>
        /// Id returned by coroutiner.StackCoroutine for the pending retry, or null; it is used both
        /// to cancel that retry and to test whether one is already pending.
        /// </summary>
        private string                          waitAndAskForNestsId;
        #endregion






        #region --------------------------------------------------------------- 			G A M E   F L O W

        public ZombieNestManager() : base()
        {              
        }
        /// <summary>
        /// The flag is set before loading, so the next successful result may show the report; it
        /// stays set even when load() returns early because a call is already in flight.
        /// </summary>
        public void SetIsInImminentMode()
        {
            isInImminentMode = true;

            load();
        }
        #endregion





        #region --------------------------------------------------------------------------------------------------------------------------- IZombieNestManager

        /// <summary>
        /// Loading needs the map to be built as well, because load() walks
        /// mapLogicManager.RemarquableTerritories.
        /// </summary>
        public bool IsReadyForLoad                  { get { return IsReadyForGameInit && mapLogicManager.IsBuilt; } }

        /// <summary>
        /// Enumerates the live list, not a copy, so callers should finish before the next load()
        /// clears it.
        /// </summary>
        public IEnumerator<long> LastDestroyedNestIds { get { return destroyedNestIds.GetEnumerator(); } }

        public void ClearLastDestroyedNestIds()
        {
            destroyedNestIds.Clear();
        }
        /// <summary>
        /// Ignored while a nest call is in flight, so a forced load cannot stack a second request.
        /// </summary>
        public override void ForceLoadAttacks()
        {
            if (getNestsCAIn != null)
                return;

            base.ForceLoadAttacks();
        }

        #endregion






        #region --------------------------------------------------------------- 			A B S T R A C T


        protected override void build() 
        {
            base.build();
        }
        protected override void onWillDispatchEndWarningMode() 
        {
            base.onWillDispatchEndWarningMode();
        }
        /// <summary>
        /// Returns at once while a call is outstanding; otherwise it resets the ended-nest list and
        /// cancels any pending retry before issuing a new request.
        /// </summary>
        protected override void load()
        {
            if (getNestsCAIn != null)
                return;

            base.load();

            ClearLastDestroyedNestIds();



            stopWaitAndAskForNests();

            // The first build uses territory id -1 with zero range and end time; getNestsCAIn is
            // always null at this point because of the guard above.
            getNestsCAIn = callsMaker.AddCallAction( CallActionsUtility.Instance.BuildGetZombieNestsAttacks(-1, 0, 0, getNestsCAIn), this);

            // The counter only numbers the log lines below.
            int i = 0;
            var remarquableTerritories = mapLogicManager.RemarquableTerritories;
            for (int j = 0; j < remarquableTerritories.Count; j++)
            {
                var territory = remarquableTerritories[j];

                if(territory.Enemy != null && territory.Enemy.EnemyType == EnemyType.ZOMBIE_NEST)
                {
                    i++;
                    Debug.Log("Adding a call for a Zombie Nest : " + i);
                    // A nest whose timer has already ended is recorded as destroyed and turns on
                    // imminent mode, which allows the coming result to display its report.
                    if(territory.Enemy.TimerEnded)
                    {
                        destroyedNestIds.Add(territory.TerritoryId);
                        isInImminentMode = true;
                    }

                    // Each nest passes the previous action back in and the returned one replaces
                    // it, so getNestsCAIn ends up holding the last action returned, and only
                    // results carrying that action_id are handled.
                    getNestsCAIn = callsMaker.AddCallAction( CallActionsUtility.Instance.BuildGetZombieNestsAttacks(territory.TerritoryId, territory.Enemy.CurrentAttackRange, territory.Enemy.EnemyEndTimestampUtc, getNestsCAIn), this);
                }
            }
        }
        protected override void registerConsoleCommands() 
        {
            base.registerConsoleCommands();
        }
        #endregion






        #region --------------------------------------------------------------- 			C A L L S     &    E V E N T S    

        /// <summary>
        /// Returns null for a null error; otherwise it overwrites and returns the single shared
        /// _evtError, so an event returned earlier changes as well.
        /// </summary>
        protected ErrorEvent _getErrorEvent(CallError error = null)
        {
            if (error == null)
                return null;
            _evtError.Error = error;
            return _evtError;
        }
        /// <summary>
        /// Clears the base flag for having reached the server when the app is about to go inactive.
        /// </summary>
        public void OnAppWillResignActive()
        {
            hasSucceededReachingServer = false;
        }

        /// <summary>
        /// WaitForSeconds reads waitTime when the wait begins, so changing waitTime later does not
        /// shorten a wait already running; load() is called once the delay is over.
        /// </summary>
        private System.Collections.IEnumerator waitAndAskForNests() 
        {
            yield return new WaitForSeconds( waitTime );
            load();
        }
        private void stopWaitAndAskForNests()
        {
            if (waitAndAskForNestsId != null) 
            {
                coroutiner.UnstackCoroutine( waitAndAskForNestsId );
                waitAndAskForNestsId = null;
            }
        }
        /// <summary>
        /// Only the action stored in getNestsCAIn counts; once the slot has been cleared, any
        /// result is ignored here.
        /// </summary>
        private bool isResultFromGetZombieNests(CallActionOut result)
        {
            return ( getNestsCAIn != null && result.action_id == getNestsCAIn.action_id );
        }
        public override void OnCallActionError(CallActionOut result)
        {
            base.OnCallActionError(result);
            if( isResultFromGetZombieNests(result) )
            {
                // Cancels any pending retry, empties the finished action's nests list and frees
                // the slot, so the retry below can start a fresh request.
                stopWaitAndAskForNests();
                getNestsCAIn.get_zombie_nests_attacks.nests.Clear();
                getNestsCAIn = null;

                dispatchLoadReportEvent(false, result.error);

                // A failed call waits 30 seconds before retrying, longer than the 10 or 1 seconds
                // used after a successful result.
                waitTime = 30;
                waitAndAskForNestsId = coroutiner.StackCoroutine( waitAndAskForNests(), CoroutineChannel.DEFAULT );
            }
        }
        public override void OnCallActionResult(CallActionOut result)
        {
            base.OnCallActionResult(result);
            if( isResultFromGetZombieNests(result) )
            {
                // Checked while the slot is still set, so OnCallActionError recognises the result.
                if(result.get_zombie_nests_attacks == null)
                {
                    OnCallActionError(result);
                    return;
                }

                // The slot is freed before processing, so events dispatched below can start a new
                // load().
                stopWaitAndAskForNests();
                getNestsCAIn.get_zombie_nests_attacks.nests.Clear();
                getNestsCAIn = null;

                var attackDtos = result.get_zombie_nests_attacks.attacks;
                var updatedNests = result.get_zombie_nests_attacks.update;

                Debug.Log("Nests : received response");

                #region process updatedNests
                if(updatedNests != null)
                { 
                    Debug.Log("Nests : received nests to update");
                    for (int i = 0; i < updatedNests.Count; i++)
                    {
                        long territoryId = updatedNests[i].territory_id;
                        // The cast gives access to StartTimer and a writable TroopArmy; a null
                        // enemy casts to null and is skipped by the check below.
                        var territory = mapLogicManager.GetTerritoryMutable(territoryId);
                        var enemy = (Enemy)territory.Enemy;
                        
                        /// Should never be null since this call is dispatched only for remarquable territories
                        /// But still, this check is made to avoid error
                        if (enemy != null && enemy.EnemyType == EnemyType.ZOMBIE_NEST)
                        {
                            // A zero end_timer_date means no new timer, so the nest keeps its
                            // current one.
                            if(updatedNests[i].end_timer_date != 0)
                            {
                                enemy.StartTimer(updatedNests[i].end_timer_date);

                                ///when scouted, nests state should always be updated
                                if(territory.TerritoryStateType == TerritoryStateType.SCOUTED)
                                {
                                    mapLogicManager.FinalizeScout( territory );
                                    DispatchEventToController("EVT_MAP_CTRL_ON_SCOUT_COLLECTED");
                                }
                            }

                            ///Army
                            if(updatedNests[i].army != null)
                            {
                                // The army is rebuilt from the DTO only when one was sent;
                                // otherwise the nest keeps its previous army.
                                enemy.TroopArmy = TroopArmy.FromDto(updatedNests[i].army, troopsLogicProvider);
                            }
                        }
                    }
                }
                #endregion
                #region process attacks
                // Computed before the attacks are processed: the report may be shown only when a
                // nest has just ended (imminent mode), the base is in warning mode, or the view
                // has appeared.
                bool canDisplayAttackReportPopup = isInImminentMode || isInWarningMode || ViewDidAppear;
                if(attackDtos != null)
                { 
                    // An applied report that has not been seen is marked as seen before the report
                    // object is disposed and rebuilt from these nest attacks.
                    if (superModel.HasUnseenAppliedReport)
                    {
                        superModel.NotifyViewDidAppear();
                    }
                    disposeAttackReport();
initAttackReport();

                    for (int i = 0; i < result.get_zombie_nests_attacks.attacks.Count; i++)
                    {
                        ZombieAttack nestAttack = new ZombieAttack(troopsLogicProvider);
                        nestAttack.InitFromDto(result.get_zombie_nests_attacks.attacks[i], ZombieAttackType.NEST);

                
                        report.AddAttack(nestAttack);
                    }

                    if (canDisplayAttackReportPopup)
                    {
                        // Imminent mode is used up here, so a later result needs another ended
                        // nest or a call to SetIsInImminentMode before it can show the report.
                        isInImminentMode = false;

                        Debug.Log("Nests : elligible for warning mode");

                        if(!hasReportToProcess)
                        {
                            dispatchHasReportToProcessChanged();
                        }

                        // The timer-ended event and warning mode follow only when
                        // hasReportToProcess is true after the change has been dispatched.
                        if(hasReportToProcess)
                        {
                            DispatchEvent("EVT_ENEMY_TIMER_ENDED");
                            dispatchStartWarningMode();
                        }
                    }
                }

                // Example: three nests had ended in load() but the report holds two nest attacks,
                // so hasNewNests is true and a retry runs after one second.
                bool hasNewNests = superModel.Report != null && superModel.Report.NestAttacksCount < destroyedNestIds.Count;
                // Retries only while the report may be shown and no retry is pending; with no
                // attack list the server is asked again after 10 seconds.
                if( (attackDtos == null || hasNewNests) 
                && waitAndAskForNestsId == null 
                && canDisplayAttackReportPopup )
                {
                    if(attackDtos == null)
                    {
                        waitTime = 10;
                    }

                    // When there is no attack list and nests are missing as well, this later
                    // assignment wins and the wait is 1 second.
                    if(hasNewNests)
                    {
                        waitTime = 1;
                    }

                    waitAndAskForNestsId = coroutiner.StackCoroutine( waitAndAskForNests(), CoroutineChannel.DEFAULT );
                }
                #endregion

                // Success is reported after the map and the report are updated, whether or not a
                // retry was scheduled.
                dispatchLoadReportEvent(true, null);
            }
        }
        #endregion





        #region ------------------------------------------------------------- OVERRIDES

        /// <summary>
        /// True when any nest's timer has ended or its countdown ends within 120 seconds; for
        /// example, an end 90 seconds away gives now+120 ≥ end, so it returns true, while 150
        /// seconds away does not.
        /// </summary>
        public override bool IsAttackProvidedInLessThanTwoMinutes
        {
            get
            {
                var remarquableTerritories = mapLogicManager.RemarquableTerritories;
                for (int j = 0; j < remarquableTerritories.Count; j++)
                {
                    var territory = remarquableTerritories[j];

                    if(territory.Enemy != null && territory.Enemy.EnemyType == EnemyType.ZOMBIE_NEST)
                    {
                        if(territory.Enemy.TimerEnded)
                            return true;

                        if(territory.Enemy.EnemyCountdown != null)
                        {
                            if(DateUtils.GetTimestampUTC(dates.SafeNowUTC.AddSeconds(120)) >= DateUtils.GetTimestampUTC(territory.Enemy.EnemyCountdown.GetEndDateTime()))
                            {
                                return true; 
                            }
                                
                        }
                    }
                }

                return false;
            }
        }

        #endregion
    }
}
