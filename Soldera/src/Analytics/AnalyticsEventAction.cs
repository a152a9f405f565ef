/*
 * Holds the action name constant for selecting a shop item.
 */
namespace Analytics
{
	public class AnalyticsEventAction
	{
		
		public const string SELECT_SHOP_ITEM = "SELECT_SHOP_ITEM";
	}
}
