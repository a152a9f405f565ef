/*
 * Animates a grade-change badge: two glow sprites spin in opposite directions, the second pulsing
 * in scale and colour every burstInterval seconds. BurstUp plays a large burst and a faster star
 * burst, scales the main sprite along a curve and swaps its sprite name halfway through; BurstDown
 * hides the glows and swaps the name on the same delay. Interpolators hold the animated values,
 * and Update copies them onto transforms and colours each frame.
 */
using UnityEngine;

using SOLDERA.Map.Sprite;

public class NguiGradeUp : MonoBehaviour 
{
	public UISprite glow1;
	public UISprite glow2;
	private Transform transform1;
	private Transform transform2;

	private Vector3 initialScale2;
	private Vector3_Interpolator scale;
	private ColorInterpolator color;

	public float burstFactor = 1.25f;
	public float burstDuration = 0.5f;
	public float burstInterval = 5.0f;
	public float rotationSpeed = 45.0f;

	private Color initialColor = new Color( 1.0f, 1.0f, 1.0f, 0.75f );
	private Color peakColor = new Color( 1.0f, 1.0f, 1.0f, 1.0f );


	public Transform blTransform;
	private Renderer blRenderer;
	private Vector3_Interpolator blScale;
	private FloatInterpolator blAlpha;
	private Color blColor = Color.white;

	public float burstLargeDuration = 2.0f;
	public Vector3 burstLargeInitialScale = new Vector3( 0.4f, 0.2f, 1.0f );
	public Vector3 burstLargeFinalScale = new Vector3( 2.0f, 1.0f, 1.0f );
	public AnimationCurve burstLargeScaleCurve;
	public AnimationCurve burstLargeAlphaCurve;

	public Transform bsTransform;
	private Renderer bsRenderer;
	private Vector3_Interpolator bsScale;
	private FloatInterpolator bsAlpha;
	private Color bsColor = Color.white;

	public Vector3 burstStarInitialScale = Vector3.one * 0.5f;
	public Vector3 burstStarFinalScale = Vector3.one * 1.25f;
	public AnimationCurve burstStarScaleCurve;
	public AnimationCurve burstStarAlphaCurve;

	public UIWidget mainSprite;
	private Transform msTransform;
	private Vector3 mainSpriteInitialScale;
	private Vector3_Interpolator mainSpriteScale;
	public AnimationCurve mainSpriteScaleCurveUp;
	public AnimationCurve mainSpriteScaleCurveDown;

	private string nextSprite = string.Empty;

	/// <summary>
	/// The large burst draws at 4500 and the star at 5500.
	/// </summary>
	private int renderQueueValue = 4500;

	void Awake()
	{
		transform1 = glow1.transform;
		glow1.color = initialColor;

		transform2 = glow2.transform;
		// glow2 rests at 80% of its authored scale, so a pulse at the default factor 1.25 peaks at
		// exactly that scale (0.8 * 1.25 = 1).
		initialScale2 = transform2.localScale * 0.8f;
		scale = new Vector3_Interpolator( initialScale2 );
		glow2.color = initialColor;
		color = new ColorInterpolator( glow2.color );
		// The first pulse comes after burstInterval seconds and then repeats at that interval;
		// burst is found by name.
		InvokeRepeating("burst", burstInterval, burstInterval );

		blTransform.localScale = burstLargeInitialScale;
		blScale = new Vector3_Interpolator( burstLargeInitialScale );
		blAlpha = new FloatInterpolator( 0.0f );
		blRenderer = blTransform.GetComponent<Renderer>();
		blRenderer.material.renderQueue = renderQueueValue;

		bsTransform.localScale = burstStarInitialScale;
		bsScale = new Vector3_Interpolator( burstStarFinalScale );
		bsAlpha = new FloatInterpolator( 0.0f );
		bsRenderer = bsTransform.GetComponent<Renderer>();
		bsRenderer.material.renderQueue = renderQueueValue + 1000; //need to be over mainsprite

		// Without a main sprite Awake stops here, leaving msTransform and mainSpriteScale null,
		// which Update and both burst methods check for.
		if ( mainSprite == null )
		{
			return;
		}

		msTransform = mainSprite.transform;
		mainSpriteInitialScale = msTransform.localScale;
		mainSpriteScale = new Vector3_Interpolator( mainSpriteInitialScale );
	}

	void Update()
	{
		transform1.Rotate( Vector3.forward, rotationSpeed * Time.deltaTime );
		transform2.Rotate( Vector3.forward, -rotationSpeed * Time.deltaTime * 0.873f );

		transform2.localScale = scale.value;
		glow2.color = color.value;

		blTransform.localScale = blScale.value;
		blColor.a = blAlpha.value; 
		blRenderer.material.color = blColor;

		bsTransform.localScale = bsScale.value;
		bsColor.a = bsAlpha.value; 
		bsRenderer.material.color =  bsColor;

		if ( msTransform != null )
		{
			msTransform.localScale = mainSpriteScale.value;
		}
	}

	private void burst()
	{
		scale.setTarget( initialScale2 * burstFactor, burstDuration, AnimatedInterpolationMode.Bounce );
		color.setTarget( peakColor, burstDuration, AnimatedInterpolationMode.Bounce );
	}

	public void BurstUp( string nextSpriteName )
	{
		glow1.gameObject.transform.gameObject.SetActive( true );
		glow2.gameObject.transform.gameObject.SetActive( true );

		blScale.setTarget( burstLargeInitialScale );
		// Each value is first set to its start, then given a curve-shaped run over
		// burstLargeDuration; the star uses 40% of that, 0.8 s by default.
		blScale.setTarget( burstLargeFinalScale, burstLargeDuration, 0.0f, burstLargeScaleCurve);
		blAlpha.setTarget( 0f );
		blAlpha.setTarget( 1.0f, burstLargeDuration, 0.0f, burstLargeAlphaCurve);

		bsScale.setTarget( burstStarInitialScale );
		bsScale.setTarget( burstStarFinalScale, burstLargeDuration * 0.4f, 0.0f,  burstStarScaleCurve); //this is faster
		bsAlpha.setTarget( 0f ); 
		bsAlpha.setTarget( 1.0f, burstLargeDuration * 0.4f, 0.0f,  burstStarAlphaCurve);

		nextSprite = nextSpriteName;
		// The icon swaps halfway through the large burst, at 1 s with the default 2 s duration;
		// changeGradeIcon is invoked by name.
		Invoke("changeGradeIcon", burstLargeDuration * 0.5f);

		if ( mainSpriteScale == null )
		{
			return;
		}
		
		mainSpriteScale.setTarget( mainSpriteInitialScale );
		mainSpriteScale.setTarget( Vector3.zero, burstLargeDuration, 0.0f, mainSpriteScaleCurveUp);
	}

	public void BurstDown( string nextSpriteName )
	{
		glow1.gameObject.transform.gameObject.SetActive( false );
		glow2.gameObject.transform.gameObject.SetActive( false );

		// Collapses the large burst at once and hides the star by zeroing its alpha.
		blScale.setTarget( Vector3.zero );
		bsAlpha.setTarget( 0.0f ); 

		nextSprite = nextSpriteName;
		Invoke("changeGradeIcon", burstLargeDuration * 0.5f);

		if ( mainSpriteScale == null )
		{
			return;
		}
		
		mainSpriteScale.setTarget( mainSpriteInitialScale );
		mainSpriteScale.setTarget( Vector3.zero, burstLargeDuration, 0.0f, mainSpriteScaleCurveDown);
	}

	private void changeGradeIcon()
	{
		// mainSprite must be a UISprite here, since the name is set through an as cast.
		if ( mainSprite != null )
		{
			(mainSprite as UISprite).spriteName = nextSprite;
		}
	}
}
