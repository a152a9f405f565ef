/*
 * Transaction event data for a map building purchase, carrying the purchase type, a territory id
 * and a target territory id.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls.Dto;
using Shop;

namespace SOLDERA.Map
{
    public class BuildingActionPurchaseEvent : TransactionEvent
    {
        public const string EVT_BUILDING_PURCHASE_ACTION = "EVT_BUILDING_PURCHASE_ACTION";

        public MapPurchaseType PurchaseType;
        public long TerritoryId;
        public long TerritoryIdTarget;
    }
}
