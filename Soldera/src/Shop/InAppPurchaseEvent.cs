/*
 * Event names for an in-app purchase starting or ending, and for changes to purchasing
 * initialization, on-sale state and the pending list. The result and the purchasable ride along as
 * payload.
 */
using Com.NordeVo.Core.Event;

namespace Shop {
    public class InAppPurchaseEvent : IEventData {
        public const string EVT_INAPPPURCHASE_START = "EVT_INAPPPURCHASE_START";
        public const string EVT_INAPPPURCHASE_END = "EVT_INAPPPURCHASE_END";
        public const string EVT_INAPPPURCHASING_INIT_CHANGED = "EVT_INAPPPURCHASING_INIT_CHANGED";
        public const string EVT_INAPPPURCHASE_ON_SALE_CHANGED = "EVT_INAPPPURCHASE_ON_SALE_CHANGED";
        public const string EVT_INAPPPURCHASE_PENDING_LIST_CHANGED = "EVT_INAPPPURCHASE_PENDING_LIST_CHANGED";
        public InAppPurchaseResult Result;
        public IInAppPurchasable Purchasable;
    }
}
