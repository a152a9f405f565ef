/*
 * Callback for an in-game purchase outcome. The third argument defaults to null.
 */
namespace Shop
{
    public interface IPurchaseListener
    {
        void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null);
    }
}
