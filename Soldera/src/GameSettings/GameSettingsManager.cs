/*
 * Holds the game's server-driven settings. It reads a GameSettingsDb from the given db provider,
 * copies its values into fields, and substitutes a default where a value is missing or not
 * positive. InitGameActor hooks the provider's events and builds at once if the db is already
 * loaded; later provider events rebuild through _onDbManagerEvent. Each build writes or deletes
 * two PlayerPrefs keys and releases the db. The first build marks the model ready, and later
 * builds dispatch CHANGE. The FPS check values are static, so all instances share them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Version;

namespace GameSettings {
public class GameSettingsManager : BasicModel, IDisposable, IGameSettingsProvider {
  // ------------------------------------------------------------------ //
  public static string
      PP_KEY_CALLS_URL = "GS_PP_KEY_CALLS_URL",
      PP_KEY_CRITTERCISM_APP_ID = "GS_PP_KEY_CRITTERCISM_APP_ID";
  // ------------------------------------------------------------------ //



  // - ATTRIBUTES ------------------------------------------------------ //
  private IDbProvider _gameSettingsDbManager;

  /// <summary>
  /// Keyed by country code, and cleared and refilled on each build.
  /// </summary>
  private Dictionary<string, Country> _countries = new Dictionary<string, Country>();
  private bool _isConsoleOn;
  private TimeSpan _influenceEndTime;
  private string
      _eulaUrl,
      _storeUrl;

  private bool _isInventorySynchronizationOn;

  private int
      _minDelayBetweenAnalyticsCalls,
      _maxDelayBetweenAnalyticsCalls,
      _delayToRetryAnalyticsCalls;
  private bool _isAnalyticsSystemOn;

  private int _maxCachedAnalyticsEventsCount;

  /// <summary>
  /// Starts at 3. A rebuild whose db value is not positive keeps whatever the previous build left,
  /// which is not always 3. The two low-rating ranges behave the same way.
  /// </summary>
  private int _iapReceiptValidationRetryDelay = 3;

  private List<string> rtaRandomTextKeys;


  private string
    _leaderboardIdGC,
    _leaderboardIdGPGS;


  private int _tilesVersion;
  private string _tilesMainServer;
  private string _tilesGeneratorServer;
  private string _eventsWebViewUrl;

  private int _rangeLowRatingGC = 3;
  private int _rangeLowRatingGPGS = 3;

  /// <summary>
  /// Both are read from the db on every build with no fallback, so a missing calls_url leaves
  /// _serverCallsUrl null or empty.
  /// </summary>
  private bool _isCallSigningOn;
  private string _serverCallsUrl;

  private int
      _playersOnMapRefreshRateSeconds,
  _factionPlayersOnMapRefreshRateSeconds,
  _factionPlayersOnMapRefreshOnErrorRateSeconds,
  _playersOnMapRefreshOnErrorRateSeconds,
  _playersOnMapRefreshMinimalDistance,
  _factionMembersSecondsBeforeInactivity,
  _playersOnMapSecondsBeforeInactivity;

  private int _delaySecondsBetweenTwoCallsGetEvents;
  private int _delaySecondsBetweenTwoCallsGetEventsWhenError;

  private int _chatBanishmentDurationHours;

  private bool _dontShowEventButtonWithoutEvent;





  private int _forcedMinTerritoriesToAccessLeaderboardOnSector;

  private bool _doNotUseLowRatingGC;
  private bool _doNotUseLowRatingGPGS;

  private int _localChatMaxNormalMessagesCount;



  #region FPS CHECK
  /// <summary>
  /// Static with private setters: only _build sets them, and the last build of any instance applies
  /// to every reader.
  /// </summary>
  public static float FpsCheck_SessionTime { get; private set; }

  public static float FpsCheck_StartStopMinTime { get; private set; }

  public static float FpsCheck_MedianCheckTime { get; private set; }

  public static int FpsCheck_MedianCheckFpsLimit { get; private set; }

  public static int FpsCheck_MedianCheckCountLimit { get; private set; }
  #endregion



  #region implements IGameSettingsProvider
  public void InitGameActor(IDbProvider dbProvider) {
    // Returns early when _isInit is already set, so the listeners are not attached twice.
    if(_isInit) return;
    
    _gameSettingsDbManager = dbProvider;
    _gameSettingsDbManager.AddEventListener(BasicEventTypes.COMPLETE, _onDbManagerEvent);
    _gameSettingsDbManager.AddEventListener(BasicEventTypes.ERROR, _onDbManagerEvent);
    
    InitGameActor();

    // Listeners are attached first, so a db that finishes loading later still reaches _build
    // through the callback, while a db that is already loaded is built here. If both happen, the
    // second build dispatches CHANGE.
    if(dbProvider.IsDbLoaded) _build();
  }

  // Callback.
  private void _onDbManagerEvent(string eventType, IEventDispatcher dispatcher) {
    // Matches on literal event names, and any other event type is ignored.
    switch(eventType) {
      case "EVT_COMPLETE":
        _build();
        break;
      case "EVT_ERROR":
        Debug.LogError("GameSettingsManager::_onDbManagerEvent:: Db loading error!");
        break;
    }
  }



  // GameSettingsDb retrieval and parse.
  private void _build() {
    GameSettingsDb db = _gameSettingsDbManager.GetDb<GameSettingsDb>();

    _countries.Clear();
    if(db.countries != null) {
      int i = db.countries.Count;
      for(int j = 0; j < i; j++) {
        // When country codes repeat, the first entry is kept.
        if(!_countries.ContainsKey(db.countries[j].country_code)) // Security.
            _countries.Add(db.countries[j].country_code, Country.FromDto(db.countries[j]));
      }
    }

    _isConsoleOn = db.console_on;
    // The db hour becomes a span from midnight; for example, 6 gives 06:00:00. Minutes and seconds
    // are always zero.
    _influenceEndTime = new TimeSpan(db.daily_ip_start_hour, 0, 0);
    _eulaUrl = db.eula_url;


    if(db.iap_receipt_validation_retry_delay > 0) {
      _iapReceiptValidationRetryDelay = db.iap_receipt_validation_retry_delay;
    }



    _doNotUseLowRatingGC = db.do_not_use_low_rating_gc;
    _doNotUseLowRatingGPGS = db.do_not_use_low_rating_gpgs;
    // Each range keeps its earlier value unless the db gives a positive one. The two do-not-use
    // flags are copied as they are.
    if(db.range_low_rating_gc > 0) {
      _rangeLowRatingGC = db.range_low_rating_gc;
    }
    if(db.range_low_rating_gpgs > 0) {
      _rangeLowRatingGPGS = db.range_low_rating_gpgs;
    }



    _storeUrl = db.url_google_store;
    // Only null falls back to the default; an empty string from the db is kept.
    if(_storeUrl == null) {
      _storeUrl = "https://itunes.apple.com/app/zombie-zone-world-domination/id992470375?mt=8";
    }

    // Inventory synchro settings.
    _isInventorySynchronizationOn = db.sync_inventory_on;

    // Analytics settings.
    _isAnalyticsSystemOn = !db.soldera_analytics_off;
    // Each analytics value falls back when it is zero or negative: 300 and 600 seconds between
    // calls, 10 seconds before a retry, and 50 cached events.
    _minDelayBetweenAnalyticsCalls = db.soldera_analytics_min_delay_seconds_between_calls > 0
        ? db.soldera_analytics_min_delay_seconds_between_calls : 300;
    _maxDelayBetweenAnalyticsCalls = db.soldera_analytics_max_delay_seconds_between_calls > 0
        ? db.soldera_analytics_max_delay_seconds_between_calls : 600;
    _delayToRetryAnalyticsCalls = db.soldera_analytics_delay_seconds_retry_when_error > 0
        ? db.soldera_analytics_delay_seconds_retry_when_error : 10;
    _maxCachedAnalyticsEventsCount = db.soldera_analytics_max_cached_events_count > 0
        ? db.soldera_analytics_max_cached_events_count : 50;

    // Players On Map retrieval periodic call refresh (seconds)
    if(db.players_on_map_settings != null) {
      // Values from this block are taken as they come, with no check for zero or negative.
      _playersOnMapRefreshRateSeconds = db.players_on_map_settings.players_on_map_refresh_rate_seconds;
      _factionPlayersOnMapRefreshRateSeconds = db.players_on_map_settings.faction_players_on_map_refresh_rate_seconds;
      _factionPlayersOnMapRefreshOnErrorRateSeconds = db.players_on_map_settings.faction_players_on_map_retry_on_error_secs;
      _playersOnMapRefreshOnErrorRateSeconds = db.players_on_map_settings.players_on_map_retry_on_error_secs;
      _playersOnMapRefreshMinimalDistance = db.players_on_map_settings.players_on_map_refresh_minimal_distance;
      _playersOnMapSecondsBeforeInactivity = db.players_on_map_settings.players_on_map_seconds_before_inactivity;
      _factionMembersSecondsBeforeInactivity = db.players_on_map_settings.faction_members_seconds_before_inactivity;
    }
    else {
      Debug.Log("db.players_on_map_settings is null! Fake data");
      // Fake datas
      _playersOnMapRefreshRateSeconds = 1200;
      _factionPlayersOnMapRefreshRateSeconds = 1200;
      _factionPlayersOnMapRefreshOnErrorRateSeconds = 10;
      _playersOnMapRefreshOnErrorRateSeconds = 10;
      _playersOnMapRefreshMinimalDistance = 5;
      // 86400 seconds, one day.
      _playersOnMapSecondsBeforeInactivity = 3600 * 24;
      _factionMembersSecondsBeforeInactivity = 120;
    }


    // The RTA values are copied without checks, so a zero stays zero.
    RTAVictoryMinFirstTime = db.rta_victory_min_first_time;
    RTAVictoryMinOnLater = db.rta_victory_min_on_later;

    // The list is kept as given and read later by GetRTARandomTextKey.
    rtaRandomTextKeys = db.rta_text_keys;
    RTABasicTextKey = db.rta_basic_text_key;

    // Leaderboard ID.
    _leaderboardIdGC = db.leaderboard_id_gc;
    // A missing or empty id falls back to the same fixed id, for both GC and GPGS.
    if(_leaderboardIdGC == null || _leaderboardIdGC.Length == 0) {
      // Fallback to default.
      _leaderboardIdGC = "TERRITORY_SIZE_LEADERBOARD";
    }
    _leaderboardIdGPGS = db.leaderboard_id_gpgs;
    if(_leaderboardIdGPGS == null || _leaderboardIdGPGS.Length == 0) {
      // Fallback to default.
      _leaderboardIdGPGS = "TERRITORY_SIZE_LEADERBOARD";
    }



    _tilesVersion = db.tiles_version;
    // A version below 1, including a missing 0, becomes 1.
    if(_tilesVersion < 1) {
      _tilesVersion = 1;
    }
    _tilesMainServer = db.tiles_main_server;
    // Each tiles server falls back to a fixed default when it is null or empty.
    if(string.IsNullOrEmpty(_tilesMainServer)) {
      // Fallback to default.
      _tilesMainServer = "http://tiles.studio.example/tiles/roads/";
    }

    _tilesGeneratorServer = db.tiles_generator_server;
    if(string.IsNullOrEmpty(_tilesGeneratorServer)) {
      // Fallback to default.
      _tilesGeneratorServer = "http://tiles.gamehost.example/localhost/tilestache/roads/";
    }

    _eventsWebViewUrl = db.events_web_view_url;
    if(string.IsNullOrEmpty(_eventsWebViewUrl)) {
      // The default carries two format placeholders, {0} and {1}, for the language and the install
      // ID.
      _eventsWebViewUrl = "http://www.studio.example/private/test/zz/webview_test/zz_webview_test_1.html?language={0}&installID={1}";
    }

    #region FPS CHECK

    // With no fps_settings block, all five values take the same defaults that a single bad field
    // would get.
    if(db.fps_settings != null) {
      FpsCheck_SessionTime = (float)db.fps_settings.fps_check_session_time;
      // Each FPS value falls back on its own when it is not positive, so one bad field does not
      // reset the others; 5f * 60f is 300 seconds.
      if(FpsCheck_SessionTime <= 0f) {
        FpsCheck_SessionTime = 5f * 60f;
      }

      FpsCheck_StartStopMinTime = (float)db.fps_settings.fps_check_start_stop_min_time;
      if(FpsCheck_StartStopMinTime <= 0f) {
        FpsCheck_StartStopMinTime = 30f;
      }

      FpsCheck_MedianCheckTime = (float)db.fps_settings.fps_check_median_check_time;
      if(FpsCheck_MedianCheckTime <= 0f) {
        FpsCheck_MedianCheckTime = 15f;
      }

      FpsCheck_MedianCheckFpsLimit = db.fps_settings.fps_check_median_check_fps_limit;
      if(FpsCheck_MedianCheckFpsLimit <= 0) {
        FpsCheck_MedianCheckFpsLimit = 12;
      }

      FpsCheck_MedianCheckCountLimit = db.fps_settings.fps_check_median_check_count;
      if(FpsCheck_MedianCheckCountLimit <= 0) {
        FpsCheck_MedianCheckCountLimit = 12;
      }
    }
    else {
      Debug.Log("db.fps_settings was null: using default values");
      FpsCheck_SessionTime = 5f * 60f;
      FpsCheck_StartStopMinTime = 30f;
      FpsCheck_MedianCheckTime = 15f;
      FpsCheck_MedianCheckFpsLimit = 12;
      FpsCheck_MedianCheckCountLimit = 12;
    }

    #endregion

    // Defaults used when the value is not positive: 30 seconds between GetEvents calls, 5 seconds
    // after an error, and 24 hours of chat banishment.
    _delaySecondsBetweenTwoCallsGetEvents = db.events_delay_seconds_between_calls > 0 ?
        db.events_delay_seconds_between_calls : 30;
    _delaySecondsBetweenTwoCallsGetEventsWhenError =
        db.events_delay_seconds_between_calls_when_error > 0 ?
        db.events_delay_seconds_between_calls_when_error : 5;

    _chatBanishmentDurationHours = db.local_chat_banishment_duration_hours > 0 ?
        db.local_chat_banishment_duration_hours : 24;

    _dontShowEventButtonWithoutEvent = db.dont_show_event_button_without_events;

    // Calls signing settings.
    _isCallSigningOn = db.calls_signing_on;
    _serverCallsUrl = db.calls_url;

    // PlayerPrefs keeps this value across sessions. An empty db value deletes the key instead of
    // leaving the previous value in place.
    if(string.IsNullOrEmpty(_serverCallsUrl)) {
      PlayerPrefs.DeleteKey(PP_KEY_CALLS_URL);
    }
    else {
      PlayerPrefs.SetString(PP_KEY_CALLS_URL, _serverCallsUrl);
    }

    // Handled like the calls URL: stored when it is set, and the key is deleted when it is empty.
    string crittercismAppId = db.crittercism_app_id_prod_andr;
    if(string.IsNullOrEmpty(crittercismAppId)) {
      PlayerPrefs.DeleteKey(PP_KEY_CRITTERCISM_APP_ID);
    }
    else {
      PlayerPrefs.SetString(PP_KEY_CRITTERCISM_APP_ID, crittercismAppId);
    }


    _forcedMinTerritoriesToAccessLeaderboardOnSector = -1;
    // Final mapping: a negative value gives -1, zero gives 40, and a positive value is kept. For
    // example, -5 gives -1, 0 gives 40 and 12 gives 12.
    _forcedMinTerritoriesToAccessLeaderboardOnSector = db.forced_min_territories_to_access_leaderboard_on_sector;
    // Security.
    if(_forcedMinTerritoriesToAccessLeaderboardOnSector < 0) {
      _forcedMinTerritoriesToAccessLeaderboardOnSector = -1;
    }
    // Fallback to Server Const value.
    if(_forcedMinTerritoriesToAccessLeaderboardOnSector == 0) {
      _forcedMinTerritoriesToAccessLeaderboardOnSector = 40; // Not IN Db currently.
    }


    _localChatMaxNormalMessagesCount = db.local_chat_max_normal_messages_count;
    if(_localChatMaxNormalMessagesCount <= 0) {
      // Zero or negative falls back to 100.
      _localChatMaxNormalMessagesCount = 100;
    }
    // Called after the last read of db, so no setting is read from a released db.
    _gameSettingsDbManager.ReleaseDb();



    // The first build flags the model ready. Each later build dispatches CHANGE, so readers can
    // refresh their values.
    if(!_isReadyForGameInit) {
      // Dispatch initialized event.
      _setReadyForGameInit();
    }
    else {
      // Dispatch change event.
      DispatchEvent(BasicEventTypes.CHANGE);
    }
  }
  #endregion



  //--------------------------------------------------------------------//
  //---   Delay between calls set for GetEvents (not followed events).  ---//
  public int DelaySecondsBetweenTwoCallsGetEvents {
    get { return _delaySecondsBetweenTwoCallsGetEvents; }
  }
  //---   Delay between calls set for GetEvents when error occured.    ---//
  public int DelaySecondsBetweenTwoCallsGetEventsWhenError {
    get { return _delaySecondsBetweenTwoCallsGetEventsWhenError; }
  }

  //---          Banishment duration on local chat, in hours.          ---//
  public int ChatBanishmentDurationHours {
    get { return _chatBanishmentDurationHours; }
  }

  //--     Dont show Event button on the menu unless there is event     ---//
  public bool DontShowEventButtonWithoutEvent {
    get { return _dontShowEventButtonWithoutEvent; }
  }
  //--------------------------------------------------------------------//



  // IGameSettingsProvider...
  public bool IsConsoleOn {
    // Returns false until the first build, whatever the field holds.
    get { return !IsReady ? false : _isConsoleOn; }
  }

  public bool IsReady {
    // Mirrors IsReadyForGameInit from the base model.
    get { return IsReadyForGameInit; }
  }

  public TimeSpan DailyInfluenceEndTime {
    // Returns a zero span until the first build.
    get { return !IsReady ? new TimeSpan(0, 0, 0) : _influenceEndTime; }
  }

  public string EulaUrl {
    get { return _eulaUrl; }
  }

  public string StoreUrl {
    get { return _storeUrl; }
  }

  public int IAPReceiptValidationRetryDelay {
    get { return _iapReceiptValidationRetryDelay; }
  }

  /// <summary>
  /// Enumerates the dictionary values directly, so a rebuild that clears the dictionary invalidates
  /// an enumerator still in use.
  /// </summary>
  public IEnumerator<Country> GetCountries() {
    return _countries.Values.GetEnumerator();
  }



  // ---       Inventory synchro settings.       --- //
  public bool IsInventorySynchronizationOn {
    get { return _isInventorySynchronizationOn; }
  }
  // ---       Analytics settings.       --- //
  public bool IsSOLDERAAnalyticsSystemOn {
    get { return _isAnalyticsSystemOn; }
  }
  public int MinDelaySecondsBetweenTwoCallsAnalyltics {
    get { return _minDelayBetweenAnalyticsCalls; }
  }
  public int MaxDelaySecondsBetweenTwoCallsAnalyltics {
    get { return _maxDelayBetweenAnalyticsCalls; }
  }
  public int DelaySecondsToRetryAnalyticsCalls {
    get { return _delayToRetryAnalyticsCalls; }
  }
  public int MaxCachedAnalyticsEventsCount {
    get { return _maxCachedAnalyticsEventsCount; }
  }



  public int PlayersOnMapRefreshRateSeconds {
    get { return _playersOnMapRefreshRateSeconds; }
  }
  public int FactionPlayersOnMapRefreshRateSeconds {
    get { return _factionPlayersOnMapRefreshRateSeconds; }
  }
  public int PlayersOnMapRefreshOnErrorRateSeconds {
    get { return _playersOnMapRefreshOnErrorRateSeconds; }
  }
  public int FactionPlayersOnMapRefreshOnErrorRateSeconds {
    get { return _factionPlayersOnMapRefreshOnErrorRateSeconds; }
  }
  public int PlayersOnMapRefreshMinimalDistance {
    get { return _playersOnMapRefreshMinimalDistance; }
  }
  public int FactionMembersSecondsBeforeInactivity {
    get { return _factionMembersSecondsBeforeInactivity; }
  }
  public int PlayersOnMapSecondsBeforeInactivity {
    get { return _playersOnMapSecondsBeforeInactivity; }
  }

  public int RTAVictoryMinFirstTime { get; private set; }
  public int RTAVictoryMinOnLater { get; private set; }
  public string RTABasicTextKey { get; private set; }



  public string GetRTARandomTextKey() {
    if(rtaRandomTextKeys == null || rtaRandomTextKeys.Count == 0) {
      // When there are no random keys, the basic key is returned, and it may itself be null.
      return RTABasicTextKey;
    }

    // Unity's integer Random.Range excludes the upper bound, so the index runs from 0 to Count -
    // 1.
    int i = UnityEngine.Random.Range(0, rtaRandomTextKeys.Count);
    return rtaRandomTextKeys[i];
  }



  public bool IsDoNotUseLowRating {
    get {
      return _doNotUseLowRatingGPGS;
    }
  }

  public int RangeLowRating {
    get {
      return _rangeLowRatingGPGS;
    }
  }



  public string GetLeaderboardId {
    get {
      return _leaderboardIdGPGS;
    }
  }



  public int TilesVersion {
    get { return _tilesVersion; }
  }
  public string TilesMainServer {
    get { return _tilesMainServer; }
  }
  public string TilesGeneratorServer {
    get { return _tilesGeneratorServer; }
  }

  public string EventsWebViewUrl {
    get { return _eventsWebViewUrl; }
  }

  public bool IsCallSigningOn {
    get { return _isCallSigningOn; }
  }
  public string ServerCallsUrl {
    get { return _serverCallsUrl; }
  }

  public int ForcedMinTerritoriesToAccessLeaderboardOnSector {
    // Holds -1, 40 or a positive count, as mapped in _build.
    get { return _forcedMinTerritoriesToAccessLeaderboardOnSector; }
  }

  public int LocalChatMaxNormalMessagesCount {
    get { return _localChatMaxNormalMessagesCount; }
  }

  public override void Dispose() {
    // Listeners are removed and the provider is disposed only when _isInit is set; this class
    // disposes the provider it was given.
    if(_isInit) {
      _gameSettingsDbManager.RemoveEventListener(BasicEventTypes.COMPLETE, _onDbManagerEvent);
      _gameSettingsDbManager.RemoveEventListener(BasicEventTypes.ERROR, _onDbManagerEvent);
      _gameSettingsDbManager.Dispose();
    }
    base.Dispose();
  }
}
}
