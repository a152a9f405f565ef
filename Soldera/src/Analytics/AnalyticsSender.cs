/*
 * Base analytics sender whose session hooks do nothing and whose LogEvent only checks purchase
 * events. It warns when a server-validated purchase goes to a sender that can validate purchases
 * itself, and when an unvalidated purchase goes to a sender that cannot. Subclasses override Type
 * and CanValidateTransaction and call this LogEvent before sending anything.
 */
using System;
using UnityEngine;

namespace Analytics
{
    public class AnalyticsSender : IAnalyticsSender
    {
        public virtual AnalyticsSenderType Type
        {
            get { return AnalyticsSenderType.None; }
        }

        public virtual bool CanValidateTransaction
        {
            get { return false; }
        }

        public virtual void StartSession()
        {
        }

        public virtual void StopSession()
        {
        }

        public virtual void LogEvent(IAnalyticsEventData eventData)
        {
            if (eventData is AnalyticsTransactionData)
            {
                AnalyticsTransactionData trans = (AnalyticsTransactionData) eventData;
                // A validated purchase sent to a sender that cannot validate, or an unvalidated
                // one sent to a sender that can, logs nothing.
                if (trans.IsValidated() && CanValidateTransaction)
                {
                    Debug.LogWarning("You're going to send an analytics 'purchased' event to '" + Type + "'. This purchase is validated by our servers, and '" + Type + "' can validate purchases => It seems that you are sending this event twice!!");
                }
                if (!trans.IsValidated() && !CanValidateTransaction)
                {
                    Debug.LogWarning("You're going to send an analytics 'purchased' event to '" + Type + "'. This purchase is NOT validated by our servers, but '" + Type + "' can NOT validate purchases => It seems that you should not send this event!!");
                }
            }
        }
    }
}
