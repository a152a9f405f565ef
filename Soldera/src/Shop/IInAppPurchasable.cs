/*
 * An in-app product with store prices: regular, discounted and the price in effect. It also has a
 * store title and a countdown to the end of the discount.
 */
using SOLDERA.Timer;

namespace Shop
{
    public interface IInAppPurchasable : IInAppPurchasableData
    {
        bool IsDiscounted { get; }
        IInAppPurchaseProduct RegularPrice { get; }
        IInAppPurchaseProduct DiscountedPrice { get; }
        IInAppPurchaseProduct Price { get; }
        string StoreTitle { get; }
        Countdown DiscountEndCountdown { get; }
    }
}
