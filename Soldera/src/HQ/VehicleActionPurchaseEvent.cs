/*
 * Purchase request that adds, to a TransactionEvent, which vehicle action it asks for.
 */
using Shop;
namespace HQ
{
    public class VehicleActionPurchaseEvent : TransactionEvent
    {
        public const string EVT_VEHICLE_PURCHASE_ACTION = "EVT_VEHICLE_PURCHASE_ACTION";

        public HQPurchaseType PurchaseType;
    }
}
