/*
 * Kinds of troop purchase; None is zero, so it is the default value.
 */
namespace Troops
{
	public enum TroopPurchaseType
	{
		None, 
		Upgrade, 
		Acceleration,
		Cancel
	}
}
