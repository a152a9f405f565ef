/*
 * Event names for converting a duration into a TransactionItem, one name for each kind of timed
 * activity below: tasks, scouts, troop transport and vehicle, troop and building upgrades. Each
 * event carries the duration in seconds together with the TransactionItem.
 */
using Com.NordeVo.Core.Event;


namespace Shop
{
	public class ShopConversionEvent : IEventData
	{
		public const string EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TASKS_LIST = "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TASKS_LIST";
		public const string EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TASK_TIMED = "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TASK_TIMED";
		public const string EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_SCOUT = "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_SCOUT";
		public const string EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TROOP_TRANSPORT = "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TROOP_TRANSPORT";
		public const string EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_VEHICLE_UPGRADE = "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_VEHICLE_UPGRADE";
		public const string EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TROOP_UPGRADE = "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TROOP_UPGRADE";
		public const string EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_BUILDING_UPGRADE = "EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_BUILDING_UPGRADE";


		public int DurationInSeconds;
		public TransactionItem TransactionItem;
	}
}
