/*
 * Kinds of HQ purchase; None is the zero value.
 */
namespace HQ
{
	public enum HQPurchaseType
	{
		None,
		UpgradeVehicle,
		AccelerateVehicle,
		CancelVehicleUpgrade,
		BuyVehicle,
		AccelerateTravel,
	}
}
