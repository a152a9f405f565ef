namespace Shop
{
    /// <summary>
    /// A store receipt kept with the shop product it bought, until the server has verified it.
    /// </summary>
    public class InAppShopReceipt
    {
        private IInAppPurchaseReceipt receipt;
        private IInAppPurchasableData product;

        public InAppShopReceipt(IInAppPurchaseReceipt receipt, IInAppPurchasableData product)
        {
            this.receipt = receipt;
            this.product = product;
        }

        public IInAppPurchaseReceipt Receipt
        {
            get { return receipt; }
        }

        /// <summary>
        /// Null for a plain receipt read from the server with no product.
        /// </summary>
        public IInAppPurchasableData Product
        {
            get { return product; }
        }
    }
}
