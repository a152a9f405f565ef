using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using SOLDERA.Timer;
using Shop;

namespace Shop
{
    /**
    To unlock not-consommable products on iOS, do not forget to register them in iTunes
    **/
    public interface IShopProvider : IDisposable, IEventDispatcher
    {
        void InitializeInAppPurchase();
        bool IsInAppPurchasingInitialized { get; }

        void StartInAppPurchase(IInAppPurchasable purchasable, IInAppPurchaseListener purchaseListener);

        /// <summary>
        /// Sorted list of the products shown in the given category.
        /// </summary>
        List<IInAppPurchasable> GetSortedProductsVisibleInShop(IAPShopCategory shopCategory);

        bool IsProductsOnSale { get; }
    }
}
