/*
 * Animates one dialog bubble by interpolating its scale and its label colour. Awake starts both
 * interpolators at the hidden values and deactivates the object. RefreshText shrinks the bubble;
 * when shrinking ends, endHidden swaps the text in and grows it back along scaleCurve. Dismiss
 * shrinks and fades the bubble, then endDismiss deactivates it. Update copies the interpolated
 * values onto the transform and label only while the scale interpolator is animating.
 */
using UnityEngine;
using SOLDERA.Map.Sprite;

public class PhylactereUI_Dialog : PhylactereUI_DialogBase
{
	public AnimationCurve scaleCurve;
	public float animationDuration = 0.25f;
	
	private SOLDERA.Map.Sprite.Vector3_Interpolator scale;
	private SOLDERA.Map.Sprite.ColorInterpolator color;
	
	// State constants.
	private Vector3 normalScale = Vector3.one;
	private Vector3 hiddenScale = new Vector3(0.5f, 0.5f, 1.0f);
	private Color normalColor = Color.black;
	private Color hiddenColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	
	private void Awake()
	{		
		scale = new SOLDERA.Map.Sprite.Vector3_Interpolator(hiddenScale);
		color = new SOLDERA.Map.Sprite.ColorInterpolator(hiddenColor);		
		phylactereLabel = transform.GetChild(0).GetComponent<UILabel>();
		
		gameObject.SetActive(false);
	}
	
	private void Update()
	{
		// Only the scale interpolator is checked, so colour reaches the label only while a scale
		// animation runs; every colour target here is set together with a scale target.
		if (!scale.isAnimated)
			return;
		
		transform.localScale = scale.value;		
		phylactereLabel.color = color.value;
	}
	
	public override void RefreshText(string text, bool bump=true, bool disappear=true)
	{
		gameObject.SetActive(true);
		
		// Without bump, the text is replaced at once and no interpolation starts.
		if (bump)
		{
			scale.setTarget(hiddenScale, animationDuration);
			scale.interpolationEndedCallback = () => { endHidden(text, disappear); };

			// With disappear, the label fades out while shrinking; endHidden receives the same
			// flag and fades it back in.
			if (disappear)
			{
				color.setTarget(hiddenColor, animationDuration);
			}
		}
		else
		{
			phylactereLabel.text = text;
		}
		
		// Calling Update directly applies the current interpolated values in the same frame the
		// object is activated.
		Update();
	}
	
	public override void Dismiss()
	{
		scale.setTarget(hiddenScale, animationDuration);
		scale.interpolationEndedCallback = endDismiss;

		color.setTarget(hiddenColor, animationDuration);
	}
	
	private void endHidden(string text, bool reappear)
	{
		phylactereLabel.text = text;
		scale.setTarget(normalScale, animationDuration, 0.0f, scaleCurve);
		// Clearing the callback keeps the grow-back from firing endHidden again when it reaches
		// normal scale.
		scale.interpolationEndedCallback = null;
		
		if (reappear)
		{
			color.setTarget(normalColor, animationDuration);
		}
	}
	
	private void endDismiss()
	{
		gameObject.SetActive(false);
		scale.interpolationEndedCallback = null;
	}
}
