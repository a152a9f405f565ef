using UnityEngine;

namespace SOLDERA.Map.Sprite {
/// <summary>
/// Interpolates a Color from a start to a target value.
/// NOTE: simply a normal AnimatedInterpolatorGeneric with UnityEngine.Color as the generic parameter,
/// the interpolation coefficient is always clamped.
/// </summary>
public class ColorInterpolator : AnimatedInterpolatorGeneric<Color>
{
	public ColorInterpolator(Color initialValue) : base(initialValue) {}

	/// <summary>
	/// Colors always use the clamped lerp; clampOutput has no effect here.
	/// </summary>
	public override Color evaluateAt (float time)
	{
		if (interpolator == null)
			return targetValue;

		// Result discarded into a local, so normalizedTime keeps its previous value for colors.
		float t = normalisedTime(time);
		
		// Default, clamped for safety
        currentCoefficient = Mathf.Clamp01(interpolator.Evaluate(t));
        return Color.Lerp(startValue, targetValue, currentCoefficient);
	}
}
}
