using SOLDERA.Map.Utils;
using UnityEngine;

namespace SOLDERA.Map.Sprite {
/// <summary>
/// Interpolate a float value from a start value to a target one using simple methods like Lerp() or animationCurve.
/// It extends AnimatedInterpolationGeneric using float as the Value type.
/// </summary>
public class FloatInterpolator : AnimatedInterpolatorExt<float>
{
	// Forwarder.
    public FloatInterpolator(float initialValue) : base(initialValue) {}

    /// <summary>
    /// Unity's Lerp clamps t to 0..1, so the result stays between a and b.
    /// </summary>
    protected override float clampedLerp(float a, float b, float t)
    {
        return Mathf.Lerp(a, b, t);
    }

    protected override float unclampedLerp(float a, float b, float t)
    {
        // Allows t outside 0..1 so curves with overshoot go past the target.
        return Tools.LerpUnclampedFloat(a, b, t);
    }
}
}
