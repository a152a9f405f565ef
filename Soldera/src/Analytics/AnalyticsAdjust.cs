using UnityEngine;
using com.adjust.sdk;

namespace Analytics
{
	public class AnalyticsAdjust : AnalyticsSender
	{
		public override AnalyticsSenderType Type 
		{ 
			get
			{
				return AnalyticsSenderType.Adjust; 
			}
		}

		public override bool CanValidateTransaction
		{
			get
			{
				return false;
			}
		}

		public const string EVT_NAME_END_TUTO_LIN = "END_TUTO_LIN";

		public AnalyticsAdjust () : base() {}

		public override void StartSession () {

			base.StartSession ();
		}

		public override void StopSession () {

			base.StopSession ();
		}

		public override void LogEvent (IAnalyticsEventData eventData)  {

			base.LogEvent (eventData);
			string eventToken;
			AdjustEvent adjustEvent;

			if (eventData is AnalyticsTransactionData) {

				AnalyticsTransactionData iapEvent = (AnalyticsTransactionData)eventData;

				eventToken = _getIapEventToken();

				if (eventToken == null) {
					return;
				}

				adjustEvent = new AdjustEvent ( eventToken );
				adjustEvent.setRevenue( (double)(decimal)iapEvent.GetParameterValue("PARAMETER_PRICE"), (string)iapEvent.GetParameterValue("PARAMETER_CURRENCY") );
				adjustEvent.setTransactionId((string)iapEvent.GetParameterValue("PARAMETER_RECEIPT"));
				Adjust.trackEvent (adjustEvent);
				return;
			}

			if (eventData.Action == EVT_NAME_END_TUTO_LIN) {
				eventToken = _getEndTutoEventToken();
				if (eventToken == null) {
					return;
				}

				adjustEvent = new AdjustEvent (eventToken);
				Adjust.trackEvent (adjustEvent);
				return;
			}

		}


		private string _getIapEventToken() {


			string eventToken = null;
			string eventTokenAde = "ADJUST_IAP_EVENT_TOKEN_AMAZON";
			string eventTokenDev = "ADJUST_IAP_EVENT_TOKEN";

			#if STORE_AMAZON
				eventToken = eventTokenAde;
			#else
				eventToken = eventTokenDev;
			#endif

			return eventToken;
		}

		private string _getEndTutoEventToken() {
			string eventToken = null;
			string eventTokenAde = "ADJUST_END_TUTO_EVENT_TOKEN_AMAZON";
			string eventTokenDev = "ADJUST_END_TUTO_EVENT_TOKEN";
			#if STORE_AMAZON
			eventToken = eventTokenAde;
			#else
			eventToken = eventTokenDev;
			#endif

			return eventToken;
		}

	}
}
