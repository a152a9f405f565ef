/*
 * Converts shop categories between the ShopCategory DTO enum and the client IAPShopCategory enum.
 */
using Com.NordeVo.Calls.Dto;

namespace Shop {
	public static class IAPShopCategoryUtility {
		/// <summary>
		/// Only strong-currency packs and promo packs have a client category. Every other DTO
		/// value, VEHICLES included, becomes NONE.
		/// </summary>
		public static IAPShopCategory FromDto(ShopCategory dto) {
			switch (dto) {
				case ShopCategory.STRONG_CURRENCY_PACK:
					return IAPShopCategory.STRONG_CURRENCY_PACKS;
				case ShopCategory.PROMO_PACKS:
					return IAPShopCategory.PROMO_PACKS;
				default:
					return IAPShopCategory.NONE;
			}
		}

		public static ShopCategory ToDto(IAPShopCategory category) {
			switch (category) {
				case IAPShopCategory.STRONG_CURRENCY_PACKS:
					return ShopCategory.STRONG_CURRENCY_PACK;
				case IAPShopCategory.PROMO_PACKS:
					return ShopCategory.PROMO_PACKS;
				default:
					return ShopCategory.VEHICLES;
			}
		}
	}
}
