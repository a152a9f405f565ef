/*
 * Territory states, numbered 0 to 11 in declaration order; inserting a member shifts every later
 * value.
 */
namespace SOLDERA.Map
{
	public enum TerritoryStateType
	{
		NONE,
		LOADING,
		NOT_PLAYABLE,
		SCOUTABLE,
		SCOUT_VEHICLE_COMING,
		SCOUTED,
		HOSTILE_ZONE,
		HOSTILE_ZONE_TROOPS_COMING,
		HOSTILE_ZONE_TROOPS_ARRIVED,
		HOSTILE_ZONE_ATTACK_RESULTS,
		CLEAN_ZONE,
		BUILDING_OWNED
	}
}
