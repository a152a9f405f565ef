/*
 * Every vehicle kind, with NONE as the zero value an unset field holds.
 */
namespace HQ
{
	public enum VehicleType
	{
		NONE,
		RV,
		CC1_STOCK,
		CC2_STOCK,
		CC3_STOCK,
		TC_STOCK,
		CC1_PROD,
		CC2_PROD,
		CC3_PROD,
		TC_PROD,
		CC1_BUILDING_COLLECT,
		CC2_BUILDING_COLLECT,
		CC3_BUILDING_COLLECT, 
		TC_BUILDING_COLLECT,
		TROOPS_RECRUITMENT,
		TROOPS_TRANSPORT,
		SCOUT,
		FACTION
	}
}
