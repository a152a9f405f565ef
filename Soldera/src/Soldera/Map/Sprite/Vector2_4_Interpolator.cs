/*
 * Animates four Vector2 values, such as mesh UVs, toward one shared target. The parent's
 * null-target animation supplies timing and the end callback, while four Vector2_Interpolator
 * children compute each entry into a reused buffer.
 */
using UnityEngine;

namespace SOLDERA.Map.Sprite {
/// <summary>
/// Interpolates 4 Vector2s instead of one,
///
/// Can use Uv of a mesh
/// </summary>
public class Vector2_4_Interpolator : AnimatedInterpolatorGeneric<Vector2[]>
{
	private Vector2_Interpolator[] vectorInterpolators = new Vector2_Interpolator[4];
	private Vector2[] bufferedVectors = new Vector2[4];
	
	// -------------------------------------------------------------------------

	public Vector2_4_Interpolator(Vector2 vector) : this(new Vector2[] {vector, vector, vector, vector}) {}
	
    public Vector2_4_Interpolator(Vector2[] vectors) {
		for (int i = 0; i < 4; i++) {
			vectorInterpolators[i] = new Vector2_Interpolator(vectors[i]);
		}
		// The passed array becomes the buffer, so the caller sees every later update in it.
		bufferedVectors = vectors;
    }
	
	// Access to values
	public Vector2[] value {
		get {
			return bufferedVectors;
		}
	}
	
	/// <summary>
	/// Returns entry 0 only, which stands for all four once setTarget has given them the same
	/// target.
	/// </summary>
	public Vector2 singleValue {
		get {
			return bufferedVectors[0];
		}
	}

	// -------------------------------------------------------------------------
	
	public void setTarget (Vector2 target, float time = 0)
	{
		// Indeed, do not call directly the Single target
		base.setTarget(null, time);
		for (int i = 0; i < 4; i++)	 {
			vectorInterpolators[i].setTarget(target, time);
		}
		// Zero time gives the parent no curve, so evaluateAt may skip the children; the target is
		// written here directly.
		if (time == 0) {
			bufferedVectors[0] = bufferedVectors[1] =bufferedVectors[2] =bufferedVectors[3] = target;
		}
	}

	public override Vector2[] evaluateAt (float time)
	{
		if (interpolator != null)
			for (int i = 0; i < 4; i++) {
				bufferedVectors[i] = vectorInterpolators[i].evaluateAt(time);
			}

		return bufferedVectors;
	}
}
}
