/*
 * Adds a lookup of a mutable BuildingForSale by level index to the shop provider.
 */
using Shop;
using Leaderboard;
using Utils = SOLDERA.Map.Utils;
using SOLDERA.Map.Sprite;

namespace SOLDERA.Map
{
	public interface IMapShopManager : IMapShopProvider
	{
		BuildingForSale GetMutableBuildingForSale( int levelIndex );
	}
}
