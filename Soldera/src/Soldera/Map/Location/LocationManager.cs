/*
 * Keeps the player's map position, the auto or manual location mode and the location state, and
 * broadcasts changes as LocationEvent data. InitGameActor wires the providers and builds a
 * GeolocationManager around this instance. It then waits until both the user backup provider and
 * the game settings are ready, restores fields from the backup and requests a location. Position
 * and state updates pass through the LastKnownPosition and LocationState setters. These track the
 * previous position, handle the first fix (a server call that sets the UTC offset, retried after 5
 * seconds on error), raise movement-distance events, and freeze the reported position while
 * locked. Each change asks the controller to persist the backup through the configured event, and
 * the app lifecycle hooks switch back to auto mode when location services return.
 */
using SOLDERA.Map.Location;
using SOLDERA.Map.Utils;
using SOLDERA.Sound;
using Soldera.Console;
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Calls;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.LifeCycle;
using Com.NordeVo.Core;
using System.Diagnostics;
using Stopwatch = System.Diagnostics.Stopwatch;
using Com.NordeVo.Coroutine;
using SOLDERA.Map;
using System;



namespace SOLDERA.Map.Location
{
	public class LocationManager : BasicModel, ICallActionHandler, ILifeCycleAware, ILocationManager, ILocationProvider
    {
        #region Constants
        /// <summary>
        /// Single analytics event object reused by updateLocationMode; its fields are overwritten
        /// on every mode change.
        /// </summary>
        private Analytics.AnalyticsEvent _evtAnalytics = new Analytics.AnalyticsEvent();
        #endregion

        #region Debug
        /// <summary>
        /// Toggled at runtime by the "Loclog" console command.
        /// </summary>
        private bool needVerbose = true;
        #endregion

        #region Initialization
        /// <summary>
        /// Event name sent to the controller whenever location data in the user backup should be
        /// saved.
        /// </summary>
        string _evtSetUserBackupChanged;

        Users.IUserBackupProvider _backupProvider;
        ILifeCycleEventsProvider _lifeCycleProvider;
        GeolocationManager _geolocationManager;
        ICoroutiner _coroutiner;
        IDateManager _dates;
		SoundFxManager _soundFxManager;
        GameSettings.IGameSettingsProvider _gameSettings;

        /// <summary>
        /// True only while _build runs because of a backup change. requestLocation uses it to skip
        /// relocating during that window.
        /// </summary>
        bool isChangingBackup = false;

        /// <summary>
        /// Anchor position for the players-on-map refresh. It moves only once the player has gone
        /// past the configured minimal distance from it.
        /// </summary>
        TileCoordQr lastPosCallPlayersOnMap;

        ICallsMaker _callsMaker;
        /// <summary>
        /// Pending init call. While it is non-null, loadSetInitRvLocation will not issue a second
        /// one, and results are matched against its action_id.
        /// </summary>
        CallActionIn setInitRvLocationCAIn;

        /// <summary>
        /// Handle of the queued retry coroutine, or null when no retry is queued.
        /// </summary>
        string _waitAndRelaodSetInitRvLocation;

        public void InitGameActor (Users.IUserBackupProvider backupProvider, ILifeCycleEventsProvider lifeCycleProvider, ICoroutiner coroutiner, IDateManager dates, ICallsMaker callsMaker, SoundFxManager soundFxManager, string setUserBackupChangedEvent, GameSettings.IGameSettingsProvider gameSettings)
		{
			// Once initialised, later calls return immediately, so listeners and console commands
			// are registered only once.
			if (_isInit) {
				return;
			}

			_evtSetUserBackupChanged = setUserBackupChangedEvent;

            _callsMaker = callsMaker;
            _coroutiner = coroutiner;
            _dates = dates;

			// Must be created before registerConsoleCommands, because two of those commands hold a
			// reference to this manager.
			_geolocationManager = new GeolocationManager(this, _coroutiner);
			_soundFxManager = soundFxManager;

			_backupProvider = backupProvider;
			_backupProvider.AddEventListener (Users.UserDataEvent.EVT_USER_ON_BACKUP_CHANGED, _onBackupChanged);
			_backupProvider.AddEventListener (GameActorEvent.READY_FOR_GAME_INIT, _checkReady);

			_lifeCycleProvider = lifeCycleProvider;
			_lifeCycleProvider.RegisterLifeCycleAware (this);

            _gameSettings = gameSettings;
            _gameSettings.AddEventListener(GameActorEvent.READY_FOR_GAME_INIT, _checkReady);

			registerConsoleCommands();
			InitGameActor();

            // Called last, so that if both providers are already ready the build happens right
            // away; otherwise it is called again by whichever READY event arrives later.
            _checkReady();
		}

		void _onBackupChanged ()
		{
			// Raised only around _build so that requestLocation skips placing or auto-locating
			// while the restored backup is applied.
			isChangingBackup = true;
			_build();
			isChangingBackup = false;
		}

		void _build()
		{
			initWithBackup();
			requestLocation();
		}

		void _checkReady()
		{
			// Both providers must be ready. The listeners are removed before building, so this
			// path builds and signals readiness only once.
			if (!_backupProvider.IsReady || !_gameSettings.IsReady) {
				return;
			}
			_gameSettings.RemoveEventListener (GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			_backupProvider.RemoveEventListener (GameActorEvent.READY_FOR_GAME_INIT, _checkReady);

			_build();
			_setReadyForGameInit ();
		}

        void initWithBackup()
        {
            // Reset first. A null backup returns here and leaves every other field unchanged.
            hasBeenLocatedOnce = false;

            var userBackup = _backupProvider.UserBackup;

            if (userBackup == null)
            {
                return;
            }

            var data = userBackup.LocationData;

            if (data == null)
            {
                locationMode = LocationMode.NONE;
                locationState = LocationState.NONE;
                lastKnownPosition = null;
                lockedPosition = null;
                isLockedLocation = false;
                hasBeenLocatedOnce = false;

                return;
            }

            locationMode        = data.LastLocationMode;
            locationState       = data.LastLocationState;
            lastKnownPosition   = data.LastKnownPosition;
            lockedPosition      = data.LockedPosition;
            isLockedLocation    = data.IsLockedLocation;
            // Being located once is inferred from whether a last known position was saved.
            hasBeenLocatedOnce  = !(lastKnownPosition == null);
        }
        #endregion

        #region Changes
        bool hasBeenLocatedOnce;

        public bool HasBeenLocatedOnce
        {
            get { return hasBeenLocatedOnce; }
        }

        LocationState locationState;
		LocationMode locationMode;

		public LocationState LocationState
		{
			get { return locationState; }
			set { updateLocationState(value); }
		}

		public LocationMode LocationMode
		{
			get { return locationMode; }
			set { updateLocationMode(value); }
		}

        public bool HasDisabledNative
        {
            get { return locationState == LocationState.IS_DISABLED_NATIVE; }
        }
        #endregion
        #region Position
        TileCoordQr lockedPosition;
		TileCoordQr previousPosition;

		/// <summary>
		/// Internal, unlocked position. The public LastKnownPosition returns lockedPosition instead
		/// while a lock is active.
		/// </summary>
		TileCoordQr lastKnownPosition {
			get {
				return temp_lastKnownPosition;
			}
			set {
				temp_lastKnownPosition = value;
			}
		}

		TileCoordQr temp_lastKnownPosition;

		public TileCoordQr LastKnownPosition
		{
			get { 
                if (isLockedLocation) {
                    return lockedPosition;
                }
                return lastKnownPosition; 
            }
			// Assigning the property runs updatePosition; the field is not replaced directly.
			set { updatePosition(value); }
		}

		public bool IsInManualMode
		{
			get { return locationMode == LocationMode.MANUAL_MODE; }
		}
        #endregion

        #region lock
        /// <summary>
        /// Ensures the exceeded-distance event fires at most once per lock. It is reset on lock and
        /// on unlock.
        /// </summary>
        bool didDispatchHasExceededDistance;
        float distanceBetweenLockedAndCurrent;
		bool isLockedLocation;

		public float DistanceBetweenLockedAndCurrent { 
            get { return distanceBetweenLockedAndCurrent; }
        }

		public bool IsLockedLocation { get { return isLockedLocation; } }

		public void LockPlayerPosition ()
		{
			if (isLockedLocation) {
                return;
            }

            isLockedLocation = true;
            didDispatchHasExceededDistance = false;

			// Built as a new object because updatePosition later writes the new coordinates into
			// lastKnownPosition in place.
			lockedPosition = new TileCoordQr (lastKnownPosition);

			DispatchEventToController (_evtSetUserBackupChanged);
		}

		public void UnlockPlayerPosition ()
		{
			if (!isLockedLocation) {
                return;
            }

            // The flag must be cleared first because dispatchUpdate drops events while locked. The
            // two dispatches then give listeners the current location and territory.
            isLockedLocation = false;
            lockedPosition = null;
            didDispatchHasExceededDistance = false;

            dispatchUpdate(LocationEvent.EVT_DID_UPDATE_LOCATION);
            dispatchUpdate(LocationEvent.EVT_DID_UPDATE_TERRITORY);

            DispatchEventToController(_evtSetUserBackupChanged);
		}
        #endregion
        #region Automatic locating
        /// <summary>
        /// Incremented each time updateLocationMode switches to manual mode.
        /// </summary>
        int geolocDisabledInGameCount = 0;

        public int GeolocDisabledInGameCount
        {
            get { return geolocDisabledInGameCount; }
        }

        /// <summary>
        /// Set when the native service is disabled while in auto mode. OnAppDidBecomeActive
        /// consumes it to switch back to auto.
        /// </summary>
        bool needToSwitchToAutoModeOnEnable = false;

        public bool NeedToSwitchToAutoModeOnEnable {
            get {
                return needToSwitchToAutoModeOnEnable;
            }
        }

        public void StartAutoLocatingPlayer()
        {
			if (_geolocationManager != null) {
				// The geolocation lifecycle lock is taken only when not yet authorized.
				// updateLocationState and updatePosition release it on every call.
				if (!_geolocationManager.IsAuthorized) {
					UnityEngine.Debug.Log ("Location manager will lock fgtobg");
					LifeCycleUtility.Lock(true, LifeCycleLockerType.GEOLOCATION);
				}
				if(needVerbose) {
                    UnityEngine.Debug.LogWarning ("StartAutoLocatingPlayer");
                }

				_geolocationManager.StartGeolocatingPlayer();

			}
        }
        #endregion

        #region Manual locating
        public void PlacePlayerAtPosition (TileCoordQr pos)
        {
            if(pos == null) {
                return;
            }

			if (_geolocationManager != null) {
                _geolocationManager.PlacePlayerAtPosition (pos);
            }
        }

		public void PlacePlayerAtScreenCenter ()
		{
			// The screen centre is turned into a world point, the map's world offset and its
			// offset from the initial location are subtracted, and the result is converted to
			// unrounded tile coordinates.
			TileCoordQr position = MapCoordConvert.worldDoubleToOddrDoubleUnrounded (
				new MapCoordConvert.DoubleVector3 (
					ScreenBounds.touch2World (
						new UnityEngine.Vector2 (
							UnityEngine.Screen.width * 0.5f,
							UnityEngine.Screen.height * 0.5f),
						Map.Instance.mapCamera) - Map.Instance.worldOffset - Map.Instance.offsetFromInitialLocation)
			);
				
			PlacePlayerAtPosition (
				position
			);
		}

		public void SwitchToManualMode ()
		{
			// Going through the property runs updateLocationMode, which saves the backup and
			// dispatches the mode event before the player is placed.
			LocationMode = LocationMode.MANUAL_MODE;

			PlacePlayerAtPosition (lastKnownPosition);
		}
        #endregion

        #region Request
		/// <summary>
		/// Public entry that, unlike requestLocation, ignores initialisation, the lock and backup
		/// changes. It does nothing if the player has never been located.
		/// </summary>
		public void RequestLocation()
		{
			if (_geolocationManager == null) return;
			if (hasBeenLocatedOnce)
			{
				if (IsInManualMode)
				{
					if(needVerbose)
						UnityEngine.Debug.LogWarning("REQUEST LOCATION : Is in manual mode and will place player at last known position");
					PlacePlayerAtPosition(lastKnownPosition);
				}
				else
				{
					if(needVerbose)
						UnityEngine.Debug.LogWarning("REQUEST LOCATION : Will start autolocating player");
					// Self-assignment runs updatePosition. That always releases the geolocation
					// lifecycle lock, but with equal coordinates it dispatches only while the
					// state is IS_LOCATING_MANUAL.
					LastKnownPosition = lastKnownPosition;
					StartAutoLocatingPlayer();
				}
			}
		}

        void requestLocation()
        {
			if (_geolocationManager == null) return;
			if (!_isInit) return;
            // While locked with a known position, no placement or auto-locating is started.
            if (isLockedLocation && lastKnownPosition != null) return;

			// Skipped during a backup change and before the first fix.
			if (hasBeenLocatedOnce && !isChangingBackup)
			{
				if (IsInManualMode)
				{
					if(needVerbose)
						UnityEngine.Debug.LogWarning("REQUEST LOCATION : Is in manual mode and will place player at last known position");
					PlacePlayerAtPosition(lastKnownPosition);
				}
				else
				{
					if(needVerbose)
						UnityEngine.Debug.LogWarning("REQUEST LOCATION : Will start autolocating player");
					LastKnownPosition = lastKnownPosition;
					StartAutoLocatingPlayer();
				}
			}
        }
        #endregion

        #region Dispatch
        void notifyBackupHasChanged ()
        {
			DispatchEventToController (_evtSetUserBackupChanged);
		}

        /// <summary>
        /// One LocationEvent instance is reused for every dispatch, so a listener that keeps it
        /// will see its fields overwritten by later updates. Location and territory are filled from
        /// the same two positions.
        /// </summary>
        void updateEventData()
        {
			if (eventData == null) {
                eventData = new LocationEvent();
            }
			eventData.Mode = locationMode;
			eventData.State = locationState;
            eventData.OldLocation = new TileCoordQr(previousPosition);
            eventData.NewLocation = new TileCoordQr(lastKnownPosition);
            eventData.OldTerritory = new TileCoordQr(previousPosition);
            eventData.NewTerritory = new TileCoordQr(lastKnownPosition);
		}

        void dispatchUpdate(string evt)
        {
            // All location, territory, mode and state updates are silently dropped while the
            // position is locked.
            if (isLockedLocation) {
                return;
            }

            updateEventData();
            DispatchEvent (evt, eventData);
        }
        #endregion

        private LocationEvent eventData = new LocationEvent ();

        void updateLocationMode(LocationMode newMode)
        {
            // Setting the current mode again is a no-op, so no save, event or analytics is
            // produced.
            if (newMode != locationMode) {
				if(needVerbose)
					UnityEngine.Debug.LogWarning("UPDATE LOCATION MODE : " + newMode);

                locationMode = newMode;

                // Manual mode sets the state field directly, without updateLocationState, and
                // counts the switch. Auto mode starts geolocating immediately.
                if (locationMode == LocationMode.MANUAL_MODE) {
                    locationState = LocationState.IS_LOCATING_MANUAL;
                    geolocDisabledInGameCount++; 
                }
                else if(locationMode == LocationMode.AUTO_MODE) {
                    StartAutoLocatingPlayer();
                }

				// Order matters: the backup is saved and a location requested before listeners
				// receive the mode event.
				notifyBackupHasChanged();
                requestLocation();

                dispatchUpdate(LocationEvent.EVT_DID_UPDATE_LOCATION_MODE);

				Analytics.AnalyticsEventDataSOLDERA md = Analytics.AnalyticsEventDataSOLDERA.Create(AnalyticsEventType.CLICK_SETTINGS_GEOLOCATION_AUTO);
				// Logged for every mode change. IsUsingGeoloc is true only when the new mode is
				// AUTO_MODE.
				md.AddParameter(Analytics.AnalyticsEventParamNameSOLDERA.IsUsingGeoloc.ToString(), locationMode == LocationMode.AUTO_MODE);

				_evtAnalytics.SenderType = Analytics.AnalyticsSenderType.SOLDERA;
				_evtAnalytics.EventData = md;

				DispatchEventToController("LOG_EVENT", _evtAnalytics);
            }
        }

        void updateLocationState(LocationState newState)
        {
            bool needUpdate = false;

			// The geolocation lifecycle lock is released on every call, even when the state does
			// not change.
			LifeCycleUtility.Lock(false, LifeCycleLockerType.GEOLOCATION);

            if (newState != locationState) {
				if(needVerbose)
					UnityEngine.Debug.LogWarning("UPDATE LOCATION STATE : " + newState);
                needUpdate = true;

                locationState = newState;

                // A native disable forces manual mode through the field, which skips
                // updateLocationMode: there is no analytics and no counter increment. It also
                // remembers whether to return to auto later.
                if (locationState == LocationState.IS_DISABLED_NATIVE) {
                    if (locationMode == LocationMode.AUTO_MODE) {
                        needToSwitchToAutoModeOnEnable = true;
                    }
                    locationMode = LocationMode.MANUAL_MODE;
                }

				notifyBackupHasChanged();
                
                // A failure while locked asks the controller to start auto-locating.
                if (isLockedLocation && newState == LocationState.IS_FAILING) {
                    DispatchEventToController(LocationEvent.EVT_CTR_LOCATION_AUTO_LOCATE);
                }
            }
            else if(newState == LocationState.IS_DISABLED_NATIVE) {
                needUpdate = true;
            }

            if (needUpdate) {
                dispatchUpdate (LocationEvent.EVT_DID_UPDATE_LOCATION_STATE);
            }
        }

        /// <summary>
        /// Compares Lng and Lat only. A null on either side counts as different.
        /// </summary>
        private bool lastKnownPositionEquals(TileCoordQr newPos)
        {
            if(lastKnownPosition == null || newPos == null) {
                return false;
            }

            return lastKnownPosition.Lng == newPos.Lng && lastKnownPosition.Lat == newPos.Lat;
        }

        void updatePosition(TileCoordQr newPos)
        {
            if (newPos == null) {
                UnityEngine.Debug.LogError("Update position: new position is null: aborting...");
                return;
            }

            bool needUpdate = false;
            bool needDispatchTerritory = false;

			LifeCycleUtility.Lock(false, LifeCycleLockerType.GEOLOCATION);

            // The first position ever received always updates and also dispatches a territory
            // change.
            if (lastKnownPosition == null) {
                lastKnownPosition = new TileCoordQr(newPos);
                needUpdate = true;
                needDispatchTerritory = true;
            }
            else if (!lastKnownPositionEquals(newPos) || locationState == LocationState.IS_LOCATING_MANUAL) {
                needUpdate = true;
                if(lastKnownPosition.id != newPos.id) {
                    needDispatchTerritory = true;
                }
            }

            if (needUpdate) {
				if(needVerbose)
					UnityEngine.Debug.LogWarning("UPDATE POSITION : (Lng : " + newPos.Lng + ", Lat : " + newPos.Lat + ")\nneedDispatchTerritory: " + needDispatchTerritory);

                // previousPosition is reused and overwritten with the old Lat/Lng, so any
                // reference to it sees the change.
                if (previousPosition == null) {
                    previousPosition = new TileCoordQr(lastKnownPosition);
                }
                else {
                    previousPosition.Lat = lastKnownPosition.Lat;
                    previousPosition.Lng = lastKnownPosition.Lng;
                }

                // Only qDouble and rDouble are written into the existing object; holders of
                // lastKnownPosition see the new values.
                lastKnownPosition.qDouble = newPos.qDouble;
                lastKnownPosition.rDouble = newPos.rDouble;


				notifyBackupHasChanged();

                // The first fix runs once per build (initWithBackup resets the flag). It emits the
                // first-locate event, releases the intro lifecycle lock, starts the init server
                // call and logs analytics.
                if (!hasBeenLocatedOnce) {
					if(needVerbose)
						UnityEngine.Debug.LogWarning("FIRST UPDATE POSITION");
                    hasBeenLocatedOnce = true;
                    DispatchEvent(LocationEvent.EVT_DID_LOCATE_FIRST_TIME);
					LifeCycleUtility.Lock(false, LifeCycleLockerType.INTRO);

                    loadSetInitRvLocation();

                    Analytics.AnalyticsEvent ue = new Analytics.AnalyticsEvent();
                    Analytics.AnalyticsEventData ued = Analytics.AnalyticsEventData.Create(AnalyticsClientTutoLinEventType.OPEN_LIN_SOLDERA_CORE.ToString());

                    ue.EventData = ued;
                    ue.SenderType = Analytics.AnalyticsSenderType.Unity;

                    Com.NordeVo.Core.Plugin.Instance.FrontDispatcher.DispatchEvent("LOG_EVENT", ue);
                }

                if (!isLockedLocation) {
                    dispatchUpdate (LocationEvent.EVT_DID_UPDATE_LOCATION);
                    if (needDispatchTerritory) {
                        dispatchUpdate (LocationEvent.EVT_DID_UPDATE_TERRITORY);
                    }

                    // The first time, the anchor is set to the current position, so the distance
                    // starts at zero.
                    if (lastPosCallPlayersOnMap == null) {
                        lastPosCallPlayersOnMap = new TileCoordQr(lastKnownPosition);
                    }

					float distanceBetweenCurrentAndLastPositionCallPlayersOnMap = (float)MapCoordConvert.GetDistance(lastKnownPosition.Lat, lastKnownPosition.Lng, lastPosCallPlayersOnMap.Lat, lastPosCallPlayersOnMap.Lng);
					// Example: with a threshold of 100, moving 120 from the anchor raises the
					// event and moves the anchor. Moving 80 does not, and the anchor stays, so
					// small moves add up until the threshold is crossed.
					if (distanceBetweenCurrentAndLastPositionCallPlayersOnMap > _gameSettings.PlayersOnMapRefreshMinimalDistance) {
						DispatchEvent (LocationEvent.EVT_FACTION_PLAYER_MOVE_TOO_FAR);
						lastPosCallPlayersOnMap = new TileCoordQr (lastKnownPosition);
					}
                }
                else {
                    // While locked, a missing lockedPosition (for example one restored as null) is
                    // set to the current position with zero distance. Otherwise the distance from
                    // the lock is measured, and passing 50 raises the event once per lock.
                    if (lockedPosition == null) {
                        lockedPosition = new TileCoordQr(lastKnownPosition);
                        distanceBetweenLockedAndCurrent = 0;
                    }
                    else {
						UnityEngine.Debug.Log("did update location during locked");
                        distanceBetweenLockedAndCurrent = (float)MapCoordConvert.GetDistance(lockedPosition.Lat, lockedPosition.Lng, lastKnownPosition.Lat, lastKnownPosition.Lng);
                        
                        if (distanceBetweenLockedAndCurrent > 50 && !didDispatchHasExceededDistance)
                        {
                            DispatchEvent(LocationEvent.EVT_DID_EXCEED_MOVEMENT_DURING_LOCKED_LOCATION);
                            didDispatchHasExceededDistance = true;
                        }
                    }
                }
                
                // Sound effects are enabled after any position update that changed something.
                _soundFxManager.CanPlaySoundFX = true;
            }
        }

        public bool HadBestGeoloc() {
            return _geolocationManager.HadBestGeoloc();
        }

        void loadSetInitRvLocation()
        {
            // A queued retry is cancelled first, so only one attempt is ever scheduled.
            if (null != _waitAndRelaodSetInitRvLocation) {
                _coroutiner.UnstackCoroutine(_waitAndRelaodSetInitRvLocation);
                _waitAndRelaodSetInitRvLocation = null;
            }

            if (!hasBeenLocatedOnce) {
                return;
            }

            // Skipped if the offset was already set, or if a call is already in flight.
            if (_dates.HasSetInitRvLocation) {
                return;
            }

            if (null != setInitRvLocationCAIn) {
                return;
            }

            // The call uses the tile id of the current position. The result comes back through
            // OnCallActionResult or OnCallActionError.
            setInitRvLocationCAIn = _callsMaker.AddCallAction(CallActionsUtility.Instance.BuildInitRvLocation(lastKnownPosition.id), this);
        }

        IEnumerator WaitAndReloadSetInitRvLocation()
        {
            yield return new UnityEngine.WaitForSeconds(5);
            loadSetInitRvLocation();
        }

        bool isResultFromSetInitRvLocation(CallActionOut result)
        {
            return null != setInitRvLocationCAIn && result.action_id == setInitRvLocationCAIn.action_id;
        }

        public void OnCallActionError(CallActionOut result)
        {
            // On error the pending call is cleared, ERROR is dispatched, and a single retry is
            // queued for 5 seconds later. The retry calls loadSetInitRvLocation, which runs its
            // checks again.
            if (isResultFromSetInitRvLocation(result)) {
                setInitRvLocationCAIn = null;
                DispatchEvent(BasicEventTypes.ERROR);

                if (null == _waitAndRelaodSetInitRvLocation) {
                    _waitAndRelaodSetInitRvLocation = _coroutiner.StackCoroutine(WaitAndReloadSetInitRvLocation(), CoroutineChannel.DEFAULT);
                }
            }
        }
        
        public void OnCallActionResult(CallActionOut result)
        {
            if (isResultFromSetInitRvLocation(result)) {
                if(null != _waitAndRelaodSetInitRvLocation) {
                    _coroutiner.UnstackCoroutine(_waitAndRelaodSetInitRvLocation);
                    _waitAndRelaodSetInitRvLocation = null;
                }

                // A result with no init_rv_location is handled as an error, which queues a retry.
                if (null == result.init_rv_location) {
                    OnCallActionError(result);
                    return;
                }

                setInitRvLocationCAIn = null;

                // jetlag is read as whole hours. For example, 2 becomes a +2:00 UTC-to-local
                // offset.
                _dates.UTCToLocalOffset = new TimeSpan(result.init_rv_location.jetlag, 0, 0);
            }
        }

        public int DidBecomActiveCycleRank
        {
            get { return 999999; }
        }

        public void OnAppDidBecomeActive()
        {
            // True when the service is now enabled and authorized, and at the last resign it was
            // either disabled or unauthorized. Only then can a pending auto-mode restore run.
            if (!_geolocationManager.WasEnabledLastActive && _geolocationManager.IsEnabled && _geolocationManager.IsAuthorized ||
                _geolocationManager.IsEnabled && !_geolocationManager.WasAuthorizedLastActive && _geolocationManager.IsAuthorized) {
                if (NeedToSwitchToAutoModeOnEnable) {
                    if(needVerbose)
						UnityEngine.Debug.LogWarning("LOCATION SERVICES RE-ENABLED : switch to autolocation mode.");
                    needToSwitchToAutoModeOnEnable = false;
                    LocationMode = LocationMode.AUTO_MODE;
                    notifyBackupHasChanged();
                }
            }
            // Runs on every activation, subject to requestLocation's own checks.
            requestLocation();
        }

        public int WillResignActiveCycleRank {
            get {
                return 999999;
            }
        }

        public void OnAppWillResignActive()
        {
			if (_geolocationManager != null) {
                // Snapshots are taken at resign so OnAppDidBecomeActive can detect what the user
                // changed while away.
                _geolocationManager.WasEnabledLastActive = _geolocationManager.IsEnabled;
				_geolocationManager.WasAuthorizedLastActive = _geolocationManager.IsAuthorized;
            }
            notifyBackupHasChanged ();
        }

        public void ResetGeoloc()
        {
            _geolocationManager.StopGeolocatingPlayer();
        }

		/// <summary>
		/// Removes the lifecycle registration and the settings listener before the base dispose
		/// runs.
		/// </summary>
		override public void Dispose ()
		{
			if (_lifeCycleProvider != null) {
				_lifeCycleProvider.UnregisterLifeCycleAware (this);
			}

            if (_gameSettings != null) {
                _gameSettings.RemoveEventListener(GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
                _gameSettings = null;
            }

			base.Dispose ();
		}

        #region ConsoleCommands
        private class ActivateLocationVerbose : SolderaConsoleCommand
        {
            private LocationManager manager;
            public ActivateLocationVerbose(LocationManager i_manager) : base("Loclog", "Use this command to show location manager logs in the console.")
            {
                manager = i_manager;
            }

            /// <summary>
            /// With no argument, the current setting is printed. An integer argument of 1 turns
            /// logs on and any other integer turns them off. Text that is not an integer prints an
            /// error.
            /// </summary>
            public override void command(string[] args)
            {
                if (args.Length == 0)
                {
                    SolderaConsole.write("Location logs are currently " + (manager.needVerbose?"ON":"OFF"));
                    return;
                }

                int v;
                if(int.TryParse(args[0], out v))
                {
                    manager.needVerbose = v == 1;
                    SolderaConsole.write("Location logs are now " + (manager.needVerbose ? "ON" : "OFF"));
                }
                else
                {
                    SolderaConsole.writeError("Nicolas cage could not read this value.");
                }
            }
        }

        private class ActivateGeolocationVerbose : SolderaConsoleCommand
        {
            private GeolocationManager manager;
            public ActivateGeolocationVerbose(GeolocationManager i_manager) : base("Geolog", "Use this command to show geolocation specific logs in the console.")
            {
                manager = i_manager;
            }

            /// <summary>
            /// Same argument rules as the Loclog command, applied to the geolocation manager's
            /// flag.
            /// </summary>
            public override void command(string[] args)
            {
                if (args.Length == 0)
                {
                    SolderaConsole.write("Geolocation logs are currently " + (manager.needVerbose ? "ON" : "OFF"));
                    return;
                }

                int v;
                if (int.TryParse(args[0], out v))
                {
                    manager.needVerbose = v == 1;
                    SolderaConsole.write("Geolocation logs are now " + (manager.needVerbose ? "ON" : "OFF"));
                }
                else
                {
                    SolderaConsole.writeError("Nicolas cage could not read this value.");
                }
            }
        }

        private class SolderaConsoleCommandRandomLocation : SolderaConsoleCommand
        {
            private GeolocationManager manager;
            public SolderaConsoleCommandRandomLocation(GeolocationManager i_manager) : base("RandomLocation", "Randomly move the geolocation (not too far)")
            {
                manager = i_manager;
            }

            /// <summary>
            /// Arguments are ignored; each call moves the position by one random step.
            /// </summary>
            public override void command(string[] args)
            {
                manager.DEV_MoveRandom();
            }
        }

        /// <summary>
        /// The three commands receive their targets at registration, so _geolocationManager must
        /// already exist.
        /// </summary>
        private void registerConsoleCommands()
        {
			SolderaConsole.registerConsoleCommand(new ActivateLocationVerbose(this));
			SolderaConsole.registerConsoleCommand(new ActivateGeolocationVerbose(_geolocationManager));
			SolderaConsole.registerConsoleCommand(new SolderaConsoleCommandRandomLocation(_geolocationManager));
        }
        #endregion
	}
}
