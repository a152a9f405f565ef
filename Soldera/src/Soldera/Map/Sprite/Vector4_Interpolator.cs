using UnityEngine;
using SOLDERA.Map.Utils;

namespace SOLDERA.Map.Sprite {
/// <summary>
/// Interpolate a Vector4 value from a start value to a target one using simple methods like Lerp() or animationCurve.
/// It extends AnimatedInterpolationGeneric using Vector4 as the Value type.
/// </summary>
public class Vector4_Interpolator : AnimatedInterpolatorExt<Vector4>
{
	// Forwarder.
    public Vector4_Interpolator(Vector4 initialValue) : base(initialValue) {}

    /// <summary>
    /// Convenience overload adding a delay with the EaseInOut curve.
    /// </summary>
    public void setTarget (Vector4 targetValue, float time, float delay)
    {
        setTarget (targetValue, time, delay, AnimatedInterpolationMode.EaseInOut);
    }

	protected override Vector4 clampedLerp(Vector4 a, Vector4 b, float t)
	{
       // Vector4.Lerp clamps t, keeping the result between a and b.
       return Vector4.Lerp(a, b, t);
    }

    protected override Vector4 unclampedLerp(Vector4 a, Vector4 b, float t)
    {
        // Plain linear formula, no clamp. Example: a 0, b 1, t 1.5 gives 1.5.
        return a + (b - a) * t;
    }
}
}
