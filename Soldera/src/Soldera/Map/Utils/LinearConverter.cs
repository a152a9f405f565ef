/*
 * Maps numbers through a piecewise-linear function built from integer keys. SetKey stores points,
 * replacing any point with the same key. ApplyChanges must run afterwards: it sorts the points,
 * builds an AnimationCurve whose segments are straight lines and stores the slope and intercept of
 * the last segment. getValue evaluates the curve up to the largest key and extrapolates linearly
 * beyond it. ApplyChanges needs at least two keys, because it indexes the first key and the
 * second-to-last key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SOLDERA.Map.Utils
{
	public class LinearConverter {
		private AnimationCurve curve;
		
		private float threshold;
		private float a;
		private float b;
		
		private Dictionary<int, float> array = new Dictionary<int, float>();
		
		public void SetKey(int key, float value)
		{
			if (array.ContainsKey(key))
			{
				array.Remove(key);
			}
			
			array.Add(key, value);
		}
		
		public void ApplyChanges()
		{
			curve = new AnimationCurve();
			
			List<Keyframe> keyframes = new List<Keyframe>();
			
			Loop.forEach(array, (pair) =>
			{
				keyframes.Add(new Keyframe(pair.Key, pair.Value));
			});
			keyframes.Sort((x, y) => x.time.CompareTo(y.time));
			
			threshold = keyframes[0].time;
			AnimationCurve tempCurve;
			for (int i = 1; i < keyframes.Count; ++i)
			{
				// A two-key linear curve supplies the tangents that make this segment straight.
				tempCurve = AnimationCurve.Linear(keyframes[i-1].time, keyframes[i-1].value, keyframes[i].time, keyframes[i].value);
				// The previous key keeps its inTangent and takes the segment's outTangent. The
				// current key takes the segment's inTangent, and its outTangent is replaced on the
				// next iteration.
				keyframes[i-1] = new Keyframe(keyframes[i-1].time, keyframes[i-1].value, keyframes[i-1].inTangent, tempCurve[0].outTangent);
				keyframes[i] = new Keyframe(tempCurve[1].time, tempCurve[1].value, tempCurve[1].inTangent, tempCurve[1].outTangent);
				
				// Because the keys are sorted, threshold ends at the largest key.
				threshold = Mathf.Max(threshold, keyframes[i].time);
			}
			
			curve = new AnimationCurve(keyframes.ToArray());
			
			//extrapolation
			Keyframe k1 = keyframes[keyframes.Count-2];
			Keyframe k2 = keyframes[keyframes.Count-1];
			// For last keys (10, 1) and (20, 3): a = 0.2 and b = 3 - 4 = -1, so getValue(30)
			// returns 5.
			a = (k2.value - k1.value) / (k2.time - k1.time);
			b = k2.value - (a * k2.time);
		}
		
		public float getValue(float key)
		{
			if (key > threshold)
			{
				return a * key + b;
			}
			else
			{
				return curve.Evaluate(key);
			}
		}
		
		public AnimationCurve DEV_getCurve()
		{
			return curve;
		}
	}
}
