/*
 * Singleton component that moves the game between scenes and the comm room. Map, HQ and troops are
 * loaded additively and asynchronously, cached by type, and afterwards only switched by changing
 * their scene states. Other scenes load synchronously and empty that cache. Comm room navigation
 * uses delegates that setCommRoomData must supply before GoToCommRoom, GoToCurrentScene or a
 * snapshot of a loaded scene runs. Invoke timers fire the "opened" callbacks after half a second,
 * and when an async scene reports ready, a coroutine takes its snapshot and may go to the current
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLDERA.Map.Utils;
using SOLDERA.HQ;
using SOLDERA.Sound;

using SOLDERA.Map;
using SOLDERA.Map.Managers;
using Soldera.PopupManagement;

using Com.NordeVo.Core;
using Launch;
using Soldera.CommRoom;

public class SceneManager : CorePluginScript
{
	public const string LEVEL_NAME_MAINMENU			= "mainmenu";
	public const string LEVEL_NAME_INTRO 			= "introOpening"; 
	public const string LEVEL_NAME_COMMROOM 		= "CommRoom";
	public const string LEVEL_NAME_MAP 				= "map";
	public const string LEVEL_NAME_HQ 				= "hq";
	public const string LEVEL_NAME_TROOPS 			= "troops";
	public const string LEVEL_NAME_SIDE_PANELS 		= "side_panels";
	
	/// <summary>
	/// Dialog flow started by GoToCommRoom(CommRoomFlow) once the comm room is open;
	/// GoToCurrentScene resets it to None.
	/// </summary>
	public enum CommRoomFlow {
		None,
		Intro,
		BossAppeared,
		BossEscaped,
		BossDied
	}
	
	private SceneType			currentScene;
	private SceneType			previousScene;
	/// <summary>
	/// Payload kept only for SetData and GetData; nothing in this class reads it.
	/// </summary>
	private object				data;
	
	/// <summary>
	/// _goToCommRoom, _goToCurrentScene and _getSnapshot come from setCommRoomData and are called
	/// directly, so they must be set before navigating.
	/// </summary>
	private CommRoomGoToFunction _goToCommRoom;
	public delegate void CommRoomGoToFunction();
	
	private CommRoomGoToFunction _goToCurrentScene;
	/// <summary>
	/// Callbacks run by the delayed goToCommRoomEnded and goToCurrentSceneEnded. The current-scene
	/// one is cleared after it runs, while the comm room one is replaced on each GoToCommRoom call.
	/// </summary>
	private CommRoomGoToFunction _onCommRoomOpened;
	private CommRoomGoToFunction _onCurrentSceneOpened;
	
	public delegate void CommRoomSnapshotFunction(IScene scene);
	private CommRoomSnapshotFunction _getSnapshot;

	private SceneManagerPopupManager popupManager;

	private CommRoomBossDialogManager commRoomBossDialogManager;
	private CommRoomIntroDialogManager commRoomIntroDialogManager;
	private CommRoomFlow currentFlow;
	public bool sectorWasOpened;
	
	private static SceneManager	instance = null;
	/// <summary>
	/// Lazily finds a SceneManager already in the scene. If there is none, it creates a GameObject
	/// under the plugin's object and adds one.
	/// </summary>
	public static SceneManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(SceneManager)) as SceneManager;
				if(instance == null)
				{
					var nGo = new GameObject("SceneManager");
					nGo.transform.parent = Plugin.Instance.gameObject.transform;
					if(nGo != null)
					{
						instance = nGo.AddComponent<SceneManager>();
					}
				}
			}
		
			return instance;
		}
	}

	// load management
	private bool				_isLoading			= false;
	public 	bool				LevelHasLoaded		{ get; private set; }

	/// <summary>
	/// Extra seconds added to the 0.5 s wait before goToCurrentSceneEnded; reset to zero once that
	/// callback runs.
	/// </summary>
	private float currentSceneCallbackDelay = 0f;
	/// <summary>
	/// Set when GoToCurrentScene has to load the map first; while set, the open-map, open-troop and
	/// close-comm-room sounds are skipped.
	/// </summary>
	private bool wasNotLoaded;
	
	/// <summary>
	/// Returns default(T) until the plugin is ready and the popup manager exists.
	/// </summary>
	public T GetPopup<T>() where T : Soldera.PopupManagement.IPopup
	{
		if (popupManager == null)
		{
			return default(T);
		}

		return popupManager.GetPopup<T>();
	}
	
	/// <summary>
	/// called when quitting the application
	/// </summary>
	private void OnApplicationQuit()
	{
		// Destroying the object leads to OnDestroy, which unloads and clears the singleton.
		GameObject.Destroy(gameObject);
	}
	
	public override void OnDestroy()
	{
		Unload();
		instance = null;
	}
	
	/// <summary>
	/// Resets the current scene and all comm room delegates so setCommRoomData accepts new ones. It
	/// also disposes the popup manager and detaches the ready listener from every cached scene, but
	/// keeps the cache itself.
	/// </summary>
	public void Unload()
	{
		currentScene = SceneType.SceneTypeNone;
		commRoomGoToFunctionsReady = false;
		_goToCommRoom = null;
		_goToCurrentScene = null;
		_onCommRoomOpened = null;
		_onCurrentSceneOpened = null;
		_getSnapshot = null;

		if (popupManager != null)
		{
			popupManager.Dispose();
			popupManager = null;
		}
		
		// try to remove event listeners
		Loop.forEach(additiveAsyncScenes, delegate(KeyValuePair<SceneType, IScene> pair)
		{
			if (pair.Value != null)
			{
				((Scene)pair.Value).RemoveEventListener("SCENE_IS_READY", sceneIsReady);
			}
		});
		
		Start();
	}
	
	public static SceneManager GetInstance()
	{
		return Instance;
	}
	
	public override void Awake () 
	{
		 base.Awake();
		
		// Starts true; LoadScene sets it false, and for additive scenes StartScene sets it back
		// after 0.1 s.
		LevelHasLoaded = true;
	}

	protected override void _onPluginReady()
	{
		base._onPluginReady();

		// Only created when none exists; Unload disposes it and sets it to null.
		if (popupManager == null)
		{
			popupManager = new SceneManagerPopupManager(this, Plugin.Instance.FrontDispatcher);
		}
	}
	
	public void LaunchCommroomIntroSteps() {
		GoToCommRoom(CommRoomFlow.Intro);
	}

	#region ACCESSORS

	public CommRoomFlow CurrentFlow { get { return currentFlow; }}

	public SceneType GetCurrentScene()
	{
		return this.currentScene;
	}
	
	public SceneType GetPreviousScene()
	{
		return this.previousScene;
	}
	
	public object GetData()
	{
		return this.data;
	}
	
	public void SetData(object data)
	{
		this.data = data;
	}
	
	/// <summary>
	/// Level names for synchronous loads; unlisted types, including main menu and side panels, give
	/// an empty string.
	/// </summary>
	public string GetSceneLevel(SceneType scene)
	{
		switch (scene)
		{
			case SceneType.SceneTypeIntro:	return LEVEL_NAME_INTRO;
			case SceneType.SceneTypeCommRoom: return LEVEL_NAME_COMMROOM;
			case SceneType.SceneTypeMap:	return LEVEL_NAME_MAP;
			case SceneType.SceneTypeHQ:		return LEVEL_NAME_HQ;
			case SceneType.SceneTypeTroops:	return LEVEL_NAME_TROOPS;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Only the three additive scenes have names here; any other type gives null.
	/// </summary>
	public string GetSceneName(SceneType scene)
	{
		switch (scene)
		{
			case SceneType.SceneTypeMap:	return LEVEL_NAME_MAP;
			case SceneType.SceneTypeHQ:		return LEVEL_NAME_HQ;
			case SceneType.SceneTypeTroops:	return LEVEL_NAME_TROOPS;
		}

		return null;
	}
	
	/// <summary>
	/// Callers treat a null root as the scene not being loaded yet, and load it.
	/// </summary>
	public IScene GetSceneParent(SceneType scene)
	{
		switch (scene)
		{
			case SceneType.SceneTypeMap:	return SOLDERA.Map.Map.Instance;
			case SceneType.SceneTypeHQ:		return HQUI.GetInstance();
			case SceneType.SceneTypeTroops:	return TroopsUI.GetInstance();
		}
		
		return null;
	}
	
	public IScene GetCurrentSceneParent()
	{
		return this.GetSceneParent(this.currentScene);
	}
	
	public bool IsSceneAdditiveAsync(SceneType scene)
	{
		return (scene == SceneType.SceneTypeMap || scene == SceneType.SceneTypeHQ || scene == SceneType.SceneTypeTroops);
	}
	
	#endregion
	
	#region ON LEVEL LOADED
	/// <summary>
	/// Makes only the first setCommRoomData call after startup or Unload take effect.
	/// </summary>
	private bool commRoomGoToFunctionsReady;

	public void setCommRoomData(CommRoomGoToFunction goToCommRoom, CommRoomGoToFunction goToCurrentScene, CommRoomSnapshotFunction getSnapshot, CommRoomBossDialogManager commRoomBossDialogManager, CommRoomIntroDialogManager commRoomIntroDialogManager)
	{
		if (commRoomGoToFunctionsReady)
		{
			return;
		}

		this._goToCommRoom = goToCommRoom;
		this._goToCurrentScene = goToCurrentScene;
		this._getSnapshot = getSnapshot;
		this.commRoomBossDialogManager = commRoomBossDialogManager;
		this.commRoomIntroDialogManager = commRoomIntroDialogManager;

		commRoomGoToFunctionsReady = true;
	}
	#endregion

	/// <summary>
	/// Ignored while a load is running. LoadSceneSync or StartScene clears the guard. Before
	/// loading, all particle systems are ended and the map managers are cleaned.
	/// </summary>
	public void LoadScene(SceneType nextScene, bool pauseAtStartup = false)
	{
		if (_isLoading)
		{
			Debug.LogWarning("Already loading...");
			return;
		}
		
		_isLoading = true;
		Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTRL_PARTICLE_END_ALL_SYSTEMS");
		LevelHasLoaded = false;
		
		MapManagerProvider.CleanManagers();
		
		// The map or troop opening sound plays only outside the comm room and when
		// GoToCurrentScene did not force this load.
		if (!wasNotLoaded && CommRoom.instance != null && !CommRoom.instance.inCommRoom) {
			// don't play sound when app is launched
			if (nextScene == SceneType.SceneTypeMap) {
				SoundFxManager.Instance.PlaySound(SoundIds.OPEN_MAP);
			} else if (nextScene == SceneType.SceneTypeTroops) {
				SoundFxManager.Instance.PlaySound(SoundIds.OPEN_TROOP);
			}
		}
		
		if (IsSceneAdditiveAsync(nextScene))
		{
			LoadSceneAdditiveAsync(nextScene, pauseAtStartup);
		}
		else
		{
			LoadSceneSync(nextScene);
		}
	}
	
	/// <summary>
	/// GetSnapshot loads an unloaded scene paused. In that case GoToCurrentScene is queued to run
	/// when the scene reports ready. Otherwise the scene becomes current, paused, and is shown at
	/// once.
	/// </summary>
	public void GoToScene(SceneType sceneType)
	{
		this.GetSnapshot(sceneType);

		IScene sceneParent = this.GetSceneParent(sceneType);
		if (sceneParent == null)
		{
			this.endAsyncLoadingFunction = this.GoToCurrentScene;
			return;
		}

		this.SwitchScenes(sceneType, SceneState.SceneStatePause);

		GoToCurrentScene();
	}

	/// <summary>
	/// For example, a delay of 1 makes onOpened run 1.5 s after the switch.
	/// </summary>
	public void GoToCurrentScene(CommRoomGoToFunction onOpened, float delay = 0)
	{
		_onCurrentSceneOpened = onOpened;
		currentSceneCallbackDelay = delay;
		GoToCurrentScene();
	}

	/// <summary>
	/// Unloads the comm room intro screen textures if the intro flow flagged them. If no current
	/// scene is loaded (for example currentScene is None after Unload), it loads the map paused.
	/// Otherwise it runs the go-to delegate and schedules goToCurrentSceneEnded.
	/// </summary>
	public void GoToCurrentScene()
	{
		if (CommRoom.instance.RequiresIntroScreensUnload) {
			CommRoom.instance.RequiresIntroScreensUnload = false;
			StreamingAssetUtility.UnloadTaggedTextures("CommRoomScreens");
		}
		
		currentFlow = CommRoomFlow.None;
		if (GetCurrentSceneParent() == null)
		{
			wasNotLoaded = true;
			LoadScene(SceneType.SceneTypeMap, true);
		}
		else
		{
			_goToCurrentScene();
			Invoke("goToCurrentSceneEnded", 0.5f + currentSceneCallbackDelay);
			wasNotLoaded = false;
		}

		// The close sound plays only when an already loaded scene is shown from inside the comm
		// room.
		if (!wasNotLoaded && CommRoom.instance.inCommRoom) {
			// don't play sound when app is launched
			SoundFxManager.Instance.PlaySound(SoundIds.CLOSE_COM_ROOM);
		}
	}
	
	/// <summary>
	/// The popup opens from the comm room's opened callback, so it comes after the room is shown.
	/// </summary>
	public void OpenCommRoomPopup(PopupType popupType)
	{
		GoToCommRoom(delegate() {
			openPopup(popupType);
		});
	}

	/// <summary>
	/// Inside the comm room, the callback runs at once. Otherwise the current scene is paused, so
	/// one must be loaded, and the callback runs 0.5 s after the room delegate and open sound.
	/// </summary>
	public void GoToCommRoom(CommRoomGoToFunction onOpened = null) {
		_onCommRoomOpened = onOpened;
		if (CommRoom.instance.inCommRoom) {
			goToCommRoomEnded();
			return;
		}

		GetCurrentSceneParent().ChangeState(SceneState.SceneStatePause);
		
		_goToCommRoom();
		
		SoundFxManager.Instance.PlaySound(SoundIds.OPEN_COM_ROOM);
		Invoke("goToCommRoomEnded", 0.5f);
		
		TutorialPanel.Dispose(false);
	}
	
	/// <summary>
	/// Each flow opens the room with a callback that installs its dialog flow. Intro also marks the
	/// intro screens for unload on the next GoToCurrentScene. None opens nothing.
	/// </summary>
	public void GoToCommRoom(CommRoomFlow commRoomFlow)
	{
		currentFlow = commRoomFlow;
		
		
		if (commRoomFlow == CommRoomFlow.Intro) {
			GoToCommRoom(delegate() {
				commRoomIntroDialogManager.SetDialogFlow(new CommRoomIntroDialogFlow(commRoomIntroDialogManager));
				CommRoom.instance.RequiresIntroScreensUnload = true;
			});
		}
		
		if (commRoomFlow == CommRoomFlow.BossAppeared) {
			GoToCommRoom(delegate() {
				commRoomBossDialogManager.SetDialogFlow(new CommRoomBossAppearedDialogFlow(commRoomBossDialogManager));
			});
		}
		
		if (commRoomFlow == CommRoomFlow.BossEscaped) {
			GoToCommRoom(delegate() {
				commRoomBossDialogManager.SetDialogFlow(new CommRoomBossEscapedDialogFlow(commRoomBossDialogManager));
			});
		}
		
		if (commRoomFlow == CommRoomFlow.BossDied) {
			GoToCommRoom(delegate() {
				commRoomBossDialogManager.SetDialogFlow(new CommRoomBossKilledDialogFlow(commRoomBossDialogManager));
			});
		}
	}

	private void goToCommRoomEnded()
	{
		if (_onCommRoomOpened != null)
		{
			_onCommRoomOpened();
		}
	}
	
	/// <summary>
	/// Clearing the callback and delay makes a later plain GoToCurrentScene use no callback and the
	/// base 0.5 s.
	/// </summary>
	private void goToCurrentSceneEnded()
	{
		if (_onCurrentSceneOpened != null)
		{
			_onCurrentSceneOpened();
		}
		
		_onCurrentSceneOpened = null;
		currentSceneCallbackDelay = 0f;
		
		this.DispatchEvent("EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE");
	}
	
	/// <summary>
	/// For an unloaded scene it starts a paused load instead; sceneIsReadyCoroutine takes the
	/// snapshot later.
	/// </summary>
	public void GetSnapshot(SceneType sceneType)
	{
		IScene sceneParent = this.GetSceneParent(sceneType);
		if (sceneParent == null)
		{
			LoadScene(sceneType, true);
			return;
		}
		
		this._getSnapshot(sceneParent);
	}
	
	private void openPopup(PopupType popupType)
	{
		popupManager.OpenPopup(popupType);
	}
	
	/// <summary>
	/// A non-additive level load replaces the loaded scenes, so the cache is emptied and additive
	/// scenes will be loaded again.
	/// </summary>
	private void LoadSceneSync(SceneType nextScene)
	{
		additiveAsyncScenes.Clear();
		
		Application.LoadLevel(GetSceneLevel(nextScene));
		_isLoading = false;
	}

	/// <summary>
	/// True until the first ready scene queues GoToCurrentScene, which happens only if the launch
	/// command allows it.
	/// </summary>
	private bool goToFirstLoadedScene = true;
	private Dictionary<SceneType, IScene> additiveAsyncScenes = new Dictionary<SceneType, IScene>();
	
	/// <summary>
	/// A cached scene is started again without loading; otherwise a coroutine loads it.
	/// </summary>
	private void LoadSceneAdditiveAsync(SceneType nextScene, bool pauseAtStartup)
	{
		CommRoom.instance.ShowBottomRightLoader(true);
		
		if (!additiveAsyncScenes.ContainsKey(nextScene))
		{
			StartCoroutine(this.LoadSceneAdditiveAsyncCoroutine(nextScene, pauseAtStartup));
		}
		else
		{
			this.StartScene(nextScene, pauseAtStartup ? SceneState.SceneStatePause : SceneState.SceneStateActive);
		}
	}
	
	/// <summary>
	/// Polls the async load every frame. It then initializes the scene root, tags it with its type,
	/// caches it and starts it. One frame later it checks readiness, either calling sceneIsReady
	/// directly or waiting for the SCENE_IS_READY event.
	/// </summary>
	private IEnumerator LoadSceneAdditiveAsyncCoroutine(SceneType nextScene, bool pauseAtStartup)
	{
		AsyncOperation levelLoader = Application.LoadLevelAdditiveAsync(GetSceneName(nextScene));
		while (!levelLoader.isDone)
		{
			yield return null;
		}
		
		Scene nextSceneParent = (Scene) GetSceneParent(nextScene);
		if (nextSceneParent != null)
		{
			nextSceneParent.Initialize();
			nextSceneParent.SetSceneType(nextScene);
			
			if (!additiveAsyncScenes.ContainsKey(nextScene))
			{
				additiveAsyncScenes.Add(nextScene, nextSceneParent);
			}
			else
			{
				additiveAsyncScenes[nextScene] = nextSceneParent;
			}
			
			this.StartScene(nextScene, pauseAtStartup ? SceneState.SceneStatePause : SceneState.SceneStateActive);
			yield return null;

			if (nextSceneParent.sceneIsReady)
			{
				sceneIsReady();
			}
			else
			{
				nextSceneParent.AddEventListener("SCENE_IS_READY", sceneIsReady);
			}
		}
	}

	private delegate void EndAsyncLoadingFunction ();
	/// <summary>
	/// Runs after each ready scene's snapshot and is never cleared here, so it repeats on later
	/// ready events.
	/// </summary>
	private EndAsyncLoadingFunction endAsyncLoadingFunction;
	
	private void sceneIsReady()
	{
		StartCoroutine(sceneIsReadyCoroutine());
	}
	
	private IEnumerator sceneIsReadyCoroutine()
	{
		GetSnapshot(this.currentScene);
		yield return null;

		if (goToFirstLoadedScene && CmdLaunchOpenView.shouldGoToCurrentScene)
		{
			this.endAsyncLoadingFunction = GoToCurrentScene;
			this.goToFirstLoadedScene = false;
		}

		if (endAsyncLoadingFunction != null)
		{
			this.endAsyncLoadingFunction();
		}
	}

	/// <summary>
	/// The new scene must already be in additiveAsyncScenes, or the dictionary lookup throws; the
	/// previous root, if any, is deactivated.
	/// </summary>
	private void SwitchScenes(SceneType nextScene, SceneState nextSceneState = SceneState.SceneStateActive)
	{
		this.previousScene = this.currentScene;
		this.currentScene = nextScene;
		
		IScene scenePrevious = this.GetSceneParent(this.GetPreviousScene());
		IScene sceneCurrent = additiveAsyncScenes[nextScene];
		
		if (scenePrevious != null) scenePrevious.ChangeState(SceneState.SceneStateDeactive);
		sceneCurrent.ChangeState(nextSceneState);
	}
	
	/// <summary>
	/// Announces the load, hides the loader and ends the loading guard; LevelHasLoaded turns true
	/// 0.1 s later.
	/// </summary>
	private void StartScene(SceneType nextScene, SceneState nextSceneState)
	{
		this.SwitchScenes(nextScene, nextSceneState);

		this.DispatchEvent("EVT_COMM_ROOM_ADDITIVE_ASYNC_SCENE_LOADED");
		StartCoroutine(this.OnLevelWasLoaded(-1));
		
		CommRoom.instance.ShowBottomRightLoader(false);
		
		_isLoading = false;
	}
	
	private IEnumerator OnLevelWasLoaded(int level)
	{
		yield return new WaitForSeconds(0.1f);
		LevelHasLoaded = true;
	}
}
