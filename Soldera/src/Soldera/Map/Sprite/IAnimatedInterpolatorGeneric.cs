/*
 * Non-generic control of an interpolator: update, reset, and the animated and pause flags.
 */
namespace SOLDERA.Map.Sprite
{
	public interface IAnimatedInterpolatorGeneric
	{
		void updateCurrentValue();
		void reset();

		bool isAnimated { get; }

		bool IsPaused { get; set; }
	}
}
