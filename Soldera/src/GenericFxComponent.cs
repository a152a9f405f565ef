/*
 * Base for timed effects: a timer runs from 0 to 1 over animationTime, and Unity's Awake, Start,
 * Update and OnDestroy forward to overridable lowercase hooks. Unless externally managed, the
 * object destroys itself after destroyTime; externally managed instances instead restart on a key
 * press and advance the interpolator manager themselves.
 */
using UnityEngine;
using SOLDERA.Map.Sprite;

public abstract class GenericFxComponent : MonoBehaviour 
{
	public KeyCode DEV_TriggerKey = KeyCode.Space;
	
	public float animationTime = 2.0f;
	public float destroyTime = 3.0f;
	public bool autoDestroy = true;
	
	private FloatInterpolator timerInterpolator = new FloatInterpolator ( 0.0f );
	
	private Camera _camera;
	private Renderer _renderer;

	public float timer
	{
		get
		{
			return timerInterpolator.value;
		}
	}

	public Camera camera
	{
		get
		{
			if ( null == _camera )
			{
				_camera = GetComponent<Camera>();
			}
			return _camera;
		}
	}

	public Renderer renderer
	{
		get
		{
			if ( null == _renderer )
			{
				_renderer = GetComponent<Renderer>();
			}
			return _renderer;
		}
	}

	public bool DEV_externalManagement = false;

	// Use this for initialization
	void Awake ()
	{
		reset();
		// Keeps destruction at least 0.25 s after the animation; e.g. animationTime 4 raises a
		// destroyTime of 3 to 4.25.
		destroyTime = Mathf.Max( destroyTime , animationTime + 0.25f );
		awake ();
	}

	void Start ()
	{
		if ( !DEV_externalManagement && autoDestroy )
		{
			// timerDestroy is invoked by name, so renaming it breaks this.
			Invoke( "timerDestroy", destroyTime );
		}

		start ();
	}

	void Update ()
	{
		if ( DEV_externalManagement ) 
		{
			if ( Input.GetKeyDown(DEV_TriggerKey)) 
			{
				reset();
			}
			AnimatedInterpolatorManager.update(Time.time);
		}

		update ();
	}

	void OnDestroy()
	{
		destroy ();
	}

	protected void reset()
	{
		timerInterpolator.setTarget( 0.0f );
		timerInterpolator.setTarget( 1.0f, animationTime );
	}

	private void timerDestroy()
	{
		Debug.Log( "timerDestroy" );
		Destroy ( gameObject );
		destroy ();
	}

	protected virtual void awake(){}
	protected virtual void start(){}
	protected virtual void update(){}
	protected virtual void destroy(){}
}
