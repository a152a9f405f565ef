/*
 * Zoom information levels, numbered from 0; NONE is the default.
 */
namespace SOLDERA.Map
{
	public enum MapZoomLevelInfoMode
	{
		NONE,
		TERRITORIES,
		SECTORS,
		WORLD
	}
}
