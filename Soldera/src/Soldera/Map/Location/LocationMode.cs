/*
 * Location modes, numbered 0 to 2 in declaration order, with NONE as the default.
 */
namespace SOLDERA.Map.Location
{
	public enum LocationMode
	{
		NONE,
		AUTO_MODE,
		MANUAL_MODE
	}
}
