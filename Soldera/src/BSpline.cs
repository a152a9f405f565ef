using UnityEngine;
using System;

/// <summary>
/// Uniform cubic B-spline over four control points. The curve approximates b and c and does not
/// pass through them.
/// </summary>
public class BSpline
{
	/// <summary>
	/// Gets a point using B-Spline interpolation.
	/// </summary>
	public static Vector3 GetPoint (Vector3 a, Vector3 b, Vector3 c, Vector3 d, float t)
	{
		float[] params1 = getBSpline(t);
		return params1 [0] * a + params1 [1] * b + params1 [2] * c + params1 [3] * d;
	}
	
	/// <summary>
	/// Gets a series of points using B-Spline interpolation.
	/// </summary>
	public static Vector3[] GetPoints (Vector3 a, Vector3 b, Vector3 c, Vector3 d, int subdivisions)
	{
		// Returns subdivisions + 1 points, both ends included, from t = 0 to t = 1.
		Vector3[] results = new Vector3[subdivisions + 1];
		for (int i = 0; i < results.Length; i++) {
			results [i] = GetPoint (a, b, c, d, i / (float)subdivisions);
		}
		
		return results;
	}
	
	/// <summary>
	/// Gets a series of points using B-Spline interpolation.
	/// </summary>
	public static Vector3[] GetPoints (Vector3[] controlPoints, int subdivisions)
	{
		// Fewer than 4 points gives an empty array.
		if (controlPoints.Length < 4) {
			return new Vector3[0];
		}
		
		// Segments overlap by one point. Each writes subdivisions points, and only the last writes
		// its end point: 6 points with 10 subdivisions give 3*10+1 = 31.
		Vector3[] results = new Vector3[(controlPoints.Length - 3) * subdivisions + 1];
		for (int i = 0; i < controlPoints.Length - 3; i++) {
			Vector3[] pts = GetPoints (controlPoints [i], controlPoints [i + 1], controlPoints [i + 2], controlPoints [i + 3], subdivisions);
			Array.Copy (pts, 0, results, subdivisions * i, subdivisions + (i == controlPoints.Length - 4 ? 1 : 0));
		}
		
		return results;
	}
	
	/// <summary>
	/// Gets the velocity at a point using B-Spline interpolation.
	/// </summary>
	public static Vector3 GetVelocity (Vector3 a, Vector3 b, Vector3 c, Vector3 d, float t)
	{
		float[] params1 = getBSplineVelocity(t);
		// Derivative of the basis weights with respect to t, over segment parameter t, not world
		// time.
		return (-a * params1[0] + t * (-4f * b + 3f * b * t + d * t) + c * params1[1]) / 2f;
	}
	
	/// <summary>
	/// Gets the tangent at a point using B-Spline interpolation.
	/// </summary>
	public static Vector3 GetTangent (Vector3 a, Vector3 b, Vector3 c, Vector3 d, float t)
	{
		return GetVelocity (a, b, c, d, t).normalized;
	}
	
	/// <summary>
	/// Gets a point using B-Spline interpolation.
	/// </summary>
	public static float GetValue (float a, float b, float c, float d, float t)
	{
		float[] params1 = getBSpline(t);
		return params1[0] * a + params1[1] * b + params1[2] * c + params1[3] * d;
	}
	
	// Precalulate for faster interpolation
	private static float[] getBSpline (float t)
	{
		float oneMinusT = 1f - t;
		float param0 = (oneMinusT * oneMinusT * oneMinusT) / 6f;
		float param1 = (3f * t * t * t - 6f * t * t + 4f) / 6f;
		float param2 = (-3f * t * t * t + 3f * t * t + 3f * t + 1f) / 6f;
		float param3 = (t * t * t) / 6f;
		return new float[] {param0, param1, param2, param3};
	}
	
	// Precalulate for faster interpolation
	private static float[] getBSplineVelocity (float t)
	{
		float oneMinusT = 1 - t;
		float param0 = oneMinusT * oneMinusT;
		float param1 = 1f + 2f * t - 3f * t * t;
		return new float[] {param0, param1};
	}
}
