/*
 * Keeps the client-side state of the player's own faction, a small cache of other factions, search
 * results, the world leaderboard and the list of fellow members shown on the map. InitGameActor
 * subscribes to four dependencies, and _checkReady runs _build once all of them are ready; _build
 * creates the collections, the country list, the role rights and the limits read from the faction
 * db. The get-factions call is queued through the calls maker and its answer comes back through
 * OnCallActionResult or OnCallActionError, matched by action id. Other faction actions are
 * requested from the controller and come back through OnFactionActionSuccess or
 * OnFactionActionError. Factions, search results, leaderboard entries and the fight result are
 * pooled objects, so each release has to remove the object from every collection that holds it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Localization;
using Com.NordeVo.Version;
using GameSettings;
using Intro;
using SOLDERA.Map;
using FactionOnSector = SOLDERA.Map.FactionOnSector;
using CurrencyType = Shop.CurrencyType;
using SOLDERA.Map.Location;
using SOLDERA.Player;
using SOLDERA.Utils;
using Shop;
using Users;
using UnityEngine;

namespace Faction {

	public class FactionsManager : BasicModel, ICallActionHandler, IFactionActionHandler, IFactionsManager, IFactionsProvider, IUserInFactionStatusProvider, IFactionsConfigProvider {
		/// <summary>
		/// Caps how many factions other than my own are kept in the cache; with a cap of 1,
		/// creating a second faction evicts the first, and GetFactionMutable requests only the
		/// newest tag.
		/// </summary>
		private const int _MAX_FACTIONS_CACHE = 1;
		// In seconds.
		private const int dataValidityTime = 30;
		private ICallsMaker _callsMaker;
		/// <summary>
		/// Pending get-factions call; non-null while a request is in flight, which blocks duplicate
		/// requests and lets answers be matched by action_id.
		/// </summary>
		private CallActionIn _caiGetFactions;
		private IDateProvider dates;
		private ICoroutiner _coroutiner;
		/// <summary>
		/// Ids of the delayed refresh coroutines; null when nothing is scheduled, so stop calls can
		/// be skipped.
		/// </summary>
		private String _getFactionsCoroutineId;
		private String _getMyFactionMembersCoroutineId;
		private IGameSettingsProvider _gameSettings;
		private IDbProvider _dbProvider;
		private ILocalizer _localizer;
		private ILocationManager _locationManager;

		/// <summary>
		/// Single event instance, reused through getEvent.
		/// </summary>
		private FactionEvent _factionEvt = new FactionEvent();

		/// <summary>
		/// _aFactions, _aiFactions and _dFactions hold the same cached Faction objects: as concrete
		/// type, as interface and by tag. _createFaction and _releaseFaction keep them in step.
		/// </summary>
		private List<Faction> _aFactions;
		private List<IFaction> _aiFactions;
		/// <summary>
		/// Scratch list reused to build the tag list sent with each get-factions request.
		/// </summary>
		private List<String> _aFactionsTags;
		private Dictionary<String, Faction> _dFactions;
		/// <summary>
		/// Kept outside the cache collections, so it never counts against _MAX_FACTIONS_CACHE.
		/// </summary>
		private Faction _myFaction;
		private bool _hasFactionVehicle;
		private bool _isDataLoaded;
		private bool _isMyDataLoaded;
		private String _userId;
		/// <summary>
		/// Members of my faction other than me, rebuilt by updateZZPlayersFromMyfaction.
		/// </summary>
		List<IZZPlayer> zzplayerList;

		private Dictionary<String, Country> _dCountries;
		private List<Country>               _aCountries;

		/// <summary>
		/// Rights per role, filled in _build from the faction db; a role whose db entry yields no
		/// rights has no key.
		/// </summary>
		private Dictionary<FactionUserRole, FactionUserRights> _rights;

		private int _factionDescMinCharacter;
		private Transaction _blazonEditionPrice;
		private List<IFactionWorldLeaderboardReward> _factionWorldLeaderboardRewards;
		private FactionSectorLeaderRewards _factionSectorLeaderReward;
		private EditableFaction _editableFaction;
		private IShopManager _shopManager;

		private List<FactionSearchResult> _aSearchResults;
		private List<IFactionSearchResult> _aiSearchResults;
		private Dictionary<String, FactionSearchResult> _dSearchResults;

		private IUserBackupProvider _backupProvider;

		private SectorFight factionFightResult;

		/// <summary>
		/// Both leaderboard lists hold the same pooled FactionOnSector objects; releaseLeaderboard
		/// returns them to the pool through the mutable list.
		/// </summary>
		private List<IFactionOnSector> factionWorldLeaderboard;
		private List<FactionOnSector> factionWorldLeaderboardMutable; //Same ptr but mutable

		private bool requestingFactionWorldLeaderboard = false;
		/// <summary>
		/// Unity Time.time value after which the cached leaderboard is treated as stale.
		/// </summary>
		private float NextValidTimeForCall;
		private long lastLeaderboardRefreshTimestampUtc = 0;

		/// <summary>
		/// Defaults below are kept when the faction db is missing or, for some of them, when the db
		/// value is not positive.
		/// </summary>
		private float _chatRefreshRateSecondsNormal = 40;
		private float _chatRefreshRateSecondsFast = 5;
		private int _chatMaxNormalMessagesCount = 100;
		private int _factionNameMinCharacter = 2;
		private int _factionNameMaxCharacter = 15;
		private int _factionDescMaxCharacter = 256;
		private int _factionMembersSecondsBeforeInactivity = 120;
		private int _factionMinTerritoriesToAccessLeaderboard = 100;
		private int _sectorsOfMyFactionRefreshRateSecs = 30;
		private int _sectorsOnMapRefreshRateErrorSecs = 3;
		private int _sectorsOfMyFactionRefreshRateErrorSecs = 10;

		#region IGameActor methods
        public FactionsManager() {
		}

		/// <summary>
		/// Guarded by _isInit, so a second call does nothing. Listeners are attached before the
		/// direct _checkReady call: if every dependency is already ready, _build runs now,
		/// otherwise it runs on a later ready or COMPLETE event.
		/// </summary>
		public void InitGameActor(ICallsMaker callsMaker, ICoroutiner coroutiner, IGameSettingsProvider gameSettings, ILocalizer localizer, IDbProvider dbProvider, IShopManager shopManager, IDateProvider i_dateProvider, IUserBackupProvider backupProvider, IIntroHints i_introHints, ILocationManager i_locationManager) {
			if(_isInit) {
				return;
			}
			_callsMaker = callsMaker;
			_coroutiner = coroutiner;
			dates = i_dateProvider;
			_backupProvider = backupProvider;
			_backupProvider.AddEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			_localizer = localizer;
			_localizer.AddEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			_gameSettings = gameSettings;
			_gameSettings.AddEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			_dbProvider = dbProvider;
			_dbProvider.AddEventListener(BasicEventTypes.COMPLETE, _onDbProviderEvent);
			_dbProvider.AddEventListener(BasicEventTypes.ERROR, _onDbProviderEvent);
			_locationManager = i_locationManager;
			_shopManager = shopManager;

			InitGameActor();
			_checkReady();
		}

		public override void OnGameInit() {
		}

		public override int OnGameInitHandlingRank { get { return 800; } }
		#endregion

		#region IFactionsManager methods (public)
		/// <summary>
		/// Returns null before _build, and for a role that got no rights from the db.
		/// </summary>
		public IFactionUserRights GetFactionUserRights(FactionUserRole userRole) {
			if(_rights == null) { return null;}
			FactionUserRights r = null;
			_rights.TryGetValue(userRole, out r);
			return r;
		}

		public float ChatRefreshRateSecondsNormal{ get { return _chatRefreshRateSecondsNormal; } }
		public float ChatRefreshRateSecondsFast{ get { return _chatRefreshRateSecondsFast; } }
		public int ChatMaxNormalMessagesCount{ get { return _chatMaxNormalMessagesCount; } }
		public int FactionNameMinCharacter{ get { return _factionNameMinCharacter; } }
		public int FactionNameMaxCharacter{ get { return _factionNameMaxCharacter; } }
		public int FactionDescMinCharacter{ get { return _factionDescMinCharacter; } }
		public int FactionDescMaxCharacter{ get { return _factionDescMaxCharacter; } }
		public int FactionMembersSecondsBeforeInactivity{ get { return _factionMembersSecondsBeforeInactivity; } }

		public Transaction FactionBlazonEditionPrice { get { return _blazonEditionPrice; } }
		/// <summary>
		/// Returns null before _build or when the faction db was missing.
		/// </summary>
		public IEnumerator<IFactionWorldLeaderboardReward> GetFactionWorldLeaderboardRewards() {
			if(_factionWorldLeaderboardRewards == null) { return null; }
			return _factionWorldLeaderboardRewards.GetEnumerator();
		}
		public int FactionMinTerritoriesToAccessLeaderboard { get { return _factionMinTerritoriesToAccessLeaderboard; } }
		public IFactionSectorLeaderReward FactionSectorLeaderReward { get { return _factionSectorLeaderReward; } }

		public int SectorsOfMyFactionRefreshRateSecs { get { return _sectorsOfMyFactionRefreshRateSecs; } }
		public int SectorsOnMapRefreshRateErrorSecs { get { return _sectorsOnMapRefreshRateErrorSecs; } }
		public int SectorsOfMyFactionRefreshRateErrorSecs { get { return _sectorsOfMyFactionRefreshRateErrorSecs; } }


		/// <summary>
		/// Returns null while the leaderboard is missing or stale and asks the controller for it
		/// once. The request flag blocks repeats until onRefreshLeaderboard or the error handler
		/// clears it. Example: a refresh at Time.time 100 stays valid until 130, so a call at 131
		/// returns null and sends a new request.
		/// </summary>
		public IEnumerator<IFactionOnSector> GetFactionWorldLeaderboard() {
			if(factionWorldLeaderboard == null || Time.time > NextValidTimeForCall) {
				if(!requestingFactionWorldLeaderboard) {
					requestingFactionWorldLeaderboard = true;
					DispatchEventToController(FactionEvent.EVT_CTR_FACTION_REFRESH_WORLD_LEADERBOARD);
				}
				return null;
			}
			return factionWorldLeaderboard.GetEnumerator();
		}

		/// <summary>
		/// Seconds on the date provider's UTC clock since the last leaderboard refresh; 0 until the
		/// first one.
		/// </summary>
		public int ElapedTimeSinceLastLeaderboardRefresh{
			get {
				if(factionWorldLeaderboard == null) { return 0; }
				return (int)(dates.SafeNowTimestampUTC - lastLeaderboardRefreshTimestampUtc);
			}
		}

		/// <summary>
		/// Resets and returns the single shared _editableFaction; this only works when the user is
		/// known to have no faction.
		/// </summary>
		public IEditableFaction InitFactionToCreate() {
			if(UserInFactionStatus != UserInFactionStatus.NOT_IN_FACTION) {
				Debug.LogWarning("Attempt to access IEditableFaction (to create), but user status does not match (" + UserInFactionStatus + ")");
				return null;
			}
			_editableFaction.Reset();
			return _editableFaction;
		}

		/// <summary>
		/// Needs the user to be in a faction and to hold the edit right, then seeds the shared
		/// editable copy from my faction.
		/// </summary>
		public IEditableFaction InitFactionToEdit() {
			if(UserInFactionStatus != UserInFactionStatus.IN_FACTION) {
				Debug.LogWarning("Attempt to access IEditableFaction (to edit), but user status does not match (" + UserInFactionStatus + ")");
				return null;
			}
			if(!_myFaction.Me.CanEditFaction) {
				Debug.LogWarning("Attempt to access IEditableFaction (to edit), but current user cant edit!");
				return null;
			}
			_editableFaction.Reset(_myFaction);
			return _editableFaction;
		}

		public IEnumerator<Country> GetAllCountries() {
			if(_aCountries == null) { return null; }
			return _aCountries.GetEnumerator();
		}
		/// <summary>
		/// Lookup is case-insensitive because keys are stored lowercased in _build, so "FR" and
		/// "fr" give the same country.
		/// </summary>
		public Country GetCountry(String i_countryCode) {
			if(i_countryCode == null) { return null; }
			i_countryCode = i_countryCode.ToLowerInvariant();
			Country c = null;
			if(!_dCountries.TryGetValue(i_countryCode, out c)) { return null; }
			return c;
		}

		public bool AreFactionsLoaded { get { return _isDataLoaded; } }
		public bool IsLoadingFactions { get { return _caiGetFactions != null; } }

		public IFaction GetFaction(string factionTag) {
			return GetFactionMutable(factionTag);
		}

		/// <summary>
		/// My faction is checked first, then the cache. On a miss, the tag list is the cached tags
		/// plus the requested one, trimmed from the front to _MAX_FACTIONS_CACHE, so with a cap of
		/// 1 only the requested tag is sent. If a get-factions call is already pending, no new
		/// request goes out. Callers get null now and retry after EVT_FACTION_ON_UPDATE.
		/// </summary>
		public Faction GetFactionMutable(string factionTag) {
			if(String.IsNullOrEmpty(factionTag)) { return null; }
			if(_myFaction != null && factionTag == _myFaction.FactionTag) {
				//If we want my faction, we return our server data user_id to avoid deactiation because of random api user_id.
				return _myFaction;
			}
			Faction f = null;
			if(_dFactions.TryGetValue(factionTag, out f)) { return f; }
			_aFactionsTags.Clear();
			for(int i = _aFactions.Count, j = 0; j < i; j++) {
				_aFactionsTags.Add(_aFactions[j].FactionTag);
			}
			_aFactionsTags.Add(factionTag);
			while(_aFactionsTags.Count > _MAX_FACTIONS_CACHE) {
				_aFactionsTags.RemoveAt(0);
			}
			_isDataLoaded = false;
			_loadFactionsFromServer(_aFactionsTags);
			return null; // Need to wait for server to respond. This method will return null untill data is available.
		}

		public IFaction MyFaction {
			get {
				if(_isMyDataLoaded) { return _myFaction; }
				if(_hasFactionVehicle) {
					_loadFactionsFromServer(); // This will dispatch defaults scope data set as first parameter; this is my faction's data.
				}
				return null;
			}
		}
		public Boolean DoIBelongToAFaction { get { return _myFaction != null; } }
		public Boolean DoIOwnFactionVehicle { get { return _hasFactionVehicle; } }
		/// <summary>
		/// Order matters: membership comes first, then the vehicle check, then loaded data; only
		/// after a completed load is a vehicle owner reported as NOT_IN_FACTION.
		/// </summary>
		public UserInFactionStatus UserInFactionStatus {
			get {
				if(DoIBelongToAFaction) { return UserInFactionStatus.IN_FACTION; }
				if(!DoIOwnFactionVehicle) { return UserInFactionStatus.NO_FACTION_VEHICLE; }
				if(AreFactionsLoaded) { return UserInFactionStatus.NOT_IN_FACTION; }
				return UserInFactionStatus.UNKNOWN;
			}
		}

		public string MyUserId { get { return _userId; } }

		public bool IsReady { get { return _isReadyForGameInit; } }
		#endregion

		#region faction search results
		/// <summary>
		/// Returns null before _build. An empty result set also shows a toast before the empty
		/// enumerator is returned.
		/// </summary>
		public IEnumerator<IFactionSearchResult> GetSearchResults() {
			if(_aiSearchResults == null) { return null; }
			if(_aiSearchResults.Count == 0) {
				ToastManager.GetInstance().CreateToast(_localizer.GetLocalizedText("CLIENT_CALL_FEEDBACK_OK_SEARCH_FACTIONS", "SEARCH_FACTIONS OK"));
			}
			return _aiSearchResults.GetEnumerator();
		}
		public IFactionSearchResult GetSearchResult(int index) {
			if(_aiSearchResults == null) { return null; }
			if(index < 0 || index >= _aiSearchResults.Count) { return null; }
			return _aiSearchResults[index];
		}
		public IFactionSearchResult GetSearchResult(string factionTag) {
			if(factionTag == null || _dSearchResults == null) { return null; }
			FactionSearchResult f = null;
			if(_dSearchResults.TryGetValue(factionTag, out f)) { return f; }
			return null;
		}
		public int SearchResultsCount {
			get {
				if(_aiSearchResults == null) { return 0; }
				return _aiSearchResults.Count;
			}
		}
		#endregion

		#region Internal
		public void ForceLoadAllFactions() {
			_loadFactionsFromServer();
		}

		/// <summary>
		/// Acts only on a real change. Gaining the vehicle invalidates my data and starts a load;
		/// the status-changed event fires on both gain and loss.
		/// </summary>
		public bool UserHasFactionVehicle {
			set {
				if(_hasFactionVehicle == value) { return; }
				_hasFactionVehicle = value;
				if(_hasFactionVehicle) {
					_isMyDataLoaded = false;
					_loadFactionsFromServer();
				}
				DispatchEvent(FactionEvent.EVT_FACTION_USER_IN_FACTION_STATUS_CHANGED);
			}
		}

		/// <summary>
		/// Cancels any scheduled refresh first, even when a call is already pending and the method
		/// then returns.
		/// </summary>
		private void _loadFactionsFromServer(List<String> factionsTags = null) {
			_stopCoroutineGetFactionsFromServer();
			if(_caiGetFactions != null) { return; }
			// Example: a user with no vehicle, an empty cache and no explicit tags sends nothing.
			if(!_hasFactionVehicle && (_aFactions == null || _aFactions.Count < 1) && factionsTags == null) { return; }
			// Without explicit tags, the request covers every cached faction; the reused tag list
			// is rebuilt from _aFactions.
			if(factionsTags == null && _aFactions != null) {
				factionsTags = _aFactionsTags;
				factionsTags.Clear();
				for(int i = _aFactions.Count, j = 0; j < i; j++) {
					factionsTags.Add(_aFactions[j].FactionTag);
				}
			}
			// The answer comes back to this object through OnCallActionResult or
			// OnCallActionError.
			_caiGetFactions = _callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetFactions(factionsTags), this);
		}

		/// <summary>
		/// Only runs while in a faction. The answer arrives through OnFactionActionSuccess or
		/// OnFactionActionError with GET_MY_FACTION_MEMBERS.
		/// </summary>
		private void _loadMyFactionMembersFromServer() {
			if(UserInFactionStatus != UserInFactionStatus.IN_FACTION) {
				return;
			}
			_stopCoroutineGetMyFactionMembersFromServer();
			DispatchEventToController(FactionEvent.EVT_CTR_FACTION_GET_MY_FACTION_MEMBERS);
		}

		private void _stopCoroutineGetFactionsFromServer() {
			if(_getFactionsCoroutineId == null || _coroutiner == null) { return; }
			_coroutiner.UnstackCoroutine(_getFactionsCoroutineId);
			_getFactionsCoroutineId = null;
		}
		/// <summary>
		/// Replaces any scheduled refresh, so only one delayed get-factions load exists at a time;
		/// the default delay is 20 seconds.
		/// </summary>
		private void _startCoroutineGetFactionsFromServer(float delaySeconds = 20) {
			_stopCoroutineGetFactionsFromServer();
			if(_coroutiner == null) { return; }
			_getFactionsCoroutineId = _coroutiner.StackCoroutine(_callLater(delaySeconds), CoroutineChannel.DEFAULT);
		}

		public void SetNeedRefreshLeaderboard(bool i_val) {
		}

		private void _stopCoroutineGetMyFactionMembersFromServer() {
			if(_getMyFactionMembersCoroutineId == null || _coroutiner == null) { return; }
			_coroutiner.UnstackCoroutine(_getMyFactionMembersCoroutineId);
			_getMyFactionMembersCoroutineId = null;
		}

		/// <summary>
		/// Replaces any scheduled member refresh; the default delay is 120 seconds.
		/// </summary>
		private void _startCoroutineGetMyFactionMembersFromServer(float delaySeconds = 120) {
			_stopCoroutineGetMyFactionMembersFromServer();
			if(_coroutiner == null) { return; }
			_getMyFactionMembersCoroutineId = _coroutiner.StackCoroutine(_callMyFactionMembersLater(delaySeconds), CoroutineChannel.DEFAULT);
		}

		private IEnumerator _callMyFactionMembersLater(float delaySeconds = 120) {
			yield return new WaitForSeconds(delaySeconds);
			_loadMyFactionMembersFromServer();
		}

		private IEnumerator _callLater(float delaySeconds = 20f) {
			yield return new WaitForSeconds(delaySeconds);
			_loadFactionsFromServer();
		}
		#endregion

		#region ICallActionHandler implementation
		/// <summary>
		/// Answers are accepted only for the pending get-factions call; answers with any other
		/// action_id are ignored.
		/// </summary>
		private bool _isCallAnswerForMe(CallActionOut answer) {
			if(_caiGetFactions == null) { return false; }
			if(answer == null) { return false; }
			if(answer.action_id != _caiGetFactions.action_id) { return false; }
			return true;
		}

		/// <summary>
		/// Clears the pending call so new loads are possible, retries in 5 seconds and reports the
		/// error.
		/// </summary>
		public void OnCallActionError(CallActionOut result) {
			if(_isCallAnswerForMe(result)) {
				_caiGetFactions = null;
				_startCoroutineGetFactionsFromServer(5);
				DispatchEvent(FactionEvent.EVT_FACTION_ON_ERROR);
				return;
			}
		}

		/// <summary>
		/// A null user_id is handled like a call error. Otherwise my faction is updated, each
		/// returned faction is updated in place or created, both loaded flags are set and events go
		/// out, the next 20-second poll is scheduled, and the map member list is rebuilt while in a
		/// faction.
		/// </summary>
		public void OnCallActionResult(CallActionOut result) {
			if(_isCallAnswerForMe(result)) {
				_caiGetFactions = null;
				if(result.get_factions.user_id == null) {
					_startCoroutineGetFactionsFromServer(5);
					DispatchEvent(FactionEvent.EVT_FACTION_ON_ERROR);
					return;
				}
				_userId = result.get_factions.user_id;
				bool userChangedStatus = _handleMyFactionUpdateFromServerAndGetStatusChanged(result.get_factions.my_faction);
				if(result.get_factions.factions != null && result.get_factions.factions.Count > 0) {
					Faction f = null;
					for(int i = result.get_factions.factions.Count, j = 0; j < i; j++) {
						Com.NordeVo.Calls.Dto.Faction factionDto = result.get_factions.factions[j];
						f = null;
						// A cached faction with no Data can't be updated, so it is released and
						// recreated from the DTO.
						if(_dFactions.TryGetValue(factionDto.light_data.faction_tag, out f)) {
							if(f.Data != null) {
								// We know the faction, we update data
								f.Data.UpdateWithDto(factionDto, _userId, this);
								f.UpdateWithData(f.Data, GetCountry(f.Data.OriginCode));
								continue;
							}
							_releaseFaction(f);
						}
						//We dont know this faction, we create it
						_createFaction(factionDto);
					}
				}
				_isDataLoaded = true;
				_isMyDataLoaded = true;
				// The update event is dispatched before the status event, so status listeners read
				// data that is already refreshed.
				DispatchEvent(FactionEvent.EVT_FACTION_ON_UPDATE);
				if(userChangedStatus) {
					DispatchEvent(FactionEvent.EVT_FACTION_USER_IN_FACTION_STATUS_CHANGED);
				}
				_startCoroutineGetFactionsFromServer();
				if( UserInFactionStatus == UserInFactionStatus.IN_FACTION ){
					updateZZPlayersFromMyfaction();
				}
				return;
			}
		}
		#endregion

		#region Server callback handlers
		// Update my faction's data. Create it if necessary.
		private bool _handleMyFactionUpdateFromServerAndGetStatusChanged(Com.NordeVo.Calls.Dto.Faction dtoFaction) {
			bool userChangedStatus = false;
			if(dtoFaction == null) {
				// User left faction's data
				userChangedStatus = DoIBelongToAFaction;
				_releaseFaction(_myFaction);
			} else {
				if(_myFaction != null && _myFaction.Data != null) {
					_myFaction.Data.UpdateWithDto(dtoFaction, _userId, this);
					_myFaction.UpdateWithData(_myFaction.Data, GetCountry(_myFaction.Data.OriginCode));
				} else {
					// User joined faction's data
					userChangedStatus = !DoIBelongToAFaction;
					_releaseFaction(_myFaction);
					// pushInCollections false keeps my faction out of the cache lists, so eviction
					// never releases it.
					_myFaction = _createFaction(dtoFaction, false);
				}
			}
			return userChangedStatus;
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Cleanup runs only after initialisation; base.Dispose runs in every case. Pooled
		/// factions, search results, leaderboard entries and the fight result go back to their
		/// pools, and every listener added during init or _build is removed.
		/// </summary>
		public override void Dispose() {
			if(_isInit) {
				releaseLeaderboard();
				factionWorldLeaderboardMutable = null;
				factionWorldLeaderboard = null;
				_stopCoroutineGetFactionsFromServer();
				_caiGetFactions = null;
				// The loop count is 0 when the cache was never built.
				for(int i = _aFactions == null ? 0 : _aFactions.Count, j = 0; j < i; j++) {
					Faction f = _aFactions[j];
					FactionPool.ReleasePooledFaction(f);
				}
				_aFactions = null;
				_aiFactions = null;
				_aFactionsTags = null;
				_dFactions = null;
				_isDataLoaded = false;
				_isMyDataLoaded = false;
				_hasFactionVehicle = false;
				ResetGetMyFactionMembersData();
				zzplayerList = null;

				_releaseSearchResults();
				_aSearchResults = null;
				_aiSearchResults = null;
				_dSearchResults = null;
				if(_gameSettings != null) {
					_gameSettings.RemoveEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
					_gameSettings = null;
				}
				if(_localizer != null) {
					_localizer.RemoveEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
					_localizer = null;
				}
				if(_dbProvider != null) {
					_dbProvider.RemoveEventListener(BasicEventTypes.COMPLETE, _onDbProviderEvent);
					_dbProvider.RemoveEventListener(BasicEventTypes.ERROR, _onDbProviderEvent);
					_dbProvider = null;
				}
				_aCountries = null;
				_dCountries = null;
				// Each rights object is disposed before the dictionary is dropped.
				if(_rights != null) {
					foreach(KeyValuePair<FactionUserRole, FactionUserRights> kvp in _rights) {
						kvp.Value.Dispose();
					}
					_rights = null;
				}
				_blazonEditionPrice = null;
				if(_editableFaction != null) {
					_editableFaction.Dispose();
					_editableFaction = null;
				}
				_shopManager = null;
				if(_locationManager != null ){
					_locationManager.RemoveEventListener(LocationEvent.EVT_FACTION_PLAYER_MOVE_TOO_FAR, _loadMyFactionMembersFromServer);
					_locationManager = null;
				}
				_factionWorldLeaderboardRewards = null;
				_factionSectorLeaderReward = null;
				if(_backupProvider != null) {
					_backupProvider.RemoveEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
					_backupProvider = null;
				}
				RemoveEventListener(FactionEvent.EVT_FACTION_USER_IN_FACTION_STATUS_CHANGED, onUserInFactionStatusChanged);
				if(factionFightResult != null){
					SectorFightPool.ReleasePooledObject(factionFightResult);
					factionFightResult = null;
				}
			}
			base.Dispose();
		}

		/// <summary>
		/// Returns every result to its pool and then clears all three collections, so none keeps a
		/// pooled object.
		/// </summary>
		private void _releaseSearchResults() {
			if(_aSearchResults == null) { return; }
			for(int i = _aSearchResults.Count, j = 0; j < i; j++) {
				FactionSearchResult f = _aSearchResults[j];
				FactionSearchResultPool.ReleasePooledFaction(f);
			}
			_aSearchResults.Clear();
			_aiSearchResults.Clear();
			_dSearchResults.Clear();
		}
		#endregion

		#region Internal collection handling
		/// <summary>
		/// Fills a pooled FactionData from the DTO and wraps it in a pooled Faction, with the
		/// country resolved from the origin code. Cached factions are evicted from the front after
		/// the push. Example: with a cap of 1, a cache [A] plus B becomes [A, B], then A is
		/// released, leaving [B].
		/// </summary>
		private Faction _createFaction(Com.NordeVo.Calls.Dto.Faction dto, bool pushInCollections = true) {
			if(dto == null) { return null; }
			FactionData fd = FactionDataProviderPool.GetPooledFaction();
			fd.UpdateWithDto(dto, _userId, this);
			Faction f = FactionPool.GetPooledFaction();
			f.UpdateWithData(fd, GetCountry(fd.OriginCode));
			if(!pushInCollections) { return f; }
			_aFactions.Add(f);
			_aiFactions.Add(f);
			_dFactions.Add(f.FactionTag, f);
			while(_aFactions.Count > _MAX_FACTIONS_CACHE) {
				_releaseFaction(_aFactions[0]);
			}
			return f;
		}
		/// <summary>
		/// The tag is read before the faction goes back to the pool and is the key used for the
		/// dictionary removal. The dictionary and the interface list are touched only if the
		/// faction was in _aFactions, which is never the case for my own faction.
		/// </summary>
		private void _releaseFaction(Faction faction) {
			if(faction == null) { return; }
			String tag = faction.FactionTag;
			FactionPool.ReleasePooledFaction(faction);
			if(faction == _myFaction) {
				_myFaction = null;
			}
			if(_aFactions == null) { return; }
			if(_aFactions.Remove(faction)) {
				if(tag != null) {
					_dFactions.Remove(tag);
				}
				_aiFactions.Remove(faction);
			}
		}
		#endregion

		#region Search results internal collection handling
		/// <summary>
		/// My faction tag, or null when not in a faction, is passed to the result data. Tags have
		/// to be unique within one result set, because Dictionary.Add throws on a repeated key.
		/// </summary>
		private FactionSearchResult _createFactionSearchResult(Com.NordeVo.Calls.Dto.SearchFactionsResult dto) {
			if(dto == null) { return null; }
			FactionDataSearchResult fd = FactionDataSearchResultPool.GetPooledFaction();
			fd.UpdateWithDto(dto, _myFaction == null ? null : _myFaction.FactionTag);
			FactionSearchResult f = FactionSearchResultPool.GetPooledFaction();
			f.UpdateWithData(fd, GetCountry(fd.OriginCode));
			_aSearchResults.Add(f);
			_aiSearchResults.Add(f);
			_dSearchResults.Add(f.FactionTag, f);
			return f;
		}

		private void _releaseFactionSearchResult(FactionSearchResult faction) {
			if(faction == null) { return; }
			String tag = faction.FactionTag;
			FactionSearchResultPool.ReleasePooledFaction(faction);
			if(_aSearchResults == null) { return; }
			if(_aSearchResults.Remove(faction)) {
				if(tag != null) {
					_dSearchResults.Remove(tag);
				}
				_aiSearchResults.Remove(faction);
			}
		}
		#endregion

		#region _checkReady and _build
		/// <summary>
		/// An error only logs. Readiness then waits, because the COMPLETE listener stays attached.
		/// </summary>
		private void _onDbProviderEvent(string eventType) {
			switch(eventType) {
			case BasicEventTypes.COMPLETE:
				_checkReady();
				break;
			case BasicEventTypes.ERROR:
				Debug.LogError("FactionsManager::_onDbProviderEvent:: Db loading error!");
				break;
			}
		}

		/// <summary>
		/// All four dependencies must be ready. Removing the listeners before _build keeps it from
		/// running a second time.
		/// </summary>
		private void _checkReady() {
			if(!_gameSettings.IsReady || !_localizer.IsReady || !_dbProvider.IsDbLoaded || !_backupProvider.IsReady) { return; }
			_gameSettings.RemoveEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			_localizer.RemoveEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			_dbProvider.RemoveEventListener(BasicEventTypes.COMPLETE, _onDbProviderEvent);
			_backupProvider.RemoveEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			_build();
		}

		/// <summary>
		/// Builds the collections and reads the settings; it ends by marking the manager ready for
		/// game init.
		/// </summary>
		private void _build() {
			_aFactions = new List<Faction>();
			_aiFactions = new List<IFaction>();
			_aFactionsTags = new List<String>();
			_dFactions = new Dictionary<String, Faction>();

			_aSearchResults = new List<FactionSearchResult>();
			_aiSearchResults = new List<IFactionSearchResult>();
			_dSearchResults = new Dictionary<String, FactionSearchResult>();
			if(zzplayerList == null) {
				zzplayerList = new List<IZZPlayer>();
			}
			zzplayerList.Clear();

			_aCountries = new List<Country>();
			_dCountries = new Dictionary<String, Country>();
			IEnumerator<Country> e = _gameSettings.GetCountries();
			Country c;
			Country myCountry = null;
			while(e.MoveNext()) {
				c = e.Current;
				_aCountries.Add(c);
				_dCountries.Add(c.CountryCode.ToLowerInvariant(), c);
			}
			// After the alphabetical sort, the device country moves to the front and the
			// placeholder is then inserted ahead of it. Example with device country DE: XX,
			// Germany, then the others in name order.
			_aCountries.Sort(delegate(Country firstElement, Country nextElement) {
				return firstElement.CountryName.CompareTo(nextElement.CountryName);
			});
			string deviceCountry = SolderaDeviceInfo.GetDeviceCountryCode();
			c = GetCountry(deviceCountry);
			if(c != null) {
				_aCountries.Remove(c);
				_aCountries.Insert(0, c);
				myCountry = c;
			}
			c = new Country("XX", _localizer.GetLocalizedText("LABEL_SOMEWHERE", "Somewhere..."));
			_aCountries.Insert(0, c);
			_dCountries.Add(c.CountryCode.ToLowerInvariant(), c);
			// The editable faction's default country is the device country, or the placeholder
			// when the device country is unknown.
			if(myCountry == null) {
				myCountry = c;
			}

			FactionDb db = _dbProvider.GetDb<FactionDb>();

			_rights = new Dictionary<FactionUserRole, FactionUserRights>();
			// Stays -1 when the db is missing.
			int blazonEditionPrice = -1;
			if(db != null) {
				FactionUserRights fur = FactionUserRights.FromDto(db.leader_role_rights);
				if(fur != null) {
					_rights.Add(FactionUserRole.LEADER, fur);
				}
				fur = FactionUserRights.FromDto(db.lieutenant_role_rights);
				if(fur != null) {
					_rights.Add(FactionUserRole.LIEUTENANT, fur);
				}
				fur = FactionUserRights.FromDto(db.member_role_rights);
				if(fur != null) {
					_rights.Add(FactionUserRole.MEMBER, fur);
				}
				fur = FactionUserRights.FromDto(db.recruit_role_rights);
				if(fur != null) {
					_rights.Add(FactionUserRole.RECRUIT, fur);
				}
				_chatMaxNormalMessagesCount = db.chat_max_normal_messages_count;
				_chatRefreshRateSecondsNormal = db.chat_normal_refresh_rate;
				_chatRefreshRateSecondsFast = db.chat_fast_refresh_rate;
				_factionMembersSecondsBeforeInactivity = _gameSettings.FactionMembersSecondsBeforeInactivity;

				blazonEditionPrice = db.blazon_edition_price_sc;
				// The price is stored as a negative amount: 0 becomes -1, 50 becomes -50, and a
				// negative db value is kept.
				if(blazonEditionPrice == 0) { blazonEditionPrice = -1; }
				if(blazonEditionPrice > 0) { blazonEditionPrice *= -1; } // Price has to be saved as negative in a transaction
				// All four text limits are replaced together, and only when the db gives a
				// positive description maximum.
				if(db.faction_desc_max_chars > 0) {
					_factionDescMaxCharacter = db.faction_desc_max_chars;
					_factionDescMinCharacter = db.faction_desc_min_chars;
					_factionNameMaxCharacter = db.faction_title_max_chars;
					_factionNameMinCharacter = db.faction_title_min_chars;
				}

				if(db.min_territories_to_access_leaderboard > 0){
					_factionMinTerritoriesToAccessLeaderboard = db.min_territories_to_access_leaderboard;
				}

				// A positive forced value from game settings wins over the db. Example: db 150 and
				// forced 80 give 80.
				if(_gameSettings.ForcedMinTerritoriesToAccessLeaderboardOnSector > 0){
					_factionMinTerritoriesToAccessLeaderboard = _gameSettings.ForcedMinTerritoriesToAccessLeaderboardOnSector;
				}

				if(db.get_my_sectors_refresh_freq_secs > 0){
					_sectorsOfMyFactionRefreshRateSecs = db.get_my_sectors_refresh_freq_secs;
				}

				if(db.get_sectors_error_recall_freq_secs > 0){
					_sectorsOnMapRefreshRateErrorSecs = db.get_sectors_error_recall_freq_secs;
				}

				if(db.get_my_sectors_refresh_freq_secs > 0){
					_sectorsOfMyFactionRefreshRateErrorSecs = db.get_my_sectors_refresh_freq_secs;
				}

				// When the rewards are missing, an error is logged and three default tiers are
				// filled in, so the list below is never left unset.
				if(db.world_leaderboard_rewards == null) { // For Unit testing
					Debug.LogError("Factions Db Error : world_leaderboard_rewards was null in db !");
					db.world_leaderboard_rewards = new List<Com.NordeVo.Calls.Dto.FactionWorldLeaderboardReward>();
					Com.NordeVo.Calls.Dto.FactionWorldLeaderboardReward dtoReward;
					db.world_leaderboard_rewards.Add(dtoReward = new Com.NordeVo.Calls.Dto.FactionWorldLeaderboardReward());
					dtoReward.others = 50;
					dtoReward.top_ten = 1000;
					db.world_leaderboard_rewards.Add(dtoReward = new Com.NordeVo.Calls.Dto.FactionWorldLeaderboardReward());
					dtoReward.others = 25;
					dtoReward.top_ten = 500;
					db.world_leaderboard_rewards.Add(dtoReward = new Com.NordeVo.Calls.Dto.FactionWorldLeaderboardReward());
					dtoReward.others = 5;
					dtoReward.top_ten = 100;
				}

				if(db.sector_leader_rewards == null) { // For Unit testing
					Debug.LogError("Factions Db Error : sector_leader_rewards was null in db !");
					db.sector_leader_rewards = new Com.NordeVo.Calls.Dto.FactionSectorLeaderReward();
					db.sector_leader_rewards.fight_reward_coeff = 1.1;
					db.sector_leader_rewards.scout_duration_coeff = 0.5;
					db.sector_leader_rewards.scout_reward_coeff = 1.1;
					db.sector_leader_rewards.send_troops_duration_coeff = 0.5;
				}

				if(db.world_leaderboard_rewards != null) {
					int rewardListCount = db.world_leaderboard_rewards.Count;
					_factionWorldLeaderboardRewards = new List<IFactionWorldLeaderboardReward>();
					for(int j = 0; j < rewardListCount; j++) {
						// Each reward receives its index in the db list as its position.
						_factionWorldLeaderboardRewards.Add(FactionWorldLeaderboardReward.FromDto(db.world_leaderboard_rewards[j], j));
					}
				}

				_factionSectorLeaderReward = FactionSectorLeaderRewards.FromDto(db.sector_leader_rewards);
			}

			// Single strong-currency item at the negative price computed above.
			_blazonEditionPrice = new Transaction(new List<TransactionItem>() { new TransactionItem(CurrencyType.STRONG_CURRENCY, blazonEditionPrice)});

			_editableFaction = new EditableFaction(_blazonEditionPrice, _frontDispatcher, myCountry, _shopManager, _shopManager);

			// Listens to its own status event so the member list is reset when membership changes.
			AddEventListener(FactionEvent.EVT_FACTION_USER_IN_FACTION_STATUS_CHANGED, onUserInFactionStatusChanged);

            // A far player move reloads the member list; Dispose removes this listener.
            _locationManager.AddEventListener(LocationEvent.EVT_FACTION_PLAYER_MOVE_TOO_FAR, _loadMyFactionMembersFromServer);

			_setReadyForGameInit();
		}

		/// <summary>
		/// Clears fellow members and cancels their scheduled refresh.
		/// </summary>
		private void ResetGetMyFactionMembersData() {
			if( zzplayerList != null ){
				zzplayerList.Clear();
			}
			_stopCoroutineGetMyFactionMembersFromServer();
		}

		/// <summary>
		/// Leaving a faction clears the member list and notifies the controller. On joining, the
		/// list is rebuilt later through the get-factions answer.
		/// </summary>
		private void onUserInFactionStatusChanged() {
			_stopCoroutineGetMyFactionMembersFromServer();
			if(UserInFactionStatus != UserInFactionStatus.IN_FACTION) {
				zzplayerList.Clear();
				DispatchEventToController(FactionEvent.EVT_FACTION_ON_MY_FACTION_MEMBERS_UPDATE);
			}
		}
		#endregion

		#region Faction things actions
		/// <summary>
		/// Releasing my faction makes UserInFactionStatus drop from IN_FACTION before the events
		/// are sent.
		/// </summary>
		private void onMyFactionQuit() {
			_releaseFaction(_myFaction);
			DispatchEvent(FactionEvent.EVT_FACTION_DID_QUIT_MY_FACTION);
			DispatchEvent(FactionEvent.EVT_FACTION_USER_IN_FACTION_STATUS_CHANGED);
			DispatchEvent(FactionEvent.EVT_FACTION_ON_UPDATE);
		}

		/// <summary>
		/// When the event carries a faction DTO, it is applied as my faction's update before the
		/// caller's success event type goes out.
		/// </summary>
		private void onApplicationSentToFaction(string successEventType, FactionEvent factionEvt) {
			if(factionEvt.FactionDto != null) {
				onDidEditMyFaction(factionEvt.FactionDto);
			}
			DispatchEvent(successEventType);
		}

		/// <summary>
		/// Reloads the factions so the member list reflects the exclusion.
		/// </summary>
		private void onDidExcludeMember(FactionEvent factionEvt) {
			DispatchEvent(FactionEvent.EVT_FACTION_DID_EXCLUDE_MEMBER, factionEvt);
			_loadFactionsFromServer();
		}
		
		private void onDidInvitePlayer() {
			DispatchEvent(FactionEvent.EVT_FACTION_DID_SEND_INVITATION_TO_PLAYER);
		}

		private void onAnsweredToFactionInvitation(Com.NordeVo.Calls.Dto.Faction myFaction) {
			onDidEditMyFaction(myFaction);
			DispatchEvent(FactionEvent.EVT_FACTION_INVITATION_WAS_ANSWERED);
		}

		private void onAnsweredToFactionApplication(Com.NordeVo.Calls.Dto.Faction myFaction) {
			onDidEditMyFaction(myFaction);
			DispatchEvent(FactionEvent.EVT_FACTION_APPLICATION_WAS_ANSWERED);
		}

		private void onChangedMemeberRole() {
			DispatchEvent(FactionEvent.EVT_FACTION_MEMBER_ROLE_WAS_SET);
			_loadFactionsFromServer();
		}

		/// <summary>
		/// Shared by create, edit and the answers to invitations and applications. It marks my data
		/// loaded and restarts the 20-second get-factions poll.
		/// </summary>
		private void onDidEditMyFaction(Com.NordeVo.Calls.Dto.Faction myFaction) {
			bool userChangedStatus = _handleMyFactionUpdateFromServerAndGetStatusChanged(myFaction);
			_isMyDataLoaded = true;
			DispatchEvent(FactionEvent.EVT_FACTION_ON_UPDATE);
			if(userChangedStatus) {
				DispatchEvent(FactionEvent.EVT_FACTION_USER_IN_FACTION_STATUS_CHANGED);
			}
			_startCoroutineGetFactionsFromServer();
		}


		/// <summary>
		/// A null input (the error path) still clears the old results and dispatches the update, so
		/// the UI sees an empty list.
		/// </summary>
		private void onSearchResults(Com.NordeVo.Calls.Dto.CallActionOut serverCallResult) {
			_releaseSearchResults();
			if(serverCallResult != null && serverCallResult.search_factions != null && serverCallResult.search_factions.factions != null && serverCallResult.search_factions.factions.Count > 0) {
				for(int i = serverCallResult.search_factions.factions.Count, j = 0; j < i; j++) {
					_createFactionSearchResult(serverCallResult.search_factions.factions[j]);
				}
			}
			DispatchEvent(FactionEvent.EVT_FACTION_ON_SEARCH_RESULTS_UPDATE);
		}

		private void onMakeFightResult(Com.NordeVo.Calls.Dto.CallActionOut serverCallResult) {
			if( _myFaction == null || serverCallResult == null || serverCallResult.get_faction_fight_result == null || serverCallResult.get_faction_fight_result.fight_result == null) {
				DispatchEvent(FactionEvent.EVT_FACTION_DID_FAIL_FIGHT_RESULT);
				return;
			}
			if(factionFightResult == null) {
				factionFightResult = SectorFightPool.GetPooledSectorFight();
			}
			factionFightResult.UpdateFromDto(serverCallResult.get_faction_fight_result.fight_result,  null, _myFaction.FactionTag);
			FactionEvent evt = getEvent();
			evt.FactionFightResult = factionFightResult;
			DispatchEvent(FactionEvent.EVT_FACTION_DID_PROCESS_FIGHT_RESULT, evt);
		}

		/// <summary>
		/// Updates only for a non-empty member list and when my faction has data; otherwise nothing
		/// changes and no new refresh is scheduled here.
		/// </summary>
		private void onRefreshMyFactionMembers( Com.NordeVo.Calls.Dto.CallActionOut serverCallResult ){
			if(serverCallResult != null && serverCallResult.get_my_faction_members != null && serverCallResult.get_my_faction_members.members != null && serverCallResult.get_my_faction_members.members.Count > 0 && _myFaction != null && _myFaction.Data != null) {
				_myFaction.Data.UpdateMemberLists(serverCallResult.get_my_faction_members.members, _userId, this);
				updateZZPlayersFromMyfaction();
			}
		}

		private void updateZZPlayersFromMyfaction(){
			if(_disposed) {return;}
			if( _myFaction == null ) {return;}
			zzplayerList.Clear();
			for( int i = 0; i < _myFaction.Data.MembersCount; i++){
				IZZPlayer member = _myFaction.Data.MembersList[i];
				member.FactionTag = _myFaction.FactionTag;
				if(member.IsMeZZPlayer == false){
					zzplayerList.Add(member);
				}
			}
			_startCoroutineGetMyFactionMembersFromServer(_gameSettings.FactionPlayersOnMapRefreshRateSeconds);
			DispatchEventToController(FactionEvent.EVT_FACTION_ON_MY_FACTION_MEMBERS_UPDATE);
		}

		public IEnumerator<IZZPlayer> GetMyMembers() {
			if(zzplayerList != null){
				return zzplayerList.GetEnumerator();
			}
			return null;
		}

		/// <summary>
		/// Resets every field on the one shared instance so no data leaks between dispatches;
		/// listeners get the same object each time.
		/// </summary>
		private FactionEvent getEvent(){
			if(_factionEvt == null){
				_factionEvt = new FactionEvent();
			}

			_factionEvt.acceptApplication = false;
			_factionEvt.BlasonId = -1;
			_factionEvt.chatEvent = null;
			_factionEvt.chatMessageId = -1;
			_factionEvt.Description = null;
			_factionEvt.FactionActionHandler = null;
			_factionEvt.FactionDto = null;
			_factionEvt.FactionUser = null;
			_factionEvt.FightId = -1;
			_factionEvt.Name = null;
			_factionEvt.OriginCode = null;
			_factionEvt.RecruitmentType = FactionRecruitmentType.NONE;
			_factionEvt.SearchedInput = null;
			_factionEvt.SectorId = -1;
			_factionEvt.ServerCallResult = null;
			_factionEvt.Tag = null;
			_factionEvt.UserId = null;
			_factionEvt.FactionFightResult = null;

			return _factionEvt;
		}

		/// <summary>
		/// Creates the lists on the first answer and returns the previous entries to the pool
		/// before filling new pooled ones. The refresh time is stamped, the request flag is cleared
		/// and the data stays valid for dataValidityTime seconds. Reading MyFaction here can itself
		/// start a get-factions load.
		/// </summary>
		private void onRefreshLeaderboard( Com.NordeVo.Calls.Dto.CallActionOut serverCallResult ){
            if ( factionWorldLeaderboard == null )
            {
                factionWorldLeaderboard = new List<IFactionOnSector>();
                factionWorldLeaderboardMutable = new List<FactionOnSector>(); // Same objects as mutables.
            }
            releaseLeaderboard();

            if ( serverCallResult != null && serverCallResult.get_factions_world_leaderboard != null && serverCallResult.get_factions_world_leaderboard.leaderboardFactions != null && serverCallResult.get_factions_world_leaderboard.leaderboardFactions.Count > 0 )
            {
                for ( int i = serverCallResult.get_factions_world_leaderboard.leaderboardFactions.Count, j = 0; j < i; j++ )
                {
                    FactionOnSector fs = FactionOnSectorPool.GetPooledFactionOnSector( ) ;
                    fs.UpdateFromDto( serverCallResult.get_factions_world_leaderboard.leaderboardFactions[ j ] , ( MyFaction == null ? null : ( ( IFactionDataProvider )MyFaction ).FactionTag ) , null ) ;
                    factionWorldLeaderboard.Add( fs ) ;
                    factionWorldLeaderboardMutable.Add( fs ) ;
                }
            }

            lastLeaderboardRefreshTimestampUtc = dates.SafeNowTimestampUTC;
			requestingFactionWorldLeaderboard = false;
			NextValidTimeForCall = Time.time + dataValidityTime;
			DispatchEvent( FactionEvent.EVT_FACTION_WORLD_LEADERBOARD_DID_UPDATE );
		}

		/// <summary>
		/// Entries are released only through the mutable list; both lists are then cleared.
		/// </summary>
		private void releaseLeaderboard() {
			if(factionWorldLeaderboard == null || factionWorldLeaderboardMutable == null) { return; }
			for(int i = factionWorldLeaderboardMutable.Count, j = 0; j < i; j++) {
				FactionOnSectorPool.ReleasePooledObject(factionWorldLeaderboardMutable[j]);
			}
			factionWorldLeaderboard.Clear();
			factionWorldLeaderboardMutable.Clear();
		}

		#endregion

		#region IFactionActionHandler implementation
		public void OnFactionActionServerCallStart(FactionActionType actionType) {
			// Do nothing specific, but the method implementation is mandatory for an IFactionActionHandler
		}

		/// <summary>
		/// Search errors give an empty result set, and member errors retry at the settings error
		/// rate. For a leaderboard error, setting NextValidTimeForCall to 0 makes the next
		/// GetFactionWorldLeaderboard call request again, since Time.time is above 0.
		/// </summary>
		public void OnFactionActionError(FactionActionType actionType, Com.NordeVo.Calls.Dto.CallError error) {
			switch(actionType) {
			case FactionActionType.SEARCH_FACTIONS:
				onSearchResults(null);
				break;
			case FactionActionType.GET_MY_FACTION_MEMBERS:
				_startCoroutineGetMyFactionMembersFromServer(_gameSettings.FactionPlayersOnMapRefreshOnErrorRateSeconds);
				break;
			case FactionActionType.GET_WORLD_LEADERBOARD:
        requestingFactionWorldLeaderboard = false;
				NextValidTimeForCall = 0;
				DispatchEvent(FactionEvent.EVT_FACTION_WORLD_LEADERBOARD_UPDATE_FAILED);
				break;
			}
		}

		/// <summary>
		/// Routes each successful action to its handler. After any action, including unhandled
		/// ones, the controller is asked to refresh the chat.
		/// </summary>
		public void OnFactionActionSuccess(FactionActionType actionType, IEventData data, string successEventType) {
			switch(actionType) {
			case FactionActionType.QUIT_FACTION:
				onMyFactionQuit();
				break;
			case FactionActionType.SEND_APPLICATION_TO_FACTION:
				onApplicationSentToFaction(successEventType, data as FactionEvent);
				break;
			case FactionActionType.ANSWER_TO_FACTION_APPLICATION:
				onAnsweredToFactionApplication(((FactionEditEvent)data).MyFaction);
				break;
			case FactionActionType.UPGRADE_FACTION_USER:
				onChangedMemeberRole();
				break;
			case FactionActionType.DOWNGRADE_FACTION_USER:
				onChangedMemeberRole();
				break;
			case FactionActionType.INVITE_TO_MY_FACTION:
				onDidInvitePlayer();
				break;
			case FactionActionType.ANSWER_TO_FACTION_INVITATION:
				onAnsweredToFactionInvitation(((FactionEditEvent)data).MyFaction);
				break;
			case FactionActionType.EDIT_FACTION:
				onDidEditMyFaction(((FactionEditEvent)data).MyFaction);
				break;
			case FactionActionType.CREATE_FACTION:
				onDidEditMyFaction(((FactionEditEvent)data).MyFaction);
				break;
			case FactionActionType.EXCLUDE_MEMBER:
				onDidExcludeMember(data as FactionEvent);
				break;
			case FactionActionType.SEARCH_FACTIONS:
				onSearchResults((data as FactionEvent).ServerCallResult);
				break;
			case FactionActionType.GET_WORLD_LEADERBOARD:
				onRefreshLeaderboard((data as FactionEvent).ServerCallResult);
				break;
			case FactionActionType.GET_FIGHT_RESULT:
				onMakeFightResult((data as FactionEvent).ServerCallResult);
				break;
			case FactionActionType.GET_MY_FACTION_MEMBERS:
				onRefreshMyFactionMembers((data as FactionEvent).ServerCallResult);
				break;
			default:
				Debug.LogWarning("NOT HANDLED FACTION ACTION: " + actionType);
				break;
			}
			DispatchEventToController(Chat.ChatEvent.EVT_CTR_CHAT_REFRESH); // Whatever happens in faction we want to refresh his chat as it may have change
		}
		#endregion

	}
}
