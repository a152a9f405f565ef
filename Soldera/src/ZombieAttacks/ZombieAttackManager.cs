/*
 * Combines a nest manager and a night zombie attack manager into one model for the game. Its
 * status properties AND or OR the two managers' flags. It listens to both for load and
 * report-state events, forwarding loads as EVT_COMPLETE or EVT_ERROR and merging their reports
 * into one ZombieAttackReport. Applying that report applies both managers and keeps a copy as the
 * last applied report, while the merged report lasts until the view says it appeared. It also
 * registers for app life-cycle events to end warning mode or pass resign-active to the nest
 * manager.
 */
using UnityEngine;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.LifeCycle;
using ZombieAttacks;
using Users;

namespace ZombieAttacks
{
    public class ZombieAttackManager : BasicModel, IApplicable, ILifeCycleAware, IZombieAttackAggregator, IZombieAttackGlobalManager
    {
        private IUserBackupProvider backupProvider;
        private ILifeCycleEventsProvider lifeCycleProvider;

        private ZombieNestManager nestAttackManager;
        private ZombieNightManager nightAttackManager;

        protected ZombieAttackReport report = null;
        protected ZombieAttackReport lastAppliedReport = null;

        protected bool hasUnseenAppliedReport = false;
        /// <summary>
        /// Stops build from adding the child listeners again on every backup change.
        /// </summary>
        private bool didAddEventListeners = false;

        private bool viewDidAppear = false;

        public ZombieAttackManager()
        {
        }

        public void InitGameActor(IUserBackupProvider i_backupProvider, ILifeCycleEventsProvider i_lifeCycleProvider, ZombieNestManager i_nestAttackManager, ZombieNightManager i_nightAttackManager, string setUserBackupChangedEvent)
        {
            if (_isInit) return;

            lifeCycleProvider = i_lifeCycleProvider;
            lifeCycleProvider.RegisterLifeCycleAware(this);

            nestAttackManager = i_nestAttackManager;
            nightAttackManager = i_nightAttackManager;

            InitGameActor();

            backupProvider = i_backupProvider;
            backupProvider.AddEventListener("EVT_CHANGE", onBackupChanged);
            backupProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", checkReady);

            // Called once directly because the backup may already be ready, in which case its
            // ready event would not trigger checkReady.
            checkReady();
        }

        public IZombieNestProvider NestAttackProvider
        {
            get { return nestAttackManager; }
        }

        public IZombieNightProvider NightAttackProvider
        {
            get { return nightAttackManager; }
        }

        public bool HasSucceededReachingServer
        {
            get
            {
                // Both managers must have reached the server; a missing manager gives false.
                if (nightAttackManager == null || nestAttackManager == null) return false;
                return (nightAttackManager.HasSucceededReachingServer && nestAttackManager.HasSucceededReachingServer);
            }
        }

        new public void ForceLoadAttacks()
        {
            // Nothing happens unless both managers are set; otherwise both are asked to reload.
            if (nightAttackManager == null || nestAttackManager == null) return;
            nightAttackManager.ForceLoadAttacks();
            nestAttackManager.ForceLoadAttacks();
        }

        public IZombieAttackReport Report { get { return report; } }

        /// <summary>
        /// Returns the stored snapshot of the last applied report.
        /// </summary>
        public IZombieAttackReport LastAppliedReport { get { return lastAppliedReport; } }

        public bool HasUnseenAppliedReport { get { return hasUnseenAppliedReport; } }

        public bool HasReportToProcess
        {
            get
            {
                if (nightAttackManager == null || nestAttackManager == null) return false;
                // A report from either manager counts.
                return nightAttackManager.HasReportToProcess || nestAttackManager.HasReportToProcess;
            }
        }

        public bool IsInWarningMode
        {
            get
            {
                if (nightAttackManager == null || nestAttackManager == null) return false;
                return nightAttackManager.IsInWarningMode || nestAttackManager.IsInWarningMode;
            }
        }

        public bool IsAttackProvidedInLessThanTwoMinutes
        {
            get
            {
                if (nightAttackManager == null || nestAttackManager == null) return false;
                return nightAttackManager.IsAttackProvidedInLessThanTwoMinutes || nestAttackManager.IsAttackProvidedInLessThanTwoMinutes;
            }
        }

        private void onBackupChanged()
        {
            build();
        }

        private void build()
        {
            // The child listeners are added once, on the first build after the backup is ready or
            // changes.
            if (!didAddEventListeners)
            {
                nightAttackManager.AddEventListener("EVT_ZOMBIE_ATTACK_HAS_REPORT_TO_PROCESS_CHANGED", onHasReportToProcessHasChanged);
                nestAttackManager.AddEventListener("EVT_ZOMBIE_ATTACK_HAS_REPORT_TO_PROCESS_CHANGED", onHasReportToProcessHasChanged);

                nightAttackManager.AddEventListener("EVT_ZOMBIE_ATTACK_LOAD_SUCCESS", onLoadEvent);
                nestAttackManager.AddEventListener("EVT_ZOMBIE_ATTACK_LOAD_SUCCESS", onLoadEvent);

                nightAttackManager.AddEventListener("EVT_ZOMBIE_ATTACK_LOAD_FAILURE", onLoadEvent);
                nestAttackManager.AddEventListener("EVT_ZOMBIE_ATTACK_LOAD_FAILURE", onLoadEvent);

                didAddEventListeners = true;
            }
        }

        private void checkReady()
        {
            if (!backupProvider.IsReady) return;

            // Removed before building so a later ready event cannot mark this model ready a second
            // time.
            backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", checkReady);

            build();

            _setReadyForGameInit();
        }


        private void disposeAttackReport()
        {
            if (report != null)
            {
                report.RemoveAllListeners();
                report.Dispose();
                report = null;
            }
        }

        private void onLoadEvent(string eventType, IEventData data)
        {
            // A success is forwarded as EVT_COMPLETE only once both managers have reached the
            // server; any failure goes out at once as EVT_ERROR. Example: night succeeds while
            // nest has not, so nothing is sent; when nest then succeeds, EVT_COMPLETE is sent with
            // nest's data.
            bool success = (eventType == "EVT_ZOMBIE_ATTACK_LOAD_SUCCESS");

            if (success && HasSucceededReachingServer || !success)//We wait for the two to load before dispatching the event
            {
                eventType = (success) ? "EVT_COMPLETE" : "EVT_ERROR";
                DispatchEvent(eventType, data);
            }
        }

        private void onReportWasApplied(string eventType)
        {
            // Runs only while a child still has a report to process; each child clears its flag in
            // Apply.
            if (!HasReportToProcess) return;
            if (nightAttackManager == null || nestAttackManager == null) return;

            nightAttackManager.Apply();
            nestAttackManager.Apply();

            DispatchEvent("EVT_ZOMBIE_ATTACK_REPORT_WAS_APPLIED");

            // A new report is filled from the current one, so lastAppliedReport survives when
            // report is disposed in NotifyViewDidAppear.
            lastAppliedReport = new ZombieAttackReport(this, _frontDispatcher);
            lastAppliedReport.Merge(report);

            hasUnseenAppliedReport = true;

            DispatchEvent("EVT_ZOMBIE_ATTACK_HAS_UNSEEN_APPLYIED_REPORT_CHANGED");
        }

        private void onHasReportToProcessHasChanged(string eventType, IEventDispatcher dispatcher)
        {
            bool haReportToProcess = false;
            IZombieAttackReport notifyingReport = null;

            // The dispatcher's type tells which manager flipped its flag.
            if (dispatcher is IZombieNightManager)
            {
                haReportToProcess = nightAttackManager.HasReportToProcess;
                notifyingReport = nightAttackManager.Report;
            }
            else if (dispatcher is IZombieNestManager)
            {
                haReportToProcess = nestAttackManager.HasReportToProcess;
                notifyingReport = nestAttackManager.Report;
            }

            // A flip to false, a missing report or an unknown dispatcher is not forwarded.
            if (haReportToProcess == false || notifyingReport == null) return;

            if (report == null)
            {
                // The merged report is created on first use and wired so that its applied event
                // calls onReportWasApplied.
                report = new ZombieAttackReport(this, _frontDispatcher);
                report.AddEventListener("EVT_ZOMBIE_ATTACK_REPORT_WAS_APPLIED", onReportWasApplied);
            }

            // The child's report is folded into the merged one, then the same event type is
            // dispatched from this model.
            report.Merge(notifyingReport);

            DispatchEvent(eventType);
        }

        public void AddLateZombieAttack(IZombieAttack i_zombieAttack)
        {
            // Late attacks are added only after the view appeared and while a merged report still
            // waits to be processed.
            if (viewDidAppear == true && HasReportToProcess == true && report != null)
            {
                report.AddAttack(i_zombieAttack);
            }
        }

        public bool ViewDidAppear { get { return viewDidAppear; } }

        public void NotifyViewDidAppear()
        {
            Debug.Log("NotifyViewDidAppear");
            hasUnseenAppliedReport = false;

            viewDidAppear = true;

            // Only the merged report is disposed; lastAppliedReport stays readable.
            disposeAttackReport();

            DispatchEvent("EVT_ZOMBIE_ATTACK_HAS_UNSEEN_APPLYIED_REPORT_CHANGED");
        }

        public bool Apply()
        {
            Debug.Log("Will apply report");
            // Returns false when no report has been merged yet, otherwise the report's own result.
            if (report == null) return false;
            return report.Apply();
        }

        public int DidBecomActiveCycleRank { get { return 999999; } }

        public void OnAppDidBecomeActive()
        {
        }

        public int WillResignActiveCycleRank { get { return 999999; } }

        public void OnAppWillResignActive()
        {
            // While warning, this model announces warning-mode end, which each
            // ZombieAttackBaseManager listens for; otherwise only the nest manager is told.
            if (IsInWarningMode)
            {
                DispatchEvent("EVT_ZOMBIE_WARNING_MODE_ENDED");
            }
            else
            {
                if (nestAttackManager != null)
                {
                    nestAttackManager.OnAppWillResignActive();
                }
            }
        }

        public override void Dispose()
        {
            
            // The children and listeners are released only after init, because only then were they
            // stored.
            if (_isInit)
            {
                nightAttackManager.Dispose();
                nightAttackManager = null;
                
                nestAttackManager.Dispose();
                nestAttackManager = null;
                backupProvider.RemoveEventListener("EVT_CHANGE", onBackupChanged);
                backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", checkReady);
                lifeCycleProvider.UnregisterLifeCycleAware(this);
            }

            base.Dispose();
        }
    }
}
