/*
 * Generic timed interpolation from a start value to a target value. setTarget takes a time, a
 * delay, and either a mode or an AnimationCurve. Values come from updateAndGetCurrentValue or from
 * evaluateAt for a given time.
 */
using UnityEngine;

namespace SOLDERA.Map.Sprite
{
	public interface IAnimatedInterpolator<T> : IAnimatedInterpolatorGeneric
	{
		AnimatedInterpolationMode mode { get; }

		T value { get; }
		T startValue { get; }
		T targetValue { get; }

		float startTime { get; }
		float endTime { get; }
		float duration { get; }
		bool isOverTime { get; }
		float time { get; }
		float normalizedTime { get; }

		bool clampOutput { get; set; }

		void setTarget( T targetValue, float time, float delay, AnimatedInterpolationMode mode );

		void setTarget( T targetValue, float time, float delay, AnimationCurve animationCurve );

		T updateAndGetCurrentValue();

		T evaluateAt( float time );
	}
}
