/*
 * Faction joining policy; NONE is the zero value an unset field holds.
 */
namespace Faction
{
	public enum FactionRecruitmentType
	{
		NONE,
		OPEN,
		INVITATION,
		CLOSED
	}
}
