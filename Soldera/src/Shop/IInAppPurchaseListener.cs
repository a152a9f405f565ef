/*
 * Callback that receives the purchased product and its InAppPurchaseResult.
 */
namespace Shop
{
    public interface IInAppPurchaseListener
    {
        void OnPurchaseResult(IInAppPurchasable purchased, InAppPurchaseResult state);
    }
}
