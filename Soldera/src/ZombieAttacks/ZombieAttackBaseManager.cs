/*
 * Shared base for the per-kind zombie attack managers that report to a ZombieAttackManager super
 * model. InitGameActor wires the providers, and backup changes call build; load, build, console
 * commands and call results are empty hooks for subclasses. It tracks whether a report waits to be
 * processed, creates and disposes a ZombieAttackReport, and announces load outcomes and
 * report-state flips as events. Its warning-mode logic either runs a timed warning phase or ends
 * it at once, and holds the end back until the super model has a report to process.
 */
using System.Collections;
using UnityEngine;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Calls;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;
using Launch;
using SOLDERA.Map;
using SOLDERA.Timer;
using Soldera.CommRoom;

namespace ZombieAttacks
{
    public class ZombieAttackBaseManager : BasicModel, ICallActionHandler, IZombieAttackAggregator, IZombieAttackManager
    {
        /// <summary>
        /// When true, each step is written to the Unity log with a ZNA prefix.
        /// </summary>
        protected bool DEV_logAll = false;

        protected string evtSetUserBackupChanged;

        protected ICallsMaker callsMaker;
        protected ZombieAttackManager superModel;

        protected Users.IUserBackupProvider backupProvider;
        protected Troops.ITroopLogicProvider troopsLogicProvider;
        protected ICountdownProvider countdownProvider;
        protected ICoroutiner coroutiner;
        protected IDateProvider dates;
        protected IMapLogicManager mapLogicManager;

        protected bool hasSucceededReachingServer = false;

        protected bool hasReportToProcess = false;
        protected ZombieAttackReport report = null;

        protected bool isInWarningMode = false;
        protected bool isInForceWarningMode = false;

        protected int nbFailures = 0;

        protected ErrorEvent _evtError = new ErrorEvent();
        protected LaunchEvent _evtLaunchFlow = new LaunchEvent(LaunchStep.OPEN_VIEW);

        protected int MAX_FAILURES = 3;
        protected bool hasDispatchedLoadSuccess = false;
        /// <summary>
        /// Seconds the timed warning phase lasts before waitAndDispatchEndWarningMode tries to end
        /// it.
        /// </summary>
        protected float MIN_WARNING_MODE_DURATION = 5f;

        /// <summary>
        /// Id of the stacked coroutine that ends the warning phase; while it is non-null a new
        /// warning start is refused.
        /// </summary>
        private string waitAndDispatchEndWarningModeId;

        public ZombieAttackBaseManager()
        {
        }

        public void InitGameActor(ZombieAttackManager i_superModel, Troops.ITroopLogicProvider i_troopsLogicProvider, Users.IUserBackupProvider i_backupProvider, ICountdownProvider i_countdownProvider, ICallsMaker i_callsMaker, ICoroutiner i_coroutiner, IDateProvider i_dates, IMapLogicManager i_mapLogicManager, string setUserBackupChangedEvent)
        {
            // Once the model is initialised a second call changes nothing.
            if (_isInit) return;

            evtSetUserBackupChanged = setUserBackupChangedEvent;

            troopsLogicProvider = i_troopsLogicProvider;
            callsMaker = i_callsMaker;
            coroutiner = i_coroutiner;
            dates = i_dates;
            countdownProvider = i_countdownProvider;
            mapLogicManager = i_mapLogicManager;
            superModel = i_superModel;

            // When the super model announces that warning mode ended, this manager also tries to
            // end its own.
            superModel.AddEventListener("EVT_ZOMBIE_WARNING_MODE_ENDED", dispatchEndWarningMode);

            registerConsoleCommands();

            backupProvider = i_backupProvider;
            backupProvider.AddEventListener("EVT_CHANGE", onBackupChanged);

            backupProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", checkReady);

            // Called once directly because the backup may already be ready, in which case its
            // ready event would not trigger checkReady.
            checkReady();

            InitGameActor();
        }

        public bool HasSucceededReachingServer { get { return hasSucceededReachingServer; } }

        public bool HasReportToProcess { get { return hasReportToProcess; } }

        public IZombieAttackReport Report { get { return report; } }

        public IZombieAttackReport LastAppliedReport { get { return report; } }

        /// <summary>
        /// The base always answers false; unseen applied reports are tracked by
        /// ZombieAttackManager.
        /// </summary>
        public bool HasUnseenAppliedReport { get { return false; } }

        public bool IsInWarningMode { get { return isInWarningMode; } }

        public virtual bool IsAttackProvidedInLessThanTwoMinutes { get { return false; } }

        public virtual void ForceLoadAttacks()
        {
            load();
        }

        protected void onBackupChanged()
        {
            build();
        }

        protected virtual void build()
        {
        }

        protected virtual void registerConsoleCommands()
        {
        }

        protected void checkReady()
        {
            // Until the backup is ready nothing happens; the ready listener stays in place and
            // calls this again.
            if (!backupProvider.IsReady) return;

            // Removed before building so a later ready event cannot build and mark ready a second
            // time.
            backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", checkReady);

            build();

            _setReadyForGameInit();
        }

        protected virtual void load()
        {
        }

        protected virtual void onReportWasApplied()
        {
            // When reached from Apply the flag is true, so this flips it to false before the
            // report is disposed.
            dispatchHasReportToProcessChanged();

            disposeAttackReport();
        }

        protected void initAttackReport()
        {
            if (report != null) return;

            // The report gets this manager and the front dispatcher; an existing report is kept.
            report = new ZombieAttackReport(this, _frontDispatcher);
        }

        protected void disposeAttackReport()
        {
            if (report != null)
            {
                report.RemoveAllListeners();
                report.Dispose();
                report = null;
            }
        }

        protected void dispatchHasReportToProcessChanged()
        {
            // The flag is toggled rather than set, so every call must match a real change; two
            // calls in a row restore the old value.
            hasReportToProcess = !hasReportToProcess;

            if (DEV_logAll) Debug.Log("ZNA : has report to process changed : " + hasReportToProcess);

            DispatchEvent("EVT_ZOMBIE_ATTACK_HAS_REPORT_TO_PROCESS_CHANGED");
        }

        protected void dispatchLoadReportEvent(bool success, CallError i_error)
        {
            string eventType = success ? "EVT_ZOMBIE_ATTACK_LOAD_SUCCESS" : "EVT_ZOMBIE_ATTACK_LOAD_FAILURE";

            // Either outcome resets the failure count, and hasSucceededReachingServer follows the
            // latest outcome.
            nbFailures = 0;
            hasSucceededReachingServer = success;

            if (DEV_logAll) Debug.Log("ZNA : dispatching to supermodel : " + eventType);

            // The event data is null when no error is passed.
            DispatchEvent(eventType, _getErrorEvent(i_error));
        }

        //Game mechanics

        protected void dispatchStartWarningMode()
        {
            // Skips when the super model, which ORs the night and nest managers, is already
            // warning, or when this manager's timer is already running.
            if (superModel.IsInWarningMode) return;

            if (waitAndDispatchEndWarningModeId != null) return;

            isInWarningMode = true;

            if (DEV_logAll) Debug.Log("ZNA : Starting warning mode");

            // With no report waiting, 100 seconds is well above the 10-second threshold, so the
            // animated phase is skipped unless this is a nest attack.
            long timeBeforeAttack = 100;//A high value is the default for bypassing anim if there is no report

            if (superModel.HasReportToProcess == true)
            {
                // Timestamps are in milliseconds. Example: attack at 1,000,000 and safe now at
                // 1,004,000 give 4 seconds, below 10, so the animated phase can play.
                timeBeforeAttack = (dates.SafeNowTimestampUTC - superModel.Report.Merged.AttackDateTimestampUtc) / 1000; //seconds since the attack
            }


            // A nest attack forces the animated phase whatever the elapsed time.
            isInForceWarningMode = (superModel.Report != null && superModel.Report.Merged != null && superModel.Report.Merged.AttackType == ZombieAttackType.NEST);

            if (DEV_logAll)
            {
                if (superModel.HasReportToProcess) Debug.Log("ZNA : Attack date - " + DateUtils.DateUTCFromTimestamp(superModel.Report.Merged.AttackDateTimestampUtc) + " ; safe now - " + dates.SafeNowTimestampUTC);
            }


            // The animated phase needs a CommRoom instance with the player outside it, plus a
            // recent or nest attack; in any other case warning mode ends at once.
            if (CommRoom.instance != null && !CommRoom.instance.inCommRoom && (timeBeforeAttack < 10 || isInForceWarningMode == true) )
            {
                if (DEV_logAll) Debug.Log("ZNA : Starting proper warning mode woth anim");

                DispatchEvent("EVT_ZOMBIE_WARNING_MODE_BEGAN");
                DispatchEventToController("EVT_ZOMBIE_WARNING_MODE_BEGAN");

                // After MIN_WARNING_MODE_DURATION seconds the coroutine calls
                // dispatchEndWarningMode.
                waitAndDispatchEndWarningModeId = coroutiner.StackCoroutine(waitAndDispatchEndWarningMode(), CoroutineChannel.DEFAULT);
            }
            else
            {
                if (DEV_logAll) Debug.Log("ZNA : Skipping warning mode animation");

                dispatchEndWarningMode();
            }
        }

        protected void dispatchEndWarningMode()
        {
            // Nothing ends unless the super model reports warning mode.
            if (superModel.IsInWarningMode == false)
            {
                return;
            }
            if (DEV_logAll) Debug.Log("ZNA : dispatchEndWarningMode");

            // Dropped first so a waiting retry is not registered twice; it is added again below if
            // the report is still missing.
            RemoveEventListener("EVT_ZOMBIE_ATTACK_HAS_REPORT_TO_PROCESS_CHANGED", dispatchEndWarningMode);

            stopWaitingForEndWarningMode();

            // Warning mode ends only once the super model has a report to process; otherwise this
            // manager waits for its own has-report-changed event and retries then.
            if (superModel.HasReportToProcess)
            {
                onWillDispatchEndWarningMode();

                isInForceWarningMode = false;
                isInWarningMode = false;

                DispatchEvent("EVT_ZOMBIE_WARNING_MODE_ENDED");
                // The controller receives the launch event set to the OPEN_VIEW step.
                DispatchEventToController("EVT_ZOMBIE_WARNING_MODE_ENDED", _evtLaunchFlow);
            }
            else
            {
                AddEventListener("EVT_ZOMBIE_ATTACK_HAS_REPORT_TO_PROCESS_CHANGED", dispatchEndWarningMode);
            }
        }

        IEnumerator waitAndDispatchEndWarningMode()
        {
            yield return new WaitForSeconds(MIN_WARNING_MODE_DURATION);
            dispatchEndWarningMode();
        }

        private void stopWaitingForEndWarningMode()
        {
            coroutiner.UnstackCoroutine(waitAndDispatchEndWarningModeId);
            waitAndDispatchEndWarningModeId = null;
        }

        protected virtual void onWillDispatchEndWarningMode()
        {
        }

        protected void removeCountdown(ref Countdown coutndown)
        {
            // The field is passed by ref so the caller's reference is cleared after its listeners
            // are removed and it is disposed.
            if (coutndown == null) return;

            if (DEV_logAll) Debug.Log("ZNA : removing countodwn...");

            coutndown.RemoveAllListeners();

            coutndown.Dispose();
            coutndown = null;
        }

        //ErrorEvent
        private ErrorEvent _getErrorEvent(CallError error = null)
        {
            // _evtError is one reused instance, so each dispatch overwrites the error carried by
            // the previous one.
            if (error == null) return null;
            _evtError.Error = error;
            return _evtError;
        }

        //Call Handlers Must override in children

        public virtual void OnCallActionError(CallActionOut result)
        {
        }

        public virtual void OnCallActionResult(CallActionOut result)
        {
        }

        public bool Apply()
        {
            // Always returns true; the report is flipped and disposed only when one is waiting.
            if (hasReportToProcess) onReportWasApplied();

            return true;
        }

        public bool ViewDidAppear { get { return superModel.ViewDidAppear; } }

        public void NotifyViewDidAppear()
        {
        }

        public IZombieNestProvider NestAttackProvider
        {
            get { return null; }
        }

        public IZombieNightProvider NightAttackProvider
        {
            get { return null; }
        }

        public override void Dispose()
        {
            // Stops the timer and removes the listeners this class added on the super model, the
            // backup and itself before the base model is disposed.
            isInWarningMode = false;

            stopWaitingForEndWarningMode();

            if (superModel != null)
            {
                superModel.RemoveEventListener("EVT_ZOMBIE_WARNING_MODE_ENDED", dispatchEndWarningMode);

                superModel = null;
            }

            if (backupProvider != null)
            {
                backupProvider.RemoveEventListener("EVT_CHANGE", onBackupChanged);
                backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", checkReady);
                backupProvider = null;
            }

            RemoveEventListener("EVT_ZOMBIE_ATTACK_HAS_REPORT_TO_PROCESS_CHANGED", dispatchEndWarningMode);

            base.Dispose();
        }
    }
}
