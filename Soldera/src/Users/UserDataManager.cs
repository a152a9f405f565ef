/*
 * Keeps the player's save backup in memory, in a local protobuf file and on the server, and
 * decides when the game may start. At init the local file and a default-values db load in
 * parallel. _checkReady starts the game from the local backup, or from the default db when no
 * local backup could be loaded. SetBackupChanged marks the backup dirty, and after a delay
 * listeners are asked for a fresh backup through EVT_USER_CMD_UPDATE_BACKUP, which is then written
 * to disk. When a disk write completes and the data is not yet on the server, it is sent there,
 * and a server success writes the file again with saved_on_server set, while failed steps are
 * retried through coroutines.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Config;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Core.Notifications;
using Com.NordeVo.Error;
using Com.NordeVo.LifeCycle;
using Com.NordeVo.Protobuf;
using Com.NordeVo.Version;
using Soldera.Console;
using UnityEngine;

namespace Users
{
    public class UserDataManager : BasicModel, ICallActionHandler, ILifeCycleAware, IUserBackupProvider, IUserDataManager
    {
        ///<summary>
        ///should we save the datas locally ?
        /// </summary>
        bool _shouldBeSavedLocally;
        /// <summary>
        /// Id of the pending delayed local save coroutine, or null when none is stacked;
        /// SetBackupChanged checks it so only one delayed save is stacked.
        /// </summary>
        string _coroutineIdCheckLocalSave;
        /// <summary>
        /// Seconds _enumSaveLocalShortly waits in normal use; during a backup replacement it waits
        /// 5 seconds instead.
        /// </summary>
        const float _LOCAL_SAVE_CHECK_DELAY_SECONDS = 30f;
        /// <summary>
        /// Id of the pending 10-second server retry coroutine, or null.
        /// </summary>
        string _coroutineIdRelaunchServerCall;

        IDbProvider _dbDefaultManager;
        UserDataBackup _defaultUser;
        /// <summary>
        /// Default-values backup from the db provider, used as the user backup when no local file
        /// could be loaded.
        /// </summary>
        UserBackup _defaultDb;
        /// <summary>
        /// Set once the db provider has answered, with success or error, so _checkReady knows
        /// whether waiting longer can help.
        /// </summary>
        bool _defaultUserHasBeenLoadedOnce;

        /// <summary>
        /// Reused event whose ProtoUserBackup listeners fill in when EVT_USER_CMD_UPDATE_BACKUP is
        /// dispatched.
        /// </summary>
        UserDataEvent _dbUserEvent;

        LocalProtoFileHelper<LocalUserData>     _localBackupManager;
        UserDataBackup                          _user;
        /// <summary>
        /// What is actually saved on disk.
        /// </summary>
        LocalUserData _localUserData;
        /// <summary>
        /// Set once the local file load has answered, with success or error; readiness waits for
        /// it.
        /// </summary>
        bool _userHasBeenLoadedOnce;
        /// <summary>
        /// Server save call in flight; while non-null no new call is made, and answers are matched
        /// to it by action_id.
        /// </summary>
        CallActionIn _cai;
        ICoroutiner _coroutiner;
        ILifeCycleEventsProvider _lifeCycleEventsProvider;
        Com.NordeVo.Error.ErrorEvent _evtError = new Com.NordeVo.Error.ErrorEvent();
        ICallsMaker _mCallsMaker;
        /// <summary>
        /// Backup waiting to replace the current one; held until the manager is ready, see
        /// _tryToReplaceBackupNow.
        /// </summary>
        UserBackup _backupToReplaceWith;
        /// <summary>
        /// True from the start of a replacement until its disk write completes; it shortens the
        /// save delay to 5 seconds.
        /// </summary>
        bool _isReplacingBackup;
        /// <summary>
        /// True once the replaced backup's disk write has started, so the next save COMPLETE from
        /// the file helper announces EVT_USER_LOCAL_BACKUP_REPLACED_ON_DISK.
        /// </summary>
        bool _isSavingReplacedBackup;

        #region GameActor
        /// <summary>
        /// Runs once; later calls return at the _isInit check. Listeners are attached before Load
        /// so a load answer is not missed, and the db state is checked at the end because the db
        /// may already be loaded when this runs.
        /// </summary>
        public void InitGameActor(IDbProvider dbProvider, ICoroutiner coroutiner, ILocalPathsConfig pathsConfig, ILifeCycleEventsProvider lifeCycleEventsProvider, ICallsMaker callsMaker)
        {
            if (_isInit)
                return;

            _mCallsMaker = callsMaker;

            _dbDefaultManager = dbProvider;
            _dbDefaultManager.AddEventListener(BasicEventTypes.COMPLETE, _onDbDefaultManagerEvent);
            _dbDefaultManager.AddEventListener(BasicEventTypes.ERROR, _onDbDefaultManagerEvent);

            _localBackupManager = new LocalProtoFileHelper<LocalUserData>(pathsConfig.DevicePersistentDataPath + "/user/bup.soldera", coroutiner, true);
            _localBackupManager.AddEventListener(BasicEventTypes.COMPLETE, _onLocalBackupManagerEvent);
            _localBackupManager.AddEventListener(BasicEventTypes.ERROR, _onLocalBackupManagerEvent);
            _localBackupManager.Load();

            _coroutiner = coroutiner;

            _dbUserEvent = new UserDataEvent();
            _lifeCycleEventsProvider = lifeCycleEventsProvider;
            _lifeCycleEventsProvider.RegisterLifeCycleAware(this);

            InitGameActor();

            if (_dbDefaultManager.IsDbLoaded == true)
            {
                _defaultUserHasBeenLoadedOnce = true;
                _buildDefaultUser(_dbDefaultManager.GetDb<UserBackup>());
                _checkReady();
            }
        }

        /// <summary>
        /// Server saves start locked; unlocking sends at once any backup not yet saved on the
        /// server.
        /// </summary>
        bool _backupServerSavingLocked = true;
        public void LockBackupServerSaving(bool locked)
        {
            // Does nothing when the state is unchanged, so unlocking twice sends only once.
            if (_backupServerSavingLocked == locked)
                return;

            _backupServerSavingLocked = locked;
            if (_backupServerSavingLocked == false)
            {
                // Welcome back!
                SaveBackupOnServer();
            }
        }

        /// <summary>
        /// Refresh the "user" object with the local saved backup.
        /// This usually shouldn't be useful.
        /// </summary>
        public void RefreshUserBackupInRAM()
        {
            // Does nothing before readiness or when no backup is held on the local data.
            if(IsReady == true)
            {
                if (_localUserData != null)
                {
                    if (_localUserData.backup != null)
                    {
                        _user = UserDataBackup.FromDto(_localUserData.backup);
                    }
                }
            }
        }

        /// <summary>
        /// Applied at once when ready; otherwise it stays pending until _setReady applies it.
        /// </summary>
        public void UpdateBackup(UserBackup backup)
        {
            _backupToReplaceWith = backup;
            _tryToReplaceBackupNow();
        }

        /// <summary>
        /// Trigger the saving of the current backup.
        /// This is mainly useful when we get the "server user backup is too old" error code.
        /// </summary>
        /// <returns></returns>
        public bool SaveBackupOnServer()
        {
            // A pending retry is cancelled first. Returns true when a call is already in flight or
            // a new one is queued, and false when there is no data, the backup is already on the
            // server, or saving is locked.
            _stopRelaunchServerCallCoroutine();
            if (_cai != null)
                return true;

            if (_localUserData == null)
                return false;
            if (_localUserData.saved_on_server == true)
                return false;
            if (_backupServerSavingLocked == true)
                return false;

            _cai = _mCallsMaker.AddCallAction(Com.NordeVo.Calls.CD2.CallActionsUtility.Instance.BuildSetBackup(_localUserData.backup), this);
            return true;
        }

        public UserBackup DefaultUserBackup { get { return _defaultDb; } }
        public bool IsReady { get { return IsReadyForGameInit; } }
        /// <summary>
        /// Returns null until the manager is ready.
        /// </summary>
        public UserDataBackup UserBackup { get { return IsReady == false ? null : _user; } }
        #endregion

        #region save
        /// <summary>
        /// Set when the user backup came from the default db; any change clears it, so a later db
        /// reload only overwrites a default backup nothing has changed.
        /// </summary>
        bool _userBackupWasLoadedFromDb;
        /// <summary>
        /// Repeated calls while a save is pending do not restart the delay. Example: changes at 0 s
        /// and 20 s are both written by the single save at about 30 s.
        /// </summary>
        public void SetBackupChanged()
        {
            _userBackupWasLoadedFromDb = false;
            _shouldBeSavedLocally = true;
            if (_coroutineIdCheckLocalSave == null)
                _coroutineIdCheckLocalSave = _coroutiner.StackCoroutine(_enumSaveLocalShortly(), CoroutineChannel.DEFAULT);
        }

        public void SaveNow()
        {
            _saveNow(true);
        }

        public void OnAppDidBecomeActive()
        {
            // ClearDoubleFile runs only once the manager is ready.
            if (_isReadyForGameInit == false)
                return;

            _localBackupManager.ClearDoubleFile();
        }
        public void OnAppWillResignActive()
        {
            // Saves without the background thread when the app is about to go inactive.
            _saveNow(false);
        }
        public int DidBecomActiveCycleRank { get { return 999999; } }
        public int WillResignActiveCycleRank { get { return 600; } }

        /// <summary>
        /// An answer belongs to this manager only while a call is in flight and the action ids
        /// match; answers for other actions are ignored.
        /// </summary>
        bool _isCallAnswerForMe(CallActionOut answer)
        {
            if (_cai == null)
                return false;
            if (answer == null)
                return false;
            if (answer.action_id != _cai.action_id)
                return false;
            return true;
        }

        public void OnCallActionError(CallActionOut result)
        {
            // Clears the in-flight call, schedules a retry in 10 seconds and reports the error;
            // the error event is null when the answer carries no error.
            if (_isCallAnswerForMe(result) == false)
                return;
            _cai = null;

            _startRelaunchServerCallCoroutine();
            DispatchEvent(UserDataEvent.EVT_USER_SERVER_BACKUP_SAVING_ON_ERROR, _getErrorEvent(result == null ? null : result.error));
        }

        public void OnCallActionResult(CallActionOut result)
        {
            // On success the file is written again with saved_on_server true; if the backup
            // changed meanwhile, _saveNow marks it dirty instead so the newer data is saved and
            // sent.
            if (_isCallAnswerForMe(result) == false)
                return;
            _cai = null;

            _saveNow(true, true);
            DispatchEvent(UserDataEvent.EVT_USER_SERVER_BACKUP_SAVING_ON_SUCCESS);
        }

        void _stopRelaunchServerCallCoroutine()
        {
            if(_coroutineIdRelaunchServerCall != null)
            {
                _coroutiner.UnstackCoroutine(_coroutineIdRelaunchServerCall);
                _coroutineIdRelaunchServerCall = null;
            }
        }
        void _startRelaunchServerCallCoroutine()
        {
            // Replaces any pending retry so only one 10-second retry is stacked.
            _stopRelaunchServerCallCoroutine();
            if (_coroutineIdRelaunchServerCall == null)
                _coroutineIdRelaunchServerCall = _coroutiner.StackCoroutine(_enumRelaunchServerCallShortly(), CoroutineChannel.DEFAULT);
        }

        /// <summary>
        /// Runs once despite the loop. If the backup became dirty, saving to disk comes first, and
        /// that write's completion sends the newer backup to the server.
        /// </summary>
        System.Collections.IEnumerator _enumRelaunchServerCallShortly()
        {
            while (true)
            {
                yield return new WaitForSeconds(10f);
                _stopRelaunchServerCallCoroutine();

                if (_shouldBeSavedLocally == true)
                {
                    // Err server call has been made too late. Save now before all.
                    SaveNow();
                    yield break;
                }

                _callServer();
                yield break;
            }
        }

        /// <summary>
        /// Needs _localUserData to be set. While a call is in flight or saving is locked it retries
        /// every 10 seconds instead of calling, so a locked state is polled until unlocked.
        /// </summary>
        void _callServer()
        {
            _stopRelaunchServerCallCoroutine();
            if (_cai != null || _backupServerSavingLocked == true)
            {
                _startRelaunchServerCallCoroutine();
                return;
            }

            _cai = _mCallsMaker.AddCallAction(Com.NordeVo.Calls.CD2.CallActionsUtility.Instance.BuildSetBackup(_localUserData.backup), this);
        }
        #endregion

        #region dispose
        public override void Dispose()
        {
            // Only tears down what InitGameActor set up when init ran; the db provider and file
            // helper are disposed here along with the listeners.
            if (_isInit == true)
            {
                _dbDefaultManager.RemoveEventListener(BasicEventTypes.COMPLETE, _onDbDefaultManagerEvent);
                _dbDefaultManager.RemoveEventListener(BasicEventTypes.ERROR, _onDbDefaultManagerEvent);
                _dbDefaultManager.Dispose();

                _localBackupManager.RemoveEventListener(BasicEventTypes.COMPLETE, _onLocalBackupManagerEvent);
                _localBackupManager.RemoveEventListener(BasicEventTypes.ERROR, _onLocalBackupManagerEvent);
                _localBackupManager.Dispose();

                _userHasBeenLoadedOnce = false;

                _defaultUserHasBeenLoadedOnce = false;
                _defaultDb = null;
                _defaultUser = null;
                _user = null;

                _stopLocalSaveCheckCoroutine();
                _lifeCycleEventsProvider.UnregisterLifeCycleAware(this);
                _lifeCycleEventsProvider = null;
                _stopRelaunchServerCallCoroutine();
                _cai = null;
            }

            base.Dispose();
        }
        #endregion

        #region local save
        /// <summary>
        /// Three cases: nothing dirty and no server success returns at once; nothing dirty after a
        /// server success rewrites the file with saved_on_server true; otherwise listeners are
        /// asked for the current backup, which is written with saved_on_server false so its write
        /// completion sends it to the server. A failed write marks the backup dirty again for a
        /// retry after the delay.
        /// </summary>
        void _saveNow(bool useBgThread, bool afterServerCallSuccess = false)
        {
            _stopLocalSaveCheckCoroutine();

            if (_shouldBeSavedLocally == false)
            {
                if (afterServerCallSuccess == false)
                {
                    return;
                }
                else
                {
                    _localUserData.saved_on_server = true;
                    if (_localBackupManager.Save(_localUserData, useBgThread: useBgThread) == false)
                    {
                        SetBackupChanged();
                    }
                    else
                    {
                        if(_isReplacingBackup == true)
                            _isSavingReplacedBackup = true;
                    }
                    return;
                }
            }

            // Data changed after the server call was made, so the server copy is older: mark dirty
            // to save and send the newer data rather than flag it saved.
            if (afterServerCallSuccess == true)
            {
                SetBackupChanged();
                return;
            }

            // Cleared before dispatching so an older answer is not reused; the value is read right
            // after the dispatch returns.
            _dbUserEvent.ProtoUserBackup = null;
            _frontDispatcher.DispatchEvent(UserDataEvent.EVT_USER_CMD_UPDATE_BACKUP, _dbUserEvent);

            _shouldBeSavedLocally = false;
            _stopLocalSaveCheckCoroutine();

            // No listener supplied a backup: during a replacement the replaced data already held
            // in _localUserData is written, otherwise the save is retried after the delay.
            if (_dbUserEvent.ProtoUserBackup == null)
            {
                if(_isReplacingBackup == true)
                {
                    if (_localBackupManager.Save(_localUserData, useBgThread: useBgThread) == false)
                    {
                        SetBackupChanged();
                    }
                    else
                    {
                        _isSavingReplacedBackup = true;
                    }
                }
                else
                {
                    SetBackupChanged();
                }
                return;
            }

            _localUserData.backup = _dbUserEvent.ProtoUserBackup;
            _localUserData.saved_on_server = false;

            if (_localBackupManager.Save(_localUserData, useBgThread: useBgThread) == false)
                SetBackupChanged();
            else
            {
                if (_isReplacingBackup == true)
                    _isSavingReplacedBackup = true;
            }
        }

        private void _stopLocalSaveCheckCoroutine()
        {
            if (_coroutineIdCheckLocalSave != null)
            {
                _coroutiner.UnstackCoroutine(_coroutineIdCheckLocalSave);
                _coroutineIdCheckLocalSave = null;
            }
        }

        /// <summary>
        /// Counts frame time until the delay passes, 30 s or 5 s while replacing, reading the mode
        /// again each frame; then saves.
        /// </summary>
        private System.Collections.IEnumerator _enumSaveLocalShortly()
        {
            var timer = 0f;
            while (timer < (_isReplacingBackup == false ? _LOCAL_SAVE_CHECK_DELAY_SECONDS : 5f))
            {
                yield return null;
                timer += Time.deltaTime;
            }

            SaveNow();
        }
        #endregion

        #region load
        private void _onDbDefaultManagerEvent(string eventType)
        {
            // Any answer, success or error, counts as loaded so readiness can decide; on error
            // _defaultUser stays null.
            _defaultUserHasBeenLoadedOnce = true;
            switch (eventType)
            {
                case BasicEventTypes.COMPLETE:
                    _buildDefaultUser(_dbDefaultManager.GetDb<UserBackup>());
                    break;

                case BasicEventTypes.ERROR:
                    Debug.LogError("UserDataManager::_onDbManagerEvent:: Db loading error!");
                    break;
            }
            _checkReady();
        }

        private void _onLocalBackupManagerEvent(string eventType)
        {
            _userHasBeenLoadedOnce = true;
            // IsLoading is read first to tell a load answer from a save answer. A load COMPLETE
            // builds the user; a save COMPLETE ends a replacement and sends unsent data to the
            // server; a save ERROR marks the backup dirty again.
            var wasLoading = _localBackupManager.IsLoading;

            switch (eventType)
            {
                case BasicEventTypes.COMPLETE:
                    if(wasLoading == true)
                    {
                        _buildBackup(_localBackupManager.Data);
                    }
                    else
                    {
                        if(_isSavingReplacedBackup == true)
                        {
                            DispatchEvent(UserDataEvent.EVT_USER_LOCAL_BACKUP_REPLACED_ON_DISK);
                            _isSavingReplacedBackup = _isReplacingBackup = false;
                        }
                        if (_localUserData.saved_on_server == false)
                            _callServer();
                    }
                    break;

                case BasicEventTypes.ERROR:
                    if (wasLoading == false)
                        SetBackupChanged();
                    break;
            }

            // Only load answers trigger the readiness check.
            if(wasLoading == true)
                _checkReady();
        }

        /// <summary>
        /// The db is released after conversion. If the game already started on a default backup
        /// that nothing has changed, the newly loaded db replaces it and is saved.
        /// </summary>
        private void _buildDefaultUser(UserBackup db)
        {
            _defaultDb = db;
            _defaultUser = UserDataBackup.FromDto(db); // To spare some RAM, we should not keep it alive.
            _dbDefaultManager.ReleaseDb();
            
            if(_isReadyForGameInit == true && _userBackupWasLoadedFromDb == true)
            {
                _user = UserDataBackup.FromDto(_defaultDb); // To spare some RAM, we should not keep it alive.
                _localUserData.backup = _defaultDb;
                _localUserData.saved_on_server = true;
                SetBackupChanged();
            }
        }
        private void _buildBackup(LocalUserData db)
        {
            _localUserData = db;
            _user = UserDataBackup.FromDto(db.backup);
        }

        /// <summary>
        /// Waits for the local file answer first. A loaded local backup wins; without one it waits
        /// for the default db and falls back to it, flagged saved_on_server so it is not sent. With
        /// neither, the manager stays not ready and an error is logged.
        /// </summary>
        private void _checkReady()
        {
            if (IsReadyForGameInit == true)
                return;
            if (_userHasBeenLoadedOnce == false)
                return;

            if (_user != null)
            {
                _setReady();
                _localBackupManager.ClearDoubleFile();
                return;
            }

            if (_defaultUserHasBeenLoadedOnce == false)
                return;
            if (_defaultUser == null)
            {
                Debug.LogError("UserDataManager::_checkReady:: No user backup available, and unable to load default values db!");
                return;
            }

            _userBackupWasLoadedFromDb = true;
            _user = UserDataBackup.FromDto(_defaultDb); // To spare some RAM, we should not keep it alive.
            _localUserData = new LocalUserData();
            _localUserData.backup = _defaultDb;
            _localUserData.saved_on_server = true;
            _setReady();
        }
        void _setReady()
        {
            // A pending replacement is applied first; it calls _setReady again after clearing the
            // pending backup, and that call reaches _setReadyForGameInit.
            if(_tryToReplaceBackupNow(true) == true)
            {
                return; // We're in the process of replacing the backup. The game will be launched after.
            }

            _setReadyForGameInit();

            if (_localUserData.saved_on_server == false)
                _callServer();
        }
        #endregion

        /// <summary>
        /// Builds _user from _backupToReplaceWith, stores it in _localUserData flagged
        /// saved_on_server and saves it at once in replacement mode. Before readiness it only runs
        /// when forced by _setReady. Will-change and changed events go out only when the game
        /// already started.
        /// </summary>
        bool _tryToReplaceBackupNow(bool forceEvenIfNotReady = false)
        {
            if (_backupToReplaceWith == null)
                return false;
            if (IsReadyForGameInit == false && forceEvenIfNotReady == false)
                return false;

            if (_isReadyForGameInit == true)
                DispatchEventToControllerAndFromHere(UserDataEvent.EVT_USER_ON_BACKUP_WILL_CHANGE);

            _stopRelaunchServerCallCoroutine();

            _user = UserDataBackup.FromDto(_backupToReplaceWith);
            if (_localUserData == null)
                _localUserData = new LocalUserData();
            _localUserData.backup = _backupToReplaceWith;
            _backupToReplaceWith = null;
            _localUserData.saved_on_server = true;

            _isReplacingBackup = true;
            SetBackupChanged();
            _saveNow(true, false);

            if (_isReadyForGameInit == true)
                DispatchEventToControllerAndFromHere(UserDataEvent.EVT_USER_ON_BACKUP_CHANGED);
            _setReady();

            return true;
        }

        Com.NordeVo.Error.ErrorEvent _getErrorEvent(Com.NordeVo.Calls.Dto.CallError error = null)
        {
            // Reuses one ErrorEvent instance; a null error gives a null event.
            if (error == null)
                return null;

            _evtError.Error = error;
            return _evtError;
        }
    }
}
