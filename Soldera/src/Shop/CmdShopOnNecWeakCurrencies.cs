/*
 * Handles a purchase that lacks weak currencies: it logs analytics, opens a popup offering to pay
 * the difference in strong currency, then resumes or cancels the purchase. HandleEvent stores the
 * purchase context in fields: the listener, the purchasable, the temporary wallet, the missing
 * amounts and the converted price. OnOk or OnCancel reads those fields later and then clears them.
 * Only one pending request is held at a time, so a second event arriving before either callback
 * overwrites the first. Both analytics events reuse one AnalyticsEvent object, and each
 * preparation replaces its data.
 */
namespace Shop
{
	using System.Collections.Generic;
	using Analytics;
	using AnalyticsEvent = Analytics.AnalyticsEvent;
	using Com.NordeVo.Calls.Dto;
	using Com.NordeVo.Core.Controller;
	using Com.NordeVo.Core.Event;

	/// <summary>
	/// Event dispatched when we need other currency than strong currency
	/// </summary>
	public class CmdShopOnNecWeakCurrencies: BasicController
	{
        /// <summary>
        /// The in game purchaser listener.
        /// </summary>
        private IPurchaseListener inGamePurchaseListener;

		/// <summary>
        /// The in-game purchasable.
        /// </summary>
        private IPurchasable inGamePurchasable;

		/// <summary>
        /// The current wallet.
        /// </summary>
        private IWallet wallet;
		/// <summary>
        /// The currencies the user is missing to finish a purchase.
        /// </summary>
		private Transaction _missingCurrencies;

		/// <summary>
		/// Converted price
		/// </summary>
		private Transaction _convertedPrice;

        /// <summary>
        /// The transaction object.
        /// </summary>
        private ITransactionProvider _transactionProvider;

        /// <summary>
        /// Front Dispatcher
        /// </summary>
        private IEventDispatcher _frontDispatcher;

        /// <summary>
        /// Transaction for gathering analytics of each missing currencies
        /// </summary>
        private Transaction transactionAnalyticsMissing = new Transaction(new List<TransactionItem>(){
			new TransactionItem(CurrencyType.CONSTRUCTION_CURRENCY_1, 0),
			new TransactionItem(CurrencyType.CONSTRUCTION_CURRENCY_2, 0),
			new TransactionItem(CurrencyType.CONSTRUCTION_CURRENCY_3, 0),
			new TransactionItem(CurrencyType.TROOP_CURRENCY, 0)
		});

        /// <summary>
        /// Transaction for gathering analytics of elements of missing currencies converted
        /// </summary>
        private Transaction transactionAnalyticsConvert = new Transaction(new List<TransactionItem>(){
			new TransactionItem(CurrencyType.STRONG_CURRENCY, 0)
		});

        /// <summary>
        /// Event analytics
        /// </summary>
        private AnalyticsEvent _evtAnalytics = new AnalyticsEvent();

        public CmdShopOnNecWeakCurrencies(ITransactionProvider transactionProvider, IEventDispatcher frontDispatcher)
		{
            _transactionProvider = transactionProvider;
            _frontDispatcher = frontDispatcher;
        }

		public override void HandleEvent(string eventType, IEventData data)
		{
			if (!(data is TransactionEvent))
			{
				return;
			}

			TransactionEvent evt = (TransactionEvent) data;
			Transaction missingCurrencies = evt.MissingCurrencies;

			// No popup and no analytics are produced unless there is something missing and also a
			// non-empty converted price to offer.
			if (null == missingCurrencies || missingCurrencies.IsZero())
			{
				return;
			}

			Transaction convertedPrice = evt.Transaction;

			if (null == convertedPrice || convertedPrice.IsZero())
			{
				return;
			}

            // Kept so the later OnOk or OnCancel call can act on this same purchase.
            inGamePurchaseListener = evt.InGamePurchaseListener;
            inGamePurchasable = evt.InGamePurchasable;			
			wallet = evt.TemporaryWallet;

			_missingCurrencies = missingCurrencies;
			_convertedPrice = convertedPrice;
			_prepareEventAnalytics(AnalyticsEventType.NotEnoughCurrency, _missingCurrencies, _convertedPrice);
			_frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);

			// The controller itself goes into the popup arguments next to the two transactions,
			// and the stored fields stay set until OnOk or OnCancel runs _clear.
			SOLDERA.UI.PopupManager.GetInstance().CreatePopupNotEnoughWeakCurrency( new object[]{missingCurrencies, convertedPrice, this} );

		}

		/// <summary>
		/// Allow convert the difference with the sc.
		/// </summary>
		public void OnOk()
		{
			if (_transactionProvider != null)
			{	
				// Restarts the purchase with the stored purchasable, listener and wallet. The
				// conversion analytics are logged only when the provider reports that the purchase
				// started.
				bool bResult = _transactionProvider.StartInGamePurchase(inGamePurchasable, inGamePurchaseListener, wallet, true, false);
				if (bResult)
				{
					if (_missingCurrencies != null && _convertedPrice != null)
					{
						_prepareEventAnalytics(AnalyticsEventType.B_ConvertSC, _missingCurrencies, _convertedPrice);
						_frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);
					}
				}
			}

			// Clears the state whatever the outcome, so the references are not kept after the
			// popup is answered.
			_clear();
		}

		/// <summary>
		/// Cancel the transaction action.
		/// </summary>
		public void OnCancel()
		{
            if(inGamePurchaseListener != null)
            {
                // Reports USER_CANCELLED so the waiting listener learns the purchase will not go
                // ahead. This is skipped when the event carried no listener.
                inGamePurchaseListener.OnPurchaseResult(inGamePurchasable, TransactionResult.USER_CANCELLED);
            }
			
			_clear();
		}

		/// <summary>
		/// Clear all variables.
		/// </summary>
		private void _clear()
		{
            inGamePurchaseListener = null;
            inGamePurchasable = null;
            wallet = null;

			_missingCurrencies = null;
			_convertedPrice = null;
		}

		/// <summary>
		/// Prepare the analytics params, normal currency missing and convert to sc currencies.
		/// </summary>
		/// <param name="missingCurrencies"></param>
		/// <param name="convertedPrice"></param>
		private void _prepareEventAnalytics(AnalyticsEventType type, Transaction missingCurrencies, Transaction convertedPrice)
		{
   			// For each missing item, adds its raw value under a per-currency name and its
   			// strong-currency equivalent under the matching ToSC name, then adds the total
   			// converted price as AllToSC.
   			_evtAnalytics.SenderType = AnalyticsSenderType.SOLDERA;
			AnalyticsEventDataSOLDERA dataAnalytics = AnalyticsEventDataSOLDERA.Create(type);
			var missingCs = missingCurrencies.Items;
			if (missingCs != null)
			{
				for (int index = 0, max = missingCs.Count; index < max; index++)
				{
	                // Clear transaction for analytics
	                _clearTransactionAnalytics();
					// missing normal currency list.
					var currencyItem = missingCs[index];
					// Values pass through with their sign, unlike AllToSC, which uses the absolute
					// value. For example, missing CC1 -50 and TC -20 give CC1=-50, CC1ToSC, TC=-20
					// and TCToSC.
					dataAnalytics.AddParameter(_getAnalyticsParamNameNormal(currencyItem.CurrencyType), currencyItem.Value);

					// The scratch transaction was zeroed just before, so the conversion sees only
					// this currency and yields its own strong-currency cost rather than a running
					// total. Only the four currencies seeded in that field exist in it.
					this.transactionAnalyticsMissing.GetItem(currencyItem.CurrencyType).Value = currencyItem.Value;
					this._transactionProvider.ConvertIntoStrongCurrencyTransaction(this.transactionAnalyticsMissing, this.transactionAnalyticsConvert);
					// convert to sc normal currency list
	                dataAnalytics.AddParameter(_getAnalyticsParamNameConvert(currencyItem.CurrencyType), transactionAnalyticsConvert.GetUniqueItemValue());
				}
			}
			// converted price
			dataAnalytics.AddParameter(AnalyticsEventParamNameSOLDERA.AllToSC.ToString(), System.Math.Abs(convertedPrice.GetItemValue(CurrencyType.STRONG_CURRENCY)));

			// Assigned last, so the event dispatched next carries the complete parameter set.
			_evtAnalytics.EventData = dataAnalytics;

		}

		/// <summary>
		/// Maps the four weak currencies to their analytics parameter names. Any other type yields
		/// an empty name.
		/// </summary>
		private string _getAnalyticsParamNameNormal(CurrencyType currencyType)
		{
			if (currencyType == CurrencyType.CONSTRUCTION_CURRENCY_1)
			{
				return AnalyticsEventParamNameSOLDERA.CC1.ToString();
			}
			else if (currencyType == CurrencyType.CONSTRUCTION_CURRENCY_2)
			{
				return AnalyticsEventParamNameSOLDERA.CC2.ToString();
			}
			else if (currencyType == CurrencyType.CONSTRUCTION_CURRENCY_3)
			{
				return AnalyticsEventParamNameSOLDERA.CC3.ToString();
			}
			else if (currencyType == CurrencyType.TROOP_CURRENCY)
			{
				return AnalyticsEventParamNameSOLDERA.TC.ToString();
			}

			return string.Empty;
		}

		/// <summary>
		/// Must stay in step with _getAnalyticsParamNameNormal, so that each raw parameter pairs
		/// with its ToSC counterpart.
		/// </summary>
		private string _getAnalyticsParamNameConvert(CurrencyType currencyType)
		{
			if (currencyType == CurrencyType.CONSTRUCTION_CURRENCY_1)
			{
				return AnalyticsEventParamNameSOLDERA.CC1ToSC.ToString();
			}
			else if (currencyType == CurrencyType.CONSTRUCTION_CURRENCY_2)
			{
				return AnalyticsEventParamNameSOLDERA.CC2ToSC.ToString();
			}
			else if (currencyType == CurrencyType.CONSTRUCTION_CURRENCY_3)
			{
				return AnalyticsEventParamNameSOLDERA.CC3ToSC.ToString();
			}
			else if (currencyType == CurrencyType.TROOP_CURRENCY)
			{
				return AnalyticsEventParamNameSOLDERA.TCToSC.ToString();
			}

			return string.Empty;
		}

        /// <summary>
        /// Zeroes every slot of the scratch transaction so that the previous loop iteration's
        /// currency does not leak into the next conversion.
        /// </summary>
        private void _clearTransactionAnalytics()
        {
            this.transactionAnalyticsMissing.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_1).Value = 0;
            this.transactionAnalyticsMissing.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_2).Value = 0;
            this.transactionAnalyticsMissing.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_3).Value = 0;
            this.transactionAnalyticsMissing.GetItem(CurrencyType.TROOP_CURRENCY).Value = 0;
        }

		/// <see cref="Com.NordeVo.Core.Event.IEventHandler.Dispose"/>
		public override void Dispose()
		{
			_transactionProvider = null;
			_evtAnalytics = null;

			base.Dispose();
		}
	}
}
