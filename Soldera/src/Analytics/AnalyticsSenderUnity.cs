/*
 * Sender for Unity Analytics that reports it can validate purchases. Constructing it sends an
 * AppVersion custom event right away with the version, build and environment. Transaction events
 * become Unity Analytics transactions carrying the SKU, price, currency, receipt and signature.
 * Every other event is sent as a custom event named by its Action, with its Parameters dictionary.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;

using System.Collections.Generic;

namespace Analytics
{
    public class AnalyticsSenderUnity : AnalyticsSender
    {
        private const string EVENT_APP_VERSION_ACTION = "AppVersion";
        private const string EVENT_APP_VERSION_PARAMETER_VERSION = "Version";
        private const string EVENT_APP_VERSION_PARAMETER_BUILD = "Build";
        private const string EVENT_APP_VERSION_PARAMETER_ENVIRONMENT = "Environment";

        /// <summary>
        /// The version event is sent during construction, so each new sender sends it again.
        /// </summary>
        public AnalyticsSenderUnity(string version, int build, string environment)
        {
            OnSendVersion(version, build, environment);
        }

        public override AnalyticsSenderType Type
        {
            get { return AnalyticsSenderType.Unity; }
        }

        public override bool CanValidateTransaction
        {
            get { return true; }
        }

        public override void StartSession()
        {
            base.StartSession();
        }

        public override void StopSession()
        {
            base.StopSession();
        }

        private void OnSendVersion(string version, int build, string environment)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add(EVENT_APP_VERSION_PARAMETER_VERSION, version);
            param.Add(EVENT_APP_VERSION_PARAMETER_BUILD, build);
            param.Add(EVENT_APP_VERSION_PARAMETER_ENVIRONMENT, environment);

            UnityEngine.Analytics.Analytics.CustomEvent(EVENT_APP_VERSION_ACTION, param);
        }

        public override void LogEvent(IAnalyticsEventData eventData)
        {
            base.LogEvent(eventData);

            if (eventData is AnalyticsTransactionData)
            {
                AnalyticsTransactionData trans = (AnalyticsTransactionData) eventData;
                // GetParameterValue returns null for missing names, so receipt and signature are
                // null when the purchase was created without them.
                string productId = (string) trans.GetParameterValue(AnalyticsTransactionData.PARAMETER_SKU);
                decimal amount = 0;
                // The price is unboxed only when present and is 0 otherwise; when present it must
                // be a boxed decimal, or the cast throws.
                if (trans.ContainsParameter(AnalyticsTransactionData.PARAMETER_PRICE))
                {
                    amount = (decimal) trans.GetParameterValue(AnalyticsTransactionData.PARAMETER_PRICE);
                }
                string currency = (string) trans.GetParameterValue(AnalyticsTransactionData.PARAMETER_CURRENCY);
                string receipt = (string) trans.GetParameterValue(AnalyticsTransactionData.PARAMETER_RECEIPT);
                string signature = (string) trans.GetParameterValue(AnalyticsTransactionData.PARAMETER_SIGNATURE);

                UnityEngine.Analytics.Analytics.Transaction(productId, amount, currency, receipt, signature);
            }
            else
            {
                // Parameters is the event's live value lookup, which is null if no parameter was
                // ever added.
                UnityEngine.Analytics.Analytics.CustomEvent(eventData.Action, eventData.Parameters);
            }
        }
    }
}
