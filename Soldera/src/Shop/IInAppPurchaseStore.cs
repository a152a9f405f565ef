/*
 * Wraps a platform store. It covers initialization with progress flags, a settable SKU list,
 * product queries and lookup by sku, purchase, consume, and release of pending products. It also
 * holds a listener list. IInAppPurchaseStoreListener has callbacks for initialization, query,
 * purchase and consume, but none for the release step.
 */
using System;
using System.Collections.Generic;
using SOLDERA.UI;


namespace Shop
{

    // do not forget to add Time.initialize() in NGUITools.cs
    // do not forget android manifest & other configuration file !!!!
    public interface IInAppPurchaseStore : IDisposable
    {
        void Initialize();
        bool IsInitialized();
        bool IsInitializing();

        List<string> GetSKUs();
        void SetSKUs(List<string> skus);

        void QueryProducts();

        List<IInAppPurchaseProduct> GetProducts();

        IInAppPurchaseProduct GetProduct(string sku);

        bool IsPurchasing();
        void PurchaseProduct(IInAppPurchasable purchasable);
        /// <summary>
        /// This overload also takes a per-call IInAppPurchaseListener, separate from the store-wide
        /// listener list.
        /// </summary>
        void PurchaseProduct(IInAppPurchasable purchasable, IInAppPurchaseListener listener);

        void ConsumeProduct(InAppShopReceipt recept);
		void ReleasePendingProducts(IList<IInAppPurchasable> purchasables);

        List<IInAppPurchaseStoreListener> GetListeners();
        void AddListener(IInAppPurchaseStoreListener listener);
        void RemoveListener(IInAppPurchaseStoreListener listener);
        void RemoveAllListeners();
    }
}
