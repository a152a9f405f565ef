/*
 * Runs Unity's location service from a looping coroutine and turns device latitude and longitude
 * readings into TileCoordQr positions, which it hands to the injected ILocationManager through
 * LastKnownPosition while reporting progress through its LocationState and LocationMode.
 * StartGeolocatingPlayer resets the counters and stacks the loop on the ICoroutiner. Each pass
 * takes a snapshot of the service status, checks that location is enabled and authorized, and
 * starts the service when it is stopped or failed; once the service is running,
 * manageAndScheduleUpdate decides whether to publish and how long to wait. Two countdowns,
 * _geolocTimeOut and geolocGPSTimeout, limit how long the loop waits and decide when a non-GPS
 * reading is accepted. The stored coroutine id together with isBeingLocated keeps a second loop
 * from being stacked. Manual placement, timeouts and disabled services end the loop and record a
 * state instead.
 */
using SOLDERA;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SOLDERA.Utils;
using SOLDERA.Map.Utils;
using Com.NordeVo.Coroutine;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace SOLDERA.Map.Location
{
        internal class GeolocationManager: IGeolocationManager
        {
                /// <summary>
                /// Receives every published position and every state or mode change; the manager
                /// keeps no other output channel.
                /// </summary>
                private ILocationManager _locationManager;
                /// <summary>
                /// Starts false and is set true only by HadBestGeoloc. manageAndScheduleUpdate
                /// publishes only while it is true, so no automatic position goes out before the
                /// first accepted reading.
                /// </summary>
                private bool canBroadcast = false;
                private ICoroutiner _coroutiner;
                /// <summary>
                /// Id returned by StackCoroutine for the running loop; null means no loop is
                /// registered. Start and stop check it together with isBeingLocated.
                /// </summary>
                private string updatePlayerLocationId;
                public bool needVerbose = false;
                private double[] latLngdatas;
                /// <summary>
                /// Counts running passes that lack a GPS-sourced reading. It goes back to the
                /// default whenever the device reports a GPS source, and HadBestGeoloc accepts a
                /// non-GPS reading once it reaches zero or below. It holds 0 until
                /// StartGeolocatingPlayer first sets it.
                /// </summary>
                private short geolocGPSTimeout;

                /// <summary>
                /// Budget of waiting steps (authorization, starting, initializing). Each step
                /// lowers it by one through refreshAndCheckGeolocTimeout, the loop fails when it
                /// drops below 1, and it refills to the default whenever the service is seen
                /// running.
                /// </summary>
                private short _geolocTimeOut = GeolocConstants.geolocTimeOutDefault;
                /// <summary>
                /// Latest accepted position, which is also the value that is published.
                /// </summary>
                private TileCoordQr lastKnownGeolocation;

                /// <summary>
                /// Passed to Input.location.Start, so changes take effect only when the service is
                /// next started.
                /// </summary>
                private float accuracyInMeters = GeolocConstants.bestAccuracyInMeters;
                private float updateDistanceInMeters = GeolocConstants.bestUpdateDistanceInMeters;

                /// <summary>
                /// True from the loop's first step until stopGeolocationService runs, not from the
                /// moment the loop is stacked.
                /// </summary>
                private bool isBeingLocated;
                /// <summary>
                /// Snapshot of Input.location.status taken at the top of each pass; IsStopped,
                /// IsRunning and needToStartGeolocation read this snapshot rather than the live
                /// status.
                /// </summary>
                private LocationServiceStatus locationStatus;
                /// <summary>
                /// Position before the latest accepted one, compared against it by
                /// geolocationHasChanged.
                /// </summary>
                private TileCoordQr previousLocation;

                /// <summary>
                /// Created anew by each start and passed to the loop it stacks; the loop then
                /// carries its own reference.
                /// </summary>
                private GeolocUpdateState currentUpdateState;

                /// <summary>
                /// Set by downgradeAccuracy. When a position change is detected,
                /// manageAndScheduleUpdate uses it to restore the best settings and stop the
                /// service, and the next pass starts the service again with those settings.
                /// </summary>
                private bool workingWithLowerAccuracy = false;
                /// <summary>
                /// Set by both Force methods and cleared by ResetAccuracySettings; while it is set,
                /// downgradeAccuracy leaves the settings alone.
                /// </summary>
                private bool workingWithForcedAccuracy = false;

                public GeolocationManager (ILocationManager locationManager, ICoroutiner coroutiner)
                {
                        _locationManager = locationManager;
                        _coroutiner = coroutiner;
                        build ();
                }

                void build ()
                {
                        // Records the user's enablement at construction as the baseline for
                        // WasEnabledLastActive.
                        WasEnabledLastActive = IsEnabled;
                }

                /**
                 * @see SOLDERA.Map.Location.IGeolocationManager
                 */
                public bool IsEnabled {
                        // Reads the live Unity setting every time, not the loop's snapshot.
                        get { return UnityEngine.Input.location.isEnabledByUser; }
                }

                /**
                 * @see SOLDERA.Map.Location.IGeolocationManager
                 */
                public bool IsAuthorized {
                        get {
                                // Returns true for the authorized and authorized-when-in-use
                                // statuses and false for any other status, denied included.
                                MapLocationAuthorizationStatus authorizationStatus = SolderaLocationService.GetLocationAuthorizationStatus ();

                                if (authorizationStatus == MapLocationAuthorizationStatus.kCLAuthorizationStatusAuthorized
                                    || authorizationStatus == MapLocationAuthorizationStatus.kCLAuthorizationStatusAuthorized
                                    || authorizationStatus == MapLocationAuthorizationStatus.kCLAuthorizationStatusAuthorizedWhenInUse) {
                                        return true;
                                } else {
                                        return false;
                                }
                        }
                }

                /// <summary>
                /// Decides whether the current device reading may be used, and sets canBroadcast as
                /// a side effect. A GPS-sourced reading is always accepted. Otherwise the reading
                /// is accepted only when geolocGPSTimeout is at or below zero, and the counter is
                /// refilled at the same time. For example, after a running pass lowers it from 1 to
                /// 0, the next check accepts the non-GPS reading and sets it back to the default.
                /// </summary>
                public bool HadBestGeoloc ()
                {
                        if (SolderaDeviceInfo.IsLatLngFromGPS()) {
                                canBroadcast = true;
                                return true;
                        } else {
                                if (geolocGPSTimeout <= 0) {
                                        canBroadcast = true;
                                        geolocGPSTimeout = GeolocConstants.geolocGPSTimeOutDefault;
                                        return true;
                                } else {
                                        return false;
                                }
                        }

                }

                /**
                 * @see SOLDERA.Map.Location.IGeolocationManager
                 */
                public bool WasEnabledLastActive { get; set; }

                /**
                 * @see SOLDERA.Map.Location.IGeolocationManager
                 */
                public bool WasAuthorizedLastActive { get; set; }

                /**
                 * @see SOLDERA.Map.Location.IGeolocationManager
                 */
                public bool IsStopped {
                        // Compares against the snapshot taken at the top of the last loop pass.
                        get { return locationStatus == LocationServiceStatus.Stopped; }
                }

                /**
                 * @see SOLDERA.Map.Location.IGeolocationManager
                 */
                public bool IsRunning {
                        get { return locationStatus == LocationServiceStatus.Running; }
                }


                /**
                 * @see SOLDERA.Map.Location.IGeolocationManager
                 */
                public TileCoordQr LastKnownGeolocation {
                        get { return lastKnownGeolocation; }
                }

                /**
                 * @see SOLDERA.Map.Location.IGeolocationManager
                 */
                public void StartGeolocatingPlayer ()
                {
                        currentUpdateState = new GeolocUpdateState(0, 0);
                        _geolocTimeOut = GeolocConstants.geolocTimeOutDefault;
                        geolocGPSTimeout = GeolocConstants.geolocGPSTimeOutDefault;

                        // Stacks a loop only when none is marked active and no id is held, so
                        // repeated calls do not run parallel loops.
                        if (!isBeingLocated && updatePlayerLocationId == null) {
                                if (needVerbose) UnityEngine.Debug.LogWarning ("GEOLOCMANAGER::StartGeolocatingPlayer");
                                updatePlayerLocationId = _coroutiner.StackCoroutine (
                                        updatePlayerLocationCoroutine (currentUpdateState), CoroutineChannel.DEFAULT);
                        }
                }

                /**
                 * @see SOLDERA.Map.Location.IGeolocationManager
                 */
                public void StopGeolocatingPlayer ()
                {
                        // Acts only when a loop is marked active and is still registered. The
                        // loop's own exit paths clear the id, so after they run this call leaves
                        // the service as it is.
                        if (isBeingLocated && updatePlayerLocationId != null) {
                                if (needVerbose) UnityEngine.Debug.LogWarning ("GEOLOCMANAGER::StopGeolocatingPlayer");
                                _coroutiner.UnstackCoroutine (updatePlayerLocationId);
                                updatePlayerLocationId = null;
                                stopGeolocationService ();
                        }
                }

                /// <summary>
                /// Stops Unity's service and clears isBeingLocated; the coroutine registration is
                /// handled by the callers.
                /// </summary>
                void stopGeolocationService ()
                {
                        if (needVerbose) UnityEngine.Debug.LogWarning ("GEOLOCMANAGER::stopGeolocationService");
                        UnityEngine.Input.location.Stop ();
                        isBeingLocated = false;
                }

                /**
                 * @see SOLDERA.Map.Location.IGeolocationManager
                 */
                public void ForceAccuracySettings (float desiredAccuracyInMeters, float desiredUpdateDistanceInMeters)
                {
                        // For example, ForceAccuracySettings(50, 20) makes the next service start
                        // use Input.location.Start(50, 20) and blocks automatic downgrading. When
                        // a loop is active, it is stopped and a fresh one is stacked, and that
                        // loop starts the service with these values.
                        accuracyInMeters = desiredAccuracyInMeters;
                        updateDistanceInMeters = desiredUpdateDistanceInMeters;
                        workingWithForcedAccuracy = true;
                        if (needVerbose) UnityEngine.Debug.LogWarning ("GEOLOCMANAGER::ForceAccuracySettings : " + desiredAccuracyInMeters + " " + desiredUpdateDistanceInMeters);
                        StopGeolocatingPlayer ();
                        StartGeolocatingPlayer ();
                }

                public void ForceMinimalAccuracy ()
                {
                        // Same stop-and-restack sequence as ForceAccuracySettings, using the
                        // worst-case constants.
                        accuracyInMeters = GeolocConstants.worstAccuracyInMeters;
                        updateDistanceInMeters = GeolocConstants.worstUpdateDistanceInMeters;
                        if (needVerbose) UnityEngine.Debug.LogWarning ("GEOLOCMANAGER::ForceMinimalAccuracy : " + accuracyInMeters + " " + updateDistanceInMeters);
                        workingWithForcedAccuracy = true;
                        StopGeolocatingPlayer ();
                        StartGeolocatingPlayer ();
                }

                /**
                 * @see SOLDERA.Map.Location.IGeolocationManager
                 */
                public void ResetAccuracySettings ()
                {
                        // Restores the best-case constants and allows downgrading again, then
                        // stops and restacks an active loop.
                        accuracyInMeters = GeolocConstants.bestAccuracyInMeters;
                        updateDistanceInMeters = GeolocConstants.bestUpdateDistanceInMeters;
                        if (needVerbose) UnityEngine.Debug.LogWarning ("GEOLOCMANAGER::ResetAccuracySettings : " + accuracyInMeters + " " + updateDistanceInMeters);
                        workingWithForcedAccuracy = false;
                        StopGeolocatingPlayer ();
                        StartGeolocatingPlayer ();
                }

                /**
                 * @see SOLDERA.Map.Location.IGeolocationManager
                 */
                public void PlacePlayerAtPosition (TileCoordQr coord)
                {
                        // A null coordinate only logs and returns, without changing any state.
                        if (coord == null) {
                                UnityEngine.Debug.Log ("PlacePlayerAtPosition: coord is null: qborting...");
                                return;
                        }

                        if (needVerbose) UnityEngine.Debug.LogWarning ("GEOLOCMANAGER::PlacePlayerAtPosition : (Lng : " + coord.Lng
                                        + ", Lat : " + coord.Lat + ")");
                        // Stops the automatic loop first so that a later device reading cannot
                        // overwrite the manual position.
                        StopGeolocatingPlayer ();
                        // When no position exists yet, previousLocation is built from coord
                        // itself, so geolocationHasChanged sees no change for a first manual
                        // placement.
                        if (lastKnownGeolocation == null)
                                previousLocation = new TileCoordQr (coord);
                        else
                                previousLocation = new TileCoordQr (lastKnownGeolocation);

                        lastKnownGeolocation = new TileCoordQr (coord);
                        // Keeps the native-disabled state so that manual placement does not hide
                        // that the service is off.
                        if (_locationManager.LocationState != LocationState.IS_DISABLED_NATIVE)
                                _locationManager.LocationState = LocationState.IS_LOCATING_MANUAL;
                        // Publishes directly without checking canBroadcast, so a manual position
                        // always reaches the location manager.
                        broadcastUpdateLocation ();
                }

                /// <summary>
                /// Failed counts like Stopped, so the loop tries to start the service again after a
                /// failure.
                /// </summary>
                bool needToStartGeolocation {
                        get { return locationStatus == LocationServiceStatus.Stopped || locationStatus == LocationServiceStatus.Failed; }
                }

                void broadcastUpdateLocation ()
                {
                        _locationManager.LastKnownPosition = lastKnownGeolocation;
                }

                /// <summary>
                /// Ends the loop, stops the service, adds one to the persisted disabled counter and
                /// reports IS_DISABLED_NATIVE. For example, a stored count of 2 becomes 3.
                /// </summary>
                void broadcastLocationServicesDisabled ()
                {
                        if (needVerbose) UnityEngine.Debug.Log ("will broadcast location service disabled. IsAuthorized : " + IsAuthorized);
                        StopGeolocatingPlayer ();

                        bool startLocEvenDisabled = true;
                        if (startLocEvenDisabled) {
                                int currentGeolocDisabledCount = GeolocDisabledCountPref;
                                ++currentGeolocDisabledCount;
                                SaveGeolocDisabledCountPref (currentGeolocDisabledCount);
                                _locationManager.LocationState = LocationState.IS_DISABLED_NATIVE;
                        } else {
                                StartGeolocatingPlayer ();
                        }
                }

                /// <summary>
                /// Each pass either waits and continues or ends the loop with yield break after
                /// unregistering itself. Because the status is a snapshot, a pass that starts the
                /// service waits one second and only sees Initializing or Running on a later pass.
                /// Every exit that is not a failure reports a disabled state.
                /// </summary>
                IEnumerator updatePlayerLocationCoroutine (GeolocUpdateState updateState)
                {

                        isBeingLocated = true;
                        // Waits for the end of the frame before the first status read.
                        yield return new WaitForEndOfFrame ();

                        while (1 == 1) {

                                //On recupere le status de la localisation
                                locationStatus = UnityEngine.Input.location.status;

                                if (IsEnabled) {
                                        // Any pass that finds location enabled clears the
                                        // persisted disabled counter.
                                        SaveGeolocDisabledCountPref (0);

                                        // Check AuthorizedStatus if not Authorized check the timeout
                                        if (!IsAuthorized && _geolocTimeOut < GeolocConstants.geolocTimeOutDefault) {
                                                UnityEngine.Debug.Log ("The geolocation is stopped by the user or timed out. time out curr is : " + _geolocTimeOut);

                                                MapLocationAuthorizationStatus currentAuthorizationStatus = SolderaLocationService.GetLocationAuthorizationStatus ();

                                                // If the status is not an explicit denial (for
                                                // example, not yet decided), or the player has
                                                // already been located once, the loop treats
                                                // location as disabled and ends. An explicit denial
                                                // before any first fix falls through to the timeout
                                                // countdown instead.
                                                if (currentAuthorizationStatus != MapLocationAuthorizationStatus.kCLAuthorizationStatusDenied || _locationManager.HasBeenLocatedOnce) {
                                                        updateState.Reset ();
                                                        _geolocTimeOut = GeolocConstants.geolocTimeOutDefault;
                                                        geolocGPSTimeout = GeolocConstants.geolocGPSTimeOutDefault;
                                                        broadcastLocationServicesDisabled ();
                                                        unstackCoroutine ();
                                                        yield break;
                                                }

                                                // Uses up one step of the timeout budget and waits a
                                                // second, or fails once the budget is spent.
                                                if (!refreshAndCheckGeolocTimeout (updateState)) {
                                                        unstackCoroutine ();
                                                        yield break;
                                                } else {
                                                        UnityEngine.Debug.Log ("has status : " + currentAuthorizationStatus.ToString () + " and will wait 1 sec. Timeout is " + _geolocTimeOut);
                                                        yield return new WaitForSeconds (1f);
                                                }
                                        }

                                        if (_locationManager.HasBeenLocatedOnce) {
                                                // After a first fix, mock location settings turn the
                                                // run into a failure and end the loop.
                                                if (SolderaDeviceInfo.IsMockSettingsON ()) {
                                                        failWithUpdateState (updateState);
                                                        yield break;
                                                }
                                        }

                                        if (needToStartGeolocation) {
                                                if (needVerbose)
                                                        UnityEngine.Debug.LogWarning ("Starting location service with accuracy : " + accuracyInMeters);
                                                // Uses the current accuracy fields, so forced, reset
                                                // or downgraded values apply from here on.
                                                UnityEngine.Input.location.Start (accuracyInMeters, updateDistanceInMeters);
                                                _locationManager.LocationState = LocationState.IS_INITIALIZING;
                                                _locationManager.LocationMode = LocationMode.AUTO_MODE;

                                                // Starting the service uses up one step of the
                                                // timeout, so a service that never leaves the
                                                // stopped state fails after the budget runs out.
                                                if (!refreshAndCheckGeolocTimeout (updateState)) {
                                                        unstackCoroutine ();
                                                        yield break;
                                                } else {
                                                        yield return new WaitForSeconds (1f);
                                                }
                                        }

                                        // Each pass spent initializing uses up one timeout step
                                        // and waits one second.
                                        if (locationStatus == LocationServiceStatus.Initializing) {
                                                if (needVerbose)
                                                        UnityEngine.Debug.Log ("Initializing location service...");
                                                _locationManager.LocationState = LocationState.IS_INITIALIZING;
                                                _locationManager.LocationMode = LocationMode.AUTO_MODE;
                                                if (!refreshAndCheckGeolocTimeout (updateState)) {
                                                        unstackCoroutine ();
                                                        yield break;
                                                } else {
                                                        yield return new WaitForSeconds (1f);
                                                }
                                        }

                                        // A running service refreshes the state, counts passes
                                        // toward accepting a non-GPS reading, and hands scheduling
                                        // to manageAndScheduleUpdate.
                                        if (IsRunning) {
                                                _locationManager.LocationState = LocationState.IS_LOCATING_AUTO;

                                                // A GPS source refills the counter; any other source
                                                // moves it one step closer to the point where
                                                // HadBestGeoloc accepts the reading.
                                                if (SolderaDeviceInfo.IsLatLngFromGPS())
                                                        geolocGPSTimeout = GeolocConstants.geolocGPSTimeOutDefault;
                                                else
                                                        geolocGPSTimeout--;
                                                        

                                                // Refills the timeout so that a later stall gets the
                                                // full budget again; the wait length then comes from
                                                // the returned update state.
                                                _geolocTimeOut = GeolocConstants.geolocTimeOutDefault;

                                                //Gestion de la position
                                                updateState = manageAndScheduleUpdate (updateState);

                                                //On attends l'evaluation suivante
                                                yield return new WaitForSeconds (updateState.NextUpdateDelay);
                                        }

                                } else { // GeolocationIsDisabled
                                        // When the user has turned location off, the loop resets
                                        // its update state, reports the disabled state and ends
                                        // itself.
                                        if (needVerbose)
                                                UnityEngine.Debug.LogWarning ("Looks like location services are disabled !");
                                        //Vu que la geoloc est desactive, on reinitialise
                                        updateState.Reset ();
                                        broadcastLocationServicesDisabled ();
                                        unstackCoroutine ();
                                        yield break;
                                }
                        }
                }

                /// <summary>
                /// Unregisters this loop and clears the id. It does not stop Unity's service, which
                /// StopGeolocatingPlayer or failWithUpdateState handle.
                /// </summary>
                void unstackCoroutine ()
                {
                        _coroutiner.UnstackCoroutine (updatePlayerLocationId);
                        updatePlayerLocationId = null;
                }

                /// <summary>
                /// Lowers the budget and then tests it. For example, with 2 left, one call leaves 1
                /// and returns true, and the next leaves 0 and fails the run.
                /// </summary>
                bool refreshAndCheckGeolocTimeout (GeolocUpdateState updateState)
                {
                        _geolocTimeOut--;
                        if (_geolocTimeOut < 1) {
                                failWithUpdateState (updateState);
                                return false;
                        } else {
                                return true;
                        }
                }

                /// <summary>
                /// Resets the counters before stopping, so a later start begins fresh. The
                /// IS_FAILING state is set last, making it the final state reported for this run.
                /// </summary>
                void failWithUpdateState (GeolocUpdateState updateState)
                {
                        updateState.Reset ();
                        _geolocTimeOut = GeolocConstants.geolocTimeOutDefault;
                        geolocGPSTimeout = GeolocConstants.geolocGPSTimeOutDefault;
                        StopGeolocatingPlayer ();
                        if (needVerbose)
                                UnityEngine.Debug.LogWarning ("Location services timed out : failed to locate player...");
                        _locationManager.LocationState = LocationState.IS_FAILING;
                }

                /// <summary>
                /// Decides whether to publish and sets the next wait. A change of position resets
                /// the unchanged count and publishes. With no change, the count rises and the delay
                /// steps up: 1s publishes on every pass and moves to 3s on the fifth unchanged
                /// pass; 3s publishes only on the fifth and moves to 10s; 10s publishes on the
                /// sixth and moves to 60s. At 60s nothing is published until the position changes.
                /// On a change, the current delay is kept as it is.
                /// </summary>
                GeolocUpdateState manageAndScheduleUpdate (GeolocUpdateState updateState)
                {

                        bool needUpdate = false;
                        bool needReset = false;

                        int latestUpdateDelay = updateState.NextUpdateDelay;

                        // A delay of 0 marks the first evaluation of this update state, which
                        // reads the device right away.
                        if (latestUpdateDelay == 0) {
                                saveCurrentGeolocData ();

                                // With no earlier position to compare against, the first reading
                                // only schedules a one-second wait and returns without publishing.
                                if (previousLocation == null) {
                                        updateState.NextUpdateDelay = 1;

                                        return updateState;
                                }
                                needUpdate = true;
                        }

                        if (geolocationHasChanged ()) { //On a donc une nouvelle position
                                saveCurrentGeolocData ();

                                //On prepare le state pour la prochaine evaluation de la position
                                updateState.CountPreviousUpdates = 0;
                                // A change while running on downgraded settings restores the best
                                // settings and stops the service, so the next pass restarts it
                                // with them.
                                if (workingWithLowerAccuracy) {
                                        accuracyInMeters = GeolocConstants.bestAccuracyInMeters;
                                        updateDistanceInMeters = GeolocConstants.bestUpdateDistanceInMeters;
                                        workingWithLowerAccuracy = false;
                                        UnityEngine.Input.location.Stop ();
                                }
                                needUpdate = true;
                        } else { //On a pas de changement de position

                                updateState.CountPreviousUpdates++;

                                // Example: at a 1s delay, five unchanged passes bring the count to
                                // 5, which sets a 3s delay and clears the count.
                                if (latestUpdateDelay == 1) {
                                        needUpdate = true; //On doit envoyer une position meme si elle est pas assez precise
                                        if (updateState.CountPreviousUpdates == 5) {
                                                needReset = true; //On doit doit reinitier la recherche de position
                                                updateState.NextUpdateDelay = 3;//3sec
                                        }
                                } else if (latestUpdateDelay == 3) {
                                        if (updateState.CountPreviousUpdates == 5) {
                                                needUpdate = true;
                                                needReset = true;
                                                updateState.NextUpdateDelay = 10;//10sec
                                        }
                                } else if (latestUpdateDelay == 10) {
                                        if (updateState.CountPreviousUpdates == 6) {
                                                needUpdate = true;
                                                needReset = true;
                                                updateState.NextUpdateDelay = 60;//1min
                                        }
                                }
                        }

                        // Clearing the count makes the next tier count its unchanged passes from
                        // zero.
                        if (needReset) {
                                updateState.CountPreviousUpdates = 0;
                        }

                        // Publishing also requires that HadBestGeoloc has accepted a reading at
                        // least once.
                        if (needUpdate && canBroadcast) {
                                broadcastUpdateLocation ();
                        }

                        return updateState;
                }

                /// <summary>
                /// Raises both settings by 10% per call, up to
                /// GeolocConstants.worstAccuracyInMeters. For example, 10 becomes 11 and then 12.1.
                /// Forced settings are never changed here.
                /// </summary>
                void downgradeAccuracy ()
                {
                        if (workingWithForcedAccuracy) {
                                return;
                        }

                        accuracyInMeters += accuracyInMeters * 0.1f;
                        updateDistanceInMeters += updateDistanceInMeters * 0.1f;

                        if (accuracyInMeters > GeolocConstants.worstAccuracyInMeters)
                                accuracyInMeters = GeolocConstants.worstAccuracyInMeters;

                        if (updateDistanceInMeters > GeolocConstants.worstAccuracyInMeters)
                                updateDistanceInMeters = GeolocConstants.worstAccuracyInMeters;

                        if (needVerbose) UnityEngine.Debug.LogWarning ("Has downgraded accurady to : " + accuracyInMeters + " " + updateDistanceInMeters);

                        workingWithLowerAccuracy = true;
                }

                void saveCurrentGeolocData ()
                {
                        // The first array element is read as latitude and the second as longitude.
                        double[] latLngdatas = SolderaDeviceInfo.GetDeviceLatLng();

                        // HadBestGeoloc runs first, so its counter reset and canBroadcast side
                        // effects happen even when the coordinate range check then rejects the
                        // reading.
                        if (HadBestGeoloc() && latLngdatas[0] <= 90.0 && latLngdatas[0] >= -90.0
                                && latLngdatas[1] <= 180.0 && latLngdatas[1] >= -180.0) {

                                var loni = latLngdatas[1];
                                var lati = latLngdatas[0];

                                // previousLocation takes the existing object itself, not a new
                                // instance built from it.
                                if (this.lastKnownGeolocation is TileCoordQr) {
                                        if (lastKnownGeolocation != null)
                                                previousLocation = lastKnownGeolocation;
                                }

                                // The factory takes longitude first, the reverse of the array
                                // order.
                                lastKnownGeolocation = TileCoordQr.CreateFromLngLat (loni, lati);
                        }
                }

                /// <summary>
                /// A missing previous position counts as a change; otherwise both coordinates must
                /// match exactly for the position to count as unchanged.
                /// </summary>
                bool geolocationHasChanged ()
                {
                        if (previousLocation == null)
                                return true;
                        if (lastKnownGeolocation.Lat == previousLocation.Lat && lastKnownGeolocation.Lng == previousLocation.Lng)
                                return false;
                        return true;
                }

                /// <summary>
                /// Reads the persisted disabled counter, or returns 0 when the key has never been
                /// written.
                /// </summary>
                public int GeolocDisabledCountPref {
                        get {
                                if (PlayerPrefs.HasKey ("GeolocDisabledCountPref"))
                                        return PlayerPrefs.GetInt ("GeolocDisabledCountPref");
                                return 0;
                        }
                }

                /// <summary>
                /// Saves to disk immediately, so the count survives an app exit.
                /// </summary>
                private void SaveGeolocDisabledCountPref (int disabledCount)
                {
                        PlayerPrefs.SetInt ("GeolocDisabledCountPref", disabledCount);
                        PlayerPrefs.Save ();
                }

                /// <summary>
                /// Adds an integer from -2 to 1 to each of q and r (Unity's integer Random.Range
                /// excludes the upper bound), then publishes without checking canBroadcast.
                /// </summary>
                public void DEV_MoveRandom ()
                {
                        lastKnownGeolocation.q += UnityEngine.Random.Range (-2, 2);
                        lastKnownGeolocation.r += UnityEngine.Random.Range (-2, 2);
                        this.broadcastUpdateLocation ();
                }
        }
}
