/*
 * Member roles; NONE is the zero value, so an unset role reads as NONE.
 */
namespace Faction
{
	public enum FactionUserRole
	{
		NONE,
		LEADER,
		LIEUTENANT,
		MEMBER,
		RECRUIT
	}
}
