using Com.NordeVo.Asset;

namespace Shop
{
    public interface IInAppPurchasableData
    {
        string Id { get; }
        AssetDefinition Asset { get; }

        // Where it should appear
        IAPShopCategory ShopCategory { get; }

        IAPHighlightType HighlightType { get; }

        // Display purpose, discount value IS NOT used
        int DiscountValue { get; }

        string RegularPriceSku { get; }
        string DiscountedPriceSku { get; }

        Transaction Earnings { get; }
        PromoPackData Promo { get; }

        /// <summary>
        /// Offer end timestamp > if not discounted a negative timestamp is set
        /// </summary>
        long DiscountEndTimestamp { get; }
    }
}
