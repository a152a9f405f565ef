namespace Shop
{
	using System.Collections.Generic;
	using Analytics;
	using Com.NordeVo.Core.Controller;
	using Com.NordeVo.Core.Event;
	using SOLDERA.UI;
	using UnityEngine;

	/// <summary>
	/// Execute the transaction.
	/// </summary>
	public class CmdShopExecuteTransaction : BasicController
	{
		/// <summary>
		/// The local shop manager.
		/// </summary>
		private IShopManager _shopManager;

        /// <summary>
        /// The front dispatcher.
        /// </summary>
        private IEventDispatcher _frontDispatcher;

		/// <summary>
		/// The final results.
		/// </summary>
		private Dictionary<CurrencyType, int> _results = new Dictionary<CurrencyType, int>();
        
        /// <summary>
        /// The event type.
        /// </summary>
        private string _eventType;

        /// <summary>
        /// The transaction.
        /// </summary>
        private Transaction _eventTransaction;

        /// <summary>
        /// The event data.
        /// </summary>
        private IEventData _data;

        /// <summary>
        /// The shared toast event
        /// </summary>
        private Com.NordeVo.Toast.ToastEvent _toastEvent = new Com.NordeVo.Toast.ToastEvent();
        
        /// <summary>
        /// List of currencies whose stock is full
        /// </summary>
        private global::System.Collections.Generic.IList<string> _stockFullCurrencies = new global::System.Collections.Generic.List<string>();

		/// <summary>
		/// Full values of the items that would go over their max amounts
		/// </summary>
		private Transaction totalTransaction = new Transaction(new List<TransactionItem>());

		/// <summary>
		/// Amounts that would be discarded because they go over the max amounts, used when
		/// TransactionEvent.ForceUnachievableTransaction is false
		/// </summary>
		private Transaction discardTransaction = new Transaction(new List<TransactionItem>());

		/// <summary>
		/// All data are ready
		/// </summary>
		/// <param name='shopManager'>
		/// Shop manager.
		/// </param>
		public CmdShopExecuteTransaction(IShopManager shopManager, IEventDispatcher frontDispatcher)
		{
			_shopManager = shopManager;
            _frontDispatcher = frontDispatcher;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			// Re-entered from OnTouchForceYes with the same event, so the event type and data are
			// kept in fields.
			if (!(data is TransactionEvent))
			{
				return;
			}

            _eventType = eventType;
            _data = data;
			TransactionEvent evt = data as TransactionEvent;
            _eventTransaction = evt.Transaction;
			Transaction transaction = evt.Transaction;

			// An empty or zero transaction still calls the completion handler, so callers waiting
			// on it are not left hanging.
			if (null == transaction || transaction.IsZero())
			{
				if (evt.TransactionExecutedHandler != null)
				{
					evt.TransactionExecutedHandler.Invoke();
				}

				return;
			}

			// The shared transactions are reused on every call and must be emptied before items
			// are added.
			totalTransaction.Clear();
			discardTransaction.Clear();
			bool items_within_max_amount = true;

			// Use a cloned transaction for eventual modifications.
			transaction = transaction.Clone();
			// The event now carries the clone, whose item values get trimmed below; the unmodified
			// transaction stays in _eventTransaction for a forced retry.
			evt.Transaction = transaction;

			int itemsCount = transaction.Items == null ? 0 : transaction.Items.Count;

			_results.Clear();

			Wallet fromWallet = (evt.TemporaryWallet == null) ? _shopManager.MutableWallet : (Wallet)evt.TemporaryWallet;
			bool has_over_max_amount = false;
			_stockFullCurrencies.Clear();

			for (int index = 0; index < itemsCount; index++)
			{
				TransactionItem transactionItem = transaction.Items[index];

				CurrencyType currencyType = transactionItem.CurrencyType;
				IWalletItem item = null;
				item = fromWallet.GetItem(currencyType);

				// Currencies missing from the wallet are skipped, so they add no result and never
				// touch the wallet.
				if (null == item)
				{
					continue;
				}

				int result = item.Amount + transactionItem.Value;
				bool under_zero = result < 0;
				// Strong currency has no storage cap.
				bool over_max_amount = currencyType != CurrencyType.STRONG_CURRENCY && result > item.MaxAmount;

				if (over_max_amount && !evt.ForceUnachievableTransaction)
				{
					has_over_max_amount = true;
					totalTransaction.AddValueForCurrencyType(transactionItem.CurrencyType, transactionItem.Value);
					// Example: amount 90, max 100, adding 30 gives result 120, so 20 is recorded
					// as discarded and 30 as the total.
					discardTransaction.AddValueForCurrencyType(transactionItem.CurrencyType, result - item.MaxAmount);
				}

				if (under_zero || over_max_amount)
				{
					items_within_max_amount = false;

					if (under_zero)
					{
						if (!evt.EnableOverdraft)
						{
							result = 0;
						}
					}
					else
					{
					    var fullCurrency = _shopManager.GetCurrencyData(transactionItem.CurrencyType).Desc.Title;
                        _stockFullCurrencies.Add(fullCurrency);
					    	
						result = item.MaxAmount;
					}
				}

				// Leaves in the item whatever could not be applied; with amount 90, result clamped
				// to 100 and a value of 30, 20 remains.
				transactionItem.Value -= (result - item.Amount);

				// Dictionary.Add throws if the same currency appears twice in one transaction.
				_results.Add(item.CurrencyType, result);
			}

			// Without force, any clamped item cancels the whole transaction and nothing is
			// written; an overflow asks the player to confirm, while a shortfall alone just
			// returns with no handler call.
			if (!items_within_max_amount && !evt.ForceUnachievableTransaction)
			{
				if (has_over_max_amount)
				{
					PopupStockLimitation popup = PopupManager.GetInstance().CreatePopupStockLimitaion(new Transaction[]{discardTransaction, totalTransaction});
					popup.OnYes = OnTouchForceYes;
					popup.OnNo = OnTouchForceNo;
				}

				return;
			}

			bool delayWalletDispatch = evt.DelayWalletDispatch;
			const float DELAY_WALLET_DISPATCH = 1;
			WalletItem walletItem;

			foreach (KeyValuePair<CurrencyType, int> entry in _results)
			{
				walletItem = fromWallet.GetMutableItem(entry.Key);

				// The delay applies only to the next amount change, so it is set before each
				// write.
				if (delayWalletDispatch)
				{
					walletItem.SetDispatchDelayForNextAmountChange(DELAY_WALLET_DISPATCH);
				}

				walletItem.Amount = entry.Value;
			}

			if (evt.TransactionExecutedHandler != null)
			{
				evt.TransactionExecutedHandler.Invoke();
			}

		    foreach (var stockFullCurrency in _stockFullCurrencies)
		    {
                // One toast is shown per full currency, after the wallet is updated; the shared
                // event object is overwritten each time.
                _toastEvent.LocalizedLabelKey = "TOAST_MESSAGE_CURRENCY_STOCK_FULL";
                _toastEvent.DefaultLocalizedValue = "Your {0} storage is full.";
                _toastEvent.InjectedValues = new object[] { stockFullCurrency };
                _toastEvent.colorLabel = Color.red;
                _frontDispatcher.DispatchEvent("EVT_TOAST_CTRL_SHOW_MESSAGE", _toastEvent);
            }
		}

		/// <summary>
		/// Execute the original transaction again, forcing it beyond the max amounts
		/// </summary>
		/// <param name="popup"></param>
		private void OnTouchForceYes(Popup popup)
		{
			popup.Hide();

			// Restores the unmodified original, since the stored event now holds the trimmed
			// clone.
			var evt = _data as TransactionEvent;
			evt.Transaction = _eventTransaction;
			evt.ForceUnachievableTransaction = true;

			// Reruns the whole transaction; with force set, amounts over the cap are clamped and
			// written instead of showing the popup again.
			HandleEvent(_eventType, _data);
		}

		private void OnTouchForceNo(Popup popup)
		{
			popup.Hide();
		}

		/// <see cref="Com.NordeVo.Core.Event.IEventHandler.Dispose"/>
		public override void Dispose()
		{
			_shopManager = null;

			base.Dispose();
		}
	}
}
