/*
 * Event names for changes to a wallet's amount, maximum amount, lock state and refillable state,
 * plus a refill command. The payload names the wallet and currency type concerned.
 */
using Com.NordeVo.Core.Event;

namespace Shop
{
	public class WalletEvent : IEventData
	{
		public const string EVT_WALLET_AMOUNT_CHANGED = "EVT_WALLET_AMOUNT_CHANGED";
		public const string EVT_WALLET_MAX_AMOUNT_CHANGED = "EVT_WALLET_MAX_AMOUNT_CHANGED";
		public const string EVT_WALLET_LOCK_STATE_CHANGED = "EVT_WALLET_LOCK_STATE_CHANGED";
		public const string EVT_WALLET_REFILLABLE_STATE_CHANGED = "EVT_WALLET_REFILLABLE_STATE_CHANGED";
		public const string EVT_CMD_WALLET_REFILL_WALLET_ITEM = "EVT_CMD_WALLET_REFILL_WALLET_ITEM";

		public IWallet Wallet;
		public CurrencyType CurrencyType;
	}
}
