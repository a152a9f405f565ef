/*
 * Blends between two screen-sized render textures: each play recreates the from and to textures,
 * binds them to the plane's material, and ramps a timer toward 1 whose value Update writes to
 * _TimeLeft every frame.
 */
using System.Linq;
using UnityEngine;

public class CrossFade : FullScreenFX
{

	public RenderTexture from;
	public RenderTexture to;

	private SOLDERA.Map.Sprite.FloatInterpolator fxTimer;

	protected override void Awake ()
	{
		base.Awake();
		animationDuration = 1f;
		fxTimer = new SOLDERA.Map.Sprite.FloatInterpolator(0f);
		// Disabled right after setup, so Update and the shader feed stay idle until the component
		// is enabled again.
		enabled = false;
	}

	override protected void Update ()
	{
		base.Update ();
		fxPlane.GetComponent<Renderer> ().material.SetFloat ("_TimeLeft", fxTimer.value);
	}

	override protected void _play ()
	{
		if (from != null) from.Release ();
		from = new RenderTexture (Screen.width, Screen.height, 24, RenderTextureFormat.Default);
		from.Create();
		if (to != null) to.Release ();
		to = new RenderTexture (Screen.width, Screen.height, 24, RenderTextureFormat.Default);
		to.Create ();

		fxPlane.GetComponent<Renderer>().material.SetTexture ("_FromTex", from);
		fxPlane.GetComponent<Renderer>().material.SetTexture ("_ToTex", to);
		fxTimer.setTarget (0f);
		// The timed target uses animationDuration, the same delay play waits before endAnimation,
		// so the ramp and the effect last equally long.
		fxTimer.setTarget (1, animationDuration, SOLDERA.Map.Sprite.AnimatedInterpolationMode.Linear);
	}

	override protected void _endAnimation ()
	{

	}
}
