namespace Shop
{
	using Analytics;
	using Com.NordeVo.Core.Controller;
	using Com.NordeVo.Core.Event;
	using UnityEngine;

	/// <summary>
	/// Event dispatched when we need more strong currency
	/// </summary>
	public class CmdShopOnNecStrongCurrency : BasicController
	{
		/// <summary>
		/// Front dispatcher
		/// </summary>
		private IEventDispatcher _frontDispatcher;

		/// <summary>
		/// Event analytics
		/// </summary>
		private AnalyticsEvent _evtAnalytics = new AnalyticsEvent();

        public CmdShopOnNecStrongCurrency(IEventDispatcher frontDispatcher)
		{
			this._frontDispatcher = frontDispatcher;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			if (!(data is TransactionEvent))
			{
				return;
			}

			TransactionEvent evt = (TransactionEvent) data;
			Transaction strongCurrenciesUserMissing = evt.MissingCurrencies;

			// Nothing is logged or shown when no currency is missing.
			if (null == strongCurrenciesUserMissing || strongCurrenciesUserMissing.IsZero())
			{
				return;
			}

			Debug.Log("The user is missing " + strongCurrenciesUserMissing.GetItemValue(CurrencyType.STRONG_CURRENCY) + " fuel!");

            // Send the event of missing SC for players
            _evtAnalytics.SenderType = AnalyticsSenderType.SOLDERA;
            AnalyticsEventDataSOLDERA dataAnalytics = AnalyticsEventDataSOLDERA.Create(Com.NordeVo.Calls.Dto.AnalyticsEventType.MissingSC);
            // Missing amounts may be negative, so the absolute value is logged.
            dataAnalytics.AddParameter(AnalyticsEventParamNameSOLDERA.SC.ToString(), System.Math.Abs(strongCurrenciesUserMissing.GetItemValue(CurrencyType.STRONG_CURRENCY)));
            _evtAnalytics.EventData = dataAnalytics;
            _frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);

            // Passes itself to the popup, which is expected to call OnOk or OnCancel back.
            SOLDERA.UI.PopupManager.GetInstance().CreatePopupNotEnoughStrongCurrency( new object[] { strongCurrenciesUserMissing, this } );

		}
		/// <summary>
		/// Raises the ok event.
		/// </summary>
		public void OnOk()
		{

			// send event buy SC				
			SOLDERA.UI.PopupManager.GetInstance().CreatePopupShop();
		}
		/// <summary>
		/// Raises the cancel event.
		/// </summary>
		public void OnCancel()
		{
        }

		/// <see cref="Com.NordeVo.Core.Event.IEventHandler.Dispose"/>
		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
