/*
 * Boots the game as a persistent singleton and runs actor initialization in two phases. Awake
 * claims the singleton slot, sets screen and quality options, locks game-init life cycle and
 * starts Facebook init, whose callback starts the basic init coroutine. Basic init builds the
 * tracking lists and front controller, dispatches commands that register actors, starts each
 * actor's init one per frame, preloads atlas textures and registers basic controllers;
 * FinalizeInit later runs the same steps for project actors. Each actor, including the plugin
 * itself, signals EVT_READY_FOR_GAME_INIT, and _onActorReady counts these down, reports progress,
 * and once none remain runs OnGameInit in rank order, then either finishes the basic phase or
 * dispatches EVT_READY. It also tracks sessions and pause state for life-cycle listeners, resolves
 * actors by type through a cache, and routes exceptions to a delayed crash handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.LifeCycle;

using GameSettings;
using Users;
using SOLDERA.Map.UI;

using com.adjust.sdk;
using CodeStage.AntiCheat.Detectors;

namespace Com.NordeVo.Core {
	public class Plugin : BasicMonoBehaviourGameActor, ILifeCycleEventsProvider {
		
		#region Constants
		/// <summary>
		/// Share of the progress bar given to basic init: with 4 pending actors, one becoming ready
		/// reports (1 - 3/4) * 0.6 = 0.15, and completion jumps straight to 1.
		/// </summary>
		public const double BASIC_INIT_WEIGHT_RATIO = 0.6;
		
		#endregion
		
		#region ILifeCycleEventsProvider implementation
		
		/// <summary>
		/// Loaded lazily from the user backup on first read, with -1 meaning not yet loaded, so the
		/// IUserBackupProvider actor must already be registered.
		/// </summary>
		public int SessionsCount {
			get {
				if (sessionsCount == -1) {
					sessionsCount = GetGameActor<IUserBackupProvider>().UserBackup.SessionsCount;
				}
				
				return this.sessionsCount;
			}
		}
		
		public void IncreaseSessionsCount() {
			// Reading through the property first makes sure the backup value is loaded before
			// incrementing, so the first increment starts from the saved count rather than from
			// -1.
			this.sessionsCount = this.SessionsCount;
			this.sessionsCount ++;
			_frontDispatcher.DispatchEvent("EVT_USER_CMD_SET_BACKUP_CHANGED");
		}
		
		public bool RegisterLifeCycleAware(ILifeCycleAware awareObj) {
			// The lists are created in _basicInit, so registration is refused with false until
			// then; a duplicate returns true without being added twice.
			if (!_isInit) {
				return false;
			}
			if (this._lifeCycleAwaresBecomeActive.Contains(awareObj)) {
				return true;
			}
			
			this._lifeCycleAwaresBecomeActive.Add(awareObj);
			// Both lists always hold the same objects; only their order differs once sorted, so
			// membership is checked on one list alone.
			this._lifeCycleAwaresResignActive.Add(awareObj);
			// Forces a re-sort on the next activation change so the new entry takes its rank
			// position.
			this._lifeCycleAwaresAreSorted = false;
			
			return true;
		}
		
		public bool UnregisterLifeCycleAware(ILifeCycleAware awareObj) {
			if (!_isInit) {
				return false;
			}
			if (null == this._lifeCycleAwaresBecomeActive) {
				return true;
			}
			// Removing keeps the remaining order, so the sorted flag is left as it is.
			if (!this._lifeCycleAwaresBecomeActive.Contains(awareObj)) {
				return true;
			}
			
			this._lifeCycleAwaresBecomeActive.Remove(awareObj);
			this._lifeCycleAwaresResignActive.Remove(awareObj);
			
			return true;
		}
		
		public virtual void OnApplicationQuit() {
			// Static flag that makes Instance return null from now on, so late callers during
			// shutdown do not create a fresh Plugin GameObject.
			Plugin._isShuttingDown = true;
		}
		
		public virtual void OnApplicationPause(bool pause) {
			// Unity passes true when going to background, so the value is inverted to mean active.
			this._onAppActivationChanged(!pause);
		}
		
		public IEnumerator<ILifeCycleAware> GetLifeCycleAwaresBecomeActive() {
			// Null before basic init and after OnDestroy, when the list does not exist.
			if (null == this._lifeCycleAwaresBecomeActive) {
				return null;
			}
			
			return this._lifeCycleAwaresBecomeActive.GetEnumerator();
		}
		
		public IEnumerator<ILifeCycleAware> GetLifeCycleAwaresResignActive() {
			if (null == this._lifeCycleAwaresResignActive) {
				return null;
			}
			
			return this._lifeCycleAwaresResignActive.GetEnumerator();
		}
		
		private void _onAppActivationChanged(bool active) {
			bool isPaused = !active;
			// Stored even before init so that _onActorReady can later send the correct foreground
			// or background state.
			_isPaused = isPaused;
			if (!_isInit || !IsReadyForGameInit) {
				return;
			}
			
			// Resuming counts a new session only outside the basic phase; the first foreground
			// event of project init also counts one.
			if (!isPaused && InitType.BASIC != _currentInitType) {
				IncreaseSessionsCount();
			}
			
			// Sorting is done lazily once after registrations change, ascending by rank: ranks 3,
			// 1, 2 run as 1, 2, 3; List.Sort is unstable, so equal ranks have no guaranteed order.
			if (!_lifeCycleAwaresAreSorted && _lifeCycleAwaresBecomeActive.Count > 1) {
				// Manage order
				_lifeCycleAwaresBecomeActive.Sort(
					delegate(ILifeCycleAware a, ILifeCycleAware b) {
						if (b.DidBecomActiveCycleRank > a.DidBecomActiveCycleRank) {
							return -1;
						} else if (a.DidBecomActiveCycleRank > b.DidBecomActiveCycleRank) {
							return 1;
						}
						return 0;
					}
				);
				_lifeCycleAwaresResignActive.Sort(
					delegate(ILifeCycleAware a, ILifeCycleAware b) {
						if (b.WillResignActiveCycleRank > a.WillResignActiveCycleRank) {
							return -1;
						} else if (a.WillResignActiveCycleRank > b.WillResignActiveCycleRank) {
							return 1;
						}
						return 0;
					}
				);
				_lifeCycleAwaresAreSorted = true;
			}
			
			_frontDispatcher.DispatchEvent(isPaused ? "EVT_CTR_APP_BACKGROUND" : "EVT_CTR_APP_FOREGROUND");
		}
		
		#endregion
		
		#region Methods
		
		public I_UI_HighlighterProvider UiHighlighter {
			get {
				return uiHighlighter;
			}
		}
		
		public void DisposeActorsForGameReloading() {
			// Only acts when no init phase is running, i.e. after project init has finished; at
			// any other phase the call does nothing.
			if (InitType.NONE != _currentInitType) {
				return;
			}
			
			// Project controllers are unregistered before their actors are disposed.
			DispatchEventToController("EVT_CTRL_UNREGISTER_PROJECT_CONTROLLERS");
			
			int count = _disposeOnReloadActors.Count;
			IGameActor actor;
			for (int i = 0; i < count; ++i) {
				actor = _disposeOnReloadActors[i];
				actor.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _onActorReady);
				// Removed from every tracking list so that no later lookup or init pass can reach
				// a disposed actor.
				this._allActors.Remove(actor);
				this._initializingActors.Remove(actor);
				this._lastInitAware.Remove(actor);
				actor.Dispose();
			}
			
			_disposeOnReloadActors.Clear();
			
			// The whole type cache is dropped because entries may point to disposed actors;
			// surviving actors are found again by the next lookup.
			_foundGameActorsFromType.Clear();
			
			// Switching to PROJECT is what lets FinalizeInit run the project phase again.
			_currentInitType = InitType.PROJECT;
			_isReadyForGameInit = false;
			_isReady = false;
		}
	
		public bool IsReady {
			get {
				// A disposed plugin reports not ready even if _isReady was left true.
				return _isReady && !_isDisposed;
			}
		}
	
		public T GetGameActor<T>() {
			// The cache is created in _basicInit, so lookups before then return default.
			if (null == _foundGameActorsFromType) {
				return default(T);
			}
			
			IGameActor foundActor = null;
			
			Type findType = typeof(T);
			
			// We have this actor in memory
			if (_foundGameActorsFromType.TryGetValue(findType, out foundActor)) {
				// A cached entry always came from a T lookup, so this branch only fails to cast if
				// the cache was filled otherwise.
				if (foundActor is T) {
					return (T)foundActor;
				} else {
					return default(T);
				}
			}
			
			// No actors have been registered
			if (null == _allActors) {
				return default(T);
			}
			
			// Let's find this actor
			int actorsCount = _allActors.Count;
			// Linear scan in registration order: the first actor assignable to T wins and is
			// cached, so if two actors implement the same interface, the earlier one is always
			// returned; misses are not cached and rescan each time.
			for (int i = 0; i < actorsCount; ++i) {
				foundActor = _allActors[i];
				
				if (foundActor is T) {
					_foundGameActorsFromType.Add(findType, foundActor);
					return (T)foundActor;
				}
			}
			
			return default(T);
		}
		
		public T RegisterActor<T>(string objName, bool disposeOnReload = false) where T: MonoBehaviour {
			// The interface is looked up by its simple name through reflection, as the generic
			// constraint only requires MonoBehaviour.
			if (typeof(T).GetInterface("IGameActor") == null) {
				Debug.LogWarning("You cant register a type that is not IGameActor");
				return (T)null;
			}
			
			GameObject obj = new GameObject(objName);
			// Parenting under the plugin keeps the actor alive across scene loads together with
			// the DontDestroyOnLoad root.
			obj.transform.parent = gameObject.transform;
			
			T actor = obj.AddComponent<T> ();
			if (null == actor) {
				Debug.LogWarning("Failed registering new GameActor");
				UnityEngine.Object.Destroy(obj);
				return (T)null;
			}
			
			// A duplicate or failed registration returns null, and the new GameObject is destroyed
			// so no orphan component remains.
			if (null == RegisterActor((IGameActor)actor, disposeOnReload)) {
				UnityEngine.Object.Destroy(obj);
				return (T)null;
			}
			
			return actor;
		}
		
		public IGameActor RegisterActor(IGameActor actor, bool disposeOnReload = false) {
			
			// Needs the lists from _basicInit, so this must not run before basic init has started.
			if(_allActors.Contains(actor)) {
				Debug.LogWarning("Actor already registered");
				return null;
			}
			
			// Each new actor is awaited by the current phase, gets OnGameInit in _lastInit, and
			// stays in _allActors for lookups and disposal.
			_initializingActors.Add (actor);
			_lastInitAware.Add (actor);
			_allActors.Add (actor);
			
			if(disposeOnReload) {
				_disposeOnReloadActors.Add(actor);
			}
			
			actor.AddEventListener("EVT_READY_FOR_GAME_INIT", _onActorReady);
			// Gives the actor the shared dispatcher so its events reach the front controller's
			// commands.
			actor.FrontDispatcher = _frontDispatcher;
			
			return actor;
		}
		
		public bool FinalizeInit() {
			// PROJECT is set by _onBasicInitComplete and by DisposeActorsForGameReloading; in any
			// other phase the call returns false and starts nothing.
			if (InitType.PROJECT != _currentInitType) {
				return false;
			}
			
			StartCoroutine(_projectInit());
			
			return true;
		}
		
		#endregion
		
		#region MonoBehaviour
		public override void Awake() {
			// Init the game object first
			base.Awake ();
			
			// A second Plugin disposes itself and skips setup, leaving the first instance in
			// charge.
			if (null == _instance) {
				_instance = this;
			} else if (this != Plugin._instance) {
				Dispose();
				return;
			}
			
			// === Setting up graphics quality and screen orientation
			QualitySettings.vSyncCount = 2;
			Input.gyro.enabled = false;
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
			Screen.orientation = ScreenOrientation.AutoRotation;
			// the game has a basic audiolistener as a fallback
			gameObject.AddComponent<AudioListener>();
			
			// We dont destroy the plugin on load (Scene changes)
			UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
			
			// We need to wait for the project to finish loading before unlocking initialization
			LifeCycleUtility.Lock (true, LifeCycleLockerType.GAME_INIT);
			
			// Initialization continues in _onFacebookInit once the Facebook SDK has initialized.
			FB.Init (this._onFacebookInit, this._onFacebookHidesGame);
		}
		
		private void InitSpeedHackDetector() {
			// Detections are routed to OnCheaterSpeedHackDetected, which raises the shared cheater
			// event.
			SpeedHackDetector.StartDetection(OnCheaterSpeedHackDetected);						
			SpeedHackDetector.Instance.interval = 1.0f;
			SpeedHackDetector.Instance.coolDown = 30;
			SpeedHackDetector.Instance.maxFalsePositives = 3;
		}
		
		private void OnCheaterDetected() {
			Debug.LogError("CHEATER DETECTED!");
						
			// evt is one shared instance, so each detection overwrites CheaterType on the same
			// object before dispatching it.
			evt.CheaterType = CheaterType.MEMORY;			
			_frontDispatcher.DispatchEvent("EVT_CTR_CHEATER_DETECTED", evt);
		}
		
		private void OnCheaterSpeedHackDetected() {
			Debug.LogError("SPEED HACK CHEATER DETECTED!");
			
			evt.CheaterType = CheaterType.SPEED;
			_frontDispatcher.DispatchEvent("EVT_CTR_CHEATER_DETECTED", evt);
		}

		public void Start() {

			// Adjust Application Token:
			string adjustAppToken = null;
			// Production:
			adjustAppToken = "ADJUST_PRODUCTION_APP_TOKEN";
			// Sandbox:
			adjustAppToken = "ADJUST_SANDBOX_APP_TOKEN";
			
			AdjustEnvironment adjustEnvironment = AdjustEnvironment.Sandbox;
			adjustEnvironment = AdjustEnvironment.Production;

			if(adjustAppToken != null){
				// Create the configuration variable.
				AdjustConfig adjustConfig = new AdjustConfig (adjustAppToken, adjustEnvironment);
				adjustConfig.setLogLevel (AdjustLogLevel.Verbose);
				// Apply your configuration.
				Adjust.start (adjustConfig);
			}
						
			// Memory detections go to OnCheaterDetected; both detectors are disposed in OnDestroy.
			ObscuredCheatingDetector.StartDetection(OnCheaterDetected);
			InitSpeedHackDetector();
			
		}
		
		public static int MasterTextureLimit {
			get {
				return masterTextureLimit;
			}
		}
		
		public void Update() {
			// Reapplies the stored limit whenever anything else changes the setting; the
			// comparison avoids writing it on frames where it already matches.
			if (QualitySettings.masterTextureLimit != masterTextureLimit) {
				QualitySettings.masterTextureLimit = masterTextureLimit;
			}
		}
		
		public override void OnDestroy() {
			// Teardown runs once; a later OnDestroy only reaches the base call.
			if (!_isDisposed) {
				StopAllCoroutines();
				
				if (null != _frontDispatcher) {
					_frontDispatcher = null;
					// The dispatcher reference is cleared before the controller is disposed, so
					// plugin code checking _frontDispatcher sees it gone.
					_frontController.Dispose();
				}
				
				if (null != _lifeCycleAwaresBecomeActive) {
					_lifeCycleAwaresBecomeActive.Clear();
					_lifeCycleAwaresBecomeActive = null;
				}
				if (null != _lifeCycleAwaresResignActive) {
					_lifeCycleAwaresResignActive.Clear();
					_lifeCycleAwaresResignActive = null;
				}
				_lifeCycleAwaresAreSorted = false;
				
				if (null != _allActors) {
					int count = _allActors.Count;
					for (int i = 0; i < count; ++i) {
						// Every registered actor is disposed, which includes the plugin itself
						// once _basicInit has registered it.
						_allActors[i].Dispose();
					}
					_allActors.Clear();
					_initializingActors.Clear();
					_lastInitAware.Clear();
					_disposeOnReloadActors.Clear();
				}
				
				if (null != _foundGameActorsFromType) {
					_foundGameActorsFromType.Clear();
				}
				
				ObscuredCheatingDetector.Dispose();
				SpeedHackDetector.Dispose();
			}
			
			_isDisposed = true;
			base.OnDestroy();
		}
		
		#endregion
		
		#region Handlers

		protected void _onFacebookInit () {
			FB.ActivateApp();
			
			// Crash hooks are installed before the basic init coroutine begins.
			_initCrashReports();
			
			// Start going async
			StartCoroutine(_basicInit());
		}
		
		protected void _onFacebookHidesGame (bool isGameShown) {
			
		}

		#endregion

		#region BasicMonoBehaviourGameActor

		public void DispatchInit(double progressRatio) {
			IEnumerator<IGameInitProgressAware> initProgressAwares = _getInitProgressionHandlers();
			if(null == initProgressAwares) {
				return;
			}
			
			// Clamped to 0..1; exactly 0 also fires OnGameInitStart before progress, exactly 1
			// fires OnGameInitEnd after it, and 0.15 only reports progress.
			progressRatio = Math.Min(1, Math.Max(0, progressRatio));
			while (initProgressAwares.MoveNext()) {
				IGameInitProgressAware aware = initProgressAwares.Current;
				if (null == aware) {
					continue;
				}
				
				if (0 == progressRatio) {
					aware.OnGameInitStart();
				}
				
				aware.OnGameInitProgress(progressRatio);
				
				if (1 == progressRatio) {
					aware.OnGameInitEnd();
				}
			}
			
			if(1 == progressRatio) {
				// Dropping the list after completion makes the next init rescan the scene for
				// handlers.
				this._aInitProgressionHandlers = null;
			}
		}
		
		protected IEnumerator<IGameInitProgressAware> _getInitProgressionHandlers() {
			if (null != this._aInitProgressionHandlers && this._aInitProgressionHandlers.Count > 0) {
				IEnumerator<IGameInitProgressAware> enumerator = this._aInitProgressionHandlers.GetEnumerator();
				
				bool recollectHandlers = false;
				while (enumerator.MoveNext()) {
					// A destroyed Unity object tests false here, so any destroyed handler forces a
					// full rescan instead of reusing the list.
					if (!(enumerator.Current as UnityEngine.Object)) {
						recollectHandlers = true;
						break;
					}
				}
				if (!recollectHandlers) {
					return this._aInitProgressionHandlers.GetEnumerator();
				}
			}
			
			// Scans every loaded Unity object, so only handlers that are Unity objects are ever
			// collected; returns null when nothing is loaded.
			UnityEngine.Object[] initProgressObjects = GameObject.FindObjectsOfType(typeof(UnityEngine.Object));
			if (null == initProgressObjects || initProgressObjects.Length < 1) {
				return null;
			}
			
			_aInitProgressionHandlers = new List<IGameInitProgressAware>();
			int objectsCount = initProgressObjects.Length;
			for (int i = 0; i < objectsCount; ++ i) {
				UnityEngine.Object potentialaware = initProgressObjects[i];
				if (potentialaware is IGameInitProgressAware) {
					_aInitProgressionHandlers.Add((IGameInitProgressAware)potentialaware);
				}
			}
			
			return _aInitProgressionHandlers.GetEnumerator();
		}

		public override void InitGameActor () { }

		protected virtual System.Collections.IEnumerator _basicInit () {
			if (_isInit) {
				yield break;
			}
			if(_isDisposed) {
				yield break;
			}
			
			_currentInitType = InitType.BASIC;
			
			// All lists must exist before RegisterActor(this), which writes into them.
			_lifeCycleAwaresBecomeActive = new List<ILifeCycleAware>();
			_lifeCycleAwaresResignActive = new List<ILifeCycleAware>();
			_lifeCycleAwaresAreSorted = false;
			
			_allActors = new List<IGameActor> ();
			_disposeOnReloadActors = new List<IGameActor>();
			_initializingActors = new List<IGameActor> ();
			_lastInitAware = new List<IGameActor>();

			_foundGameActorsFromType = new Dictionary<Type, IGameActor> ();
			
			// Self-registration means basic init also waits for the plugin's own ready signal
			// before completing.
			this.RegisterActor (this);
			
			// From here RegisterLifeCycleAware and UnregisterLifeCycleAware accept calls.
			_isInit = true;
			
			// Load the FrontController to start dealing with events
			_initFrontController();
			
			yield return null;
			
			// === Registering the basic gameactors (settings, languages etc.)
			yield return StartCoroutine(_initBasicActors());
			
			// === Preload assets in Streaming Assets
			yield return StartCoroutine(_preloadStreamingAssetsTextures());
			
			yield return null;
			
			// === Registering the basic Commands
			_registerBasicControllers();
			
			yield return null;
			
			// === Tell to all subCycles that we're ready to go ahead
			_setReadyForGameInit();
		}
		
		#endregion
		
		#region Basic init
		
		protected virtual void _initFrontController() {
			if (_isDisposed) {
				return;
			}
			
			// Built only once; re-entry keeps the existing controller and its commands.
			if (null == _frontDispatcher) {
				// === Loading the FrontController ===//
				_frontDispatcher = new EventDispatcher ();
				_frontController = new FrontController (_frontDispatcher);
				_frontController.AddController("EVT_CTRL_REGISTER_BASIC_ACTORS", new CmdCoreRegisterBasicActors(this));
				_frontController.AddController("EVT_CTRL_REGISTER_PROJECT_ACTORS", new CmdCoreRegisterProjectActors(this));
				_frontController.AddController("EVT_CTRL_INIT_ACTOR", new CmdCoreInitActor(this));
				_frontController.AddController("EVT_CTRL_REGISTER_BASIC_CONTROLLERS", new CmdCoreRegisterBasicControllers(this, _frontController, _frontDispatcher));
				CmdCoreRegisterControllers projectControllersCommand = new CmdCoreRegisterControllers(this, _frontController, _frontDispatcher);
				_frontController.AddController("EVT_CTRL_REGISTER_PROJECT_CONTROLLERS", projectControllersCommand);
				// One command instance serves both events, so unregistering goes through the same
				// object that registered the project controllers.
				_frontController.AddController("EVT_CTRL_UNREGISTER_PROJECT_CONTROLLERS", projectControllersCommand);
			}
		}
		
		protected virtual System.Collections.IEnumerator _initBasicActors () {
			if (_isDisposed) {
				yield break;
			}
			
			// Dispatching
			DispatchEventToController("EVT_CTRL_REGISTER_BASIC_ACTORS");
			
			// UI Highlighter
			GameObject go = new GameObject("Plugin.UiHighlighter");
			go.transform.parent = gameObject.transform;
			uiHighlighter = new UI_Highlighter(go);
			
			// A copy is iterated because _onActorReady removes entries from the live list while
			// this loop yields between frames.
			List<IGameActor> initializingCopy = new List<IGameActor>(this._initializingActors);
			// Also the denominator for the progress ratio in _onActorReady.
			_initializingCount = initializingCopy.Count;
			
			DispatchInit(0);
			
			// With nothing to wait for, progress jumps straight to the basic share.
			if (0 == _initializingCount) {
				DispatchInit(BASIC_INIT_WEIGHT_RATIO);
				yield break;
			}
			
			GameActorEvent evt = new GameActorEvent();
			for (int i = 0; i < _initializingCount; ++i) {
				evt.Actor = initializingCopy[i];
				DispatchEventToController("EVT_CTRL_INIT_ACTOR", evt);
				yield return null;
			}
		}
		
		protected virtual IEnumerator _preloadStreamingAssetsTextures () {
			gameObject.AddComponent<StreamingAssetUtility>();
			StreamingAssetMaterial.Init();
			
			List<string> textures = StreamingAssetUtility.GetPreloadTextures();
			for (int i = 0; i < textures.Count; i++) {
				// Paths are normalized to forward slashes before the prefix checks below.
				textures[i] = textures[i].Replace("\\", "/");
				// Only files under Preload/Atlas and one named texture are loaded; everything else
				// is skipped.
				if(!textures[i].StartsWith("Preload/Atlas") && textures[i] != "Preload/CommRoom/char_host_03.png") {
					continue;
				}
				if(textures[i].Contains("AtlasTerritoryIslands")) {
					Debug.LogWarning("Preventing AtlasTerritoryIslands loading...");
					continue;
				}
				else if(textures[i].Contains("AtlasBuilding")) {
					Debug.LogWarning("Preventing AtlasBuilding loading...");
					continue;
				}
				else if(textures[i].Contains("AtlasUI")) {
					// Loads run one at a time, each awaited before the next path is checked.
					yield return StartCoroutine(StreamingAssetUtility.LoadTextureCoroutine(textures[i], true, AtlasUIReady, textures[i]));
					continue;
				}
				
				yield return StartCoroutine(StreamingAssetUtility.LoadTextureCoroutine(textures[i], true, null, textures[i]));
			}
		}
		
		private void AtlasUIReady(Texture2D texture) {
			
		}
		
	    protected virtual void _registerBasicControllers () {
			if (_isDisposed) {
				return;
			}
			
			DispatchEventToController("EVT_CTRL_REGISTER_BASIC_CONTROLLERS");
		}
		
		private void _onActorReady (IEventDispatcher initializedObject) {
			IGameActor actor = initializedObject as IGameActor;
			// Ignores dispatches from an actor not yet ready; it keeps listening until it is.
			if (!actor.IsReadyForGameInit) {
				return;
			}
			// Detaching here makes each actor count only once toward completion.
			actor.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _onActorReady);
			
			this._initializingActors.Remove(actor);
			int count = this._initializingActors.Count;
			if (count > 0) {
				if (InitType.BASIC == _currentInitType) {
					// Example: with 5 actors at start and 2 still pending, progress is (1 - 2/5) *
					// 0.6 = 0.36.
					this.DispatchInit((1.0 - (count / (double)this._initializingCount)) * BASIC_INIT_WEIGHT_RATIO);
				}
				return;
			}
			
			this._lastInit();
			
			if(InitType.BASIC == _currentInitType) {
				this.DispatchInit(1);
			}
			
			// Send Did become active application state event
			this._onAppActivationChanged(!this._isPaused);
			
			if (InitType.BASIC == _currentInitType) {
				this._onBasicInitComplete();
				return;
			}
			
			// NONE marks project init done, which enables DisposeActorsForGameReloading.
			_currentInitType = InitType.NONE;
			this._onPluginReady();
		}
		
		private void _lastInit() {
			if (null != this._lastInitAware && this._lastInitAware.Count > 0) {
				// Manage order
				this._lastInitAware.Sort(
					delegate(IGameActor a, IGameActor b) {
						// Ascending rank: lower OnGameInitHandlingRank gets OnGameInit first.
						if (b.OnGameInitHandlingRank > a.OnGameInitHandlingRank) {
							return -1;
						} else if (a.OnGameInitHandlingRank > b.OnGameInitHandlingRank) {
							return 1;
						}
						return 0;
					}
				);
	
				int count = this._lastInitAware.Count;
				for (int i = 0; i < count; ++i) {
				  this._lastInitAware[i].OnGameInit();
				}
				// Cleared so each actor receives OnGameInit once per phase.
				this._lastInitAware.Clear();
		  }
		}
		
		// Init called the first time when gameplay elements are loaded
		protected virtual IEnumerator _projectInit () {
			if (_isDisposed) {
				yield break;
			}
			
			// Ready flags are reset so IsReady stays false until project init completes.
			_isReadyForGameInit = _isReady = false;
			
			// The plugin awaits itself again so the project phase cannot finish before its own
			// ready signal.
			_initializingActors.Add(this);
			_lastInitAware.Add(this);
			
			this.AddEventListener("EVT_READY_FOR_GAME_INIT", _onActorReady);
			
			// === Loading Done
			yield return StartCoroutine(_initProjectActors());
	
			yield return null;
			
			// Registering project Commands & Proxies
			_registerProjectControllers();
			
			yield return null;
	
			// === Tell to all subCycles that we're ready to go ahead
			_setReadyForGameInit();
		}
		
		protected virtual IEnumerator _initProjectActors () {
			if (_isDisposed) {
				yield break;
			}
			
			// Dispatching
			DispatchEventToController("EVT_CTRL_REGISTER_PROJECT_ACTORS");
			
			// Same per-frame dispatch as the basic phase, but without progress reporting.
			List<IGameActor> initializingCopy = new List<IGameActor>(this._initializingActors);
			_initializingCount = initializingCopy.Count;
			if (0 == _initializingCount) {
				yield break;
			}
			
			GameActorEvent evt = new GameActorEvent();
			for (int i = 0; i < _initializingCount; ++i) {
				evt.Actor = initializingCopy[i];
				DispatchEventToController("EVT_CTRL_INIT_ACTOR", evt);
				yield return null;
			}
		}
		
		protected virtual void _registerProjectControllers () {
			if (_isDisposed) {
				return;
			}
			
			DispatchEventToController("EVT_CTRL_REGISTER_PROJECT_CONTROLLERS");
		}
		
		private void _onPluginReady () {
			_isReady = true;
			// EVT_READY is the event CorePluginScript and CorePluginScriptDispatcher listen for
			// when the plugin was not ready in their Start.
			DispatchEvent("EVT_READY");
		}
		
		private void _onBasicInitComplete () {
			// PROJECT makes FinalizeInit accepted; the lock taken in Awake is released next.
			_currentInitType = InitType.PROJECT;
			_isReadyForGameInit = false;
			
			LifeCycleUtility.Lock(false, LifeCycleLockerType.GAME_INIT);
			
			DispatchEventToController("EVT_CTRL_START_LAUNCH_FLOW");
		}
		
		#endregion
		
		/// <summary>
		/// NONE is both the default before basic init and the state after project init finishes.
		/// </summary>
		protected enum InitType {
			NONE = 0,
			BASIC = 1,
			PROJECT = 2
		}
		
		#region Private
		private void _initCrashReports() {
			string crittercismAppId = "CRITTERCISM_APP_ID_DEFAULT";
			crittercismAppId = "CRITTERCISM_APP_ID";
			// A non-empty value saved in PlayerPrefs overrides the built-in app id.
			string customAppId = PlayerPrefs.GetString(GameSettingsManager.PP_KEY_CRITTERCISM_APP_ID);
			if (!string.IsNullOrEmpty(customAppId)) {
				crittercismAppId = customAppId;
			}
			
			CrittercismConfig config = new CrittercismConfig();
			config.SetLogcatReportingEnabled(true);
			config.SetCustomVersionName("1.0.2." + 371);
			CrittercismAndroid.Init(crittercismAppId, config);
			CrittercismAndroid.SetLogUnhandledExceptionAsCrash(true);
			
			// Removing before adding keeps a single subscription even if this runs more than once.
			Application.logMessageReceived -= _onDebugLogCallbackHandler;
			Application.logMessageReceived += _onDebugLogCallbackHandler;
			AppDomain.CurrentDomain.UnhandledException -= _onUnresolvedExceptionHandler;
			AppDomain.CurrentDomain.UnhandledException += _onUnresolvedExceptionHandler;
		}
		
		private void _crash() {
			// The flag blocks re-entry while a crash is pending, so a burst of exceptions triggers
			// one handoff.
			if(_isCrashing)
				return;
			_isCrashing = true;
			// Reports the app as inactive first, so listeners get the background event before the
			// handoff.
			_onAppActivationChanged(false);
			StartCoroutine(_crashInFewSeconds());
		}
		
		private IEnumerator _crashInFewSeconds() {
			yield return new WaitForSeconds(1);
			_isCrashing = false;
			SolderaExceptions.HandleException(0);
		}
		
		private void _onUnresolvedExceptionHandler(object sender, UnhandledExceptionEventArgs args) {
			if(args == null || args.ExceptionObject == null)
				return;
			
			_crash();
		}
		
		private void _onDebugLogCallbackHandler(string name, string stack, LogType type) {
			// Only LogType.Exception triggers a crash; errors, asserts and warnings do not.
			bool isError = LogType.Exception == type;
			if(isError) {
				_crash();
			}
			
		}
		#endregion 

		#region Properties
		
		private static Plugin _instance = null;
		/* SINGLETON */
		public static Plugin Instance {
			get {
				// Null during shutdown, so no new Plugin is created while the app quits.
				if (_isShuttingDown) {
					return null;
				}

				// Look in loaded scene
				if (null == _instance) {
					_instance = UnityEngine.Object.FindObjectOfType(typeof(Plugin)) as Plugin;
				}
				
				// Else
				if (null == _instance) {
		        	// Plugin is not there, lets create it
					GameObject obj = new GameObject ("Com.NordeVo.Core.Plugin");
		        	// AddComponent runs Awake, which finds _instance already pointing at this
		        	// component and continues setup.
		        	_instance = obj.AddComponent<Plugin>();
					
					// Plugin failed to be created
					if (null == _instance) {
						Debug.LogError("Plugin::Instance:: Plugin initialisation error!");
					}
				}

				return _instance;
		    }
		} /* SINGLETON */
		
		private static bool _isShuttingDown;
		
		private bool _isCrashing;
		protected bool _isDisposed = false;
		protected bool _isPaused = false;
		
		protected bool _isReady = false;
		
		protected Com.NordeVo.Core.Controller.FrontController _frontController;
		
		/// All registered actors
		protected List<IGameActor> _allActors;
		
		/// Actors to dispose on Reload
		protected List<IGameActor> _disposeOnReloadActors;
		
		/// Still initializing actors
		protected List<IGameActor> _initializingActors;
		
		/// Last Init actors to fire OnInit
		protected List<IGameActor> _lastInitAware;
		
		/// Quick access list to previously found actors
		protected Dictionary<Type, IGameActor> _foundGameActorsFromType;
		
		/// The list of handlers currently interested in progress feedback during initial load
		protected List<IGameInitProgressAware> _aInitProgressionHandlers;
		
		
		private UI_Highlighter uiHighlighter;
		
		protected List<ILifeCycleAware> _lifeCycleAwaresBecomeActive;
		protected List<ILifeCycleAware> _lifeCycleAwaresResignActive;
		/// <summary>
		/// False whenever registrations change, so the next activation change re-sorts both lists.
		/// </summary>
		protected bool _lifeCycleAwaresAreSorted;
		
		/// <summary>
		/// Pending-actor count at the start of a phase, the denominator for progress.
		/// </summary>
		protected int _initializingCount;
		
		protected InitType _currentInitType;
		
		protected Users.UserDataEvent evt = new Users.UserDataEvent();
		
		//Device specific
		private static int masterTextureLimit;
		/// <summary>
		/// -1 marks the count as not yet read from the user backup.
		/// </summary>
		private int sessionsCount = -1;
		#endregion
	}
}
