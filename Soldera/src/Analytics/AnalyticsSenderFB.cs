/*
 * Sender whose Type is FB and which cannot validate purchases, so the base check warns when an
 * unvalidated purchase reaches it. Only transaction events are passed on, through
 * FB.AppEvents.LogPurchase; every other event stops after the base check.
 */
using System;
using System.Collections.Generic;

namespace Analytics
{
    public class AnalyticsSenderFB : AnalyticsSender
    {
        public override AnalyticsSenderType Type
        {
            get { return AnalyticsSenderType.FB; }
        }

        public override bool CanValidateTransaction
        {
            get { return false; }
        }

        public override void StartSession()
        {
            base.StartSession();
        }

        public override void StopSession()
        {
            base.StopSession();
        }

        public override void LogEvent(IAnalyticsEventData eventData)
        {
            base.LogEvent(eventData);

            if (eventData is AnalyticsTransactionData)
            {
                AnalyticsTransactionData trans = (AnalyticsTransactionData) eventData;
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add(AnalyticsTransactionData.PARAMETER_SKU, trans.GetParameterValue(AnalyticsTransactionData.PARAMETER_SKU));
                // The price is unboxed as decimal and then narrowed to float, so it must be stored
                // as a boxed decimal. The SKU travels in the extra parameter dictionary.
                FB.AppEvents.LogPurchase((float) (decimal) trans.GetParameterValue(AnalyticsTransactionData.PARAMETER_PRICE), (string) trans.GetParameterValue(AnalyticsTransactionData.PARAMETER_CURRENCY), param);
            }
        }
    }
}
