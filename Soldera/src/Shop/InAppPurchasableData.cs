/*
 * Holds one shop product as the client sees it, converted from and back to the ShopProduct DTO.
 * FromDto fills every private field from the DTO and runs the asset, category, highlight, earnings
 * and promo parts through their own converters. ToDto reads the same values back through the
 * IInAppPurchasableData interface, so any implementation of that interface can be written out.
 * Instances have no setters; a new value means building a new instance from a DTO.
 */
using Com.NordeVo.Asset;
using Com.NordeVo.Calls.Dto;

namespace Shop {
	public class InAppPurchasableData : IInAppPurchasableData
	{
		private string _id;
		private IAPShopCategory _shopCateg;
		private AssetDefinition _asset;
		private IAPHighlightType _highlightType;
		private int _discountValue;
		private string _regularPriceSku;
		private string _discountPriceSku;
		private Transaction _earnings;
		private PromoPackData _promoPackData;
		private long _discountEndTimestamp;

		public static InAppPurchasableData FromDto(ShopProduct dto)
		{
			// A null product gives null rather than an empty instance.
			if (dto == null) return null;
			
			return new InAppPurchasableData {
				_id = dto.id,
				_asset = AssetDefinition.FromDto(dto.asset),
				_shopCateg = IAPShopCategoryUtility.FromDto(dto.shop_category),
				_highlightType = IAPHighlightTypeUtility.FromDto(dto.highlight_type),
				_discountPriceSku = dto.discout_sku,
				_discountValue = dto.discount_value,
				_earnings = Transaction.FromDto(dto.earnings),
				_regularPriceSku = dto.regular_sku,
				_discountEndTimestamp = dto.discount_end_timestamp,
				_promoPackData = PromoPackData.FromDto(dto.promo_data)
			};
		}

		/// <summary>
		/// Earnings is written as null when the data has none.
		/// </summary>
		public static ShopProduct ToDto(IInAppPurchasableData data)
		{
			// A null argument gives null, mirroring FromDto.
			if (data == null) return null;
			return new ShopProduct {
				id = data.Id,
				asset = AssetDefinition.ToDto(data.Asset),
				shop_category = IAPShopCategoryUtility.ToDto(data.ShopCategory),
				highlight_type = IAPHighlightTypeUtility.ToDto(data.HighlightType),
				discout_sku = data.DiscountedPriceSku,
				discount_value = data.DiscountValue,
				earnings = data.Earnings != null ? data.Earnings.ToDto() : null,
				regular_sku = data.RegularPriceSku,
				discount_end_timestamp = data.DiscountEndTimestamp,
				promo_data = PromoPackData.ToDto(data.Promo)
			};
		}

		public string Id {
			get { return _id; }
		}

		public AssetDefinition Asset {
			get { return _asset; }
		}

		public IAPShopCategory ShopCategory {
			get { return _shopCateg; }
		}

		public IAPHighlightType HighlightType {
			get { return _highlightType; }
		}

		public int DiscountValue {
			get { return _discountValue; }
		}

		public string RegularPriceSku {
			get { return _regularPriceSku; }
		}

		public string DiscountedPriceSku {
			get { return _discountPriceSku; }
		}

		/// <summary>
		/// Null when the DTO had no earnings wallet, because Transaction.FromDto returns null for a
		/// null wallet.
		/// </summary>
		public Transaction Earnings {
			get { return _earnings;}
		}

		/// <summary>
		/// ShopDataManager treats a non-null value as marking a promo pack and indexes the product
		/// by Id for GetPromoDataById.
		/// </summary>
		public PromoPackData Promo{
			get { return _promoPackData; }
		}

		public long DiscountEndTimestamp {
			get { return _discountEndTimestamp; }
		}
	}
}
