/*
 * Joins six shop contracts into one and adds the stored in-app receipts, with a lookup by product
 * id.
 */
using System.Collections.Generic;

namespace Shop
{
    public interface IShopManager : IShopDataProvider, IStarterPackDataProvider, IShopProvider, IPromoPackProvider , ITransactionProvider, IWalletManager
    {
        ICollection<InAppShopReceipt> InAppShopReceipts { get; }

        bool IsInAppShopReceiptExists(string productId);
    }
}
