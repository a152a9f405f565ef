namespace SOLDERA.Map
{
	/// <summary>
	/// A building offered in the map shop, before it is built.
	/// </summary>
	public interface IBuildingForSale : IBuilding
	{
	}
}
