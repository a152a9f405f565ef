/*
 * Keeps the local user's account state in step with the server: username and email, cheat
 * timestamps, the inventory-sync flag, social ids the server has linked, and nearby players.
 * InitGameActor wires the collaborators and creates the Android social connection. Once both the
 * backup manager and game settings are ready, _checkReady loads the user backup into fields. Each
 * kind of server request keeps its pending CallActionIn, which blocks duplicates and lets
 * OnCallActionResult and OnCallActionError match answers by action id. Nearby players are
 * refetched on a coroutine timer after each answer and whenever the player moves too far. Social
 * members forward to the social connection.
 */
namespace Users {
    using SOLDERA.Map.Location;
    using Com.NordeVo.Calls;
    using Com.NordeVo.Calls.CD2;
    using Com.NordeVo.Calls.Dto;
    using Com.NordeVo.Coroutine;
    using Com.NordeVo.Core.Event;
    using Com.NordeVo.Core.Model;
    using Com.NordeVo.Error;
    using GameSettings;
    using Launch;
    using SOLDERA.Player;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    
    public class UserLogicManager : BasicModel, IDisposable, ICallActionHandler, IEventDispatcher, ISocialConnect, IUserLogicManager, IUserLogicProvider {
        private string _userName;
        private string _userEmail;
        /// <summary>
        /// Set when the server accepted a username request that carried an email; cleared whenever
        /// a different email is stored.
        /// </summary>
        private bool _userEmailWasSentToServer;
        private IGameSettingsProvider _gameSettings;
        private IUserDataManager _backupManager;
        /// <summary>
        /// Name of the event sent to the controller when persisted user data changes; InitGameActor
        /// supplies it.
        /// </summary>
        private string _evtSetUserBackupChanged;
        private ICallsMaker _callsMaker;
        /// <summary>
        /// Pending request of each kind: non-null while awaiting an answer, and matched against
        /// answers by action_id.
        /// </summary>
        private CallActionIn _caiUsername;
        private CallActionIn _caiInitGame;
        private CallActionIn _caiLinkSocialId;
        private CallActionIn _caiGetNearByUsers;
        private ILocationManager _locationManager;
        private List<IZZPlayer> nearByPlayerList;
        private ICoroutiner _coroutiner;
        /// <summary>
        /// Id of the stacked delayed-refresh coroutine, or null when none is scheduled; the null
        /// check is what keeps at most one scheduled.
        /// </summary>
        private string _getNearByUsersCoroutineId;
        private ISocialConnect _socialConnect;
        /// <summary>
        /// Social ids the server reports as linked, taken from an activate-install answer or added
        /// through AddServerSocialId.
        /// </summary>
        private List<SocialId> _serverSocialIds;
        private bool _progressionRecoveryRefusal;
        private bool _shouldSyncInventory;
        private Dictionary<CheaterType, long> cheaterDataList;
        private int _playerOnMapSecondsBeforeInactivity;
        private ErrorEvent _evtErr;
        private LaunchEvent _evtLaunchFlow;
        
        public UserLogicManager() : 
                base() {
            this.cheaterDataList = new Dictionary<CheaterType, long>();
            // 86400 seconds is one day; this default holds until _checkReady copies the value from
            // game settings.
            this._playerOnMapSecondsBeforeInactivity = 86400;
            this._evtErr = new ErrorEvent();
            // One launch-flow event, starting at the social-connection check, reused for every
            // successful sign-in change.
            this._evtLaunchFlow = new LaunchEvent(LaunchStep.CHECK_SOCIAL_CONNECTION);
        }
        
        public void InitGameActor(ICallsMaker callsMaker, IUserDataManager backupManager, string setUserBackupChangedEvent, ICoroutiner coroutiner, IGameSettingsProvider gameSettings, ILocationManager i_locationManager) {
            // Returns immediately once _isInit is set, so collaborators are wired only once.
            if (this._isInit) {
                return;
            }
            // Gets the same front dispatcher, so social change events reach it directly as well as
            // through _onSocialConnectEvent.
            this._socialConnect = new SocialConnectAndroid(this._frontDispatcher);
            this._coroutiner = coroutiner;
            if (this._socialConnect != null) {
                this._socialConnect.AddListener(new EventListenerWithTypeAndTargetAndData(this._onSocialConnectEvent));
            }
            this._evtSetUserBackupChanged = setUserBackupChangedEvent;
            this._callsMaker = callsMaker;
            this._backupManager = backupManager;
            this._backupManager.AddEventListener("EVT_USER_ON_BACKUP_CHANGED", new EventListener(this._onBackupChanged));
            this._backupManager.AddEventListener("EVT_READY_FOR_GAME_INIT", new EventListener(this._checkReady));
            this._gameSettings = gameSettings;
            this._gameSettings.AddEventListener("EVT_READY_FOR_GAME_INIT", new EventListener(this._checkReady));
            this._locationManager = i_locationManager;
            // Checked directly in case both dependencies were already ready before the listeners
            // were added.
            this._checkReady();
            this.InitGameActor();
        }
        
        public override void OnGameInit() {
            base.OnGameInit();
        }
        
        public bool SocialSignIn() {
            if (this._socialConnect == null) {
                return false;
            }
            return this._socialConnect.SocialSignIn();
        }
        
        public bool SocialSignIn(bool force) {
            if (this._socialConnect == null) {
                return false;
            }
            return this._socialConnect.SocialSignIn(force);
        }
        
        public bool SocialSignOut() {
            if (this._socialConnect == null) {
                return false;
            }
            return this._socialConnect.SocialSignOut();
        }
        
        public bool IsSocialSignedIn {
            get {
                if (this._socialConnect == null) {
                    return false;
                }
                return this._socialConnect.IsSocialSignedIn;
            }
        }
        
        public ISocialUser SocialUser {
            get {
                if (this._socialConnect == null) {
                    return null;
                }
                return this._socialConnect.SocialUser;
            }
        }
        
        public void OpenSocialApp() {
            if (this._socialConnect == null) {
                return;
            }
            this._socialConnect.OpenSocialApp();
        }
        
        /// <summary>
        /// Re-dispatches every social event from this manager. When the connection changed and a
        /// user is now signed in, it also asks the controller to start the launch flow.
        /// </summary>
        private void _onSocialConnectEvent(string eventType, IEventDispatcher target, IEventData data) {
            this.DispatchEvent(eventType, data);
            if (eventType == "EVT_USER_SOCIAL_CONNECTION_CHANGED" && this.IsSocialSignedIn) {
                this.DispatchEventToController("EVT_CTRL_START_LAUNCH_FLOW", this._evtLaunchFlow);
            }
        }
        
        public bool SetProgressionRecoveryRefusal() {
            // The refusal is stored as the sign-out result: true only if a user was signed in and
            // has now been signed out.
            return this._progressionRecoveryRefusal = this.SocialSignOut();
        }
        
        public void ResetProgressionRecoveryRefusal() {
            this._progressionRecoveryRefusal = false;
        }
        
        public bool IsProgressionRecoveryRefused {
            get {
                return this._progressionRecoveryRefusal;
            }
        }
        
        public bool UserEmailWasSentToServer {
            get {
                return this._userEmailWasSentToServer;
            }
        }
        
        public int PlayerOnMapSecondsBeforeInactivity {
            get {
                return this._playerOnMapSecondsBeforeInactivity;
            }
        }
        
        /// <summary>
        /// InitGame and ActivateInstall share _caiInitGame, so while either request is pending both
        /// return true without sending. Only InitGame also starts a nearby-players refresh.
        /// </summary>
        public bool InitGame() {
            if (this._caiInitGame != null) {
                return true;
            }
            this._caiInitGame = this._callsMaker.AddCallAction(CallActionsUtility.Instance.BuildInitGame(), this);
            this.RefreshNearByUsers();
            return true;
        }
        
        public bool ActivateInstall() {
            if (this._caiInitGame != null) {
                return true;
            }
            this._caiInitGame = this._callsMaker.AddCallAction(CallActionsUtility.Instance.BuildActivateInstall(), this);
            return true;
        }
        
        /// <summary>
        /// Needs both type and value to match; with no server list yet, nothing counts as linked.
        /// </summary>
        public bool IsSocialIdLinkedToCurrentUser(SocialId socialId) {
            if (this._serverSocialIds == null) {
                return false;
            }
            int count = this._serverSocialIds.Count;
            SocialId serverSocialId;
            for (int i = 0; i < count; i++) {
                serverSocialId = this._serverSocialIds[i];
                if (serverSocialId.type == socialId.type && serverSocialId.value == socialId.value) {
                    return true;
                }
            }
            return false;
        }
        
        public SocialId GetServerSocialId(SocialIdType socialType) {
            if (this._serverSocialIds == null) {
                return null;
            }
            int count = this._serverSocialIds.Count;
            SocialId serverSocialId;
            for (int i = 0; i < count; i++) {
                serverSocialId = this._serverSocialIds[i];
                if (serverSocialId.type == socialType) {
                    return serverSocialId;
                }
            }
            return null;
        }
        
        /// <summary>
        /// An existing entry of the same type has its value overwritten in place; otherwise the id
        /// is appended. The empty-list branch gives the same result as a failed lookup.
        /// </summary>
        public void AddServerSocialId(SocialId socialId) {
            if (this._serverSocialIds == null) {
                this._serverSocialIds = new List<SocialId>();
            }
            if (this._serverSocialIds.Count < 1) {
                this._serverSocialIds.Add(socialId);
                return;
            }
            SocialId serverSocialId = this.GetServerSocialId(socialId.type);
            if (serverSocialId == null) {
                this._serverSocialIds.Add(socialId);
                return;
            }
            serverSocialId.value = socialId.value;
        }
        
        /// <summary>
        /// Sends the signed-in user's SocialIdDto. Unlike the other requests there is no pending
        /// check, so a second call sends again and only the newest action id is matched.
        /// </summary>
        public bool LinkSocialId() {
            if (this.IsSocialSignedIn == false) {
                return false;
            }
            SocialId socialIdDto = this.SocialUser.SocialIdDto;
            this._caiLinkSocialId = this._callsMaker.AddCallAction(CallActionsUtility.Instance.BuildLinkSocialId(socialIdDto), this);
            return true;
        }
        
        public bool ShouldSynchronizeInventory {
            get {
                return this._shouldSyncInventory;
            }
            set {
                // Only a real change is stored and reported to the controller as a backup change.
                if (this._shouldSyncInventory == value) {
                    return;
                }
                this._shouldSyncInventory = value;
                this.DispatchEventToController(this._evtSetUserBackupChanged);
            }
        }
        
        public bool IsReady {
            get {
                return this._isReadyForGameInit;
            }
        }
        
        public bool HasUserName {
            get {
                // The object casts compare references only, so an empty username still counts as
                // present.
                return (object) null != (object) this.UserName;
            }
        }
        
        public string UserName {
            get {
                return this._userName;
            }
        }
        
        public string UserEmail {
            get {
                return this._userEmail;
            }
            // A non-null email that differs from the stored one replaces it, marks it unsent and
            // asks the controller to persist; null is ignored. Separately, if the email is unsent,
            // a username exists and the stored email is non-empty, the username is sent again with
            // the email. Setting the same unsent email twice therefore sends it twice.
            set {
                string userEmail = value;
                // CompareTo returns a positive value when the stored email is null, so a first
                // email always counts as a change.
                if (((null != userEmail) && (userEmail.CompareTo(this._userEmail) != 0))) {
                    this._userEmail = userEmail;
                    this._userEmailWasSentToServer = false;
                    this.DispatchEventToController("EVT_USER_CMD_SET_BACKUP_CHANGED");
                }
                if (((this._userEmailWasSentToServer == false) && this.HasUserName)) {
                    if ((string.IsNullOrEmpty(this._userEmail) == false)) {
                        // The result handler later reads the username and email from this request,
                        // not from the answer.
                        this._caiUsername = this._callsMaker.AddCallAction(CallActionsUtility.Instance.BuildSetUsername(this.UserName, this._userEmail), this);
                    }
                }
            }
        }
        
        public Dictionary<CheaterType, long> CheaterDataList {
            get {
                return this.cheaterDataList;
            }
        }
        
        /// <summary>
        /// Refused when the name is empty, a name already exists, a username request is pending, or
        /// its length is outside 2 to 15. For example, "A" and any 16-character name are refused,
        /// while "Ab" is accepted. An empty stored email is sent as null.
        /// </summary>
        public bool SetUsername(string username) {
            if (string.IsNullOrEmpty(username)) {
                return false;
            }
            if (this.HasUserName) {
                return false;
            }
            if (this._caiUsername != null) {
                return false;
            }
            if (((username.Length < 2) 
                        || (username.Length > 15))) {
                return false;
            }
            string email = (string.IsNullOrEmpty(this._userEmail) ? null : this._userEmail);
            this._caiUsername = this._callsMaker.AddCallAction(CallActionsUtility.Instance.BuildSetUsername(username, email), this);
            return true;
        }
        
        public void RefreshNearByUsers() {
            // Drops the first-location listener up front, so a call made by that listener
            // unregisters it.
            this._locationManager.RemoveEventListener(LocationEvent.EVT_DID_LOCATE_FIRST_TIME, new EventListener(this.RefreshNearByUsers));
            // Skips while a request is pending; the scheduled refresh is cancelled only once a new
            // request is about to be decided.
            if ((this._caiGetNearByUsers != null)) {
                return;
            }
            this._stopCoroutineGetNearByUsersFromServer();
            if ((this._locationManager.LastKnownPosition != null)) {
                this._caiGetNearByUsers = this._callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetNearByUsers(), this);
            }
            else {
                this._locationManager.AddEventListener(LocationEvent.EVT_DID_LOCATE_FIRST_TIME, new EventListener(this.RefreshNearByUsers));
            }
        }
        
        /// <summary>
        /// True only when the answer carries the action id of the pending username request; the
        /// three matchers below follow the same pattern for their own requests.
        /// </summary>
        private bool _isCallAnswerForMeUsername(CallActionOut answer) {
            if ((this._caiUsername == null)) {
                return false;
            }
            if ((answer == null)) {
                return false;
            }
            if ((answer.action_id != this._caiUsername.action_id)) {
                return false;
            }
            return true;
        }
        
        private bool _isCallAnswerForMeInitGame(CallActionOut answer) {
            if ((this._caiInitGame == null)) {
                return false;
            }
            if ((answer == null)) {
                return false;
            }
            if ((answer.action_id != this._caiInitGame.action_id)) {
                return false;
            }
            return true;
        }
        
        private bool _isCallAnswerForMeLinkSocialId(CallActionOut answer) {
            if ((this._caiLinkSocialId == null)) {
                return false;
            }
            if ((answer == null)) {
                return false;
            }
            if ((answer.action_id != this._caiLinkSocialId.action_id)) {
                return false;
            }
            return true;
        }
        
        private bool _isCallAnswerForMeGetNearByUsers(CallActionOut answer) {
            if ((this._caiGetNearByUsers == null)) {
                return false;
            }
            if ((answer == null)) {
                return false;
            }
            if ((answer.action_id != this._caiGetNearByUsers.action_id)) {
                return false;
            }
            return true;
        }
        
        private void ResetGetNearByUsersData() {
            this.ClearListNearByUsers();
            this._stopCoroutineGetNearByUsersFromServer();
        }
        
        /// <summary>
        /// Waits the given delay, 120 seconds by default, then refreshes. The refresh cancels this
        /// coroutine's id, which lets the next answer schedule again.
        /// </summary>
        private IEnumerator _callNearByUsersLater(float delaySeconds = 120) {
            yield return new WaitForSeconds(delaySeconds);
            this.RefreshNearByUsers();
        }
        
        private void _stopCoroutineGetNearByUsersFromServer() {
            if (((this._getNearByUsersCoroutineId == null) 
                        || (this._coroutiner == null))) {
                return;
            }
            this._coroutiner.UnstackCoroutine(this._getNearByUsersCoroutineId);
            this._getNearByUsersCoroutineId = null;
        }
        
        /// <summary>
        /// Schedules nothing without a coroutiner or while a refresh is already scheduled.
        /// </summary>
        private void _startCoroutineGetNearByUsersFromServer(float delaySeconds = 120) {
            if (((this._coroutiner == null) 
                        || (this._getNearByUsersCoroutineId != null))) {
                return;
            }
            this._getNearByUsersCoroutineId = this._coroutiner.StackCoroutine(this._callNearByUsersLater(delaySeconds), CoroutineChannel.DEFAULT);
        }
        
        /// <summary>
        /// A failed request clears its pending action so it can be retried, then dispatches an
        /// error event. The event data is the shared ErrorEvent, or null when the answer has no
        /// error.
        /// </summary>
        public void OnCallActionError(CallActionOut result) {
            if (this._isCallAnswerForMeUsername(result)) {
                this.DispatchEvent("EVT_USER_CREATE_NAME_ON_ERROR", ((result == null) ? null : this._getErrorEvent(result.error)));
                this._caiUsername = null;
                return;
            }
            if (this._isCallAnswerForMeInitGame(result)) {
                this._caiInitGame = null;
                this.DispatchEvent("EVT_USER_INITGAME_ON_ERROR", ((result == null) ? null : this._getErrorEvent(result.error)));
                return;
            }
            if (this._isCallAnswerForMeLinkSocialId(result)) {
                this._caiLinkSocialId = null;
                this.DispatchEvent("EVT_USER_LINK_SOCIAL_ID_ON_ERROR", ((result == null) ? null : this._getErrorEvent(result.error)));
                return;
            }
            if (this._isCallAnswerForMeGetNearByUsers(result)) {
                // A failed nearby fetch schedules a retry at the error rate and empties the list,
                // which still sends the update event to the controller.
                this._startCoroutineGetNearByUsersFromServer(this._gameSettings.PlayersOnMapRefreshOnErrorRateSeconds);
                this.onRefreshNearByUsers(null);
                this._caiGetNearByUsers = null;
                this.DispatchEvent("EVT_USER_GET_NEAR_BY_USERS_ON_ERROR", ((result == null) ? null : this._getErrorEvent(result.error)));
                return;
            }
        }
        
        public void OnCallActionResult(CallActionOut result) {
            if (this._isCallAnswerForMeUsername(result)) {
                // The stored username comes from the request that was sent. The email only counts
                // as sent when that request carried one.
                this._userName = this._caiUsername.set_username.username;
                if ((string.IsNullOrEmpty(this._caiUsername.set_username.email) == false)) {
                    this._userEmailWasSentToServer = true;
                }
                this.DispatchEventToController(this._evtSetUserBackupChanged);
                this.DispatchEvent("EVT_USER_CREATE_NAME_ON_SUCCESS");
                this._caiUsername = null;
                return;
            }
            if (this._isCallAnswerForMeInitGame(result)) {
                // Cleared first so a finished init frees the slot for new InitGame or
                // ActivateInstall calls.
                this._caiInitGame = null;
                // An activate-install answer replaces the server social ids. If it carries a
                // backup, the backup is applied and activate install is sent again. This repeats
                // until an answer with no backup ends in success.
                if ((result.action_type == ActionType.ACTIVATE_INSTALL)) {
                    this._serverSocialIds = result.init_game.socialIds;
                    if ((null == result.init_game.backup)) {
                        this.DispatchEvent("EVT_USER_INITGAME_ON_SUCCESS");
                        return;
                    }
                    this._backupManager.UpdateBackup(result.init_game.backup);
                    this._caiInitGame = this._callsMaker.AddCallAction(CallActionsUtility.Instance.BuildActivateInstall(), this);
                    return;
                }
                this.DispatchEvent("EVT_USER_INITGAME_ON_SUCCESS");
                return;
            }
            if (this._isCallAnswerForMeLinkSocialId(result)) {
                this._caiLinkSocialId = null;
                this.DispatchEvent("EVT_USER_LINK_SOCIAL_ID_ON_SUCCESS");
                return;
            }
            if (this._isCallAnswerForMeGetNearByUsers(result)) {
                // Success schedules the next fetch at the normal refresh rate before the list is
                // rebuilt.
                this._startCoroutineGetNearByUsersFromServer(this._gameSettings.PlayersOnMapRefreshRateSeconds);
                this.onRefreshNearByUsers(result);
                this._caiGetNearByUsers = null;
                this.DispatchEvent("EVT_USER_GET_NEAR_BY_USERS_ON_SUCCESS");
                return;
            }
        }
        
        /// <summary>
        /// Teardown runs only after initialisation: it drops the social connection, pending
        /// requests, nearby state and the location and settings listeners.
        /// </summary>
        public override void Dispose() {
            if (this._isInit) {
                if (this._socialConnect != null) {
                    this._socialConnect.RemoveListener(new EventListenerWithTypeAndTargetAndData(this._onSocialConnectEvent));
                    this._socialConnect.Dispose();
                    this._socialConnect = null;
                }
                this._caiUsername = null;
                this._caiInitGame = null;
                this._caiLinkSocialId = null;
                this._caiGetNearByUsers = null;
                this.ResetGetNearByUsersData();
                this.nearByPlayerList = null;
                if (this._locationManager != null) {
                    this._locationManager.RemoveEventListener(LocationEvent.EVT_FACTION_PLAYER_MOVE_TOO_FAR, new EventListener(this.RefreshNearByUsers));
                    this._locationManager.RemoveEventListener(LocationEvent.EVT_DID_LOCATE_FIRST_TIME, new EventListener(this.RefreshNearByUsers));
                    this._locationManager = null;
                }
                if (this._gameSettings != null) {
                    this._gameSettings.RemoveEventListener("EVT_READY_FOR_GAME_INIT", new EventListener(this._checkReady));
                    this._gameSettings = null;
                }
            }
            base.Dispose();
        }
        
        /// <summary>
        /// Clears only nearby-player state and the pending nearby request; the move-too-far
        /// listener and other requests stay in place.
        /// </summary>
        public void ResetForReload() {
            this._caiGetNearByUsers = null;
            this.ResetGetNearByUsersData();
            if (this._locationManager != null) {
                this._locationManager.RemoveEventListener(LocationEvent.EVT_DID_LOCATE_FIRST_TIME, new EventListener(this.RefreshNearByUsers));
            }
            this.nearByPlayerList = null;
        }
        
        /// <summary>
        /// Each player is returned to the pool before the list is emptied.
        /// </summary>
        private void ClearListNearByUsers() {
            if ((this.nearByPlayerList != null)) {
                for (int i = 0; (i < this.nearByPlayerList.Count); i = (i + 1)) {
                    NearByUsersDataProviderPool.ReleasePooledNearByUsersProvider((this.nearByPlayerList[i] as NearByPlayer));
                }
                this.nearByPlayerList.Clear();
            }
        }
        
        /// <summary>
        /// Rebuilds the list from pooled players filled from the answer's DTOs, skipping any for
        /// which UpdateWithDto returns null. The update event is sent to the controller even when
        /// the answer is null or empty.
        /// </summary>
        private void onRefreshNearByUsers(CallActionOut serverCallResult) {
            this.ClearListNearByUsers();
            if (((((serverCallResult != null) && (serverCallResult.get_near_by_users != null)) 
                        && (serverCallResult.get_near_by_users.near_by_users != null)) 
                        && (serverCallResult.get_near_by_users.near_by_users.Count > 0))) {
                if ((this.nearByPlayerList == null)) {
                    this.nearByPlayerList = new List<IZZPlayer>();
                }
                for (int i = 0; (i < serverCallResult.get_near_by_users.near_by_users.Count); i = (i + 1)) {
                    NearByPlayer pooledNearByUsersProvider = NearByUsersDataProviderPool.GetPooledNearByUsersProvider();
                    // Inactivity seconds are read from game settings at each refresh, not from the
                    // cached field.
                    NearByPlayer nearByUser = pooledNearByUsersProvider.UpdateWithDto(serverCallResult.get_near_by_users.near_by_users[i], false, this._gameSettings.PlayersOnMapSecondsBeforeInactivity);
                    if ((nearByUser != null)) {
                        this.nearByPlayerList.Add(nearByUser);
                    }
                }
            }
            this.DispatchEventToController("EVT_USER_GET_NEAR_BY_USERS_ON_UPDATE");
        }
        
        /// <summary>
        /// Returns a live enumerator over the internal list, or null when no list exists. The next
        /// refresh clears and refills that list.
        /// </summary>
        public IEnumerator<IZZPlayer> GetNearByUsersList() {
            if ((this.nearByPlayerList != null)) {
                return this.nearByPlayerList.GetEnumerator();
            }
            return null;
        }
        
        /// <summary>
        /// Reuses one ErrorEvent instance, so a listener that keeps it will see Error replaced by
        /// the next failure.
        /// </summary>
        private ErrorEvent _getErrorEvent(CallError error = null) {
            if ((error == null)) {
                return null;
            }
            this._evtErr.Error = error;
            return this._evtErr;
        }
        
        /// <summary>
        /// Runs from both ready events and from InitGameActor, and continues only once both
        /// collaborators report ready. It then unsubscribes and loads the backup into fields.
        /// </summary>
        private void _checkReady() {
            if (((this._backupManager.IsReady == false) 
                        || (this._gameSettings.IsReady == false))) {
                return;
            }
            this._gameSettings.RemoveEventListener("EVT_READY_FOR_GAME_INIT", new EventListener(this._checkReady));
            this._backupManager.RemoveEventListener("EVT_READY_FOR_GAME_INIT", new EventListener(this._checkReady));
            this._userName = this._backupManager.UserBackup.Username;
            this._userEmail = this._backupManager.UserBackup.UserEmail;
            this._userEmailWasSentToServer = this._backupManager.UserBackup.UserEmailWasSentToServer;
            this.cheaterDataList = this._backupManager.UserBackup.CheatDataList;
            this._shouldSyncInventory = this._backupManager.UserBackup.ShouldSynchronizeInventory;
            this._playerOnMapSecondsBeforeInactivity = this._gameSettings.PlayersOnMapSecondsBeforeInactivity;
            if ((this.nearByPlayerList == null)) {
                this.nearByPlayerList = new List<IZZPlayer>();
            }
            this.nearByPlayerList.Clear();
            // From here on, a move-too-far location event triggers a nearby refresh.
            this._locationManager.AddEventListener(LocationEvent.EVT_FACTION_PLAYER_MOVE_TOO_FAR, new EventListener(this.RefreshNearByUsers));
            this._setReadyForGameInit();
        }
        
        /// <summary>
        /// Reloads the backed-up user fields on every backup change. Unlike _checkReady, it leaves
        /// inactivity seconds and listeners alone.
        /// </summary>
        private void _onBackupChanged() {
            this._userName = this._backupManager.UserBackup.Username;
            this._userEmail = this._backupManager.UserBackup.UserEmail;
            this.cheaterDataList = this._backupManager.UserBackup.CheatDataList;
            this._shouldSyncInventory = this._backupManager.UserBackup.ShouldSynchronizeInventory;
            this._userEmailWasSentToServer = this._backupManager.UserBackup.UserEmailWasSentToServer;
        }
		
		/// <summary>
		/// Stores the latest cheat timestamp for the type, adding or replacing it, then reports a
		/// backup change to the controller.
		/// </summary>
		public void SetCheaterDataChanged(UserDataEvent evt)
		{
			if (cheaterDataList.ContainsKey(evt.CheaterType))
			{
				cheaterDataList[evt.CheaterType] = evt.TimestampLastCheat;
			}
			else
			{
				cheaterDataList.Add(evt.CheaterType , evt.TimestampLastCheat);
			}
            this.DispatchEventToController(this._evtSetUserBackupChanged);
        }
    }
}
