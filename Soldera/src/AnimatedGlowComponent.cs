/*
 * Builds a glow quad at runtime and animates its uniform scale up or down, firing caller-supplied
 * callbacks when each animation ends. Awake builds the mesh, applies the render queue, caches the
 * default colour and may schedule an automatic expand. Expand, Shrink and ShrinkImmediate all
 * retarget one shared scale interpolator, and Update copies its value onto the transform while it
 * animates. The render queue setter keeps objectAbove one queue slot above the glow.
 */
using UnityEngine;

using SOLDERA.Map.Sprite;


public class AnimatedGlowComponent : MonoBehaviour
{
	public delegate void AnimationEndedCallback();
	public enum QueueMode
    {
        Popup = 3999,
        EndOfTutorial = 9000
    };
	
	public GameObject particleSystem;
	public MeshRenderer objectAbove;
	public AnimationEndedCallback OnExpandEnded;
	public AnimationEndedCallback OnExpandEnough;
	public AnimationEndedCallback OnShrinkEnded;

	public float animationTime = 0.5f;
	/// <summary>
	/// Negative, as by default, makes Expand grow straight to finalScale and fire OnExpandEnded;
	/// zero or more makes it stop at this uniform scale and fire OnExpandEnough instead.
	/// </summary>
	public float scaleToStartTranslation = -1.0f;
	public float finalScale = 1000.0f;
	private QueueMode renderQueue =  QueueMode.Popup;

	private const float halfSize = 0.5f;
	private UISprite background;
	private FloatInterpolator interpolatorAlpha;
	private float maxAlpha = 1.0f;
	private const float particleSystemDestroyTime = 6.0f;

    public bool AutoExpand = false;
    public QueueMode AwakeRenderQueue = QueueMode.Popup;
    public float AutoExpandDelay = 1.0f;

	private Color defaultColor = Color.white;
	private MeshRenderer meshRenderer;
	private MeshFilter meshFilter;
	private Vector3_Interpolator scale;
	private static readonly Vector3 initialScale = Vector3.zero;
    private bool toggle = false;

	public QueueMode RenderQueue
    {
        get
        { 
			return renderQueue;
		}
		// Setting this also caches the MeshRenderer on first use, which is how Awake obtains it.
		// Example: Popup puts the glow at 3999 and objectAbove at 4000, so objectAbove draws after
		// it.
		set { renderQueue = value;

			if ( meshRenderer == null )
			{
				meshRenderer = gameObject.GetComponent<MeshRenderer>();
			}
			meshRenderer.material.renderQueue = (int)renderQueue;
			
			if ( objectAbove != null )
			{
				objectAbove.material.renderQueue = meshRenderer.material.renderQueue + 1;
			}
		}
    }

    public static AnimatedGlowComponent Create( bool animate = true, bool useParticles = true, QueueMode queueMode = QueueMode.Popup )
    {
        // Instantiate runs the prefab's Awake before returning, so the queueMode set next
        // overrides the AwakeRenderQueue that Awake applied.
        GameObject gameObject = GameObject.Instantiate( Resources.Load<GameObject>("MapFX/AnimatedGlow") ) as GameObject;
		
		AnimatedGlowComponent glow = gameObject.GetComponent<AnimatedGlowComponent>();
		glow.RenderQueue = queueMode;
        if ( animate ) 
		{
			glow.Expand( useParticles );
		}
		return glow;
    }

    public void ParticleBurst()
    {
        if( particleSystem == null )
        {
            return;
        }

        GameObject instance = GameObject.Instantiate( particleSystem ) as GameObject;
		instance.transform.parent = transform;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        // Each burst is a separate copy, removed after 6 seconds.
        GameObject.Destroy( instance, particleSystemDestroyTime );
    }

    // Animate !!
    public void Expand( bool useParticles )
    {
		if ( scale == null )
		{
			scale = new Vector3_Interpolator(initialScale);
		}
		
		if ( scaleToStartTranslation < 0 )
		{
			scale.setTarget(Vector3.one * finalScale, animationTime, AnimatedInterpolationMode.EaseInOut);
			scale.interpolationEndedCallback = () => onAnimationEnded( OnExpandEnded );
		}
		else
		{
			scale.setTarget( Vector3.one * scaleToStartTranslation, animationTime, AnimatedInterpolationMode.EaseInOut);
			scale.interpolationEndedCallback = () => onAnimationEnded( OnExpandEnough );
		}

		if ( useParticles )
		{
			// Fires 0.1 s before the scale animation ends, which is 0.4 s with the default 0.5 s;
			// Invoke looks ParticleBurst up by name, so renaming it breaks this call.
			Invoke("ParticleBurst", animationTime-0.1f);
		}
	}

    public void Shrink( bool autoDestroy = false )
    {
		if ( scale == null )
		{
			scale = new Vector3_Interpolator(initialScale);
		}
		
        scale.setTarget( Vector3.zero, animationTime, AnimatedInterpolationMode.EaseInOut );
		scale.interpolationEndedCallback = () => onAnimationEnded( OnShrinkEnded );
		if ( autoDestroy )
		{
			Destroy( this.gameObject, animationTime );
		}
	}
	
	public void ShrinkImmediate()
	{
		if ( scale == null )
		{
			scale = new Vector3_Interpolator(initialScale);
		}
		
		// The transform is written directly as well, because Update only copies the interpolator
		// value while it reports isAnimated.
		scale.setTarget( Vector3.zero );
		transform.localScale = Vector3.zero;
    }

    private void onAnimationEnded( AnimationEndedCallback callback )
    {
		// Clearing before invoking lets the callback start another Expand or Shrink, and that
		// call's new end callback then survives.
		scale.interpolationEndedCallback = null;
		if ( callback != null )
		{
			callback();
		}
    }

	public void StartFadeInBackground()
	{
		interpolatorAlpha = new FloatInterpolator( background.alpha );
		interpolatorAlpha.setTarget( maxAlpha, animationTime, AnimatedInterpolationMode.EaseInOut );
	}

    public void ChangeColor(Color color)
    {
        meshRenderer.material.color = color;
    }

    public void ResetColor()
    {
        meshRenderer.material.color = defaultColor;
    }

    private void Awake()
	{
		Transform child = transform.FindChild( "Background" );
		if ( child != null )
		{
			background = child.GetComponent<UISprite>();
		}

		meshFilter = SOLDERA.Map.Utils.Tools.getOrAddComponent<MeshFilter>( gameObject );
		
		// Four separate quads, one per quadrant of a unit square centred on the origin; vertices
		// on shared edges are duplicated so each quad owns four. UVs are position times two, from
		// -1 to 1 with (0,0) at the centre, e.g. corner (0.5, 0.5) maps to UV (1, 1).
		Vector3[] vertices = new Vector3[16];
		Vector2[] uv = new Vector2[16];
		
		vertices[ 0] = new Vector3(-halfSize, -halfSize, 0);			uv[ 0] = new Vector2(-1, -1);
		vertices[ 1] = new Vector3(-halfSize,        0, 0);				uv[ 1] = new Vector2(-1,  0);
		vertices[ 2] = new Vector3(       0, -halfSize, 0);				uv[ 2] = new Vector2( 0, -1);
		vertices[ 3] = new Vector3(       0,        0, 0);				uv[ 3] = new Vector2( 0,  0);
		vertices[ 4] = new Vector3(       0, -halfSize, 0);				uv[ 4] = new Vector2( 0, -1);
		vertices[ 5] = new Vector3(       0,        0, 0);				uv[ 5] = new Vector2( 0,  0);
		vertices[ 6] = new Vector3( halfSize, -halfSize, 0);			uv[ 6] = new Vector2( 1, -1);
		vertices[ 7] = new Vector3( halfSize,        0, 0);				uv[ 7] = new Vector2( 1,  0);
		vertices[ 8] = new Vector3(-halfSize,        0, 0);				uv[ 8] = new Vector2(-1,  0);
		vertices[ 9] = new Vector3(-halfSize, halfSize, 0);				uv[ 9] = new Vector2(-1,  1);
		vertices[10] = new Vector3(       0,        0, 0);				uv[10] = new Vector2( 0,  0);
		vertices[11] = new Vector3(       0, halfSize, 0);				uv[11] = new Vector2( 0,  1);
		vertices[12] = new Vector3(       0,        0, 0);				uv[12] = new Vector2( 0,  0);
		vertices[13] = new Vector3(       0, halfSize, 0);				uv[13] = new Vector2( 0,  1);
		vertices[14] = new Vector3( halfSize,        0, 0);				uv[14] = new Vector2( 1,  0);
		vertices[15] = new Vector3( halfSize, halfSize, 0);				uv[15] = new Vector2( 1,  1);
		
		int[] triangles = new int[]{
			0, 1, 2,
			1, 3, 2,
			4, 5, 6,
			5, 7, 6,
			8, 9, 10,
			9, 11, 10,
			12, 13, 14,
			13, 15, 14
		};
		
		meshFilter.mesh.vertices = vertices;
		meshFilter.mesh.uv = uv;
		meshFilter.mesh.SetTriangles(triangles, 0);

		// Going through the setter caches meshRenderer, which the next line reads, so these two
		// steps must stay in this order.
		RenderQueue = AwakeRenderQueue;
		defaultColor = meshRenderer.material.color;
        if (AutoExpand)
        {
            Invoke("autoExpand", AutoExpandDelay);
        }
	}

    void autoExpand()
    {
        Expand(true);
    }
	
	private void Update()
	{
		AnimatedInterpolatorManager.update( Time.time );

        // Space alternates between Expand with particles and a Shrink that keeps the object,
        // starting with Expand.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            toggle = !toggle;
            if (toggle)
            {
                Expand(true);
            }
            else
            {
                Shrink(false);
            }
        }
		// Copied only while animating, so a finished animation leaves its last scale in place and
		// ShrinkImmediate's direct write is kept.
		if ( scale != null && scale.isAnimated )
		{
			transform.localScale = scale.value;
		}

		if ( interpolatorAlpha != null && interpolatorAlpha.isAnimated )
		{
			background.alpha = interpolatorAlpha.value;
		}
	}
}
