/*
 * Runs in-game purchases and raw transactions against the wallet, or against a temporary wallet if
 * one is passed. It can also convert a transaction into strong currency.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Utility;
using Shop;

namespace Shop
{
    public interface ITransactionProvider
    {
        bool StartInGamePurchase(IPurchasable purchasable, IPurchaseListener purchaseListener);
        bool StartInGamePurchase(IPurchasable purchasable, IPurchaseListener purchaseListener, IWallet temporaryWallet);
        /// <summary>
        /// The fullest overload adds automatic conversion into strong currency and an overdraft
        /// flag that defaults to false.
        /// </summary>
        bool StartInGamePurchase(IPurchasable purchasable, IPurchaseListener purchaseListener, IWallet temporaryWallet, bool autoConvertionIntoStrongCurrency, bool enableOverdraft=false);

        void CancelInGamePurchase(IPurchasable purchasable);

        /// <summary>
        /// Returns a Transaction as the remainder. forceIfUnachievable and delayWalletDispatch
        /// control execution, and the optional EventListener defaults to null.
        /// </summary>
        Transaction ExecuteTransactionAndGetRemainder(Transaction transaction, bool forceIfUnachievable, bool delayWalletDispatch = false, EventListener tansactionExecutedHandler = null);
        Transaction ExecuteTransactionAndGetRemainder(Transaction transaction, bool forceIfUnachievable, IWallet temporaryWallet, bool delayWalletDispatch = false, EventListener tansactionExecutedHandler = null, bool enableOverdraft=false);

        Transaction ConvertIntoStrongCurrencyTransaction(Transaction transaction, Transaction calcInto = null);
    }
}
