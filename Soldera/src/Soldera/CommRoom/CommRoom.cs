/*
 * Runs the comm room view: its screens, the host portrait, the boss scene, camera positions, a
 * corner loader, the level-up widget and the switch between the comm room and the current game
 * scene. Awake finds and sets up the scene objects. _onPluginReady then builds the dialog managers
 * and passes goToCommRoom, goToCurrentScene and GetSnapshot to the SceneManager, so the
 * SceneManager starts each transition and CommRoom carries it out. Each transition does its
 * visible work at once and finishes after TransitionTime through Invoke, then dispatches a
 * completion event. The two dialog flow classes register listeners that call the CommRoom methods.
 * They then queue a scripted list of host lines, boss lines and events on the boss dialog manager.
 */
using UnityEngine;

using SOLDERA.UI;
using SOLDERA.Header;
using Soldera.Map.FpsCheck;
using Soldera.Map.Particles;
using SOLDERA.Map.Utils;
using Soldera.Console;
using SOLDERA.Sound;
using SOLDERA.Map.Sprite;
using Soldera.PopupManagement;



using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Users;

using Com.NordeVo.Localization;



namespace Soldera.CommRoom
{
    /// <summary>
    /// Singleton controller. instance is set in Awake and cleared in OnDestroy, so a reference kept
    /// by other code becomes stale once the object is destroyed.
    /// </summary>
    public class CommRoom : CorePluginScript, IGameInitProgressAware
    {
        /// <summary>
        /// Both the Invoke delay that ends each transition and the duration of the RV gift scale
        /// animation.
        /// </summary>
        public const float TransitionTime = 0.5f;
        public const string CommRoomScreensTag = "CommRoomScreens";
        public const string DefaultCameraPosition = "Intro01";
        /// <summary>
        /// Period of the loader tick. Each tick turns the loader by 60 degrees, so one full turn
        /// takes 6 × 0.1 = 0.6 seconds.
        /// </summary>
        private const float loaderInvokeRepeatFrequency = 0.1f;

        public static CommRoom instance { get; private set; }

        private Com.NordeVo.Core.Plugin __plugin;

        /// <summary>
        /// Reads Plugin.Instance on first access and caches it. While Instance is still null, every
        /// access reads it again.
        /// </summary>
        private Com.NordeVo.Core.Plugin _plugin
        {
            get
            {
                if (null != __plugin) return __plugin;
                return __plugin = Com.NordeVo.Core.Plugin.Instance;
            }
        }

        private Com.NordeVo.Localization.ILocalizer __localizer;

        /// <summary>
        /// The localizer is looked up among the plugin's game actors and cached once it is
        /// non-null. It goes through _plugin, so the plugin must exist by the time this is read.
        /// </summary>
        private Com.NordeVo.Localization.ILocalizer _localizer
        {
            get
            {
                if (__localizer != null) return __localizer;
                return __localizer = _plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
            }
        }

        public Vector2 hostBubblePosition = new Vector2(-300, -200);
        public Vector2 bossBubblePosition = new Vector2(300, -50);
        /// <summary>
        /// False from Awake until the end of _onPluginReady. It becomes true only after the dialog
        /// managers and SceneManager callbacks are in place.
        /// </summary>
        public bool isReady { get; private set; }
        public bool inCommRoom { get { return _inCommRoom; } }
        [HideInInspector]
        public InspectorTextureDictionary hostTextures = new InspectorTextureDictionary();
        [HideInInspector]
        public InspectorTextureDictionary screenTextures = new InspectorTextureDictionary();

        public const string CommRoomSnapshot = "CommRoomSnapshot";
        public bool RequiresIntroScreensUnload = false;
        /// <summary>
        /// Starts true. goToCommRoom sets it back to true at once, but endGoToCurrentScene sets it
        /// to false only after the TransitionTime delay, so it still reads true while leaving the
        /// room.
        /// </summary>
        private bool _inCommRoom = true;
        /// <summary>
        /// Static, so every instance shares it. It is created at screen size only when null, and
        /// OnDestroy does not clear it, so a later CommRoom reuses the same texture.
        /// </summary>
        public static RenderTexture snapshot;
        private SceneManager sceneManager;
        private Camera fxCamera;
        public CommRoomScreens commRoomScreens;
        private Material characterMaterial;
        private CameraMultiplePositions commRoomCameraManager;
        private BossSceneManager bossSceneManager;
        public CommRoomBossDialogManager BossDialogManager { get; private set; }

        private BossBubbleManager bossBubbleManager;
        private IntroBubbleManager introBubbleManager;
        private CommRoomIntroDialogManager introDialogManager;

        /// <summary>
        /// Fetches the character material here in case Awake has not run yet. It then loads the
        /// host texture asynchronously under the "DefaultTag" tag, and the texture is applied in
        /// _onHostTextureLoaded.
        /// </summary>
        public void SetHost(string hostId)
        {
            if (characterMaterial == null)
            {
                characterMaterial = transform.GetComponent<CommRoomScreens>().character.GetComponent<MeshRenderer>().sharedMaterial;
            }
            StreamingAssetUtility.LoadTextureAsync(hostTextures[hostId], true, _onHostTextureLoaded, "DefaultTag");
        }

        private void _onHostTextureLoaded(Texture2D texture)
        {
            // Assigns to the shared material, so every renderer that uses this material shows the
            // new host texture.
            characterMaterial.mainTexture = texture;
        }

        public IntroAnimatedTexture AnimatedTextureManager;
        public delegate void LevelUpAnimationOver();
        public LevelUpAnimationOver OnOverLevelUpAnimation;

        /// <summary>
        /// Forwards to the BossSceneManager found in Awake. Nothing is displayed until
        /// ShowBossScreen and ShowBoss are called.
        /// </summary>
        public void SetBoss(int bossIndex, BossSceneManager.BossStatus status)
        {
            bossSceneManager.SetBoss(bossIndex, status);
        }

        private IMusicManager musicManager
        {
            get { return MusicManager.Instance; }
        }

        public void DisplayIntro03_Message()
        {
            Debug.Log("DisplayIntro03_Message");
        }

        public Transform RV_Position;
        public Transform BottomRightLoader;
        private MeshRenderer BottomRightLoaderMeshRenderer;

        /// <summary>
        /// Expects a child named "FxCamera", a CommRoomScreens component, a scene object named
        /// "BossSceneManager" and an assigned BottomRightLoader. If any lookup fails, the next
        /// member access throws.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            StreamingAssetUtility.UnloadTaggedTextures("IntroOpening");

            instance = this;
            isReady = false;
            fxCamera = transform.Find("FxCamera").GetComponent<Camera>();
            fxCamera.enabled = false;

            if (commRoomScreens == null)
            {
                commRoomScreens = transform.GetComponent<CommRoomScreens>();
            }

            characterMaterial = commRoomScreens.character.GetComponent<MeshRenderer>().sharedMaterial;
            // Queue 4000 draws the character after geometry in the lower queues.
            characterMaterial.renderQueue = 4000;

            bossSceneManager = GameObject.Find("BossSceneManager").GetComponent<BossSceneManager>();
            // The boss scene stays inactive until ShowBossScreen turns it on. stopScreenManagers
            // turns it off again.
            bossSceneManager.gameObject.SetActive(false);

            commRoomCameraManager = commRoomScreens.camera.GetComponent<CameraMultiplePositions>();

            // X scales with the camera aspect so the loader stays in the corner on any width. At
            // 16:9 the aspect is about 1.78, giving x ≈ 0.444, y = -0.25, z = 1.
            BottomRightLoader.transform.localPosition = new Vector3(0.25f * commRoomScreens.camera.aspect, -0.25f, 1);
            BottomRightLoaderMeshRenderer = BottomRightLoader.GetComponent<MeshRenderer>();
            BottomRightLoaderMeshRenderer.material.renderQueue = 5000;
            // The loader draws at 5000 and its first child at 5001, so the child always renders
            // over the loader.
            BottomRightLoader.GetChild(0).GetComponent<MeshRenderer>().material.renderQueue = BottomRightLoaderMeshRenderer.material.renderQueue + 1;

            levelUpWidget = ((GameObject)GameObject.Instantiate(Resources.Load<GameObject>("MapFX/FX/LevelUpPanel"))).GetComponent<LevelUpWidget>();
            // Assigning transform.parent keeps the world transform, so the local scale is reset to
            // one on the next line.
            levelUpWidget.transform.parent = SOLDERA.Utility.NGUIUtility.GetInstance().GetRoot().transform;
            levelUpWidget.transform.localScale = Vector3.one;
            // The widget reports the end of its animation here, and the signal is passed on to
            // OnOverLevelUpAnimation when a handler is set.
            levelUpWidget.LevelUpEndedCallback = () =>
            {
                if (OnOverLevelUpAnimation != null)
                    OnOverLevelUpAnimation();
            };
        }

        private void FpsDataReceived(IEventData evt)
        {
            // This is a direct cast, so any other event type throws; only a null event reaches the
            // early return.
            FpsCheck.FpsCheckEvent fpsEvent = (FpsCheck.FpsCheckEvent)evt;
            if (fpsEvent == null) return;
            Debug.Log("FpsDataReceived ------------------");
            Debug.Log("Time: " + fpsEvent.SessionTime);
            Debug.Log("Frames: " + fpsEvent.SessionFrames);
            Debug.Log("Average FPS: " + fpsEvent.SessionAverageFps);
            Debug.Log("Median FPS: " + fpsEvent.SessionMedianFps);
        }

        /// <summary>
        /// Returning when the loader is already in the requested state keeps InvokeRepeating from
        /// stacking a second rotation timer. Outside the comm room, a show request hides the loader
        /// and stops the rotation instead.
        /// </summary>
        public void ShowBottomRightLoader(bool mode)
        {
			if ( BottomRightLoader.gameObject.activeSelf == mode ) return;
			
            if ( mode == true && _inCommRoom == false )
            {
                BottomRightLoader.gameObject.SetActive(false);
                CancelInvoke("rotateLoader");
                return;
            }

            BottomRightLoader.gameObject.SetActive(mode);
            if (mode)
                InvokeRepeating("rotateLoader", loaderInvokeRepeatFrequency, loaderInvokeRepeatFrequency);
            else
                CancelInvoke("rotateLoader");
        }

        private int rotationIndex = 0;

        private void rotateLoader()
        {
            // The index modulo 6 gives the steps 0..5, so the rotation jumps through 0, 60, 120,
            // 180, 240 and 300 degrees about Z and then wraps.
            BottomRightLoader.transform.localRotation = Quaternion.Euler(Vector3.forward * 60 * (rotationIndex++ % 6));
        }

        private void atlasUiReady(Texture2D uiTexture)
        {
            // Writes the texture into the atlas's sprite material, so every sprite that uses this
            // atlas shows the new texture.
            UIAtlas atlasUI = GameObject.Find("AtlasUI").GetComponent<UIAtlas>();

            if (atlasUI != null)
            {
                atlasUI.spriteMaterial.SetTexture("_MainTex", uiTexture);
            }
        }

        /// <summary>
        /// sceneManager is null if the plugin never became ready, hence the guard before removing
        /// the listener added in _onPluginReady.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            if (sceneManager != null)
            {
                sceneManager.RemoveEventListener("EVT_COMM_ROOM_ADDITIVE_ASYNC_SCENE_LOADED", sceneLoaded);
            }
            SolderaParticleSystemManager.destroy();
            BossDialogManager = null;
            introDialogManager = null;
            instance = null;
            commRoomScreens = null;
        }

        /// <summary>
        /// Empty implementations required by IGameInitProgressAware.
        /// </summary>
        public void OnGameInitStart() { }
        public void OnGameInitProgress(double progressionRatio) { }
        public void OnGameInitEnd() { }

        /// <summary>
        /// Must run after Awake, because it relies on the objects found there. Until it finishes,
        /// bossBubbleManager, BossDialogManager and sceneManager are null, and the methods that use
        /// them fail.
        /// </summary>
        protected override void _onPluginReady()
        {
            base._onPluginReady();

            // Starts the default theme only when no music is playing, so music that is already
            // playing keeps going.
            if (!musicManager.IsPlaying) musicManager.PlayTheme(SoundIds.DEFAULT_THEME_LOOP_1, 0, false, 1);

            if (snapshot == null) snapshot = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.Default);
            snapshot.Create();
            snapshot.name = CommRoomSnapshot;

            bossBubbleManager = new BossBubbleManager();
            // The boss dialog and the intro dialog each get their own bubble manager, and both
            // share the localizer.
            BossDialogManager = new CommRoomBossDialogManager(bossBubbleManager, _localizer);

            introBubbleManager = new IntroBubbleManager();
            introDialogManager = new CommRoomIntroDialogManager(introBubbleManager, _localizer);
            introDialogManager.UseCustomPosition = true;
            // The intro bubbles use a fixed position instead of the dialog manager's default.
            introDialogManager.CustomPosition = new Vector3(-350, -120, 0);

            sceneManager = SceneManager.GetInstance();
            sceneManager.AddEventListener("EVT_COMM_ROOM_ADDITIVE_ASYNC_SCENE_LOADED", sceneLoaded);
            // Gives the SceneManager the transition and snapshot callbacks together with the two
            // dialog managers. From here on the SceneManager drives goToCommRoom and
            // goToCurrentScene.
            sceneManager.setCommRoomData(
                goToCommRoom,
                goToCurrentScene,
                GetSnapshot,
                BossDialogManager,
                introDialogManager
            );

            isReady = true;

            SolderaConsoleMiscCommands.init();

            // Dispatched last, after isReady is true, so the tutorial check sees a fully wired
            // comm room.
            _plugin.FrontDispatcher.DispatchEvent("EVT_TUTO_CTRL_CHECK_CURRENT_INTRO_STEP");
        }

        private void TestPopup()
        {
            sceneManager.OpenCommRoomPopup(PopupType.DailyReward);
        }

        /// <summary>
        /// Always targets the bubble keyed "Host" on the boss bubble manager, so it needs
        /// _onPluginReady to have run first.
        /// </summary>
        public void RefreshComicBubble(
			string i_text, 
			bool forceDisappearBubble = false )
        {
            bossBubbleManager.RefreshText(
				"Host", 
				i_text, 
				forceDisappearBubble, 
				true );
        }

        public void DismissComicBubble()
        {
            bossBubbleManager.Dismiss("Host");
        }

        public void SetScreenTextureByNameEditor(string textureName)
        {
            SetScreenTextureByName(textureName, 0);
        }

        /// <summary>
        /// Loads the texture asynchronously under CommRoomScreensTag so that screen textures can be
        /// unloaded together by tag. The lambda carries imageQuality through to _onScreenLoaded,
        /// which ignores a null texture.
        /// </summary>
        public void SetScreenTextureByName(string textureName, float imageQuality = 0)
        {
            StreamingAssetUtility.LoadTextureAsync(
                screenTextures[textureName],
                true,
                ( Texture2D texture ) =>
                {
                    _onScreenLoaded(texture, imageQuality);
                }
                , CommRoomScreensTag
            );
        }

        /// <summary>
        /// Same load path as SetScreenTextureByName, but the result goes through the transition
        /// setter instead.
        /// </summary>
        public void SetScreenTextureTransitionByName(string textureName, float imageQuality = 0)
        {

            StreamingAssetUtility.LoadTextureAsync(
                screenTextures[textureName],
                true,
                ( Texture2D texture ) =>
                {
                    _onScreenTransitionLoaded(texture, imageQuality);
                }
                , CommRoomScreensTag
            );
        }

        private void _onScreenLoaded(Texture2D texture, float imageQuality = 0)
        {
            if (texture != null)
                SetScreenTexture(texture, imageQuality);
        }

        private void _onScreenTransitionLoaded(Texture2D texture, float imageQuality = 0)
        {
            if (texture != null)
                SetScreenTextureTransition(texture, imageQuality);
        }

        public void SetScreenQuality(float quality, float time = 0)
        {
            commRoomScreens.SetQuality(quality, time);
        }

        /// <summary>
        /// Deactivates the boss scene on every call. The animated texture is stopped only when
        /// asked, which lets a caller replace the screen image without shutting the animated
        /// texture down.
        /// </summary>
        private void stopScreenManagers(bool stopAnimatedTexture)
        {
            if (bossSceneManager != null)
            {
                bossSceneManager.gameObject.SetActive(false);
            }

            if (AnimatedTextureManager != null && stopAnimatedTexture)
            {
                AnimatedTextureManager.CurrentScene = IntroAnimatedTexture.Scene.None;
                AnimatedTextureManager.RenderTextureCamera.enabled = false;
            }
        }

        /// <summary>
        /// @brief Sets the screen texture directly.
        /// </summary>
        /// <param name="screenTexture">Screen texture.</param>
        public void SetScreenTexture(Texture screenTexture, float imageQuality = 0, bool stopAnimatedTexture = true)
        {
            stopScreenManagers(stopAnimatedTexture);

            if (commRoomScreens != null)
            {
                // Null when called after OnDestroy, which clears commRoomScreens.
                commRoomScreens.setScreenTexture(screenTexture, imageQuality);
            }
        }

        /// <summary>
        /// @brief Sets the screen texture with powered off on change.
        /// </summary>
        public void SetScreenTextureTransition(Texture screenTexture, float imageQuality = 0, bool stopAnimatedTexture = true)
        {
            stopScreenManagers(stopAnimatedTexture);

            if (commRoomScreens != null)
            {
                commRoomScreens.setScreenTextureTransition(screenTexture, imageQuality);
            }
        }

        /// <summary>
        /// @brief Sets the screen texture to a render texture.
        /// </summary>
        /// <param name="scene">Scene.</param>
        public void SetAnimatedScreenTexture(IntroAnimatedTexture.Scene scene)
        {
            // The only difference from the transition variant is which setter is installed as
            // changeSceneCallback. The render texture camera is enabled before the scene is
            // chosen.
            if (AnimatedTextureManager == null) return;

            AnimatedTextureManager.changeSceneCallback = SetScreenTexture;
            AnimatedTextureManager.RenderTextureCamera.enabled = true;
            AnimatedTextureManager.CurrentScene = scene;
        }

        /// <summary>
        /// @brief Sets the screen texture to a render texture and turns screen off/on.
        /// </summary>
        /// <param name="scene">Scene.</param>
        public void SetAnimatedScreenTextureTransition(IntroAnimatedTexture.Scene scene)
        {
            if (AnimatedTextureManager == null) return;

            AnimatedTextureManager.changeSceneCallback = SetScreenTextureTransition;
            AnimatedTextureManager.RenderTextureCamera.enabled = true;
            AnimatedTextureManager.CurrentScene = scene;
        }

        /// <summary>
        /// Writes to commRoomScreens directly instead of calling SetScreenTexture, because that
        /// path runs stopScreenManagers and would switch the boss scene straight back off.
        /// </summary>
        public void ShowBossScreen()
        {
            bossSceneManager.gameObject.SetActive(true);
            commRoomScreens.setScreenTexture(bossSceneManager.BossScenetexture, 0);
            commRoomScreens.BgColor = Color.black;
        }

        public void ShowBoss()
        {
            bossSceneManager.ShowBoss();
        }

        public void HideBoss()
        {
            bossSceneManager.HideBoss();
        }

        /// <summary>
        /// Delayed by TransitionTime so that the RV appears once the preceding transition is done.
        /// </summary>
        public void LoadIntroRV()
        {
            Invoke("loadIntroRV_Delayed", TransitionTime);
        }

        private void loadIntroRV_Delayed()
        {
            // The new instance starts at the interpolator's current value (zero at first) and
            // grows to one over TransitionTime. Update copies the value onto the transform while
            // it is animating.
            IntroRV = GameObject.Instantiate(Resources.Load<GameObject>("Intro/RV_Gift"));
            IntroRV.transform.parent = RV_Position;
            IntroRV.transform.localPosition = Vector3.zero;
            IntroRV.transform.localRotation = Quaternion.identity;
            IntroRV.transform.localScale = RV_scale.value;

            RV_scale.setTarget(Vector3.one, TransitionTime);
        }

        /// <summary>
        /// Shrinks the RV to zero. Only when that interpolation ends is the object destroyed and
        /// the loader shown.
        /// </summary>
        public void DestroyIntroRV()
        {
            RV_scale.setTarget(Vector3.zero, TransitionTime);
            RV_scale.interpolationEndedCallback = () =>
            {
                GameObject.Destroy(IntroRV);
                ShowLoader(true);
            };
        }

        private GameObject IntroRV;
        private LoaderOverlayItem loader;
        /// <summary>
        /// Starts at zero so that the first loadIntroRV_Delayed grows the RV from nothing.
        /// </summary>
        private Vector3_Interpolator RV_scale = new Vector3_Interpolator(Vector3.zero);

        /// <summary>
        /// Finds the loader once and caches it. If none exists in the scene, it logs and returns,
        /// and the search is tried again on the next call.
        /// </summary>
        public void ShowLoader(bool mode)
        {
            if (loader == null)
            {
                loader = GameObject.FindObjectOfType<LoaderOverlayItem>();
            }

            if (loader == null)
            {
                Debug.Log("NO LOADER FOUND");
                return;
            }

            loader.Show();
        }

        /// <summary>
        /// @brief Moves to a given camera
        /// </summary>
        /// <param name="cameraName">Camera name.</param>
        public void MoveToCamera(string cameraName)
        {
            commRoomCameraManager.MoveToCamera(cameraName);
        }

        private void sceneLoaded()
        {
        }

        private void delayedMapSnapshot()
        {
        }

        private void delayedMapSnapshotCallback()
        {
        }

        /// <summary>
        /// Renders the scene into the shared snapshot texture and puts it on the screens. A null
        /// scene leaves both unchanged.
        /// </summary>
        private void GetSnapshot(IScene scene)
        {
            if (scene != null)
            {
                scene.TakeSnapshot(snapshot);
                commRoomScreens.setScreenTexture(snapshot, 0);
            }
        }

        /// <summary>
        /// Hides the animated texture, the boss scene and the loader at once. After TransitionTime,
        /// endGoToCurrentScene hands control to the game scene.
        /// </summary>
        private void goToCurrentScene()
        {
            Invoke("endGoToCurrentScene", TransitionTime);

            if (null != AnimatedTextureManager)
                AnimatedTextureManager.gameObject.SetActive(false);
            commRoomScreens.setScreensForScene();
            bossSceneManager.gameObject.SetActive(false);
            if (loader != null)
                loader.Hide();
        }

        /// <summary>
        /// Turns off the comm room camera and stops screen updates, then reactivates the parent
        /// scene. The completion event is sent only after _inCommRoom is set to false.
        /// </summary>
        private void endGoToCurrentScene()
        {
            commRoomScreens.camera.enabled = false;
            IScene currentScene = sceneManager.GetCurrentSceneParent();
            if (currentScene != null)
            {
                currentScene.ChangeState(SceneState.SceneStateActive);
            }
            commRoomScreens.noUpdate = true;
            _inCommRoom = false;
            DispatchEvent("EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE");
        }

        /// <summary>
        /// Snapshots and pauses the current scene before the screens switch, so they show its last
        /// frame. With no current scene, the screens show whatever the snapshot last held.
        /// </summary>
        private void goToCommRoom()
        {
            Invoke("endGoToCommRoom", TransitionTime);

            MoveToCamera(DefaultCameraPosition);

            commRoomScreens.noUpdate = false;
            IScene currentScene = sceneManager.GetCurrentSceneParent();
            commRoomScreens.camera.enabled = true;

            if (currentScene != null)
            {
                GetSnapshot(currentScene);
                currentScene.ChangeState(SceneState.SceneStatePause);
                // The game header is disabled only when there was a scene to pause.
                HeaderManager.GetInstance().Enable(false);
            }
            commRoomScreens.setScreenTexture(snapshot, 0);
            commRoomScreens.setScreensForCommRoom();
            _inCommRoom = true;
        }

        /// <summary>
        /// Runs TransitionTime after goToCommRoom. It restores the animated texture that
        /// goToCurrentScene hid, then signals that the transition is done.
        /// </summary>
        private void endGoToCommRoom()
        {
            if (null != AnimatedTextureManager)
                AnimatedTextureManager.gameObject.SetActive(true);
            DispatchEvent("EVT_COMM_ROOM_DID_GO_TO_COMM_ROOM");
        }

        /// <summary>
        /// Chooses the direction from inCommRoom. During the delay after goToCurrentScene the flag
        /// is still true, so a toggle at that point starts another exit.
        /// </summary>
        private void switchMode()
        {
            if (inCommRoom)
            {
                goToCurrentScene();
            }
            else
            {
                goToCommRoom();
            }
        }

        /// <summary>
        /// Drives every interpolator with Time.time and advances the particles each frame. It also
        /// sends CTR_EVT_UPDATE to the controller every frame.
        /// </summary>
        private void Update()
        {
            AnimatedInterpolatorManager.update(Time.time);
            SolderaParticleSystemManager.update();

            if (RV_scale.isAnimated)
            {
                // IntroRV is only written while the scale animates, and that animation starts from
                // loadIntroRV_Delayed or DestroyIntroRV.
                IntroRV.transform.localScale = RV_scale.value;
            }

            Com.NordeVo.Core.Plugin.Instance.DispatchEventToController("CTR_EVT_UPDATE");
        }

        /// <summary>
        /// Sends a level XP event that adds 1 XP through the front dispatcher. Returns quietly when
        /// no dispatcher exists.
        /// </summary>
        private void DEV_AddXpTest()
        {
            IEventDispatcher Dispatcher = Com.NordeVo.Core.Plugin.Instance.FrontDispatcher;

            if (Dispatcher == null) return;
            UserLevelEvent evt = new UserLevelEvent();
            evt.AddedXp = 1;

            Dispatcher.DispatchEvent("EVT_CTR_ADD_LEVEL_XP", evt);
        }

        private LevelUpWidget levelUpWidget;
        /// <summary>
        /// Completion arrives through the LevelUpEndedCallback that Awake set, which fires
        /// OnOverLevelUpAnimation.
        /// </summary>
        public void PlayLevelUpAnimation()
        {
            levelUpWidget.Open();
            SoundFxManager.Instance.PlaySound(SoundIds.ANIM_LEVEL_UP);
        }

        /// <summary>
        /// Snapshots the current scene and then plays the effect. The scene camera is disabled
        /// until FullscreenAnimationCallback turns it back on.
        /// </summary>
        private void PlayFullscreenAnimation<T>() where T : FullScreenFX
        {
            T levelUpFx = FullScreenFX.GetFxManager<T>();
            if (levelUpFx != null)
            {
                IScene currentScene = sceneManager.GetCurrentSceneParent();

                Debug.Log("Level up in: " + currentScene.GetSceneType());

                currentScene.TakeSnapshot(snapshot);

                levelUpFx.play(FullscreenAnimationCallback);
                currentScene.GetSceneCamera().enabled = false;
            }
        }

        private void FullscreenAnimationCallback()
        {
            // Looks up the current parent scene again at callback time, so it re-enables whichever
            // scene is current then.
            sceneManager.GetCurrentSceneParent().GetSceneCamera().enabled = true;
            if (OnOverLevelUpAnimation != null)
                OnOverLevelUpAnimation();
        }
    }

    /// <summary>
    /// Event names shared by the SetEvent calls that queue steps and the AddEventListener calls
    /// that handle them.
    /// </summary>
    public class BossDialogEvent
    {
        public static readonly string EVT_BOSS_DIALOG_SHOW_BOSS_SCREEN = "EVT_BOSS_DIALOG_SHOW_BOSS_SCREEN";
        public static readonly string EVT_BOSS_DIALOG_SHOW_BOSS_NORMAL = "EVT_BOSS_DIALOG_SHOW_BOSS_NORMAL";
        public static readonly string EVT_BOSS_DIALOG_SHOW_BOSS_KILLED = "EVT_BOSS_DIALOG_SHOW_BOSS_KILLED";
        public static readonly string EVT_BOSS_DIALOG_CHANGE_CAMERA = "EVT_BOSS_DIALOG_CHANGE_CAMERA";
        public static readonly string EVT_BOSS_DIALOG_GOTO_MAP = "EVT_BOSS_DIALOG_GOTO_MAP";
    }

    /// <summary>
    /// Boss reveal script. Listeners are registered first, then the steps are queued in the order
    /// they play.
    /// </summary>
    public class CommRoomBossAppearedDialogFlow : CommRoomBossDialogFlow
    {
        public CommRoomBossAppearedDialogFlow(CommRoomBossDialogManager dialogManager)
            : base(dialogManager)
        {

        }

        public override void SetBossDialog()
        {
            dialogManager.AddEventListener(BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_SCREEN, commRoom.ShowBossScreen);
            dialogManager.AddEventListener(BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_NORMAL, () =>
           {
               // With no boss data the listener falls back to boss index 0, so the placeholder
               // script still shows a boss.
               if (bossProvider != null && bossProvider.CurrentBossData != null)
               {
                   commRoom.SetBoss(bossProvider.CurrentBossData.BossIndex, BossSceneManager.BossStatus.Normal);
                   commRoom.ShowBoss();
                   SoundFxManager.Instance.PlaySound(SoundIds.TAP_ZONE_BOSS);
               }
               else
               {
                   commRoom.SetBoss(0, BossSceneManager.BossStatus.Normal);
                   commRoom.ShowBoss();
                   SoundFxManager.Instance.PlaySound(SoundIds.TAP_ZONE_BOSS);
               }
           });
            dialogManager.AddEventListener(BossDialogEvent.EVT_BOSS_DIALOG_CHANGE_CAMERA, () =>
           {
               commRoom.MoveToCamera("Cam_Boss");
           });
            // Locks map input and centres on the boss territory before leaving the room. Once the
            // scene is back, it restarts the default theme, opens the scout popup for that
            // territory and unlocks input.
            dialogManager.AddEventListener(BossDialogEvent.EVT_BOSS_DIALOG_GOTO_MAP, () =>
           {
               sceneManager.GetSnapshot(sceneManager.GetCurrentScene());

               long bossTerrId = bossProvider.CurrentBossTerritoryId;
               MapController mapController = MapController.Instance;
               if (mapController != null)
               {
                   mapController.EnableInputs = false;
                   mapController.UnselectSelectedTerritory();
                   mapController.CenterOnTerritory(bossTerrId, true);
               }

               sceneManager.GoToCurrentScene(() =>
               {
                   if (mapController != null)
                   {
                       MusicManager.Instance.PlayTheme(SoundIds.DEFAULT_THEME_LOOP_1, 0, false, 1);
                       mapController.FlowUIManager.CreatePopupScoutFinish(_mapLogicProvider.GetTerritory(bossTerrId));
                       mapController.EnableInputs = true;
                   }
               }, 0f);
           });

            // Stored in the base class field and read by the script built below.
            bossData = bossProvider.CurrentBossData;

            // Fallback script with placeholder host and boss text, used when no boss is available.
            if (bossData == null)
            {
                Debug.Log("Boss data is null");
                bossDialogManager.SetHostDialog("No boss data was available", DialogTransition.Appear);
                bossDialogManager.SetBossDialog("Boss dialog test", 0);
                bossDialogManager.SetEvent(BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_SCREEN);
                bossDialogManager.SetEvent(BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_NORMAL);
                bossDialogManager.SetContinue(0);
                bossDialogManager.SetEvent(BossDialogEvent.EVT_BOSS_DIALOG_GOTO_MAP);
            }
            else
            {
                MusicManager.Instance.PlayTheme(SoundIds.ANIM_BOSS_REVEAL, 0, true, 1);
                bossDialogManager.SetEvent(BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_SCREEN);
                bossDialogManager.SetEvent(BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_NORMAL);
                bossDialogManager.SetHostDialog(bossData.GetLadyMessage(0), DialogTransition.Appear);
                bossDialogManager.SetContinue(0);
                bossDialogManager.SetEvent(BossDialogEvent.EVT_BOSS_DIALOG_CHANGE_CAMERA);
                bossDialogManager.SetBossDialog(bossData.BossSpeaking, 1);
                bossDialogManager.SetHostDialog(bossData.GetLadyMessage(1), DialogTransition.Appear);
                bossDialogManager.CloseDialog("Boss");
                bossDialogManager.ChangeContinueLabel(dialogManager.FINISH_LABEL);
                bossDialogManager.SetContinue(0);
                bossDialogManager.SetEvent(BossDialogEvent.EVT_BOSS_DIALOG_GOTO_MAP);
            }
        }
    }

    /// <summary>
    /// Escape script: the host line, a camera move, the boss reveal, then the map.
    /// </summary>
    public class CommRoomBossEscapedDialogFlow : CommRoomBossDialogFlow
    {
        public CommRoomBossEscapedDialogFlow(CommRoomBossDialogManager dialogManager)
            : base(dialogManager)
        {

        }

        public override void SetBossDialog()
        {
            dialogManager.AddEventListener(BossDialogEvent.EVT_BOSS_DIALOG_CHANGE_CAMERA, () =>
            {
                // The escape flow uses a different camera position than the appeared flow's
                // "Cam_Boss".
                commRoom.MoveToCamera("side left - soft");

            });
            dialogManager.AddEventListener(BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_SCREEN, commRoom.ShowBossScreen);
            dialogManager.AddEventListener(BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_NORMAL, () =>
           {
               if (bossProvider != null && bossProvider.CurrentBossData != null)
               {
                   commRoom.SetBoss(bossProvider.CurrentBossData.BossIndex, BossSceneManager.BossStatus.Normal);
                   commRoom.ShowBoss();
                   SoundFxManager.Instance.PlaySound(SoundIds.ANIM_BOSS_REVEAL);
               }
           });
            dialogManager.AddEventListener(BossDialogEvent.EVT_BOSS_DIALOG_GOTO_MAP, () =>
           {
               MapController mapController = MapController.Instance;
               if (mapController != null)
               {
                   mapController.EnableInputs = false;
               }

               sceneManager.GoToCurrentScene(() =>
               {
                   if (mapController != null)
                   {
                       mapController.EnableInputs = true;
                   }

                   // Sent only after the scene is back: first the boss destruction, then the
                   // launch flow with _evtLaunchFlow.
                   Com.NordeVo.Core.Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_ENEMY_CTRL_BOSS_DESTRUCTION_APPLY");
                   Com.NordeVo.Core.Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTRL_START_LAUNCH_FLOW", _evtLaunchFlow);
               }, 0f);
           });

            bossData = bossProvider.CurrentBossData;

            // Without boss data the script skips all dialog and goes straight to the map.
            if (bossData == null)
            {
                bossDialogManager.SetEvent(BossDialogEvent.EVT_BOSS_DIALOG_GOTO_MAP);
            }
            else
            {
                // The key is looked up with an English fallback, which is shown if no translation
                // is found.
                bossDialogManager.SetHostDialog(localizer.GetLocalizedText("COMM_ROOM_BOSS_DIALOG_GIRL_ESCAPED", "Damned! That guy escaped..."), DialogTransition.Appear);
                bossDialogManager.SetEvent(BossDialogEvent.EVT_BOSS_DIALOG_CHANGE_CAMERA);
                bossDialogManager.SetEvent(BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_SCREEN);
                bossDialogManager.SetEvent(BossDialogEvent.EVT_BOSS_DIALOG_SHOW_BOSS_NORMAL);
                bossDialogManager.SetContinue(0);
                bossDialogManager.SetEvent(BossDialogEvent.EVT_BOSS_DIALOG_GOTO_MAP);
            }
        }
    }
}
