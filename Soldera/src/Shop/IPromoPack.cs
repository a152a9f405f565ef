/*
 * Joins the purchasable contract and the promo settings into one promo pack type.
 */
namespace Shop
{
    public interface IPromoPack : IInAppPurchasable, IPromoPackData
    {
    }
}
