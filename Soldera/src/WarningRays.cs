/*
 * Stores a rays alpha value and writes its inverse, clamped to 0..1, into the material's _alpha
 * property.
 */
using UnityEngine;

public class WarningRays : FX_Rays
{
    private float currentAlpha;

    public float CurrentAlpha
    {
        get
        {
            return currentAlpha;
        }
    }

    public void SetRaysAlpha(float alpha)
    {
        currentAlpha = alpha;
        meshRenderer.material.SetFloat("_alpha", Mathf.Clamp01(1f - currentAlpha));
    }
}
