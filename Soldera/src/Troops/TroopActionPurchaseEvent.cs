/*
 * Transaction event raised for a troop purchase action, naming the kind of purchase and the troop
 * type it concerns.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Fight;
using Shop;

namespace Troops
{
	public class TroopActionPurchaseEvent : TransactionEvent
	{
		public const string EVT_TROOP_PURCHASE_ACTION = "EVT_TROOP_PURCHASE_ACTION";

		public TroopPurchaseType PurchaseType;

		public TroopType TroopType;
	}
}
