/*
 * Shop contract that buys a building for sale through a purchase listener and exposes a template
 * building for sale.
 */
using Shop;
using Leaderboard;
using Utils = SOLDERA.Map.Utils;
using SOLDERA.Map.Sprite;

namespace SOLDERA.Map
{
	public interface IMapShopProvider
	{
		void BuyBuilding( IBuildingForSale buildingForSale, IPurchaseListener purchaseListener );
		
		IBuildingForSale BuildingForSaleTemplate { get; }
	}
}
