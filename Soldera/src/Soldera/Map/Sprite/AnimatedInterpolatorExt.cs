using UnityEngine;

namespace SOLDERA.Map.Sprite {
/// <summary>
/// Generic AnimatedInterpolator with explicit clamped and U(nclamped)lerp implementations for the real value type T.
/// </summary>
public abstract class AnimatedInterpolatorExt<T> : AnimatedInterpolatorGeneric<T>
{
	// Constructor forwarding.
    protected AnimatedInterpolatorExt(T initialValue) : base(initialValue) {}

	public override T evaluateAt (float time)
	{
		if (interpolator == null)
			return targetValue;

		// Stored so the time and normalizedTime properties report the progress of this evaluation.
		normalizedTime = normalisedTime(time);

        // Clamping the curve output keeps the result between startValue and targetValue even when
        // the curve overshoots 0 to 1.
        if (clampOutput) {
            currentCoefficient = Mathf.Clamp01(interpolator.Evaluate(normalizedTime));
            return clampedLerp(startValue, targetValue, currentCoefficient);
        } else {
            currentCoefficient = interpolator.Evaluate(normalizedTime);
            return unclampedLerp(startValue, targetValue, currentCoefficient);
        }
	}

    /// <summary>
    /// Implement using appropriate clamped lerp for the given type
    /// </summary>
    protected virtual T clampedLerp(T a, T b, float t) { return b; }

    /// <summary>
    /// Implement using appropriate unclamped lerp for the given type
    /// </summary>
    protected virtual T unclampedLerp(T a, T b, float t) { return b; }
} // class AnimatedInterpolatorExt
} // namespace
