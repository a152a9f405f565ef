using UnityEngine;
using System;
using System.Collections.Generic;
using SOLDERA.Map;
using SOLDERA.Map.Managers;
using SOLDERA.Map.Sprite;
using SOLDERA.UI;
using FightAnimationSystem;
using FightAnimationSystem_FAKE_DATA;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Fight;
using Troops;
using SOLDERA.Sound;
using SOLDERA.Map.UI;
using SOLDERA.Tutorial;
using Com.NordeVo.Calls.Dto;
using TutorialId = SOLDERA.Tutorial.TutorialId;
using EnemyType = Troops.EnemyType;

public class FightAnimation04 : MonoBehaviourDispatcher, IFightAnimation
{
	public const string FightAnimation_TutorialPause = "FightAnimation_TutorialPause";

	private bool _bTutoPaused = false;
	public Camera spriteCamera;
	public UIAtlas atlas;
	public Material spriteMaterial;
	public GameObject vs;
	MeshRenderer vsMeshRenderer;
	ColorInterpolator vsColor;
	public GameObject loader;
	MeshRenderer loaderMeshRenderer;

	FA_SpriteManager spriteManager;

	FightAnimationCharacters characters;

	FA_Fight_FAKE_DATA fakeFight;

	Transform background;
	Material backgroundMaterial;

	int rotationIndex;

	GameObject skipPanel;
	Rect skipRect;

	bool useFakeData = false;

	const float vsAnimationTime = 0.25f;
	const float vsAnimationDelay = 0.25f;
	const float vsDuration = 1.0f;
	const float loaderInvokeRepeatFrequency = 0.1f;

	static readonly Color hiddenColor = new Color(1, 1, 1, 0);
	static readonly Vector3 vsStartScaleValue = Vector3.one * 24.0f;
	static readonly Vector3 vsEndScaleValue = Vector3.one * 4.0f;

	Vector3_Interpolator vsScale = new Vector3_Interpolator(vsStartScaleValue);

	FloatInterpolator backgroundTransition = new FloatInterpolator(1.0f);

	Boss.IZombieBossProvider bossProvider;

	#region IFightAnimation

	public bool PreventSkipButton { get; set; }

	public bool Paused
	{
		get { return characters.Paused; }
		private set
		{
			characters.Paused = value;
			FA_SpriteAnimation<FA_Sprite>.Paused = value;
		}
	}

	public void InitFight( SOLDERA.Map.ITerritory fightTerritory )
	{
		if ( fightTerritory == null ) Debug.LogError( "InitFight: fightTerritory is null" );
		else
		{
			if ( fightTerritory.Army == null ) Debug.LogError( "InitFight: fightTerritory.Army is null" );
			if ( fightTerritory.Enemy == null ) Debug.LogError( "InitFight: fightTerritory.Enemy is null" );
			else if ( fightTerritory.Enemy.Army == null ) Debug.LogError( "InitFight: fightTerritory.Enemy.Army is null" );
		}

		if ( bossProvider == null ) Debug.LogError( "InitFight: bossProvider is null" );

		InitFight( fightTerritory.Army.GetUnitsAsList(),
		           fightTerritory.Enemy.Army,
		           fightTerritory.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS ? bossProvider.CurrentBossData : null );
	}

	public void InitFight( SOLDERA.Map.ITerritory fightTerritory, SOLDERA.Map.ITaskInstant task )
	{
		if ( fightTerritory == null ) Debug.LogError( "InitFight: fightTerritory is null" );
		else if ( fightTerritory.Army == null ) Debug.LogError( "InitFight: fightTerritory.Army is null" );

		if ( task == null ) Debug.LogError( "InitFight: task is null" );
		else if ( task.TaskArmy == null ) Debug.LogError( "InitFight: task.TaskArmy is null" );

		InitFight( fightTerritory.Army.GetUnitsAsList(), task.TaskArmy, null );
	}

	public void InitFight( List<ITroopUnit> allies, ITroopArmy enemies, IZombieBossData zombieBoss )
	{
		if ( allies == null ) Debug.LogError( "InitFight: allies is null" );
		if ( enemies == null ) Debug.LogError( "InitFight: enemies is null" );

		backgroundTransition.setTarget( 0, vsAnimationTime );
		backgroundTransition.interpolationEndedCallback = null;
		enableMap( false );
		characters.PrepareFight( allies, enemies, zombieBoss );

		vsMeshRenderer.enabled = true;
		showVs( true );

		loader.transform.localPosition = new Vector3( 5 * spriteCamera.aspect - 1.25f, -3.75f, 0 );
		showLoader( true );

		IsRendered = true;
	}

	Plugin __plugin;
	Plugin _plugin { get { return __plugin == null ? __plugin = Plugin.Instance : __plugin; } }

	ITutorialProvider __tutoProvider;
	ITutorialProvider _tutoProvider { get { return __tutoProvider == null ? __tutoProvider = _plugin.GetGameActor<ITutorialProvider>() : __tutoProvider; } }

	PopupFightResult _popupFightResult;
	PopupFightResult popupFightResult {
		get {
			if ( _popupFightResult == null )
			{
				_popupFightResult = PopupManager.GetInstance().GetPopup<PopupFightResult>();

				if ( QualityManager.IsLowQuality () && _popupFightResult != null ) {
					_popupFightResult.glow.gameObject.SetActive( false );
				}
			}

			return _popupFightResult;
		}
	}

	bool popupFightWasHidden;

	public void StartFight( IFight fight )
	{
		characters.Start( fight );

		if ( false == _tutoProvider.LinearIsComplete && _tutoProvider.LinearCurrentStep.Type == TutorialsLinearStepType.FIGHT_ANIMATION_PAUSE )
		{
			_bTutoPaused = true;
			_tutoProvider.AddEventListener( "EVT_TUTO_LINEAR_ON_STEP_CHANGED", _cancelPause );
			characters.AddTutorialPause( _onReadyToPause );
		}

		showLoader( false );

		if ( popupFightResult != null ) {
			NGUITools.SetLayer( popupFightResult.gameObject, LayerMask.NameToLayer( "Default" ) );
			popupFightWasHidden = true;
		}
	}

	void _onReadyToPause()
	{
		Paused = _bTutoPaused;
	}

	void _cancelPause()
	{
		_tutoProvider.RemoveEventListener( "EVT_TUTO_LINEAR_ON_STEP_CHANGED", _cancelPause );

		if ( Paused )
		{
			Paused = false;
		}

		_bTutoPaused = false;
	}

	public void SkipFight()
	{
		spriteManager.RemoveAllAnimations();
		characters.Skip();

		showLoader( false );
		showVs( false );

		SoundFxManager.Instance.PlaySound(SoundIds.CLOSE_FIGHT);

		Invoke( "delayedFightEnd", 2 );
	}

	#endregion

	void showLoader( bool mode )
	{
		if ( loaderMeshRenderer == null )
		{
			CancelInvoke( "rotateLoader" );
			Debug.LogError( "FightAnimation04: loaderMeshRenderer was null" );
			return;
		}
		
		loaderMeshRenderer.enabled = mode;

		if ( mode ) InvokeRepeating( "rotateLoader", loaderInvokeRepeatFrequency, loaderInvokeRepeatFrequency );
		else CancelInvoke( "rotateLoader" );
	}

	void showVs( bool mode )
	{
		if ( mode )
		{
			vsScale.setTarget( vsEndScaleValue, vsAnimationTime, vsAnimationDelay );
			vsColor.setTarget( Color.white, vsAnimationTime, vsAnimationDelay, AnimatedInterpolationMode.EaseInOut );
			vsColor.interpolationEndedCallback = delegate()
			{
				showVs( false );
			};
		}
		else
		{
			vsScale.setTarget( vsStartScaleValue, vsAnimationTime, vsDuration );
			vsColor.setTarget( hiddenColor, vsAnimationTime, vsDuration, AnimatedInterpolationMode.EaseInOut );
			vsColor.interpolationEndedCallback = delegate()
			{
				vsMeshRenderer.enabled = false;
				vsColor.interpolationEndedCallback = null;
			};
		}
	}

	void rotateLoader()
	{
		if ( loader != null ) loader.transform.rotation = Quaternion.Euler( Vector3.forward * 60 * ( rotationIndex++ % 6 ) );
	}

	MeshRenderer meshRenderer;

	public bool IsRendered { get { return meshRenderer.enabled; } set { background.gameObject.SetActive( value ); meshRenderer.enabled = value; } }

	public override void Awake()
	{
		base.Awake();

		float backgroundWidthRatio = 1;

		if ( spriteCamera == null )
		{
			spriteCamera = SOLDERA.Utility.NGUIUtility.GetInstance().GetCamera();
			transform.localScale = Vector3.one * 0.2F;
			backgroundWidthRatio = 5;
		}

		bossProvider = Plugin.Instance.GetGameActor<Boss.IZombieBossProvider>();

		characters = new FightAnimationCharacters( spriteCamera.orthographicSize * spriteCamera.aspect / transform.localScale.y );

		background = transform.Find( "Background" );
		background.localScale = new Vector3( spriteCamera.aspect, 1, 0 ) * spriteCamera.orthographicSize * 2 * backgroundWidthRatio;
		backgroundMaterial = background.gameObject.GetComponent<MeshRenderer>().material;
		backgroundMaterial.SetFloat( "_Transition", 1 );
		backgroundMaterial.renderQueue = 5000;

		spriteMaterial.renderQueue = 6000;
		spriteMaterial.mainTexture = StreamingAssetUtility.LoadTexture( "Preload/Atlas/AtlasCharacter.png", true );

		spriteManager = new FA_SpriteManager( gameObject, atlas, spriteMaterial );

		characters.endCallback = delegate()
		{
			delayedFightEnd();
		};

		skipPanel = Instantiate( Resources.Load<GameObject>( "MapFX/FightAnimation/FightAnimationPanel" ) ) as GameObject;
		UIButton skipButton = skipPanel.transform.GetChild( 0 ).GetComponent<UIButton>();
		skipButton.transform.GetChild( 0 ).GetComponent<UILabel>().text = Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>().GetLocalizedText( "LABEL_SKIP", "SKIP" );
		skipPanel.SetActive( false );
		SOLDERA.Utility.NGUIUtility.GetInstance().RelateParentChild( SOLDERA.Utility.NGUIUtility.GetInstance().GetRoot().transform, skipPanel.transform );
		skipPanel.transform.localPosition = Vector3.back * 750;
		skipPanel.transform.localScale = Vector3.one;

		float pixelsPerUnit = Screen.height / 720F;
		UISprite skipSprite = skipPanel.transform.GetChild( 0 ).GetComponent<UISprite>();
		skipRect = new Rect();
		skipRect.center = new Vector2( ( Screen.width - skipSprite.width ) / 2 + skipButton.transform.localPosition.x, ( Screen.height - skipSprite.height ) / 2 + skipButton.transform.localPosition.y * pixelsPerUnit );
		skipRect.width = skipSprite.width;
		skipRect.height = skipSprite.height * pixelsPerUnit;

		meshRenderer = GetComponent<MeshRenderer>();
		IsRendered = false;

		vsMeshRenderer = vs.GetComponent<MeshRenderer>();
		vsMeshRenderer.enabled = false;
		vsMeshRenderer.material.color = hiddenColor;
		vsMeshRenderer.material.renderQueue = 6500;
		vsColor = new ColorInterpolator( hiddenColor );

		loaderMeshRenderer = loader.GetComponent<MeshRenderer>();
		loaderMeshRenderer.enabled = false;
		loaderMeshRenderer.material.renderQueue = 6600;

		if ( true == useFakeData ) Invoke( "startFakeFight", 2 );
	}

	public void Pause( bool mode )
	{
		Paused = mode;
		vsScale.IsPaused = backgroundTransition.IsPaused = vsColor.IsPaused = mode;
	}

	void Update()
	{
		#if ( UNITY_EDITOR || UNITY_STANDALONE_WIN ) && DEBUG
		if ( Input.GetKeyDown( KeyCode.P ) ) Pause( !Paused );
		#endif

		if ( false == IsRendered ) return;
		if ( Paused ) return;

		if ( vsColor.isAnimated ) vsMeshRenderer.material.color = vsColor.value;
		if ( vsScale.isAnimated ) vs.transform.localScale = vsScale.value;
		if ( backgroundTransition.isAnimated ) backgroundMaterial.SetFloat( "_Transition", backgroundTransition.value );

		characters.Update();
		spriteManager.Update();

		bool tuto = TutorialPanel.IsTutorial( TutorialId.TUT_LINEAR_MAIN );

		if ( false == tuto && characters.CanSkip && Input.GetMouseButtonDown( 0 ) && skipRect.Contains( Input.mousePosition ) ) SkipFight();

		if ( !PreventSkipButton )
		{
			if ( characters.CanSkip && skipPanel.activeSelf == false ) skipPanel.SetActive( !tuto );
			else if ( !characters.CanSkip && skipPanel.activeSelf ) skipPanel.SetActive( false );
		}
	}

	public override void OnDestroy()
	{
		spriteManager.Dispose();
		base.OnDestroy();

		bossProvider = null;
	}

	void startFakeFight()
	{
		StartFight( FightAnimationFakeDataUtils.createFakeFight() );
	}

	void enableMap( bool mode )
	{
		MapController.Instance.EnableInputs = mode;
		MapManagerProvider.MapUIManager.EnableMapUI = mode;

		if ( mode == false ) 
		{
			Map.Instance.TakeSnapshot( Soldera.CommRoom.CommRoom.snapshot );
			backgroundMaterial.SetTexture( "_MapTex", Soldera.CommRoom.CommRoom.snapshot );
		}

		Map.Instance.getLayer<MapLayerTerritoryIslands>().PreventRebuild = !mode;
		Plugin.Instance.DispatchEventToController( "EVT_CTR_ACTIVATE_DEACTIVATE_MAP", new MapActivationEvent( this, mode, false ) );
		MapManagerProvider.MapUIManagers.GetComponent<MapUI>().rootCamera.enabled = mode;

		if ( mode && !QualityManager.IsLowQuality() ) {
			Map.Instance.TakeSnapshot( Soldera.CommRoom.CommRoom.snapshot );
			background.gameObject.SetActive( false );
			background.transform.localPosition += Vector3.up * 50;
			if ( null != popupFightResult ) {
				popupFightResult.glow.ShrinkImmediate();
			}

			Camera spriteCamera = SOLDERA.Utility.NGUIUtility.GetInstance().GetCamera();
			spriteCamera.targetTexture = Soldera.CommRoom.CommRoom.snapshot;
			spriteCamera.Render();
			spriteCamera.targetTexture = null;

			background.gameObject.SetActive( true );
			background.transform.localPosition -= Vector3.up * 50;
			backgroundMaterial.SetTexture( "_MapTex", Soldera.CommRoom.CommRoom.snapshot );
		}
	}

	void delayedFightEnd()
	{
		Debug.Log( "--- FightAnimation04.delayedFightEnd ---" );

		backgroundTransition.setTarget( 1, vsAnimationTime );
		backgroundTransition.interpolationEndedCallback = delegate()
		{
			characters.Reset();
			IsRendered = false;

			if (QualityManager.IsLowQuality()) enableMap( true );

			if ( popupFightResult != null ) {
				popupFightResult.glow.Expand( false );
				if ( popupFightWasHidden ) {
					NGUITools.SetLayer( popupFightResult.gameObject, LayerMask.NameToLayer( "UI" ) );
					popupFightWasHidden = false;
				}
			}
		};

		if (!QualityManager.IsLowQuality()) enableMap( true );

		MusicManager.Instance.PlayTheme( SoundIds.DEFAULT_THEME_LOOP_1, 0, false, 0.5f );

		DispatchEvent( "FightAnimation_DID_END" );

		TutorialPanel.Check();
	}
}
