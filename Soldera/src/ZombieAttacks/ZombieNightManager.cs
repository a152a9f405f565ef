/*
 * Follows the zombie night attack cycle. It asks the server for the next imminent and attack
 * times, counts down first to the imminent time and then to the attack time, and once in imminent
 * or warning mode turns the returned waves into the shared attack report. isInImminentAttackMode
 * changes only through dispatchIsInImminentAttackModeChanged, which flips it, so every caller
 * relies on knowing the current mode. getAttackReportCAIn is the single in-flight call. The last
 * known attack date comes from the user backup at build and is sent with each request; a newer
 * date waits in a temporary field until the report is applied.
 */
using System;
using System.Collections;

using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;


using UnityEngine;
using Soldera.Console;
using SOLDERA.Timer;
using Troops;
using Com.NordeVo.Core.Event;

namespace ZombieAttacks
{
    public class ZombieNightManager : ZombieAttackBaseManager, IZombieNightManager
    {
        #region --------------------------------------------------------------- 			V A R I A B L E S

        /// <summary>
        /// Set by load() and cleared on every result or error for this action; its action_id is
        /// what identifies our responses.
        /// </summary>
        private CallActionIn                    getAttackReportCAIn;

        #region BACK-UP TIMINGS
        /// <summary>
        /// The committed date of the last applied night attack, read from the user backup in
        /// build(); it is sent with requests while no report waits to be processed.
        /// </summary>
        private DateTime                        lastKnownAttackDateUtc;
        /// <summary>
        /// Set to the current time when a report is parsed; it is sent instead of the committed
        /// date while hasReportToProcess is true, and copied into LastKnownAttackDateUtc when the
        /// report is applied.
        /// </summary>
        private DateTime                        lastKnownAttackDateUtcTemp;
        #endregion

        #region ZOMBIE NIGHT TIMINGS
        /// <summary>
        /// Times from the server; outside imminent mode the countdown runs to
        /// nextImminentAttackDateUtc, inside it to nextAttackDateUtc.
        /// </summary>
        private DateTime                        nextImminentAttackDateUtc;
        private DateTime                        nextAttackDateUtc;
        
		/// <summary>
		/// While false, no countdown to the imminent date is started and results skip report
		/// parsing.
		/// </summary>
		private bool                            hasNextNightAttack;
        #endregion

        #region USER TIMINGS
        /// <summary>
        /// The only countdown in use, or null between phases; removeCountdown clears it before a
        /// new one is made, and the null checks in the start methods depend on that.
        /// </summary>
        private Countdown                       zombieNightCountdown;
        private bool                            isInImminentAttackMode;
        #endregion
        /// <summary>
        /// Stays false until build() has finished and is set back to false by Dispose, so the
        /// load() inside startZombieNightAttackFlow is skipped during build and after disposal.
        /// </summary>
        private bool                            isBuilt;
        private bool                            DEV_isUsingForceLoad;

        /// <summary>
        /// Id of the pending retry coroutine, or null; startZombieNightAttackFlow loads and starts
        /// warning mode only when no retry is pending.
        /// </summary>
        private string                          waitAndAskForAttackResultId;

        /// <summary>
        /// Seconds to wait before a retry; every retry in this class uses 10.
        /// </summary>
        private float waitTime = 10;
        #endregion






        #region --------------------------------------------------------------- 			G E T T E R S   /   S E T T E R S

        #endregion






        #region --------------------------------------------------------------- 			G A M E   F L O W

        public ZombieNightManager() : base()
        {   
        }
        /// <summary>
        /// Sets the base force flag, then starts warning mode straight away without waiting for a
        /// report.
        /// </summary>
        public void ForceWarningMode()
        {
            isInForceWarningMode = true;

            dispatchStartWarningMode();
        }
        #endregion






        #region --------------------------------------------------------------- IZombieAttackManager

        /// <summary>
        /// The setter also sends evtSetUserBackupChanged to the controller, so assigning through
        /// the property rather than the field is what raises that event.
        /// </summary>
        public DateTime LastKnownAttackDateUtc
        {
            get{ return lastKnownAttackDateUtc; }
            set
            {
                lastKnownAttackDateUtc = value;
                DispatchEventToController(evtSetUserBackupChanged);
            }
        }
        public DateTime NextAttackDateUtc
        {
            get{ return nextAttackDateUtc; }
        }
        public bool HasNextNightAttack
        {
            get { return hasNextNightAttack; }
        }
        public Countdown ZombieNightAttackCountdown
        {
            get
            {
				/// The countdown is not good for the imminent time.
				/// We don't want the countdown in this case.
                if(isInImminentAttackMode)
                    return null;

                return zombieNightCountdown;
            }
        }
        #endregion






        #region --------------------------------------------------------------- IZombieNightManager

        public bool IsInImminentAttackMode
        {
            get{ return isInImminentAttackMode; }
        }
        #endregion






        #region --------------------------------------------------------------- ZombieAttackBaseManager

        /// <summary>
        /// Ignored while a report call is in flight, so a forced load cannot stack a second
        /// request.
        /// </summary>
        public override void ForceLoadAttacks()
        {
            if (getAttackReportCAIn != null)
                return;

            base.ForceLoadAttacks();
        }
        #endregion






        #region --------------------------------------------------------------- 			A B S T R A C T

        /// <summary>
        /// Loads the committed attack date from the backup before starting the flow; isBuilt is set
        /// last, so this first pass may start warning mode and countdowns but does not call load().
        /// </summary>
        protected override void build() 
        {
            base.build();

            DEV_logAll = false;

            if(DEV_logAll)
                Debug.Log("ZNA : Build model");

            dates.AddEventListener("EVT_DATES_JETLAG_OFFSET_CHANGED", load);

            long lastKnownZombieAttackTimestampUTC = backupProvider.UserBackup.LastKnownZombieAttackTimestampUTC;
            lastKnownAttackDateUtc = DateUtils.DateUTCFromTimestamp(lastKnownZombieAttackTimestampUTC);

            startZombieNightAttackFlow();

            isBuilt = true;
        }
        /// <summary>
        /// Ending warning mode also leaves imminent mode when it is on; the check is needed because
        /// the dispatch flips the flag and would otherwise turn imminent mode on.
        /// </summary>
        protected override void onWillDispatchEndWarningMode() 
        {
            base.onWillDispatchEndWarningMode();

            if(isInImminentAttackMode)
            {
                dispatchIsInImminentAttackModeChanged();
            }
        }
        /// <summary>
        /// The pending retry is cancelled before the in-flight check, so even when a call is
        /// already running, any waiting retry is dropped.
        /// </summary>
        protected override void load() 
        {
            base.load();

            if(DEV_logAll)
                Debug.Log("ZNA : will try to make a call...");

            stopWaitAndAskForAttackResult();

            if(getAttackReportCAIn != null)
            {
                if(DEV_logAll)
                    Debug.Log("ZNA : there's already a call happening. Aborting.");

                return;
            }

            if(DEV_logAll)
                Debug.Log("ZNA : will make the call with --- ");

            if(DEV_logAll)
                Debug.Log("HasReportToProcess : " + hasReportToProcess);

            if(DEV_logAll)
                Debug.Log("lastKnownAttackDateUtcTemp : " + lastKnownAttackDateUtcTemp);

            if(DEV_logAll)
                Debug.Log("lastKnownAttackDateUtc : " + lastKnownAttackDateUtc);

            // While a parsed report still waits to be processed, the temporary date is sent;
            // otherwise the committed date is used.
            long timestampToUse = hasReportToProcess ? DateUtils.GetTimestampUTC(lastKnownAttackDateUtcTemp) : DateUtils.GetTimestampUTC(lastKnownAttackDateUtc);

            getAttackReportCAIn = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetZombieNightAttackReport(timestampToUse), this);

            if(DEV_logAll)
                Debug.Log("ZNA : model has launched call to serveur with date : " + timestampToUse + " - " + DateUtils.DateUTCFromTimestamp(timestampToUse));
        }
        protected override void registerConsoleCommands() 
        {
            base.registerConsoleCommands();

            // Adds the ZNACall console command, which forces a load through ForceLoadAttacks.
            SolderaConsole.registerConsoleCommand( new ForceLoadZombieReports(this) );
        }
        #endregion





        #region --------------------------------------------------------------- 		ZOMBIE NIGHT ATTACK FLOW

        /// <summary>
        /// Builds the countdown and links its end to the next phase: outside imminent mode to
        /// onHasReachedImminentDate, inside it to startZombieNightAttackFlow. A countdown that has
        /// already ended calls the same handler at once instead of subscribing.
        /// </summary>
        private void initZNACountdown(DateTime start, DateTime end)
        {
            zombieNightCountdown = countdownProvider.GetCountdown(start, end, false);
            if(zombieNightCountdown.IsEnded())
            {
                if(DEV_logAll)
                    Debug.Log("ZNA : countdown is already ended...");

                if(!isInImminentAttackMode)
                {
                    onHasReachedImminentDate();
                }
                else
                {
                    startZombieNightAttackFlow();
                }
            }
            else
            {
                if(!isInImminentAttackMode)
                {
                    zombieNightCountdown.AddEventListener("EVENT_ENDED", onHasReachedImminentDate);
                    
                    // Only the countdown to the imminent date is announced; in imminent mode
                    // ZombieNightAttackCountdown returns null anyway.
                    DispatchEvent("EVT_ZOMBIE_ATTACK_ATTACK_COUNTDOWN_READY");

                    if(DEV_logAll)
                        Debug.Log("ZNA : countdown is now set to imminent date");
                }
                else
                {
                    zombieNightCountdown.AddEventListener("EVENT_ENDED", startZombieNightAttackFlow);

                    if(DEV_logAll)
                        Debug.Log("ZNA : countdown is now set to attack date");
                }
            }
        }
        /// <summary>
        /// Order matters: removing the countdown first lets startCountdownToAttackDate find it
        /// null, and the flip into imminent mode comes before that call because the method requires
        /// the flag.
        /// </summary>
        private void onHasReachedImminentDate()
        {
            if(DEV_logAll)
                Debug.Log("ZNA : is handling imminent date reached");

            removeCountdown(ref zombieNightCountdown);
            dispatchIsInImminentAttackModeChanged();
            startCountdownToAttackDate();
        }
        /// <summary>
        /// Runs when the attack time is reached and after each parsed report. It drops the
        /// countdown; if no retry is pending, it starts warning mode for a waiting report and
        /// reloads once built; then it restarts the countdown to the imminent date if that date is
        /// still ahead.
        /// </summary>
        private void startZombieNightAttackFlow()
        {
            if(DEV_logAll)
                Debug.Log("ZNA : start flow");

            removeCountdown(ref zombieNightCountdown);

            if(waitAndAskForAttackResultId == null)
            {
                if(hasReportToProcess)
                {
                    dispatchStartWarningMode();
                }

                if(isBuilt)
                    load();
            }
            if(DateUtils.GetTimestampUTC(nextImminentAttackDateUtc) > dates.SafeNowTimestampUTC)
                startCountdownToImminentDate();
        }
        private void startCountdownToImminentDate()
        {
            // Does nothing in imminent mode, when no attack is planned, or while a countdown
            // exists, so the repeated calls from the flow and from results are harmless.
            if( hasNextNightAttack && !isInImminentAttackMode && zombieNightCountdown == null)
            {
                if(DEV_logAll)
                    Debug.Log("ZNA : Will init countdown to imminent date : " + nextImminentAttackDateUtc + " ; current date is : " + dates.SafeNowUTC);

                initZNACountdown(dates.SafeNowUTC, nextImminentAttackDateUtc);
            }
        }
        private void startCountdownToAttackDate()
        {
            // Needs imminent mode and no running countdown; onHasReachedImminentDate sets up both
            // before calling it.
            if(zombieNightCountdown == null && isInImminentAttackMode)
            {
                if(DEV_logAll)
                    Debug.Log("ZNA : Will init countdown to real attack date : " + nextAttackDateUtc + " ; current date is : " + dates.SafeNowUTC);

                initZNACountdown(dates.SafeNowUTC, nextAttackDateUtc);
            }
        }
        /// <summary>
        /// Flips the flag rather than setting it; two calls restore the previous mode.
        /// </summary>
        private void dispatchIsInImminentAttackModeChanged()
        {
            isInImminentAttackMode = !isInImminentAttackMode;

            if(DEV_logAll)
                Debug.Log("ZNA : has changed imminent mode : " + isInImminentAttackMode);

            DispatchEvent("EVT_ZOMBIE_ATTACK_IS_IN_IMMINENT_ATTACK_CHANGED");
        }
        #endregion





        #region --------------------------------------------------------------------------------------------------------------------------- 			C A L L S  E V E N T S

        /// <summary>
        /// WaitForSeconds reads waitTime when the wait begins; load() runs after the delay.
        /// </summary>
        private IEnumerator waitAndAskForAttackResult() 
        {
            if(DEV_logAll)
                Debug.Log("ZNA : waiting before asking report again in coroutine...");

            yield return new WaitForSeconds( waitTime );
            load();
        }
        private void stopWaitAndAskForAttackResult()
        {
            if (waitAndAskForAttackResultId != null) 
            {
                coroutiner.UnstackCoroutine( waitAndAskForAttackResultId );
                waitAndAskForAttackResultId = null;
            }
        }
        private bool isResultFromGetAttackReport(CallActionOut result)
        {
            return ( getAttackReportCAIn != null && result.action_id == getAttackReportCAIn.action_id );
        }
        /// <summary>
        /// Results that arrive after disposal are dropped.
        /// </summary>
        public override void OnCallActionError(CallActionOut result)
        {
            if(_disposed)
                return;

            base.OnCallActionError(result);

            if( isResultFromGetAttackReport(result) )
            {
                // The slot is freed before the failure event, so listeners can start a new load
                // straight away.
                getAttackReportCAIn = null;

                dispatchLoadReportEvent(false, result.error);

                stopWaitAndAskForAttackResult();

                // A 10-second retry is scheduled only for the error returned by
                // ErrorsUtils.GetError(666); any other failure schedules nothing here.
                if(result.error == ErrorsUtils.GetError(666))
                {
                    waitTime = 10;
                    waitAndAskForAttackResultId = coroutiner.StackCoroutine( waitAndAskForAttackResult(), CoroutineChannel.DEFAULT );
                }
            }

        }
        /// <summary>
        /// A result without a night payload is treated as an error. That is why getAttackReportCAIn
        /// is cleared only after that check, so OnCallActionError still recognises the result.
        /// </summary>
        public override void OnCallActionResult(CallActionOut result)
        {
            if(_disposed)
                return;

            base.OnCallActionResult(result);

            if( isResultFromGetAttackReport(result) )
            {
                if(DEV_logAll)
                    Debug.Log("ZNA : has result ! ------");

                if(DEV_logAll)
                    Debug.Log("lastKnownAttackDateUtcTemp : " + lastKnownAttackDateUtcTemp);

                if(DEV_logAll)
                    Debug.Log("lastKnownAttackDateUtc : " + lastKnownAttackDateUtc);

                if(DEV_logAll)
                    Debug.Log("HasReportToProcess : " + hasReportToProcess);

                if(DEV_logAll)
                    Debug.Log("isInImminentMode : " + isInImminentAttackMode);

                if(DEV_logAll)
                    Debug.Log("isInWarningMode : " + isInWarningMode);

                // A pending retry is cancelled before anything else, so a response that arrives
                // while one waits replaces it.
                stopWaitAndAskForAttackResult();

                if(result.get_zombie_night_attacks == null)
                {
                    if(DEV_logAll)
                        Debug.Log("ZNA : result is null... Switching to error...");

                    OnCallActionError(result);

                    return;
                }

                getAttackReportCAIn = null;

                // The previous imminent timestamp is read before it is overwritten, for the
                // comparison in the first correction block below.
                long lastNextImminentTime = DateUtils.GetTimestampUTC(nextImminentAttackDateUtc);
                long nextImmientTime = result.get_zombie_night_attacks.next_imminent_time;
                nextImminentAttackDateUtc = DateUtils.DateUTCFromTimestamp(nextImmientTime);

                long nextTime = result.get_zombie_night_attacks.next_attack_time;
                nextAttackDateUtc = DateUtils.DateUTCFromTimestamp(nextTime);

                bool cacheHasNextNightAttack = hasNextNightAttack;
                hasNextNightAttack = result.get_zombie_night_attacks.has_next_attack;

                if(DEV_logAll)
                    Debug.Log("ZNA : has parsed time data from result ----");

                if(DEV_logAll)
                    Debug.Log("nextImminentAttackDateUtc : " + nextImminentAttackDateUtc);

                if(DEV_logAll)
                    Debug.Log("nextAttackDateUtc : " + nextAttackDateUtc);

                if(DEV_logAll)
                    Debug.Log("hasNextNightAttack : " + hasNextNightAttack);

                // Listeners hear only about real changes of hasNextNightAttack.
                if(hasNextNightAttack != cacheHasNextNightAttack)
                {
                    if(DEV_logAll)
                        Debug.Log("ZNA : dispatching has next attack changed...");

                    DispatchEvent("EVT_ZOMBIE_ATTACK_HAS_NEXT_ATTACK_CHANGED");
                }

                // With no attack planned, success is reported and the countdowns and mode are left
                // as they are.
                if(!hasNextNightAttack)
                {
                    if(DEV_logAll)
                        Debug.Log("ZNA : no next attack. Skipping...");

                    dispatchLoadReportEvent(true, null);
                    return;
                }

                /// ########### QUICK FIX - START - #############
                /// 
                /// Server side : While computing the result, a new imminent time may have been computed. This is a way to detect this case and end the night attack
                /// Then, maybe the calculation of the attack failed server side
                /// 
                if(isInImminentAttackMode && lastNextImminentTime != nextImmientTime && result.get_zombie_night_attacks.attacks == null)
                {
                    if(DEV_logAll)
                        Debug.Log("ZNA : calculation of the attack failed server side. Player is in immnent mode and has received a new imminent date in the future beafore getting a report.");

                    removeCountdown(ref zombieNightCountdown);

                    dispatchIsInImminentAttackModeChanged();
                }
                
                /// Server side : There's an attack but the countdown is now
                if(!isInImminentAttackMode && result.get_zombie_night_attacks.attacks != null && lastKnownAttackDateUtc < dates.SafeNowUTC)
                {
                    if(DEV_logAll)
                        Debug.Log("ZNA : seems to be an attack in the past in this report. Switching to imminent mode...");

                    removeCountdown(ref zombieNightCountdown);

                    dispatchIsInImminentAttackModeChanged();
                }
                /// ########### QUICK FIX - END -  #############




                startCountdownToImminentDate();

                // Reports are parsed only in imminent or warning mode; in any other mode the
                // attacks in the result are ignored.
                if(isInImminentAttackMode || isInWarningMode)
                {
                    if( result.get_zombie_night_attacks.attacks != null && result.get_zombie_night_attacks.attacks.Count > 0 )
                    {
                        if(DEV_logAll)
                            Debug.Log("ZNA : has report. Will parse report.");

                        if (superModel.HasUnseenAppliedReport)
                        {
                            superModel.NotifyViewDidAppear();
                        }
                        // Records now as the candidate attack date; it becomes
                        // LastKnownAttackDateUtc only through onReportWasApplied.
                        lastKnownAttackDateUtcTemp = dates.SafeNowUTC;
                        DispatchEventToController(evtSetUserBackupChanged);
                        disposeAttackReport();
			                initAttackReport();
                        
			            for (int i = 0; i < result.get_zombie_night_attacks.attacks.Count; i++)
                        {
                            ZombieAttack attack = new ZombieAttack(troopsLogicProvider);
                            attack.InitFromDto(result.get_zombie_night_attacks.attacks[i], ZombieAttackType.WAVE);

                            report.AddAttack(attack);
                        }

                        if(!hasReportToProcess)
                        {
                            dispatchHasReportToProcessChanged();
                        }
                        // Restarting the flow drops the attack countdown, starts warning mode now
                        // that a report waits, and loads again because getAttackReportCAIn was
                        // already cleared.
                        startZombieNightAttackFlow();
                    }
                    else
                    {
                        if(DEV_logAll)
                            Debug.Log("ZNA : no attack yet. ImminentMode : " + isInImminentAttackMode + " warning mode : " + isInWarningMode + ". Will wait and retry call...");

                        ///wait and ask again
                       	if(waitAndAskForAttackResultId == null && isInImminentAttackMode)
                        {
                            waitTime = 10;
                            waitAndAskForAttackResultId = coroutiner.StackCoroutine( waitAndAskForAttackResult(), CoroutineChannel.DEFAULT );
                        }
                    }
                }

                dispatchLoadReportEvent(true, null);
            }
        }
        /// <summary>
        /// Commits the candidate date through the property so the backup-changed event fires, then
        /// lets the base finish applying the report.
        /// </summary>
        protected override void onReportWasApplied()
        {
            LastKnownAttackDateUtc = lastKnownAttackDateUtcTemp;
            base.onReportWasApplied();
        }
        #endregion





        #region --------------------------------------------------------------- 			OVERRIDES

        /// <summary>
        /// False when no attack is planned; otherwise true when the attack time is at most 120
        /// seconds away or already past. Example: an attack 90 seconds ahead gives now+120 &gt;
        /// attack, so true; 150 seconds ahead gives false.
        /// </summary>
        public override bool IsAttackProvidedInLessThanTwoMinutes
        {
            get
            {
                if(!hasNextNightAttack)
                    return false;

                if(DateUtils.GetTimestampUTC(dates.SafeNowUTC.AddSeconds(120)) <= DateUtils.GetTimestampUTC(nextAttackDateUtc))
                    return false;

                return true;
            }
        }
        /// <summary>
        /// Clearing isBuilt first keeps startZombieNightAttackFlow from calling load() after
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            isBuilt = false;

            base.Dispose();
        }
        #endregion






        #region --------------------------------------------------------------- CLASSES

        /// <summary>
        /// Console command that sets the manager's force-load flag and calls ForceLoadAttacks,
        /// which does nothing while a report call is running.
        /// </summary>
        private class ForceLoadZombieReports : SolderaConsoleCommand
        {
            private ZombieNightManager manager;

            public ForceLoadZombieReports(ZombieNightManager i_manager) : base("ZNACall", "Use this command to force a call to the server to ask for new ZNA reports")
            {
                manager = i_manager;
            }

            public override void command(string[] args)
            {
                manager.DEV_isUsingForceLoad = true;
                manager.ForceLoadAttacks();
            }
        }
        #endregion
    }
}
