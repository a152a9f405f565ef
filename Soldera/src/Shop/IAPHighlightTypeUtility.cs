/*
 * Converts highlight types between the ShopProductHighlightType DTO enum and the client
 * IAPHighlightType enum used by InAppPurchasableData.
 */
using Com.NordeVo.Calls.Dto;

namespace Shop {
	public static class IAPHighlightTypeUtility {
		public static IAPHighlightType FromDto(ShopProductHighlightType dto) {
			switch (dto) {
				default:
					return IAPHighlightType.NONE;
			}
			
		}

		public static ShopProductHighlightType ToDto(IAPHighlightType type) {
			switch (type) {
				default:
					return ShopProductHighlightType.BESTSELLER;
			}
		}
	}
	 
}
