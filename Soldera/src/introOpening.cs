/*
 * Runs the opening intro scene. Awake marks the intro as playing, sets up an optional localized
 * dialog, clears the music interlude mode and halves screen image quality on low-quality devices.
 * OnEnable records the start time, plays the opening jingle and starts the animation.
 * StartAnimation builds interpolators for the doors, logo, door light, camera and host; schedules
 * delayed music and dialog; preloads the first comm-room screen texture; and dispatches
 * CTR_EVT_START. Update feeds elapsed time to the interpolator manager, copies each animating
 * value onto its transform or material, and dispatches CTR_EVT_UPDATE every frame.
 */
using System.IO;
using Soldera.CommRoom;
using SOLDERA.Map.Sprite;
using SOLDERA.Sound;
using UnityEngine;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Localization;
using Com.NordeVo.Core;

public class introOpening : MonoBehaviourDispatcher
{

    #region Constants
	/// <summary>
	/// Dispatched to the controller from OnDestroy.
	/// </summary>
	public const string INTRO_OPENING_ENDED = "INTRO_OPENING_ENDED";
    /// <summary>
    /// Tag whose streamed textures are unloaded in OnDestroy.
    /// </summary>
    public const string IntroOpeningTag = "IntroOpening";
	#endregion
	
	#region Inspector visible
	[HideInInspector]
	public bool LoadCommRoomWhenDone = true;
	[HideInInspector]
	public bool showDefaultInspector = false;
	/// <summary>
	/// StartAnimation uses this as the delay, in seconds, before LoadDialog is invoked.
	/// </summary>
	[HideInInspector]
	public float loadCommRoomDelay = 12.0f;
	[HideInInspector]
	public float loadDialogDelay = 3.0f;
	
	/// <summary>
	/// The doors slide this far sideways, starting at doorSlideStart and lasting doorSlideEnd -
	/// doorSlideStart; with the defaults the move starts at 1 s and lasts 2 s.
	/// </summary>
	[HideInInspector]
	public float doorSlideValue = 0.75f;
	[HideInInspector]
	public float doorSlideStart = 1.0f;
	[HideInInspector]
	public float doorSlideEnd = 3.0f;
	public Transform leftDoor;
	private Vector3 leftDoorInitialPosition;
	private Vector3_Interpolator leftDoorPosition;
	public Transform rightDoor;
	private Vector3 rightDoorInitialPosition;
	private Vector3_Interpolator rightDoorPosition;
	
	[HideInInspector]
	public float logoStart = 0.5f;
	[HideInInspector]
	public float logoEnd = 1.0f;
	public Transform logo;
	private Vector3 logoInitialPosition;
	private Vector3_Interpolator logoPosition;
	/// <summary>
	/// init puts the logo at z = -logoDistance, and the animation moves it forward by the same
	/// distance, so it ends at (0.5, 0.01, 0).
	/// </summary>
	[HideInInspector]
	public float logoDistance;
	
	public Transform doorLightFX;
	private FloatInterpolator doorLightFxStrength;
	private FloatInterpolator doorLightFxFade;
	private MeshRenderer doorLightFxRenderer;

	[HideInInspector]
	public float cameraStart = 0.5f;
	[HideInInspector]
	public float cameraEnd = 10.0f;
	public Transform camera;
	public Transform cameraInitialPosition;
	public Transform cameraFinalPosition;
	/// <summary>
	/// Easing curve shared by camera position, camera rotation and host movement.
	/// </summary>
	[HideInInspector]
	public AnimationCurve cameraProgression;
	private Vector3_Interpolator cameraPosition;
	private Vector3_Interpolator cameraRotation;
	
	public Transform host;
	public Transform hostFinalPosition;
	private Vector3_Interpolator hostPosition;
	
	private CommRoomIntroDialogManager dialogManager;
	private bool useDialog = false;
	private ILocalizer localiser;
	
	public IntroAnimatedTexture animatedTextureManager;
	public MeshRenderer screensRenderer;
	#endregion
	/// <summary>
	/// Sum of frame delta times since StartAnimation reset it to zero.
	/// </summary>
	static public float Timer { get; private set; }

	/// <summary>
	/// True from Awake until OnDestroy.
	/// </summary>
	static public bool IsIntroOpening { get; private set; }

	#region Timing
	/// <summary>
	/// Time.time at the latest OnEnable or StartAnimation; Update passes the elapsed time since
	/// then to the interpolator manager.
	/// </summary>
	private float startTime = 0.0f;
	#endregion

        public override void Awake ()
        {
            base.Awake ();
            
            IsIntroOpening = true;
            
            // The dialog is used only when a localizer actor exists; otherwise LoadDialog, which
            // needs dialogManager, is never scheduled.
            localiser = Plugin.Instance.GetGameActor<ILocalizer> ();
            useDialog = (localiser != null);
            if (useDialog) {
                dialogManager = new CommRoomIntroDialogManager (new SOLDERA.UI.IntroBubbleManager (), Plugin.Instance.GetGameActor<ILocalizer> ());
                dialogManager.UseCustomPosition = true;
                dialogManager.CustomPosition = new Vector3 (-350.0f, -120.0f, 0.0f);
            }

            if (MusicManager.Instance != null) {
                MusicManager.Instance.SetInterludeMode (SOLDERA.Sound.MusicInterludeMode.NONE);
            }

            // Sets the door and logo start positions, which the StartAnimation call from OnEnable
            // reads.
            init ();
        
            if (null != animatedTextureManager) {
                animatedTextureManager.CurrentScene = IntroAnimatedTexture.Scene.Globe;
            }
        
            // On low quality the screens renderer must be assigned, since its material is written
            // here.
            if (QualityManager.IsLowQuality ()) {
                screensRenderer.material.SetFloat ("_ImageQuality", 0.5f);
            }
        }
	
	void Start ()
	{
            // Points the animated texture manager at the screens renderer and shows its texture
            // there.
            if (null != animatedTextureManager) {
                animatedTextureManager.TargetMeshRenderer = screensRenderer;
			
                animatedTextureManager.TargetMeshRenderer.material.mainTexture = animatedTextureManager.AnimatedTexture;
            }
	}

        public override void OnDestroy ()
        {
            // The intro flag is cleared and its textures and interpolators are released before the
            // controller is told the intro ended and to stop and collect.
            base.OnDestroy ();
            
            IsIntroOpening = false;

            StreamingAssetUtility.UnloadTaggedTextures (IntroOpeningTag);
            
            AnimatedInterpolatorManager.unregisterAllAnimatedInterpolators ();
            
            Plugin.Instance.DispatchEventToController (INTRO_OPENING_ENDED);

            Plugin.Instance.DispatchEventToController ("CTR_EVT_STOP_AND_COLLECT");
        }
	
	/// <summary>
	/// The door and logo start positions are fixed values rather than read from the transforms;
	/// only the logo depth comes from logoDistance.
	/// </summary>
	public void init()
	{
		leftDoorInitialPosition = new Vector3(-1.0f, 1.0f, -5.0f);
		rightDoorInitialPosition = new Vector3(1.0f, 1.0f, -5.0f);
		logoInitialPosition = new Vector3(0.5f, 0.01f, -logoDistance);
	}
	
	void OnEnable ()
	{
		startTime = Time.time;

		playOpenningSound();

		StartAnimation();
	}
	
	
	private void playOpenningSound()
	{
		if (SoundFxManager.Instance != null)
		{
			SoundFxManager.Instance.PlaySound(SoundIds.OPENNING_JINGLE);
		}
	}

	private void playScreensSound()
	{
		if (SoundFxManager.Instance != null)
		{
			SoundFxManager.Instance.PlaySound(SoundIds.SCREENS);
		}
	}

	private void startMusic()
	{
		if (MusicManager.Instance != null)
		{
			MusicManager.Instance.PlayTheme(SoundIds.DEFAULT_THEME_LOOP_1, 0.0f, false, 1.0f);
		}
    }
    
    private void playLogoSound()
    {
    }

	public void StartAnimation()
	{
		startTime = Time.time;

		// Drops delayed calls still pending from an earlier run, so a restart does not start music
		// or the dialog twice.
		CancelInvoke();
        
        
		Invoke("playLogoSound", 0.2f);
		Invoke("startMusic", 2.0f);
		if(useDialog)
		{
			Invoke("LoadDialog", loadCommRoomDelay);
		}
		// The renderer is looked up once and re-enabled on each run, because the fade's end
		// callback disables it.
		if (doorLightFxRenderer == null)
		{
			doorLightFxRenderer = doorLightFX.GetComponent<MeshRenderer>();
		}
		doorLightFxRenderer.enabled = true;
		

		Timer = 0.0f;
		leftDoorPosition = new Vector3_Interpolator(leftDoorInitialPosition);
		leftDoorPosition.setTarget(leftDoorInitialPosition + Vector3.left * doorSlideValue, doorSlideEnd - doorSlideStart, doorSlideStart);
		rightDoorPosition = new Vector3_Interpolator(rightDoorInitialPosition);
		rightDoorPosition.setTarget(rightDoorInitialPosition + Vector3.right * doorSlideValue, doorSlideEnd - doorSlideStart, doorSlideStart);
		
		logoPosition = new Vector3_Interpolator(logoInitialPosition);
		logoPosition.setTarget(logoInitialPosition + Vector3.forward * logoDistance, logoEnd - logoStart, logoStart);
		
		doorLightFxStrength = new FloatInterpolator(0.0f);
		// The light strength ramps from 0 to 1 over 0.25 s, starting 0.5 s before the doors move.
		// The fade then runs from 1 to 0 over 0.25 s, starting 0.25 s before. With doorSlideStart
		// 1.0, that is 0.5–0.75 s, then 0.75–1.0 s.
		doorLightFxStrength.setTarget(1.0f, 0.25f, doorSlideStart - 0.5f, AnimatedInterpolationMode.Linear);
		doorLightFxFade = new FloatInterpolator(1.0f);
		doorLightFxFade.setTarget(0.0f, 0.25f, doorSlideStart - 0.25f, AnimatedInterpolationMode.Linear);
		doorLightFxFade.interpolationEndedCallback = delegate() {
			doorLightFxRenderer.enabled = false;
		};
		
		// Camera position and rotation share the duration cameraEnd - cameraStart (9.5 s with the
		// defaults) and both start at cameraStart.
		cameraPosition = new Vector3_Interpolator(cameraInitialPosition.position);
		cameraPosition.setTarget(cameraFinalPosition.position, cameraEnd - cameraStart, cameraStart, cameraProgression);
		cameraRotation = new Vector3_Interpolator(cameraInitialPosition.rotation.eulerAngles);
		cameraRotation.setTarget(cameraFinalPosition.rotation.eulerAngles, cameraEnd - cameraStart, cameraStart, cameraProgression);
		
		// The host starts 3 s after the camera and ends when it does: with the defaults it starts
		// at 0.5 + 3 = 3.5 s and lasts 9.5 - 3 = 6.5 s, so both finish at 10 s.
		float hostAnimationOffset = 3.0f;
		hostPosition = new Vector3_Interpolator(host.transform.position);
		hostPosition.setTarget(hostFinalPosition.transform.position, cameraEnd - cameraStart - hostAnimationOffset, cameraStart + hostAnimationOffset, cameraProgression);
		
		// Preload the first communication intro screen image.
		StreamingAssetUtility.LoadTextureAsync(
			"Preload/Intro/intro_01.jpg", 
			true, 
			(Texture2D image) => {
				Debug.Log("Preloaded intro01");
			},
			"CommRoomScreens");
		
		Plugin.Instance.DispatchEventToController("CTR_EVT_START");		
	}
	
	
	void LoadCommRoom()
	{
		SceneManager.GetInstance().LoadScene(SceneType.SceneTypeCommRoom, false);
		
		Debug.Break();
    }
    
    private void LoadDialog()
    {
        dialogManager.SetDialogFlow(new IntroDialogFlow(dialogManager));
	}

    void Update()
    {
        // The interpolators run on wall-clock time since startTime, not on the accumulated Timer.
        update (Time.time - startTime, Time.deltaTime);

        Plugin.Instance.DispatchEventToController("CTR_EVT_UPDATE");
    }
	
	public void update(float timer, float deltaTime)
	{
		// Advances the interpolators with the elapsed time before their values are read below.
		AnimatedInterpolatorManager.update(timer);
		
		Timer += deltaTime;
		// Each value is copied only while its interpolator is animating, so a transform keeps the
		// last value written to it.
		if (leftDoorPosition.isAnimated)
		{
			leftDoor.position = leftDoorPosition.value;
		}
		if (rightDoorPosition.isAnimated)
		{
			rightDoor.position = rightDoorPosition.value;
		}
		if (doorLightFxStrength.isAnimated)
		{
			// Writes to sharedMaterial, so every renderer using that material sees the change.
			doorLightFxRenderer.sharedMaterial.SetFloat("_Strength", doorLightFxStrength.value);
		}
		if (doorLightFxFade.isAnimated)
		{
			doorLightFxRenderer.sharedMaterial.SetFloat("_Fade", doorLightFxFade.value);
		}
		
		if (logoPosition.isAnimated)
		{
			logo.localPosition = logoPosition.value;
		}
		
		if (cameraPosition.isAnimated)
		{
			camera.position = cameraPosition.value;
		}
		if (cameraRotation.isAnimated)
		{
			// The Euler interpolator supplies only its normalized progress; the rotation itself is
			// a quaternion Lerp between the two marker rotations, which avoids interpolating raw
			// Euler angles across the 0/360 wrap.
			camera.rotation = Quaternion.Lerp(cameraInitialPosition.rotation, cameraFinalPosition.rotation, cameraRotation.normalizedTime);
		}
		
		if (hostPosition.isAnimated)
		{
			host.transform.position = hostPosition.value;
		}
		
	}

	// Implementation of the dialog logic of the intro
	private class IntroDialogFlow : CommRoomDialogFlow
	{
		private CommRoomIntroDialogManager introDialogManager;

		public IntroDialogFlow(CommRoomIntroDialogManager dialogManager) : base(dialogManager)
		{
			this.introDialogManager = dialogManager;
		}
		
		/// <summary>
		/// Logs the tutorial launch analytics event, shows the localized welcome line as the host
		/// dialog with a built-in fallback text, and loads the comm room from the dialog manager's
		/// callback.
		/// </summary>
		public override void SetDialog ()
		{
			Analytics.AnalyticsEventData clientEventData = Analytics.AnalyticsEventData.Create(AnalyticsClientTutoLinEventType.TUTO_LIN_EVENT_LAUNCH.ToString());
			
			Analytics.AnalyticsEvent analyticsEvt = new Analytics.AnalyticsEvent();
			analyticsEvt.EventData = clientEventData;
			analyticsEvt.SenderType = Analytics.AnalyticsSenderType.Unity;
			
			Plugin.Instance.FrontDispatcher.DispatchEvent("LOG_EVENT", analyticsEvt);
			
			introDialogManager.SetHostDialog(localizer.GetLocalizedText("COMM_ROOM_INTRO_OPENING_DIALOG", "Welcome and thank you for downloading our app.\nWith your help we will be able to fight the Zombies that are causing the destruction of humanity."), DialogTransition.Appear);
			introDialogManager.SetContinue(0.0f);
			introDialogManager.SetCallback (delegate() {		
				SceneManager.Instance.LoadScene(SceneType.SceneTypeCommRoom, false);
			}, 0.0f);
		}
	}
}
