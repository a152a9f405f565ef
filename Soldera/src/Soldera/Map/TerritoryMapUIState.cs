/*
 * Territory UI selection state; NONE is zero and the default.
 */
namespace SOLDERA.Map
{
	public enum TerritoryMapUIState
	{
		NONE,
		SELECTED
	}
}
