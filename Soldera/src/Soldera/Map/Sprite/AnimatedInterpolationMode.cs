/*
 * Interpolation modes; Custom is 0 and so is the default value.
 */
namespace SOLDERA.Map.Sprite
{
	public enum AnimatedInterpolationMode
	{
		Custom,
		Linear,
		EaseInOut,
		Bounce,
	}
}
