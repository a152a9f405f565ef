   /*
    * Keeps the player's in-game wallet and the in-app store in step with two data providers: one
    * for currency and product definitions, one for the user's saved state. Once both providers
    * report ready, it builds the wallet and reloads saved receipts. It then starts store
    * initialization, turns the store's product query into purchasable offers grouped by shop
    * category, and sends pending receipts to the server for verification. Verified receipts are
    * consumed through the store, and consuming a valid one credits its earnings. Wallet changes
    * are relayed as events, with a short delayed dispatch to the controller. Failed store
    * initialization and pending receipt checks are retried with frame-counted coroutine timers.
    */
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using UnityEngine;
   using SOLDERA.Timer;
   using Com.NordeVo.Core.Model;
   using Com.NordeVo.Core.Event;
   using Com.NordeVo.Coroutine;
   using Com.NordeVo.Calls;
   using Com.NordeVo.Calls.CD2;
   using Com.NordeVo.Calls.Dto;
   using Com.NordeVo.Localization;
   using Users;
   using GameSettings;
   using HQ;
   using VehicleType = HQ.VehicleType;
   using SOLDERA.Sound;
   using Analytics;
   
   namespace Shop {
       /// <summary>
       /// Acts as the shop model, wallet provider, store listener and call-action handler at once,
       /// so store, server and wallet callbacks all come back into this one object and share its
       /// receipt map and event objects.
       /// </summary>
       public class ShopManager : BasicModel, IDisposable, ICallActionHandler, IEventDispatcher, IShopDataProvider, IStarterPackDataProvider, IShopManager, IInAppPurchaseStoreListener, IShopProvider, IPromoPackProvider, ITransactionProvider, IWalletManager, IWalletProvider {
   
           #region BINDINGS
           /// <summary>
           /// Source of currency and in-app product definitions; its change and ready events are
           /// listened to from InitGameActor until Dispose.
           /// </summary>
           private IShopDataProvider _dbProvider;
           /// <summary>
           /// Source of the saved user state (wallet amounts, receipts, starter pack timestamps)
           /// read by _build and _onBackupChanged.
           /// </summary>
           private IUserBackupProvider _backupProvider;
   
           /// <summary>
           /// Created only in _build, so it stays null until both providers are ready; _onDbChanged
           /// checks for that.
           /// </summary>
           private Wallet _wallet;
           /// <summary>
           /// Single reused event object that carries the wallet with refillable-state
           /// notifications; _build points it at the wallet.
           /// </summary>
           private WalletEvent _eventWallet = new WalletEvent();
           /// <summary>
           /// Event name supplied by the caller and dispatched on the front dispatcher after
           /// currency definitions change.
           /// </summary>
           private string _evtCheckCurrenciesLockStates;
           /// <summary>
           /// Event name supplied by the caller and dispatched whenever wallet amounts or starter
           /// pack timestamps change.
           /// </summary>
           private string _evtSetUserBackupChanged;
   
           /// <summary>
           /// The store is created and this object registered as its listener before InitGameActor
           /// runs, so the store exists even before the providers are bound.
           /// </summary>
           public ShopManager() : base() {
               // bind the store
               inAppPurchaseStore = new InAppPurchaseAndroidStore();
               inAppPurchaseStore.AddListener(this);
           } // constructor
           
           /// <summary>
           /// Binds dependencies and event names, subscribes to both providers, and then attempts
           /// the ready check at once. Later calls do nothing once the actor is initialised.
           /// </summary>
           public void InitGameActor(IShopDataProvider dbProvider, IUserBackupProvider backupProvider, ICoroutiner coroutiner, string checkCurrenciesLockStatesEvent, string setUserBackupChangedEvent, ICallsMaker callsMaker, IDateProvider dates) {
   
               // Makes repeated initialisation a no-op, so listeners are never subscribed twice.
               if (_isInit) {
                   return;
               }
               
               // events
               _evtCheckCurrenciesLockStates = checkCurrenciesLockStatesEvent;
               _evtSetUserBackupChanged = setUserBackupChangedEvent;
   
               // calls
               _callsMaker = callsMaker;
               // These must be assigned before _checkReady below, because _build can run
               // synchronously from it and already needs the coroutiner for wallet items and the
               // calls maker for receipt validation.
               _coroutiner = coroutiner;
   
               // dates
               _dates = dates;
   
               // bindings
               _dbProvider = dbProvider;
               ((IEventDispatcher)_dbProvider).AddEventListener("EVT_CHANGE", _onDbChanged);
               // Both providers raise the same change event name, but each gets its own handler:
               // definitions refresh currencies, while the backup overwrites amounts.
               _backupProvider = backupProvider;
               ((IEventDispatcher)_backupProvider).AddEventListener("EVT_CHANGE", _onBackupChanged);
               // waiting for all data provider to be ready to init game
               ((IEventDispatcher)_dbProvider).AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
               ((IEventDispatcher)_backupProvider).AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
               // Called directly in case both providers were already ready before the listeners
               // were attached; otherwise it runs again on each provider's ready event.
               _checkReady();
   
               // send init to actor before
               InitGameActor();
           } // InitGameActor
           
           // BINDING: _dbProvider
           
           public Currency GetCurrencyData(CurrencyType currencyType) {
               // Plain pass-through; the conversion code below relies on it for both the item
               // currency and the strong currency tables.
               return _dbProvider.GetCurrencyData(currencyType);
           } // GetCurrencyData
   
           public List<Currency> CurrenciesData {
               get { return _dbProvider.CurrenciesData; }
           }
   
           public List<CurrencyType> CurrenciesTypes {
               get { return _dbProvider.CurrenciesTypes; }
           }
   
           public int CurrenciesCount {
               get { return _dbProvider.CurrenciesCount; }
           }
   
           public List<IInAppPurchasableData> InAppPurchasablesData {
               get { return _dbProvider.InAppPurchasablesData; }
           }
   
           #endregion BINDINGS
   
           #region PUBLIC_API
           
           /// <summary>
           /// Mirrors the base ready flag, which _checkReady sets only after the wallet has been
           /// built.
           /// </summary>
           public bool IsReady {
               get {
                   return IsReadyForGameInit;
               }
           }
           
           /// <summary>
           /// Pushes an initial wallet amount and starter pack notice to the controller, so views
           /// can read state that was built before game init.
           /// </summary>
           public override void OnGameInit() {
               DispatchEventToController("EVT_WALLET_AMOUNT_CHANGED");
               DispatchEventToController("EVT_CTR_SHOP_STARTER_PACK_IS_AVAILABLE");
           }
           
           #region INAPP_PURCHASE
           
           private ICoroutiner _coroutiner;
           private IDateProvider _dates;
           private ICallsMaker _callsMaker;
   
           /// <summary>
           /// Offers built from the last successful product query, one list per shop category in
           /// the order of the definitions; cleared and disposed on each query or init failure.
           /// </summary>
           private IDictionary<IAPShopCategory, List<IInAppPurchasable>> inAppPurchasables =
               new Dictionary<IAPShopCategory, List<IInAppPurchasable>>();
   
           /// <summary>
           /// Receipts awaiting verification or consumption, keyed by store order id; loaded from
           /// the backup in _build and added on each successful purchase.
           /// </summary>
           private IDictionary<String, InAppShopReceipt> inAppShopReceipts = new Dictionary<String, InAppShopReceipt>();
           private IInAppPurchaseStore inAppPurchaseStore;
           /// <summary>
           /// Set when definitions change during an active purchase, so store re-initialisation is
           /// deferred until the purchase ends with success, failure or cancel.
           /// </summary>
           private bool isDBChangedWhilePurchasing;
   
           /// <summary>
           /// The verification call currently in flight; non-null blocks new verification calls,
           /// and responses for other action ids are ignored.
           /// </summary>
           private CallActionIn _caiVerifyReceipts;
   
           /// <summary>
           /// Single reused analytics event whose data is replaced on each receipt log.
           /// </summary>
           private Analytics.AnalyticsEvent _analyticsEvent = new Analytics.AnalyticsEvent();
   
           public IInAppPurchaseStore GetInAppPurchaseStore() {
               return this.inAppPurchaseStore;
           }
   
           /// <summary>
           /// Linear scan that stops at the first receipt with the given status; an empty map
           /// yields false.
           /// </summary>
           private bool isReceiptExistsWithStatus(InAppPurchaseReceiptStatus status) {
               bool result = false;
               // Scans a copy of the values rather than the dictionary itself.
               List<InAppShopReceipt> inAppShopReceiptsVals = new List<InAppShopReceipt>(this.inAppShopReceipts.Values);
               foreach (InAppShopReceipt inAppShopReceipt in inAppShopReceiptsVals) {
                   if (inAppShopReceipt.Receipt.Status == status) {
                       result = true;
                       break;
                   }
               }
               inAppShopReceiptsVals.Clear();
               inAppShopReceiptsVals = null;
               return result;
           }
   
           /// <summary>
           /// Ignores failures of unrelated calls. For the verification call it clears the
           /// in-flight marker, so a later _callReceiptValidation can send again, and starts the
           /// retry timer.
           /// </summary>
           public void OnCallActionError(CallActionOut result) {
               if (_caiVerifyReceipts == null) {
                   return;
               }
               // Several call actions report through this handler, so only the stored verification
               // id is handled here.
               if (result.action_id != _caiVerifyReceipts.action_id) {
                   return;
               }
               // cancel the current call verify iap
               _caiVerifyReceipts = null;
               // restart the timer
               StartReceiptValidationTimer();
           } // OnCallActionError
   
           /// <summary>
           /// Applies server verification statuses to stored receipts, consumes those with a final
           /// verdict, and then decides whether to verify again at once or wait for the timer.
           /// </summary>
           public void OnCallActionResult(CallActionOut result) {
               if (_caiVerifyReceipts == null) {
                   return;
               }
               if (result.action_id != _caiVerifyReceipts.action_id) {
                   return;
               }
               // A response without both lists is handled like a failed call, so it ends in the
               // retry timer rather than being read.
               if (result.verify_iap.order_ids == null || result.verify_iap.status == null) {
                   OnCallActionError(result);
                   return;
               }
               // cancel the current call verify iap
               _caiVerifyReceipts = null;
               // Order ids and statuses are paired by position and the loop stops at the shorter
               // list, so with 3 ids and 2 statuses the third receipt keeps its old status.
               IEnumerator<String> orderIdIt = result.verify_iap.order_ids.GetEnumerator();
               IEnumerator<IapStatus> statusIt = result.verify_iap.status.GetEnumerator();
               while (orderIdIt.MoveNext() && statusIt.MoveNext()) {
                   String orderId = orderIdIt.Current;
                   InAppPurchaseReceiptStatus status = InAppPurchaseReceiptStatusUtility.FromDto(statusIt.Current);
                   // Ids the server returns that are no longer in the map, such as receipts
                   // already consumed, are skipped.
                   if (inAppShopReceipts.ContainsKey(orderId)) {
                       InAppShopReceipt inAppShopReceipt = inAppShopReceipts[orderId];
                       inAppShopReceipt.Receipt.Status = status;
                       // Only Valid and Invalid are final; both are consumed through the store,
                       // and OnSuccessConsumeProduct later credits only the valid ones. Other
                       // statuses stay in the map.
                       if (inAppShopReceipt.Receipt.Status == InAppPurchaseReceiptStatus.Valid ||
                           inAppShopReceipt.Receipt.Status == InAppPurchaseReceiptStatus.Invalid) {
                           inAppPurchaseStore.ConsumeProduct(inAppShopReceipt);
                       }
                   }
               }
               // Signals the controller (delayed) and the backup that state changed after receipt
               // statuses were updated.
               _dispatchWalletChangeAmountInstantModel();
   
               // Receipts still at None were never sent, so they go out at once; otherwise a
               // remaining Pending receipt waits for the retry delay from game settings.
               if (isReceiptExistsWithStatus(InAppPurchaseReceiptStatus.None)) {
                   _callReceiptValidation();
               } else if (isReceiptExistsWithStatus(InAppPurchaseReceiptStatus.Pending)) {
                   StartReceiptValidationTimer();
               }
           } // OnCallActionResult
   
           /// <summary>
           /// Copies the receipt fields into a transaction record and sends it to the controller as
           /// a log event; isValid is true only for the Valid status, so it is false for None,
           /// Pending or Invalid.
           /// </summary>
           private void LogAnalyticsReceipt(IInAppPurchaseReceipt purchaseReceipt) {
               string sku = purchaseReceipt.Sku;
               string price = purchaseReceipt.Price;
               string currencyCode = purchaseReceipt.CurrencyCode;
               string token = purchaseReceipt.Token;
               string signature = purchaseReceipt.Signature;
               bool isValid = purchaseReceipt.Status == InAppPurchaseReceiptStatus.Valid ? true : false;
               AnalyticsTransactionData eventData = AnalyticsTransactionData.Create(sku, price, currencyCode, token, signature, isValid);
               _analyticsEvent.EventData = eventData;
               DispatchEventToController("LOG_EVENT", _analyticsEvent);
           } // LogAnalyticsReceipt
   
           #endregion INAPP_PURCHASE
           
           #region IStarterPackDataProvider
           
           /// <summary>
           /// Read straight from the definitions provider; FinalizeBoughtStarterPackCountdown
           /// multiplies it into milliseconds for the pass end.
           /// </summary>
           public int ScoutTimePassLengthHours
           {
   
               get => ((IStarterPackDataProvider)_dbProvider).ScoutTimePassLengthHours;
           }
               
               
           public double ScoutTimePassPromoRatio
           {
               get => ((IStarterPackDataProvider)_dbProvider).ScoutTimePassPromoRatio;
           }
               
           #endregion
          
           #region IInAppPurchasableProvider
           
           /// <summary>
           /// Live view of the receipt map's values, so it changes as receipts are added or
           /// consumed.
           /// </summary>
           public ICollection<InAppShopReceipt> InAppShopReceipts {
               get { return this.inAppShopReceipts.Values; }
           }
   
           /// <summary>
           /// True when any stored receipt belongs to the product with this id; receipts without a
           /// product never match.
           /// </summary>
           public bool IsInAppShopReceiptExists(String productId) {
               if (inAppShopReceipts == null || inAppShopReceipts.Count == 0) {
                   return false;
               }
               ICollection<InAppShopReceipt> inAppShopReceiptsVals = this.inAppShopReceipts.Values;
               foreach (InAppShopReceipt inAppShopReceipt in inAppShopReceiptsVals) {
                   if (inAppShopReceipt.Product != null && inAppShopReceipt.Product.Id == productId) {
                       return true;
                   }
               }
               return false;
           }
           
           #endregion
           
           #region IWalletProvider
           
           /// <summary>
           /// Uses the real wallet, no automatic conversion and no overdraft.
           /// </summary>
           public bool StartInGamePurchase(IPurchasable purchasable, IPurchaseListener purchaseListener) {
               return StartInGamePurchase(purchasable, purchaseListener, null, false, false);
           } // StartInGamePurchase
   
           public bool StartInGamePurchase(IPurchasable purchasable, IPurchaseListener purchaseListener, IWallet temporaryWallet) {
               return StartInGamePurchase(purchasable, purchaseListener, temporaryWallet, false, false);
           } // StartInGamePurchase
   
           /// <summary>
           /// Starts from the purchasable's own price; the private overload may recurse with a
           /// converted price.
           /// </summary>
           public bool StartInGamePurchase(IPurchasable purchasable, IPurchaseListener purchaseListener, IWallet temporaryWallet, bool autoConvertionIntoStrongCurrency, bool enableOverdraft = false) {
               return _startInGamePurchase(purchasable, purchaseListener, autoConvertionIntoStrongCurrency, purchasable.Price, temporaryWallet, enableOverdraft);
           } // StartInGamePurchase
   
           public void CancelInGamePurchase(IPurchasable purchasable) {
           } // CancelInGamePurchase
   
           /// <summary>
           /// Overload without a temporary wallet, so the controller applies the transaction to
           /// whichever wallet it uses by default.
           /// </summary>
           public Transaction ExecuteTransactionAndGetRemainder(Transaction transaction, bool forceIfUnachievable, bool delayWalletDispatch = false, EventListener tansactionExecutedHandler = null) {
               return ExecuteTransactionAndGetRemainder(transaction, forceIfUnachievable, null, delayWalletDispatch, tansactionExecutedHandler);
           } // ExecuteTransactionAndGetRemainder
   
           /// <summary>
           /// Fills the shared transaction event and dispatches it synchronously to the controller.
           /// The method returns whatever Transaction the event holds afterwards, so the remainder
           /// is what the controller handler leaves there; if no handler replaces it, the input
           /// transaction comes back unchanged.
           /// </summary>
           public Transaction ExecuteTransactionAndGetRemainder(Transaction transaction, bool forceIfUnachievable, IWallet temporaryWallet, bool delayWalletDispatch = false, EventListener tansactionExecutedHandler = null, bool enableOverdraft = false) {
               // build the execution transaction
               _resetTransactionEvent();
               _eventTransaction.ForceUnachievableTransaction = forceIfUnachievable;
               _eventTransaction.Transaction = transaction;
               _eventTransaction.TemporaryWallet = temporaryWallet;
               _eventTransaction.DelayWalletDispatch = delayWalletDispatch;
               _eventTransaction.TransactionExecutedHandler = tansactionExecutedHandler;
               _eventTransaction.EnableOverdraft = enableOverdraft;
               // The event object is shared, so reentrant calls from a handler overwrite these
               // fields before this method returns.
               DispatchEventToController("EVT_SHOP_EXECUTE_TRANSACTION", _eventTransaction);
               // return the remainder
               return _eventTransaction.Transaction;
           } // ExecuteTransactionAndGetRemainder
   
           /// <summary>
           /// Turns every currency item into a strong currency amount through piecewise-linear
           /// interpolation between the two conversion tables, keeping each item's sign. Both
           /// tables are read with the same index, so they are expected to line up row for row and
           /// to hold at least two rows.
           /// </summary>
           public Transaction ConvertIntoStrongCurrencyTransaction(Transaction transaction, Transaction calcInto = null) {
               int itemsCount = transaction.Items.Count;
               int i;
               int totalSC = 0;
               TransactionItem ti;
               CurrencyType ctype;
               Currency curr;
               int sign;
               int index, amountC, c1, sc1, c2, sc2;
               double a, b;
               
               Currency sc = GetCurrencyData(CurrencyType.STRONG_CURRENCY);
               for (i = 0; i < itemsCount; i++) {
                   ti = transaction.Items[i];
                   ctype = ti.CurrencyType;
                   curr = GetCurrencyData(ctype);
                   // Sign and magnitude are split so the table lookup always works with a positive
                   // amount and the sign is restored on the summed result.
                   sign = (int)ti.Value < 0 ? -1 : 1;
                   amountC = Math.Abs((int)ti.Value);
                   if (amountC == 0) {
                       continue; // skip item with amount = 0
                   }
                   index = 0;
                   // Advances to the first row whose value is at least the amount, stopping at the
                   // last row; the previous row is then taken as the segment start.
                   while (amountC > (int)curr.Conversion[index] && index < curr.Conversion.Count - 1) {
                       index++;
                   }
                   // Example with item table [0, 100, 1000] and strong table [0, 10, 50]: for 300
                   // the loop ends at index 2, the segment becomes rows 1 and 2, giving slope
                   // 40/900 and offset 10 - 4.44 = 5.56, so 300 maps to round(13.33 + 5.56) = 19.
                   // For 50 the segment is rows 0 and 1 and gives 5. Amounts above the last row
                   // extrapolate along the last segment.
                   index = Math.Max(0, index - 1);
                   // on entoure la ligne sur laquelle "item" se trouve
                   sc1 = (int)sc.Conversion[index];
                   // Row bounds of the segment in both tables; this needs index + 1 to exist,
                   // which holds when each table has at least two rows.
                   c1 = (int)curr.Conversion[index];
                   sc2 = (int)sc.Conversion[index + 1];
                   c2 = (int)curr.Conversion[index + 1];
                   // y = mC + SC0 depuis les valeurs de ligne pour passer du nombre de monnaies à la quantité de SC correspondante :
                   // m = (SC1-SC0) / (C1-C0) depuis les points de la ligne
                   a = Convert.ToDouble(sc2 - sc1) / Convert.ToDouble(c2 - c1);
                   // SC0 = -(m*C0)
                   b = Convert.ToDouble(sc1) - a * Convert.ToDouble(c1);
                   // f(x) : y(C)
                   totalSC += sign * Convert.ToInt32(Math.Round(a * Convert.ToDouble(amountC) + b));
               }
               // A net result of zero is raised to 1, so a conversion never asks for zero strong
               // currency; negative totals are kept.
               if (totalSC == 0) {
                   totalSC = 1;
               }
               // A new single-item transaction is built when no target is given or the target
               // lacks a strong currency item; otherwise the target's other items are kept and
               // only its strong currency value is overwritten.
               if (calcInto == null || calcInto.GetItem(CurrencyType.STRONG_CURRENCY) == null) {
                   calcInto = new Transaction(
                       new List<TransactionItem>() {
                       new TransactionItem(
                           CurrencyType.STRONG_CURRENCY,
                           totalSC
                       )
                   });
               }
               calcInto.GetItem(CurrencyType.STRONG_CURRENCY).Value = totalSC;
               return calcInto;
           } // ConvertIntoStrongCurrencyTransaction
   
           /// <summary>
           /// Copies amounts into the matching items of the live wallet by currency type;
           /// currencies absent from either wallet are left untouched. A null wallet or item list
           /// does nothing.
           /// </summary>
           public void ApplyWallet(Wallet wallet) {
               if (wallet == null || wallet.MutableItems == null) {
                   return;
               }
               foreach (WalletItem walletItem in wallet.MutableItems) {
                   WalletItem w = _wallet.GetMutableItem(walletItem.CurrencyType);
                   // The live wallet items stay the same objects, so only their amounts change and
                   // existing listeners on them keep working.
                   if (w != null) {
                       w.Amount = walletItem.Amount;
                   }
               }
           } // ApplyWallet
   
           public Wallet MutableWallet {
               get { return _wallet; }
           }
   
           public IWallet Wallet {
               get { return _wallet; }
           }
   
           #endregion
           
           #region IStarterPackModel, IStarterPackProvider
           
           /// <summary>
           /// Set only in OnSuccessQueryProducts when the starter pack definition has a store
           /// product, so it stays null until a product query succeeds.
           /// </summary>
           private StarterPack starterPack;
   
           /// <summary>
           /// Timestamps compared with the date provider's safe UTC now;
           /// FinalizeBoughtStarterPackCountdown builds them in milliseconds. All are loaded from
           /// the backup in _build.
           /// </summary>
           private long starterPackEndDateTimestampUtc;
           private bool hasBoughtStarterPack;
           private long starterPackPassEndDateTimestampUtc;
           private long lastStarterPackViewApparition;
   
           public IStarterPack StarterPack {
               get { return starterPack; }
           }
   
           /// <summary>
           /// Setting the end time also raises the backup-changed event supplied to InitGameActor,
           /// so the new value is reported outward.
           /// </summary>
           public long StarterPackEndTimestampUtc {
               get {
                   return starterPackEndDateTimestampUtc;
               }
               set {
                   starterPackEndDateTimestampUtc = value;
                   DispatchEventToController(_evtSetUserBackupChanged);
               }
           }
   
           /// <summary>
           /// Requires a built starter pack, no earlier purchase, and an end time still in the
           /// future according to the injected date provider.
           /// </summary>
           public bool IsStarterPackAvailable {
               get {
                   return starterPack != null && !hasBoughtStarterPack && starterPackEndDateTimestampUtc > _dates.SafeNowTimestampUTC;
               }
           }
   
           public bool HasBoughtStartedPack {
               get { return hasBoughtStarterPack; }
           }
   
           public long StarterPackPassEndTimestampUtc {
               get {
                   return starterPackPassEndDateTimestampUtc;
               }
               set {
                   starterPackPassEndDateTimestampUtc = value;
                   DispatchEventToController(_evtSetUserBackupChanged);
               }
           }
   
           public long LastStarterPackViewApparition {
               get {
                   return lastStarterPackViewApparition;
               }
           }
   
           public void NotifyStarterPackViewHasAppeared() {
               lastStarterPackViewApparition = _dates.SafeNowTimestampUTC;
               DispatchEventToController(_evtSetUserBackupChanged);
           }
   
           /// <summary>
           /// The pass is active only after the purchase and while its end time is still in the
           /// future.
           /// </summary>
           public bool HasStarterPackPass {
               get { return starterPack != null && hasBoughtStarterPack && starterPackPassEndDateTimestampUtc > _dates.SafeNowTimestampUTC; }
           }
           
           #region IPromoPackModel
           
           /// <summary>
           /// Cancels any pending retry first, so a manual initialisation and a timer-driven one do
           /// not overlap.
           /// </summary>
           public void InitializeInAppPurchase() {
               StopStoreInitializationTimer();
               GetInAppPurchaseStore().Initialize();
           } // InitializeInAppPurchase
   
           /// <summary>
           /// Counts the products the store returned, so it stays false after an initialisation
           /// succeeds and until its product query brings back at least one product.
           /// </summary>
           public bool IsInAppPurchasingInitialized {
               get {
                   return GetInAppPurchaseStore().GetProducts().Count != 0;
               }
           }
   
           /// <summary>
           /// Announces the start with result NONE on the shared purchase event, which the store
           /// callbacks later reuse with the final result.
           /// </summary>
           public void StartInAppPurchase(IInAppPurchasable purchasable, IInAppPurchaseListener purchaseListener) {
               _eventInAppPurchase.Purchasable = purchasable;
               _eventInAppPurchase.Result = InAppPurchaseResult.NONE;
               DispatchEvent("EVT_INAPPPURCHASE_START", _eventInAppPurchase);
               GetInAppPurchaseStore().PurchaseProduct(purchasable, purchaseListener);
           }
   
           #endregion
   
           #region IPromoPackProvider
   
           /// <summary>
           /// Returns the live list for the category, in definition order; asking for a category
           /// that no product query has filled throws KeyNotFoundException.
           /// </summary>
           public List<IInAppPurchasable> GetSortedProductsVisibleInShop(IAPShopCategory shopCategory) {
               return inAppPurchasables[shopCategory];
           }
           
           /// <summary>
           /// True when at least one strong currency pack is discounted; false when that category
           /// has not been built.
           /// </summary>
           public bool IsProductsOnSale {
               get {
                   if (this.inAppPurchasables == null || !this.inAppPurchasables.ContainsKey(IAPShopCategory.STRONG_CURRENCY_PACKS)) {
                       return false;
                   }
                   IList<IInAppPurchasable> inAppPurchasables = this.inAppPurchasables[IAPShopCategory.STRONG_CURRENCY_PACKS];
                   if (inAppPurchasables != null) {
                       for (int i = 0; i < inAppPurchasables.Count; ++i) {
                           IInAppPurchasable inAppPurchasable = inAppPurchasables[i];
                           if (inAppPurchasable.IsDiscounted) return true;
                       }
                   }
                   return false;
               }
           } // IsProductsOnSale
           
           #endregion IPromoPackProvider
           
           #endregion IStarterPackModel, IStarterPackProvider
   
           /// <summary>
           /// Cleanup runs only after initialisation, because the wallet and listeners exist only
           /// then; the base Dispose always runs.
           /// </summary>
           public override void Dispose() {
               // Listeners are removed before the wallet, starter pack and store are disposed, so
               // no callback lands on a disposed object during teardown.
               if (_isInit) {
                   ((IEventDispatcher)_dbProvider).RemoveEventListener("EVT_CHANGE", _onDbChanged);
                   ((IEventDispatcher)_dbProvider).RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
                   ((IEventDispatcher)_backupProvider).RemoveEventListener("EVT_CHANGE", _onBackupChanged);
                   ((IEventDispatcher)_backupProvider).RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
                   _wallet.RemoveEventListener("EVT_WALLET_AMOUNT_CHANGED", _dispatchWalletChangeAmount);
                   _wallet.RemoveEventListener("EVT_WALLET_AMOUNT_CHANGED_InstantModel", _dispatchWalletChangeAmountInstantModel);
                   _wallet.RemoveEventListener("EVT_WALLET_MAX_AMOUNT_CHANGED", _dispatchWalletChangeMaxAmount);
                   _wallet.RemoveEventListener("EVT_WALLET_LOCK_STATE_CHANGED", _dispatchWalletChangeLocked);
                   _wallet.RemoveEventListener("EVT_WALLET_REFILLABLE_STATE_CHANGED", _dispatchWalletRefillableStateChanged);
                   _wallet.Dispose();
                   if (_eventWallet != null) {
                       _eventWallet.Wallet = null;
                       _eventWallet = null;
                   }
                   if (starterPack != null) {
                       starterPack.ClearCountdown();
                       starterPack.RemoveEventListener("EVT_STARTER_PACK_ENDED", __RedispatchEvent);
                       starterPack.RemoveEventListener("EVT_STARTER_PACK_PASS_ENDED", __RedispatchEvent);
                   }
                   starterPack = null;
                   ClearInAppPurchasables();
                   if (inAppPurchaseStore != null) {
                       inAppPurchaseStore.RemoveListener(this);
                       inAppPurchaseStore.Dispose();
                       inAppPurchaseStore = null;
                   }
                   _cancelDispatchChangeAmountToController();
               }
               base.Dispose();
           } // Dispose
           
           #endregion PUBLIC_API
           
           #region PRIVATE_API
   
           /// <summary>
           /// Lazily resolved from the plugin's actor registry on first use and cached; the public
           /// backing field lets a value be set before that lookup. This is a separate source from
           /// the date provider passed to InitGameActor.
           /// </summary>
           public IDateProvider __dateProvider;
           private IDateProvider _dateProvider {
               get {
                   if (__dateProvider == null) {
                       __dateProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<IDateProvider>();
                   }
                   return __dateProvider;
               }
           }
   
           public IHQManager __hqLogicManager;
           private IHQManager _hqLogicManager {
               get {
                   if (__hqLogicManager == null) {
                       __hqLogicManager = Com.NordeVo.Core.Plugin.Instance.GetGameActor<IHQManager>();
                   }
                   return __hqLogicManager;
               }
           }
   
           private ILocalizer __localizer;
           private ILocalizer _localizer {
               get {
                   if (__localizer == null) {
                       __localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<ILocalizer>();
                   }
                   return __localizer;
               }
           }
   
           private GameSettingsManager __gameSettingsManager;
           private GameSettingsManager _gameSettingsManager {
               get {
                   if (__gameSettingsManager == null) {
                       __gameSettingsManager = Com.NordeVo.Core.Plugin.Instance.GetGameActor<GameSettingsManager>();
                   }
                   return __gameSettingsManager;
               }
           }
   
           public ICountdownProvider __countdownProvider;
           private ICountdownProvider _countdownProvider {
               get {
                   if (__countdownProvider == null) {
                       __countdownProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<ICountdownProvider>();
                   }
                   return __countdownProvider;
               }
           }

           /// <summary>
           /// Before the ready flag is set the store is initialised straight away. Afterwards an
           /// active purchase defers it through isDBChangedWhilePurchasing, and the purchase
           /// callbacks run it when the purchase ends.
           /// </summary>
           private void _initInAppPurchase() {
               if (!IsReadyForGameInit) {
                   InitializeInAppPurchase();
                   return;
               }
               if(GetInAppPurchaseStore().IsPurchasing()) {
                   isDBChangedWhilePurchasing = true;
                   return;
               }
               InitializeInAppPurchase();
           } // _initInAppPurchase
           
           /// <summary>
           /// Puts the refreshed currency definitions into existing wallet items without touching
           /// amounts, asks the front dispatcher to re-check lock states, and re-initialises the
           /// store so new product SKUs are queried.
           /// </summary>
           private void _onDbChanged() {
               // Definitions can change before _build has created the wallet; there is nothing to
               // update then.
               if (_wallet == null) {
                   return;
               }
               for (int i = 0, l = _dbProvider.CurrenciesCount; i < l; i++) {
                   Currency curr = _dbProvider.CurrenciesData[i];
                   WalletItem w = _wallet.GetMutableItem(curr.Type);
                   if (w != null) {
                       w.Currency = curr;
                   }
               } // curr loop
               _frontDispatcher.DispatchEvent(_evtCheckCurrenciesLockStates);
               _initInAppPurchase();
           } // _onDbChanged
           
           /// <summary>
           /// Overwrites every matching wallet amount with the value from the saved backup,
           /// discarding local amounts for those currencies.
           /// </summary>
           private void _onBackupChanged() {
               for (int i = 0, l = _dbProvider.CurrenciesCount; i < l; i++) {
                   Currency curr = _dbProvider.CurrenciesData[i];
                   WalletItem w = _wallet.GetMutableItem(curr.Type);
                   if (w != null) {
                       w.Amount = _backupProvider.UserBackup.ShopData.Wallet.GetItemValue(curr.Type);
                   }
               } // curr loop
           } // _onBackupChanged
   
           #region INAPP_PURCHASE
   
           /// <summary>
           /// Builds the wallet from definitions and saved amounts, restores receipts, starter pack
           /// timestamps and flags, and then starts store initialisation. Runs once, from
           /// _checkReady.
           /// </summary>
           private void _build() {
               int currCount = _dbProvider.CurrenciesCount;
               _wallet = new Wallet();
               for (int i = 0; i < currCount; i++) {
                   Currency curr = _dbProvider.CurrenciesData[i];
                   // Each item receives the coroutiner and this manager.
                   WalletItem w = new WalletItem(_coroutiner, this);
                   w.Currency = curr;
                   w.Amount = _backupProvider.UserBackup.ShopData.Wallet.GetItemValue(curr.Type);
                   _wallet.AddItem(w);
               } // currencies loop
               _wallet.AddEventListener("EVT_WALLET_AMOUNT_CHANGED", _dispatchWalletChangeAmount);
               _wallet.AddEventListener("EVT_WALLET_AMOUNT_CHANGED_InstantModel", _dispatchWalletChangeAmountInstantModel);
               _wallet.AddEventListener("EVT_WALLET_MAX_AMOUNT_CHANGED", _dispatchWalletChangeMaxAmount);
               _wallet.AddEventListener("EVT_WALLET_LOCK_STATE_CHANGED", _dispatchWalletChangeLocked);
               _wallet.AddEventListener("EVT_WALLET_REFILLABLE_STATE_CHANGED", _dispatchWalletRefillableStateChanged);
               // The refillable-state event carries the wallet, so it must point at the new
               // instance before any item can raise that change.
               _eventWallet.Wallet = _wallet;
               // populate state
               inAppShopReceipts.Clear();
               // Receipts are keyed by order id with Add, so two saved receipts sharing an order
               // id would throw ArgumentException here.
               IList<InAppShopReceipt> receipts = _backupProvider.UserBackup.ShopData.InAppShopReceipts;
               foreach (InAppShopReceipt receipt in receipts) {
                   inAppShopReceipts.Add(receipt.Receipt.OrderId, receipt);
               }
               // Receipts left from an earlier session are sent for verification right after
               // loading.
               if(inAppShopReceipts.Count != 0) {
                   _callReceiptValidation();
               }
               // starter pack
               hasBoughtStarterPack = _backupProvider.UserBackup.ShopData.DidBuyStarterPack;
               starterPackEndDateTimestampUtc = _backupProvider.UserBackup.ShopData.StarterPackEndTimestamp;
               starterPackPassEndDateTimestampUtc = _backupProvider.UserBackup.ShopData.StarterPackPassEndTimestamp;
               lastStarterPackViewApparition = _backupProvider.UserBackup.ShopData.LastStarterpackViewApparitionTimestamp;
               // At this point the ready flag is not yet set, so this always initialises the store
               // immediately.
               _initInAppPurchase();
           } // _build
           
           #endregion INAPP_PURCHASE
           
           /// <summary>
           /// Proceeds only when both providers report ready; the first call that sees both ready
           /// unsubscribes from their ready events, so _build runs once.
           /// </summary>
           private void _checkReady() {
               if (!_dbProvider.IsReady || !_backupProvider.IsReady) {
                   return;
               }
               ((IEventDispatcher)_dbProvider).RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
               ((IEventDispatcher)_backupProvider).RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
               // The wallet must exist before the ready flag is set, because IsReady and
               // OnGameInit consumers read it.
               _build();
               _setReadyForGameInit();
           } // _checkReady
           
           private void _dispatchWalletChangeAmount() {
               DispatchEvent("EVT_WALLET_AMOUNT_CHANGED");
           } // _dispatchWalletChangeAmount
   
           /// <summary>
           /// Records the change for the backup right away, while the controller update is
           /// debounced through the delayed coroutine.
           /// </summary>
           private void _dispatchWalletChangeAmountInstantModel() {
               _scheduleDispatchChangeAmountToController();
               _frontDispatcher.DispatchEvent(_evtSetUserBackupChanged);
           } // _dispatchWalletChangeAmountInstantModel
   
           /// <summary>
           /// Id of the pending delayed dispatch, or null when none is queued.
           /// </summary>
           private string _corIdDispatchChangeAmountToController;
           private void _cancelDispatchChangeAmountToController() {
               if (_corIdDispatchChangeAmountToController == null) {
                   return;
               }
               _coroutiner.UnstackCoroutine(_corIdDispatchChangeAmountToController);
               _corIdDispatchChangeAmountToController = null;
           }
   
           // use delayed dispatch to be sure cmds are ended
           private void _scheduleDispatchChangeAmountToController() {
               // Cancelling the previous coroutine first coalesces a burst of changes: three
               // changes within 0.1 s produce one controller event, sent 0.1 s after the last of
               // them.
               _cancelDispatchChangeAmountToController();
               _corIdDispatchChangeAmountToController = _coroutiner.StackCoroutine(
                   _dispatchChangeAmountToControllerLater(),
                   CoroutineChannel.DEFAULT);
           }
           /// <summary>
           /// The short wait lets commands still running finish before the amount change reaches
           /// the front dispatcher.
           /// </summary>
           private IEnumerator _dispatchChangeAmountToControllerLater() {
               yield return new WaitForSeconds(0.1f);
               _frontDispatcher.DispatchEvent("EVT_WALLET_AMOUNT_CHANGED");
           }
   
           private void _dispatchWalletChangeMaxAmount() {
               DispatchEvent("EVT_WALLET_MAX_AMOUNT_CHANGED");
           }
   
           private void _dispatchWalletChangeLocked() {
               DispatchEvent("EVT_WALLET_LOCK_STATE_CHANGED");
           } // _dispatchwalletChangeLocked
           
           /// <summary>
           /// Sends the shared wallet event so listeners can read the wallet from the event.
           /// </summary>
           private void _dispatchWalletRefillableStateChanged() {
               DispatchEvent("EVT_WALLET_REFILLABLE_STATE_CHANGED", _eventWallet);
           }
   
           #region IWalletProvider
   
           /// <summary>
           /// Shared by the execute-transaction and missing-currency dispatches; each use starts
           /// with a reset so no field carries over from the previous dispatch.
           /// </summary>
           private TransactionEvent _eventTransaction = new TransactionEvent();
   
           /// <summary>
           /// Clears every input and result field except TransactionExecutedHandler, which
           /// ExecuteTransactionAndGetRemainder always sets again right after the reset.
           /// </summary>
           private void _resetTransactionEvent() {
               if (_eventTransaction == null) {
                   return;
               }
               _eventTransaction.Transaction = null;
               _eventTransaction.MissingCurrencies = null;
               _eventTransaction.ForceUnachievableTransaction = false;
               _eventTransaction.InGamePurchasable = null;
               _eventTransaction.InGamePurchaseListener = null;
               _eventTransaction.TemporaryWallet = null;
               _eventTransaction.DelayWalletDispatch = false;
               _eventTransaction.EnableOverdraft = false;
           }
   
           /// <summary>
           /// Tries to pay the price. When strong currency is short, or weak currencies are short
           /// and no auto conversion is asked for, the controller is asked to show an exchange;
           /// with auto conversion the missing weak currencies are swapped for strong currency and
           /// the purchase is retried once.
           /// </summary>
           private bool _startInGamePurchase(IPurchasable purchasable, IPurchaseListener purchaseListener, bool autoConvertionIntoStrongCurrency, Transaction priceToApply, IWallet temporaryWallet, bool enableOverdraft = false) {
               // Overdraft is allowed only against a caller-supplied temporary wallet, never the
               // live wallet; the same flag also forces unachievable transactions.
               enableOverdraft = enableOverdraft && null != temporaryWallet;
               // Without a temporary wallet the transaction runs against the live wallet.
               if (temporaryWallet == null) {
                   temporaryWallet = this.Wallet;
               }
               // execute transaction to get missing currency
               Transaction missingCurrencies = ExecuteTransactionAndGetRemainder(priceToApply, enableOverdraft, temporaryWallet, false, null, enableOverdraft);
               // if user already has enough currency, finalize purchase
               if (missingCurrencies.IsZero()) {
                   // Nothing is missing, so the listener gets SUCCESS with no further step.
                   purchaseListener.OnPurchaseResult(purchasable, TransactionResult.SUCCESS, null);
                   return true;
               }
               // else build a pop up providing exchange
               _resetTransactionEvent();
               // The remainder is negated to give the missing amounts reported on the event.
               _eventTransaction.MissingCurrencies = missingCurrencies.Multiply(-1);
               _eventTransaction.InGamePurchasable = purchasable;
               _eventTransaction.InGamePurchaseListener = purchaseListener;
               _eventTransaction.TemporaryWallet = temporaryWallet;
               TransactionItem tiSC = missingCurrencies.GetItem(CurrencyType.STRONG_CURRENCY);
               // Missing strong currency cannot be converted from anything, so the listener is
               // told USER_CANCELLED at once and the controller receives the original price.
               if (tiSC != null && Math.Abs((int)tiSC.Value) > 0) {
                   // missing strong currency
                   _eventTransaction.Transaction = purchasable.Price;
                   DispatchEventToController("EVT_SHOP_NEC_STRONG_CURRENCY", _eventTransaction);
                   purchaseListener.OnPurchaseResult(purchasable, TransactionResult.USER_CANCELLED, null);
                   return false;
               }
               // Example: a price of 100 gold with 30 gold missing becomes a price of 70 gold plus
               // the strong currency amount those 30 gold convert to.
               Transaction scneeded = ConvertIntoStrongCurrencyTransaction(missingCurrencies);
               // Any strong currency already in the price is kept, and the converted amount is
               // added to it.
               _eventTransaction.Transaction = purchasable.Price.Substract(missingCurrencies).Add(scneeded);
   
               // The retry passes false for auto conversion and leaves overdraft at its default of
               // false, so the second pass either succeeds, reports missing strong currency, or
               // raises the weak currency event; it never recurses again.
               if (!autoConvertionIntoStrongCurrency) {
                   DispatchEventToController("EVT_SHOP_NEC_WEAK_CURRENCIES", _eventTransaction);
                   return false;
               }
               // next loop
               return _startInGamePurchase(purchasable, purchaseListener, false, _eventTransaction.Transaction, temporaryWallet);
           } // _startInGamePurchase
   
           #region IShopModel_InAppPurchase
   
           // InAppPurchaseStoreListener
           public void OnSuccessInitialization() {
               // Collects the regular SKU of each definition plus its discounted SKU when one
               // exists, hands them to the store, and starts the product query; the offers are
               // built later in OnSuccessQueryProducts.
               List<string> skus = new List<string>();
               List<IInAppPurchasableData> inappPurchasablesData = _dbProvider.InAppPurchasablesData;
               foreach (InAppPurchasableData iapPurchasableData in inappPurchasablesData) {
                   skus.Add(iapPurchasableData.RegularPriceSku);
                   if (iapPurchasableData.DiscountedPriceSku != null) {
                       skus.Add(iapPurchasableData.DiscountedPriceSku);
                   }
               }
               GetInAppPurchaseStore().SetSKUs(skus);
               GetInAppPurchaseStore().QueryProducts();
               // Fires before the query returns, so listeners checking
               // IsInAppPurchasingInitialized may still see false here.
               DispatchEvent("EVT_INAPPPURCHASING_INIT_CHANGED");
           } // OnSuccessInitialization
   
           /// <summary>
           /// Disposes every offer and then empties the map, so no list from an earlier query stays
           /// reachable.
           /// </summary>
           private void ClearInAppPurchasables() {
               IEnumerator itCompleteCats = inAppPurchasables.Values.GetEnumerator();
               while (itCompleteCats.MoveNext()) {
                   IList<IInAppPurchasable> inAppPurchasablesCat = (IList<IInAppPurchasable>) itCompleteCats.Current;
                   for (int i = inAppPurchasablesCat.Count - 1; i >= 0; i--) {
                       // Walking backwards keeps the indexes of the remaining entries valid while
                       // items are removed; every entry is cast to InAppPurchasable before
                       // Dispose.
                       InAppPurchasable inAppPurchasable = (InAppPurchasable) inAppPurchasablesCat[i];
                       inAppPurchasablesCat.Remove(inAppPurchasable);
                       inAppPurchasable.Dispose();
                       inAppPurchasable = null;
                   }
               }
               inAppPurchasables.Clear();
           } // ClearInAppPurchasables
   
           /// <summary>
           /// Drops all offers and arms the retry timer, which re-initialises the store after the
           /// fixed delay.
           /// </summary>
           public void OnFailInitialization(string error) {
               ClearInAppPurchasables();
               StartStoreInitializationTimer();
               DispatchEvent("EVT_INAPPPURCHASING_INIT_CHANGED");
           } // OnFailInitialization
   
           /// <summary>
           /// Rebuilds all offers from the current definitions and the products the store returned,
           /// then hands the new offers to the store so it can release pending products against
           /// them.
           /// </summary>
           public void OnSuccessQueryProducts(List<IInAppPurchaseProduct> products) {
               ClearInAppPurchasables();
               List<IInAppPurchasableData> inappPurchasablesData = InAppPurchasablesData;
               List<IInAppPurchasable> purchasablesToRelease = new List<IInAppPurchasable>();
               foreach (IInAppPurchasableData iapPurchasableData in inappPurchasablesData) {
                   IInAppPurchaseProduct pricePurchaseProduct = GetInAppPurchaseStore().GetProduct(iapPurchasableData.RegularPriceSku);
                   // Definitions whose regular SKU the store did not return are left out of the
                   // shop.
                   if (pricePurchaseProduct == null) {
                       continue;
                   }
                   IInAppPurchaseProduct discountPurchaseProduct = null;
                   if (iapPurchasableData.DiscountedPriceSku != null) {
                       discountPurchaseProduct = GetInAppPurchaseStore().GetProduct(iapPurchasableData.DiscountedPriceSku);
                   }
                   InAppPurchasable inAppPurchasable = null;
                   // Promo packs get their own types; the starter pack id also gets the starter
                   // pack type with the pass length and promo ratio.
                   if (iapPurchasableData.ShopCategory == IAPShopCategory.PROMO_PACKS) {
                       
                       // Rebuilding replaces the starter pack field, so it always points at the
                       // offer from the latest successful query.
                       if (iapPurchasableData.Id.CompareTo(BasicProductIds._STARTER_PACK_ID) == 0) {
                           starterPack = new StarterPack(iapPurchasableData, pricePurchaseProduct,
                               discountPurchaseProduct, _dateProvider, _countdownProvider, this,
                               ((IStarterPackDataProvider)_dbProvider).ScoutTimePassLengthHours,
                               ((IStarterPackDataProvider)_dbProvider).ScoutTimePassPromoRatio);
                           inAppPurchasable = starterPack;
   
                           starterPack.AddEventListener("EVT_STARTER_PACK_ENDED", __RedispatchEvent);
                           starterPack.AddEventListener("EVT_STARTER_PACK_PASS_ENDED", __RedispatchEvent);
   
                           // If the pack was already bought, this restarts its pass countdown from
                           // the current time.
                           FinalizeBoughtStarterPackCountdown();
   
                           DispatchEventToController("EVT_CTR_SHOP_STARTER_PACK_IS_AVAILABLE");
                           if (HasStarterPackPass) {
                               DispatchEvent("EVT_STARTER_ALREADY_HAS_STARTER_PACK");
                           }
                       }
                       else {
                           inAppPurchasable = new PromoPack(iapPurchasableData, pricePurchaseProduct,
                               discountPurchaseProduct, _dateProvider, _countdownProvider, this);
                       }
                   }
                   else {
                       inAppPurchasable = new InAppPurchasable(iapPurchasableData, pricePurchaseProduct,
                           discountPurchaseProduct, _dateProvider, _countdownProvider, this);
                   }
                   // Categories are created on first use, so a category with no matching products
                   // has no list at all.
                   if(!inAppPurchasables.ContainsKey(inAppPurchasable.ShopCategory)) {
                       inAppPurchasables.Add(inAppPurchasable.ShopCategory, new List<IInAppPurchasable>());
                   }
                   purchasablesToRelease.Add(inAppPurchasable);
                   inAppPurchasables[inAppPurchasable.ShopCategory].Add(inAppPurchasable);
               }
               DispatchEvent("EVT_INAPPPURCHASING_INIT_CHANGED");
               DispatchEvent("EVT_INAPPPURCHASE_ON_SALE_CHANGED");
               StopStoreInitializationTimer();
               // The offers are released only after the map is filled and listeners have been
               // notified.
               this.inAppPurchaseStore.ReleasePendingProducts(purchasablesToRelease);
   
               purchasablesToRelease.Clear();
               purchasablesToRelease = null;
           } // OnSuccessQueryProducts
           
           #region IStarterPack
           
           public StarterPack GetMutableStarterPack() {
               return starterPack;
           }
   
           /// <summary>
           /// Runs its effects once; later calls return early because of the bought flag. It also
           /// restarts the pass countdown, grants a free scout vehicle through the HQ manager and
           /// announces the purchase.
           /// </summary>
           public void FinalizeBoughtStarterPack() {
               if (hasBoughtStarterPack) {
                   return;
               }
               hasBoughtStarterPack = true;
               FinalizeBoughtStarterPackCountdown();
               ((IHQShopProvider)_hqLogicManager).BuildFreeVehicle(VehicleType.SCOUT, 0, 0);
               // The event goes out even when no starter pack offer exists; only the sound is
               // skipped in that case.
               DispatchEvent("EVT_STARTER_PACK_BOUGHT");
               if (starterPack != null) {
                   SoundFxManager.Instance.PlaySound(SoundIds.ANIM_UPGRADE_VEHICLE_COMPLETE);
               }
           }
   
           /// <summary>
           /// Resets any running countdown and, if the pack was bought, sets the pass end to now
           /// plus the pass length in milliseconds: 24 hours gives 24 × 3600 × 1000 = 86,400,000.
           /// The field is written directly, so the backup-changed event is not raised here.
           /// </summary>
           public void FinalizeBoughtStarterPackCountdown() {
               if (starterPack == null) {
                   return;
               }
               starterPack.ClearCountdown();
               if (hasBoughtStarterPack) {
                   starterPackPassEndDateTimestampUtc = _dateProvider.SafeNowTimestampUTC + ScoutTimePassLengthHours * 3600 * 1000;
                   starterPack.StartCountdownPass(_dateProvider.SafeNowUTC, DateUtils.DateUTCFromTimestamp(starterPackPassEndDateTimestampUtc));
               }
           }
           
           /// <summary>
           /// Forwards starter pack end events under the same event type to this model's listeners.
           /// </summary>
           private void __RedispatchEvent(string eventType) {
               DispatchEvent(eventType);
           }
           
           #endregion
           
           #region IPromoPackManager
   
           /// <summary>
           /// Treated like an initialisation failure: offers cleared and the retry timer armed.
           /// </summary>
           public void OnFailQueryProducts(string error) {
               ClearInAppPurchasables();
               StartStoreInitializationTimer();
               DispatchEvent("EVT_INAPPPURCHASING_INIT_CHANGED");
           } // OnFailQueryProducts
   
           /// <summary>
           /// Shared between the start event and all three purchase end callbacks.
           /// </summary>
           private InAppPurchaseEvent _eventInAppPurchase = new InAppPurchaseEvent();
   
           /// <summary>
           /// Stores the receipt for verification, announces the purchase, and starts verification
           /// at once. The wallet is credited only later, when a valid receipt is consumed.
           /// </summary>
           public void OnSuccessPurchaseProduct(IInAppPurchasable purchasable, IInAppPurchaseReceipt receipt) {
               // An order id already stored is not added again, so a repeated callback keeps the
               // first receipt.
               if (!inAppShopReceipts.ContainsKey(receipt.OrderId)) {
                   inAppShopReceipts.Add(receipt.OrderId, new InAppShopReceipt(receipt, purchasable));
               }
               DispatchEvent("EVT_INAPPPURCHASE_PENDING_LIST_CHANGED");
               LogAnalyticsReceipt(receipt);
               _eventInAppPurchase.Purchasable = purchasable;
               _eventInAppPurchase.Result = InAppPurchaseResult.SUCCESS;
               DispatchEvent("EVT_INAPPPURCHASE_END", _eventInAppPurchase);
   
               // Performs the store initialisation deferred by _onDbChanged now that the purchase
               // is over.
               if (isDBChangedWhilePurchasing) {
                   isDBChangedWhilePurchasing = false;
                   GetInAppPurchaseStore().Initialize();
               }
   		        
               // Returns early if a verification call is already in flight; the new receipt is
               // then picked up when that call's result shows receipts still at None.
               _callReceiptValidation();
               _dispatchWalletChangeAmountInstantModel();
           } // OnSuccessPurchaseProduct
   
           /// <summary>
           /// Ends the purchase with a generic error and performs any deferred store
           /// initialisation.
           /// </summary>
           public void OnFailPurchaseProduct(IInAppPurchasable purchasable) {
               _eventInAppPurchase.Purchasable = purchasable;
               _eventInAppPurchase.Result = InAppPurchaseResult.ERROR_GENERIC;
               DispatchEvent("EVT_INAPPPURCHASE_END", _eventInAppPurchase);
   
               if (isDBChangedWhilePurchasing) {
                   isDBChangedWhilePurchasing = false;
                   GetInAppPurchaseStore().Initialize();
               }
           } // OnFailPurchaseProduct
   
           public void OnCancelPurchaseProduct(IInAppPurchasable purchasable) {
               _eventInAppPurchase.Purchasable = purchasable;
               _eventInAppPurchase.Result = InAppPurchaseResult.USER_CANCELLED;
               DispatchEvent("EVT_INAPPPURCHASE_END", _eventInAppPurchase);
               
               if (isDBChangedWhilePurchasing) {
                   isDBChangedWhilePurchasing = false;
                   GetInAppPurchaseStore().Initialize();
               }
           } // OnCancelPurchaseProduct
   
           /// <summary>
           /// Called by the store once a receipt with a final verdict is consumed. It removes the
           /// receipt, credits earnings and shows a success alert for valid receipts, shows a
           /// failure alert otherwise, and then schedules the next verification step.
           /// </summary>
           public void OnSuccessConsumeProduct(String sku, String orderId) {
               InAppShopReceipt inAppShopReceipt;
               // Unknown order ids are ignored, so a second consume callback for the same order
               // does nothing.
               if (!inAppShopReceipts.TryGetValue(orderId, out inAppShopReceipt) || inAppShopReceipt == null) {
                   return;
               }
               // Removal happens before crediting, so the receipt cannot be consumed and credited
               // twice.
               inAppShopReceipts.Remove(inAppShopReceipt.Receipt.OrderId);
               if (inAppShopReceipt.Receipt.Status == InAppPurchaseReceiptStatus.Valid) {
                   LogAnalyticsReceipt(inAppShopReceipt.Receipt);
                   if (inAppShopReceipt.Product != null) {
                       // Earnings are applied with force set, so they are credited even if the
                       // controller deems the transaction unachievable.
                       ExecuteTransactionAndGetRemainder(inAppShopReceipt.Product.Earnings, true, false);
                       // Buying the starter pack product also runs FinalizeBoughtStarterPack,
                       // which grants the scout vehicle and starts the pass.
                       if (inAppShopReceipt.Product.ShopCategory == IAPShopCategory.PROMO_PACKS &&
                           string.Compare(inAppShopReceipt.Product.Id, BasicProductIds._STARTER_PACK_ID) == 0) {
                           FinalizeBoughtStarterPack();
                       }
                       
                       string price = inAppShopReceipt.Receipt.Price;
                       string strongCurrencyAmount = inAppShopReceipt.Product.Earnings.GetUniqueItemValue().ToString();
   
                       string popup_shop_transaction_verified_title = _localizer.GetLocalizedText("POPUP_SHOP_TRANSACTION_VERIFIED_TITLE", "Transaction");
                       string popup_shop_transaction_verified_message = _localizer.GetLocalizedText("POPUP_SHOP_TRANSACTION_VERIFIED_MESSAGE", new string[] { strongCurrencyAmount, price }, "You have successfully purchased {0} SC for {1}.");
                       string popup_shop_transaction_button_ok = _localizer.GetLocalizedText("BUTTON_OK", "OK");
   
                       Prime31.EtceteraAndroid.showAlert(popup_shop_transaction_verified_title , popup_shop_transaction_verified_message, popup_shop_transaction_button_ok);
                   }
               } else {
                   // The message amount comes from the earnings' unique item value, the same as in
                   // the success alert.
                   if (inAppShopReceipt.Product != null) {
                       string price = inAppShopReceipt.Receipt.Price;
                       string strongCurrencyAmount = inAppShopReceipt.Product.Earnings.GetUniqueItemValue().ToString();
                       
                       string popup_shop_transaction_verified_title = _localizer.GetLocalizedText("POPUP_SHOP_TRANSACTION_FAILED_TITLE", "Transaction Error");
                       string popup_shop_transaction_verified_message = _localizer.GetLocalizedText("POPUP_SHOP_TRANSACTION_FAILED_MESSAGE", new string[] { strongCurrencyAmount, price }, "Transaction verification of {0} for {1} has failed.");
                       string popup_shop_transaction_button_ok = _localizer.GetLocalizedText("BUTTON_OK", "OK");
                       Prime31.EtceteraAndroid.showAlert(popup_shop_transaction_verified_title, popup_shop_transaction_verified_message, popup_shop_transaction_button_ok);
                   }
               }
               DispatchEvent("EVT_INAPPPURCHASE_PENDING_LIST_CHANGED");
               _dispatchWalletChangeAmountInstantModel();
               // Same follow-up as after a verification result: send receipts still at None now,
               // or wait for the retry delay if any are Pending.
               if (isReceiptExistsWithStatus(InAppPurchaseReceiptStatus.None)) {
                   _callReceiptValidation();
               } else if (isReceiptExistsWithStatus(InAppPurchaseReceiptStatus.Pending)) {
                   StartReceiptValidationTimer();
               }
           } // OnSuccessConsumeProduct
   
           /// <summary>
           /// The receipt stays in the map with its final status, and verification follows the same
           /// None or Pending rules.
           /// </summary>
           public void OnFailConsumeProduct(String error) {
               _dispatchWalletChangeAmountInstantModel();
               if (isReceiptExistsWithStatus(InAppPurchaseReceiptStatus.None)) {
                   _callReceiptValidation();
               } else if (isReceiptExistsWithStatus(InAppPurchaseReceiptStatus.Pending)) {
                   StartReceiptValidationTimer();
               }
           } // OnFailConsumeProduct
   
           #endregion IPromoPackManager
   
           #region PRIVATES
   
           #region RETRY_INITIALIZATION
   
           /// <summary>
           /// Retry delay in seconds for store initialisation and product queries.
           /// </summary>
           private float STORE_RETRY_TIME = 30f;
           private float _storeTimer;
           private String _storeCoroutineId;
   
           /// <summary>
           /// Does nothing while a retry is already scheduled, so repeated failures never stack
           /// timers.
           /// </summary>
           private void StartStoreInitializationTimer() {
               if (_storeCoroutineId != null) {
                   return;
               }
               _storeTimer = 0;
               // The coroutine counts elapsed frame time itself instead of waiting a fixed
               // duration.
               _storeCoroutineId = this._coroutiner.StackLoopingCoroutine(new LoopingRoutine(OnStoreInitializationTimer));
           } // StartStoreInitializationTimer
   
           private void StopStoreInitializationTimer() {
               if (_storeCoroutineId != null) {
                   this._coroutiner.UnstackCoroutine(_storeCoroutineId);
               }
   
               _storeCoroutineId = null;
           } // StopStoreInitializationTimer
   
           /// <summary>
           /// Accumulates frame delta time until 30 s have passed, then clears its own id and
           /// re-initialises the store.
           /// </summary>
           private IEnumerator OnStoreInitializationTimer() {
               while (_storeTimer < STORE_RETRY_TIME) {
                   yield return null;
                   // The first yield comes before the first increment, so the count starts one
                   // frame after the timer is armed.
                   _storeTimer += Time.deltaTime;
               }
               StopStoreInitializationTimer();
               this.InitializeInAppPurchase();
           } // OnStoreInitializationTimer
   
           #endregion RETRY_INITIALIZATION
   
           #region RETRY_VALIDATION
   
           /// <summary>
           /// Elapsed seconds toward the next validation retry; reset on each start and stop.
           /// </summary>
           private float _receiptValidationTimer;
           private String _receiptValidationCoroutineId;
   
           /// <summary>
           /// Sends every stored receipt, whatever its status, in one verify call, and records it
           /// as the in-flight call. Does nothing while a call is pending or when no receipts are
           /// stored.
           /// </summary>
           private void _callReceiptValidation() {
               if (_caiVerifyReceipts != null) {
                   return;
               }
               if (inAppShopReceipts.Count == 0) {
                   return;
               }
               // A direct send supersedes any scheduled retry.
               StopReceiptValidationTimer();
               List < IInAppPurchaseReceipt > receipts = new List <IInAppPurchaseReceipt>();
               foreach (InAppShopReceipt rcpt in inAppShopReceipts.Values) {
                   receipts.Add(rcpt.Receipt);
               }
               // call the receipt validation method
               _caiVerifyReceipts =  this._callsMaker.AddCallAction(
                   CallActionsUtility.Instance.BuildVerifyIap(receipts),
                   this
               );
               receipts.Clear();
               receipts = null;
           }
           
           /// <summary>
           /// Only one retry timer runs at a time; a second start while one is armed does nothing.
           /// </summary>
           private void StartReceiptValidationTimer() {
               if (_receiptValidationCoroutineId != null) {
                   return;
               }
               _receiptValidationTimer = 0;
               _receiptValidationCoroutineId = this._coroutiner.StackLoopingCoroutine(new LoopingRoutine(OnReceiptValidationTimer));
           } // StartReceiptValidationTimer
   
           /// <summary>
           /// Safe to call when no timer is running; it still resets the counter and the id.
           /// </summary>
           private void StopReceiptValidationTimer() {
               if (_receiptValidationCoroutineId != null) {
                   this._coroutiner.UnstackCoroutine(_receiptValidationCoroutineId);
               }
               _receiptValidationTimer = 0f;
               _receiptValidationCoroutineId = null;
           } //StopReceiptValidationTimer
   
           /// <summary>
           /// The retry delay is read from game settings on every frame, so a settings change
           /// applies to a timer already running.
           /// </summary>
           private IEnumerator OnReceiptValidationTimer() {
               while (_receiptValidationTimer < _gameSettingsManager.IAPReceiptValidationRetryDelay) {
                   yield return null;
                   _receiptValidationTimer += Time.deltaTime;
               }
               StopReceiptValidationTimer();
               _callReceiptValidation();
           } // OnReceiptValidationTimer
   
           #endregion RETRY_VALIDATION
   
           #endregion PRIVATES
   
           #endregion IShopModel_InAppPurchase
   
           #endregion IWalletProvider
   
           #endregion PRIVATE_API
       }
   }
