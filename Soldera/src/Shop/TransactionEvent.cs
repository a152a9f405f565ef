/*
 * Carries a transaction request and its context through the event system, under the shop
 * transaction and starter-pack event names. Its payload holds the transaction, any missing
 * currencies, the in-game purchasable and its listener, an optional temporary wallet and a
 * TransactionExecutedHandler listener. Three flags ride along for whichever code handles the
 * event.
 */
using Com.NordeVo.Core.Event;

namespace Shop
{
	public class TransactionEvent : IEventData
	{
		public const string EVT_SHOP_EXECUTE_TRANSACTION = "EVT_SHOP_EXECUTE_TRANSACTION";
		public const string EVT_SHOP_NEC_STRONG_CURRENCY = "EVT_SHOP_NEC_STRONG_CURRENCY";
		public const string EVT_SHOP_NEC_WEAK_CURRENCIES = "EVT_SHOP_NEC_WEAK_CURRENCIES";

		public const string EVT_CTR_SHOP_BUY_STARTER_PACK = "EVT_CTR_SHOP_BUY_STARTER_PACK";
		public const string EVT_CTR_SHOP_STARTER_PACK_IS_AVAILABLE = "EVT_CTR_SHOP_STARTER_PACK_IS_AVAILABLE";
		public const string EVT_SHOP_STARTER_PACK_IS_AVAILABLE     = "EVT_SHOP_STARTER_PACK_IS_AVAILABLE";
		public const string EVT_STARTER_PACK_ENDED                 = "EVT_STARTER_PACK_ENDED";
		public const string EVT_STARTER_ALREADY_HAS_STARTER_PACK   = "EVT_STARTER_ALREADY_HAS_STARTER_PACK";
		public const string EVT_STARTER_PACK_BOUGHT                = "EVT_STARTER_PACK_BOUGHT";
		public const string EVT_STARTER_PACK_PASS_ENDED            = "EVT_STARTER_PACK_PASS_ENDED";

		public bool DelayWalletDispatch;
		public bool EnableOverdraft;
		public bool ForceUnachievableTransaction;
		public Transaction Transaction;
		public Transaction MissingCurrencies;
		public IPurchasable InGamePurchasable;
		public IPurchaseListener InGamePurchaseListener;
		public IWallet TemporaryWallet;
		public EventListener TransactionExecutedHandler;

		/// <summary>
		/// Both shorter constructors chain to the last one, so an unspecified transaction is null
		/// and ForceUnachievableTransaction is false. DelayWalletDispatch and EnableOverdraft keep
		/// their default false.
		/// </summary>
		public TransactionEvent() : this(null, false)
		{

		}

		public TransactionEvent(Transaction transaction): this (transaction, false)
		{

		}

		public TransactionEvent(Transaction transaction, bool forceUnachievableTransaction)
		{
			Transaction = transaction;
			ForceUnachievableTransaction = forceUnachievableTransaction;
		}
	}
}
