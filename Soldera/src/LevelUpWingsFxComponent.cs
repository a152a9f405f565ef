/*
 * Two wing sprites driven by shared curves: awake makes both transparent white and queues them at
 * 3500, and update turns the pivots in opposite directions about Z while scaling and fading both
 * alike.
 */
using UnityEngine;

public class LevelUpWingsFxComponent : GenericFxComponent
{
	public AnimationCurve wingRotation;
	public AnimationCurve wingScale;
	public AnimationCurve wingAlpha;

	public Transform leftWingPivot;
	public Transform leftWing;
	public Renderer leftWingRenderer;

	public Transform rightWingPivot;
	public Transform rightWing;
	public Renderer rightWingRenderer;
	
	private Color awakeColor = new Color (1f, 1f, 1f, 0f);
	private Color wingColor = Color.white;

	protected override void awake ()
	{
		// Renderers come from the wing transforms, replacing any assigned in the inspector.
		leftWingRenderer = leftWing.GetComponent<Renderer>();
		rightWingRenderer = rightWing.GetComponent<Renderer>();
		leftWingRenderer.material.SetColor ("_Color", awakeColor);
		rightWingRenderer.material.SetColor ("_Color", awakeColor);
		leftWingRenderer.material.renderQueue = rightWingRenderer.material.renderQueue = 3500;
	}

	protected override void update ()
	{
		// Sets world rotation; negating the angle on the left mirrors the pair, e.g. a curve value
		// of 30 gives -30 and +30 degrees.
		leftWingPivot.rotation = Quaternion.Euler (new Vector3 (0, 0, -wingRotation.Evaluate (timer)));
		leftWingPivot.localScale = Vector3.one * wingScale.Evaluate (timer);
		rightWingPivot.rotation = Quaternion.Euler (new Vector3 (0, 0, wingRotation.Evaluate (timer)));
		rightWingPivot.localScale = Vector3.one * wingScale.Evaluate (timer);
		wingColor.a = wingAlpha.Evaluate (timer);
		leftWingRenderer.material.SetColor ("_Color", wingColor);
		rightWingRenderer.material.SetColor ("_Color", wingColor);
	}
}
