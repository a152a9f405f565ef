/*
 * Store-wide callbacks with one success and one failure method for each of initialization, product
 * query, purchase and consume. Purchase adds a cancel callback, and its success also carries the
 * receipt.
 */
using System.Collections.Generic;

namespace Shop
{
    public interface IInAppPurchaseStoreListener
    {

        void OnSuccessInitialization();
        void OnFailInitialization(string error);

        void OnSuccessQueryProducts(List<IInAppPurchaseProduct> products);
        void OnFailQueryProducts(string error);

        void OnSuccessPurchaseProduct(IInAppPurchasable purchasable, IInAppPurchaseReceipt receipt);
        void OnFailPurchaseProduct(IInAppPurchasable purchasable);
        void OnCancelPurchaseProduct(IInAppPurchasable purchasable);

        void OnSuccessConsumeProduct(string sku, string orderId);
        void OnFailConsumeProduct(string error);
    }
}
