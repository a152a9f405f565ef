/*
 * Map purchase kinds, numbered from 0 in order; None is the default.
 */
namespace SOLDERA.Map
{
	public enum MapPurchaseType
	{
		None,
		UpgradeBuilding,
		AccelerationBuilding,
		SendScoutVehicle,
		BuildBuilding,
		MoveBuilding,
		CancelBuildingUpgrade
	}
}
