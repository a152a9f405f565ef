/*
 * Maps faction roles between the client enum and the DTO enum. ToDto sends LEADER, LIEUTENANT and
 * RECRUIT as themselves and everything else, including NONE, as MEMBER. FromDto maps the four DTO
 * roles and returns NONE for any other value.
 */
using Com.NordeVo.Calls.Dto;

namespace Faction
{
	public static class FactionUserRoleUtility
	{
		public static Role	ToDto(FactionUserRole type) {
			switch (type) {
			case FactionUserRole.LEADER:
				return Role.LEADER;
			case FactionUserRole.LIEUTENANT:
				return Role.LIEUTENANT;
			case FactionUserRole.RECRUIT:
				return Role.RECRUIT;
			}
			return Role.MEMBER;
		}

		public static	FactionUserRole	FromDto(Role	dto) {
			switch (dto) {
			case Role.LEADER:
				return FactionUserRole.LEADER;
			case Role.LIEUTENANT:
				return FactionUserRole.LIEUTENANT;
			case Role.MEMBER:
				return FactionUserRole.MEMBER;
			case Role.RECRUIT:
				return FactionUserRole.RECRUIT;
			}
			return FactionUserRole.NONE;
		}
	}
}
