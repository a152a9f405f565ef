/*
 * Animates a Vector2, using Vector2.Lerp when clampOutput is set and the unclamped Tools helper
 * otherwise, so curves beyond 0–1 can overshoot.
 */
using UnityEngine;
using SOLDERA.Map.Utils;

namespace SOLDERA.Map.Sprite {
public class Vector2_Interpolator : AnimatedInterpolatorExt<Vector2>
{
    public Vector2_Interpolator(Vector2 initialValue) : base(initialValue) {}

    protected override Vector2 clampedLerp(Vector2 a, Vector2 b, float t)
    {
        return Vector2.Lerp(a, b, t);
    }

    protected override Vector2 unclampedLerp(Vector2 a, Vector2 b, float t)
    {
        return Tools.LerpUnclampedVector2(a, b, t);
    }
}
}
