using UnityEngine;
using SOLDERA.Map.Utils;

namespace SOLDERA.Map.Sprite {
/// <summary>
/// Interpolate a Vector3 value from a start value to a target one using simple methods like Lerp() or animationCurve.
/// It extends AnimatedInterpolationGeneric using Vector3 as the Value type.
/// </summary>
public class Vector3_Interpolator : AnimatedInterpolatorExt<Vector3>
{
	// Forwarder.
    public Vector3_Interpolator(Vector3 initialValue) : base(initialValue) {}

    /// <summary>
    /// Convenience overload adding a delay with the EaseInOut curve.
    /// </summary>
    public void setTarget (Vector3 targetValue, float time, float delay)
    {
        setTarget (targetValue, time, delay, AnimatedInterpolationMode.EaseInOut);
    }

	protected override Vector3 clampedLerp(Vector3 a, Vector3 b, float t)
	{
       // Vector3.Lerp clamps t, keeping the point between a and b.
       return Vector3.Lerp(a, b, t);
    }

    protected override Vector3 unclampedLerp(Vector3 a, Vector3 b, float t)
    {
        // Extrapolates beyond the endpoints for t outside 0..1.
        return Tools.LerpUnclampedVector3(a, b, t);
    }
}
}
