/*
 * Event names and payload for accelerating a purchasable. The payload pairs the initial
 * purchasable and its listener with the one to be accelerated and its listener.
 */
using Com.NordeVo.Core.Event;

namespace Shop
{
	public class ShopAccelerateEvent : IEventData
	{
		public const string EVT_SHOP_CTRL_GET_PURCHASABLE_TO_ACCELERATE = "EVT_SHOP_CTRL_GET_PURCHASABLE_TO_ACCELERATE";
		public const string EVT_SHOP_CTRL_ACCELERATE_RUNNING_PURCHASABLE = "EVT_SHOP_CTRL_ACCELERATE_RUNNING_PURCHASABLE";
		
		public IPurchasable InitialPurchasable;
		public IPurchasable ToBeAccelerated;
		public IPurchaseListener InitialPurchaseListener;
		public IPurchaseListener AccelerationPurchaseListener;
	}
}
