/*
 * Restarts a timed curve on each touch or click. The curve value c sets the rays' alpha to 1-c,
 * clamped, and scales the warning transform to c times its starting scale.
 */
using UnityEngine;


public class FX_Rays2 : FX_Rays
{
	float currentAlpha;
	public AnimationCurve curve;

	float startTime = 0;
	public float timer = 0.5f;

	public Transform warning;
	private Vector3 scale;

	void Start()
	{
		currentAlpha = 0;
		// Captured once, so later frames scale from the original size and not from the previous
		// frame's size.
		scale = warning.localScale;
	}
	void Update()
	{
		if (Input.touchCount > 0 || Input.GetMouseButtonDown(0)) {
			startTime = Time.time;
		}
		
		// With timer 0.5, t reaches 1 half a second after the last press and then stays clamped
		// there.
		float t = Mathf.Clamp01((Time.time - startTime) / timer);
		
		currentAlpha = curve.Evaluate(t);
		
		meshRenderer.material.SetFloat("_alpha", Mathf.Clamp01(1.0f - currentAlpha));

		warning.localScale = currentAlpha * scale;
	}
}
