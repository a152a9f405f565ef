/*
 * Adapts the static GoogleIAB calls and the static GoogleIABManager events to IInAppPurchaseStore
 * listeners. Initialize waits for the billing answer, which sets the initialized flags.
 * QueryProducts makes a successful inventory answer rebuild the products and keep the owned
 * purchases as pending. PurchaseProduct records the single purchase in flight, and the success or
 * failure handler clears it. ConsumeProduct sends only the receipt's SKU and reports its result
 * through the consume events. Because the handlers are attached to static events, an instance
 * keeps receiving plugin answers until Dispose detaches them.
 */
using System.Collections.Generic;

namespace Shop
{
    /// <summary>
    /// The Google Play store behind IInAppPurchaseStore, on the Google IAB plugin (GoogleIAB calls,
    /// GoogleIABManager events). Every answer of the plugin is passed to the store listeners; the
    /// purchase listener given with a purchase gets its result too.
    /// </summary>
    public class InAppPurchaseAndroidStore : IInAppPurchaseStore
    {
        /// <summary>
        /// The app's Play licence key is not in the tree, and none is made here.
        /// </summary>
        private const string PUBLIC_KEY = null;

        /// <summary>
        /// Play Billing's response code for a purchase the user cancelled.
        /// </summary>
        private const int BILLING_RESPONSE_USER_CANCELED = 1;

        /// <summary>
        /// AddListener keeps this list free of duplicates. GetListeners hands out the list itself,
        /// not a copy.
        /// </summary>
        private List<IInAppPurchaseStoreListener> listeners = new List<IInAppPurchaseStoreListener>();
        /// <summary>
        /// SetSKUs stores the caller's list by reference, so later changes the caller makes to it
        /// reach the next QueryProducts.
        /// </summary>
        private List<string> skus = new List<string>();
        /// <summary>
        /// Each successful query replaces this list, so a reference taken earlier from GetProducts
        /// keeps the old products.
        /// </summary>
        private List<IInAppPurchaseProduct> products = new List<IInAppPurchaseProduct>();
        /// <summary>
        /// These are owned purchases from the last successful query, kept until
        /// ReleasePendingProducts reports them; a new query replaces them.
        /// </summary>
        private List<GooglePurchase> pendingPurchases = new List<GooglePurchase>();
        private bool isInitialized;
        /// <summary>
        /// This is true from the init call until the plugin answers billing supported or not
        /// supported.
        /// </summary>
        private bool isInitializing;
        /// <summary>
        /// It is non-null only while a purchase is in flight, which allows one purchase at a time.
        /// purchaseListener may be null even then.
        /// </summary>
        private IInAppPurchasable purchasing;
        private IInAppPurchaseListener purchaseListener;

        public InAppPurchaseAndroidStore()
        {
            // The plugin events are static, so these handlers must be removed in Dispose or they
            // outlive the instance.
            GoogleIABManager.billingSupportedEvent += OnBillingSupported;
            GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupported;
            GoogleIABManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
            GoogleIABManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
            GoogleIABManager.purchaseSucceededEvent += OnPurchaseSucceeded;
            GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;
            GoogleIABManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceeded;
            GoogleIABManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;
        }

        /// <summary>
        /// Once initialized, a new call reports success again, so the products are queried again.
        /// </summary>
        public void Initialize()
        {
            // A second call while waiting does nothing, and the pending answer serves both calls.
            if (isInitializing)
            {
                return;
            }
            if (isInitialized)
            {
                // The success callback is fired again synchronously to all current listeners.
                OnBillingSupported();
                return;
            }
            isInitializing = true;
            // The answer arrives later, through billingSupportedEvent or billingNotSupportedEvent.
            GoogleIAB.init(PUBLIC_KEY);
        }

        public bool IsInitialized()
        {
            return isInitialized;
        }

        public bool IsInitializing()
        {
            return isInitializing;
        }

        public List<string> GetSKUs()
        {
            return skus;
        }

        public void SetSKUs(List<string> skus)
        {
            this.skus = skus;
        }

        public void QueryProducts()
        {
            // Results arrive through queryInventorySucceededEvent or queryInventoryFailedEvent.
            GoogleIAB.queryInventory(skus.ToArray());
        }

        public List<IInAppPurchaseProduct> GetProducts()
        {
            return products;
        }

        public IInAppPurchaseProduct GetProduct(string sku)
        {
            // List.Find returns null when no product has that SKU.
            return products.Find(p => p.Sku == sku);
        }

        public bool IsPurchasing()
        {
            return purchasing != null;
        }

        public void PurchaseProduct(IInAppPurchasable purchasable)
        {
            PurchaseProduct(purchasable, null);
        }

        /// <summary>
        /// A purchase started while another runs is refused with ERROR_ALREADY_PURCHASING, told to
        /// its own listener only.
        /// </summary>
        public void PurchaseProduct(IInAppPurchasable purchasable, IInAppPurchaseListener listener)
        {
            if (IsPurchasing())
            {
                if (listener != null)
                {
                    // The purchase already running and its listener are left untouched, and the
                    // store listeners are not told.
                    listener.OnPurchaseResult(purchasable, InAppPurchaseResult.ERROR_ALREADY_PURCHASING);
                }
                return;
            }
            purchasing = purchasable;
            purchaseListener = listener;
            // The SKU depends on the sale state at this moment: the discounted product while the
            // sale runs, otherwise the regular one.
            GoogleIAB.purchaseProduct(purchasable.Price.Sku);
        }

        public void ConsumeProduct(InAppShopReceipt recept)
        {
            GoogleIAB.consumeProduct(recept.Receipt.Sku);
        }

        /// <summary>
        /// Purchases the last query found owned and not consumed are reported as purchases of the
        /// purchasable with that SKU, so they are verified and consumed like new ones.
        /// </summary>
        public void ReleasePendingProducts(IList<IInAppPurchasable> purchasables)
        {
            // The list is copied and cleared first, so each pending purchase is reported at most
            // once even if a listener triggers a new query during the callbacks.
            List<GooglePurchase> released = new List<GooglePurchase>(pendingPurchases);
            pendingPurchases.Clear();
            foreach (GooglePurchase purchase in released)
            {
                foreach (IInAppPurchasable purchasable in purchasables)
                {
                    // Either SKU matches, since the purchase may have been made at the regular
                    // price or at the discounted one.
                    if (purchase.productId == purchasable.RegularPriceSku || purchase.productId == purchasable.DiscountedPriceSku)
                    {
                        IInAppPurchaseReceipt receipt = new InAppPurchaseAndroidReceipt(purchase, purchasable);
                        // The copy lets a listener add or remove listeners while it is being
                        // notified.
                        foreach (IInAppPurchaseStoreListener l in listeners.ToArray())
                        {
                            l.OnSuccessPurchaseProduct(purchasable, receipt);
                        }
                        // Only the first matching purchasable is reported. A purchase that matches
                        // none is dropped, because the pending list is already cleared.
                        break;
                    }
                }
            }
        }

        public List<IInAppPurchaseStoreListener> GetListeners()
        {
            return listeners;
        }

        public void AddListener(IInAppPurchaseStoreListener listener)
        {
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }

        public void RemoveListener(IInAppPurchaseStoreListener listener)
        {
            listeners.Remove(listener);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Dispose()
        {
            GoogleIABManager.billingSupportedEvent -= OnBillingSupported;
            GoogleIABManager.billingNotSupportedEvent -= OnBillingNotSupported;
            GoogleIABManager.queryInventorySucceededEvent -= OnQueryInventorySucceeded;
            GoogleIABManager.queryInventoryFailedEvent -= OnQueryInventoryFailed;
            GoogleIABManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
            GoogleIABManager.purchaseFailedEvent -= OnPurchaseFailed;
            GoogleIABManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceeded;
            GoogleIABManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailed;
            RemoveAllListeners();
            products.Clear();
            pendingPurchases.Clear();
            purchasing = null;
            purchaseListener = null;
        }

        private void OnBillingSupported()
        {
            isInitializing = false;
            // This is also reached from Initialize when the store is already initialized.
            isInitialized = true;
            foreach (IInAppPurchaseStoreListener l in listeners.ToArray())
            {
                l.OnSuccessInitialization();
            }
        }

        private void OnBillingNotSupported(string error)
        {
            isInitializing = false;
            isInitialized = false;
            foreach (IInAppPurchaseStoreListener l in listeners.ToArray())
            {
                l.OnFailInitialization(error);
            }
        }

        private void OnQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skuInfos)
        {
            // A new list is built instead of clearing the old one, so a list already returned by
            // GetProducts is left unchanged.
            products = new List<IInAppPurchaseProduct>();
            foreach (GoogleSkuInfo info in skuInfos)
            {
                products.Add(new InAppPurchaseAndroidProduct(info));
            }
            // The plugin's list is copied, so this store's pending list is its own.
            pendingPurchases = new List<GooglePurchase>(purchases);
            foreach (IInAppPurchaseStoreListener l in listeners.ToArray())
            {
                l.OnSuccessQueryProducts(products);
            }
        }

        private void OnQueryInventoryFailed(string error)
        {
            foreach (IInAppPurchaseStoreListener l in listeners.ToArray())
            {
                l.OnFailQueryProducts(error);
            }
        }

        private void OnPurchaseSucceeded(GooglePurchase purchase)
        {
            IInAppPurchasable purchasable = purchasing;
            IInAppPurchaseListener listener = purchaseListener;
            // The in-flight state is cleared before any callback, so a listener can start the next
            // purchase from inside its callback without getting ERROR_ALREADY_PURCHASING.
            purchasing = null;
            purchaseListener = null;
            IInAppPurchaseReceipt receipt = new InAppPurchaseAndroidReceipt(purchase, purchasable);
            foreach (IInAppPurchaseStoreListener l in listeners.ToArray())
            {
                // All store listeners are told first, and then the purchase's own listener.
                l.OnSuccessPurchaseProduct(purchasable, receipt);
            }
            if (listener != null)
            {
                listener.OnPurchaseResult(purchasable, InAppPurchaseResult.SUCCESS);
            }
        }

        private void OnPurchaseFailed(string error, int response)
        {
            IInAppPurchasable purchasable = purchasing;
            IInAppPurchaseListener listener = purchaseListener;
            purchasing = null;
            purchaseListener = null;
            // Example: response 1 leads to OnCancelPurchaseProduct and USER_CANCELLED; any other
            // code leads to OnFailPurchaseProduct and ERROR_GENERIC.
            bool cancelled = response == BILLING_RESPONSE_USER_CANCELED;
            foreach (IInAppPurchaseStoreListener l in listeners.ToArray())
            {
                if (cancelled)
                {
                    l.OnCancelPurchaseProduct(purchasable);
                }
                else
                {
                    l.OnFailPurchaseProduct(purchasable);
                }
            }
            if (listener != null)
            {
                listener.OnPurchaseResult(purchasable, cancelled ? InAppPurchaseResult.USER_CANCELLED : InAppPurchaseResult.ERROR_GENERIC);
            }
        }

        private void OnConsumePurchaseSucceeded(GooglePurchase purchase)
        {
            foreach (IInAppPurchaseStoreListener l in listeners.ToArray())
            {
                // Listeners receive the product and order ids, not the receipt object.
                l.OnSuccessConsumeProduct(purchase.productId, purchase.orderId);
            }
        }

        private void OnConsumePurchaseFailed(string error)
        {
            foreach (IInAppPurchaseStoreListener l in listeners.ToArray())
            {
                l.OnFailConsumeProduct(error);
            }
        }
    }
}
