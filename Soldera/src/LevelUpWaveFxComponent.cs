/*
 * Expanding, fading ring: hidden until start, then each update sets its uniform scale and white
 * alpha from curves sampled at the inherited timer.
 */
using UnityEngine;

public class LevelUpWaveFxComponent : GenericFxComponent
{
	public AnimationCurve waveScale;
	public AnimationCurve waveAlpha;
	private Color waveColor;
	
	protected override void awake ()
	{
		// Queue 3600 is above the wings' 3500, so the wave draws after them.
		renderer.material.renderQueue = 3600;
		renderer.enabled = false;
		waveColor = Color.white;
	}

	protected override void start ()
	{
		renderer.enabled = true;
	}

	protected override void update ()
	{
		waveColor.a = waveAlpha.Evaluate (timer);
		renderer.material.SetColor ("_Color", waveColor);
		transform.localScale = Vector3.one * waveScale.Evaluate (timer);
	}
}
