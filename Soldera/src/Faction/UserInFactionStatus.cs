/*
 * Faction standing of the user; UNKNOWN is the zero, unset value.
 */
namespace Faction
{
	public enum UserInFactionStatus
	{
		UNKNOWN,
		NO_FACTION_VEHICLE,
		NOT_IN_FACTION,
		IN_FACTION
	}
}
