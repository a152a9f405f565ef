/*
 * Territory UI modes: NORMAL, which is zero, or moving a building.
 */
namespace SOLDERA.Map
{
	public enum TerritoryMapUIMode
	{
		NORMAL,
		MOVE_BUILDING
	}
}
