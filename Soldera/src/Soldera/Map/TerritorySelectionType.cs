/*
 * Selection targets; NONE is zero and the default.
 */
namespace SOLDERA.Map
{
	public enum TerritorySelectionType
	{
		NONE,
		TERRITORY,
		VEHICLE
	}
}
