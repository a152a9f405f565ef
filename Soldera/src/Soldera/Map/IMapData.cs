namespace SOLDERA.Map
{
	/// <summary>
	/// Anything the map subscribers can turn into a sprite: territories, vehicles, players.
	/// </summary>
	public interface IMapData
	{
	}
}
