/*
 * Drives the material's _Intensity each frame from a curve sampled at the inherited timer.
 */
using UnityEngine;
using Soldera.Map.Particles;

using SOLDERA.Map.Sprite;

public class BuildingUpgradeEndFxComponent : GenericFxComponent
{
	public AnimationCurve intensity;

	protected override void update ()
	{
		renderer.material.SetFloat("_Intensity", intensity.Evaluate(timer));
	}
}
