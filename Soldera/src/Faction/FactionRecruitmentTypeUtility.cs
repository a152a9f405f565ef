/*
 * Converts recruitment types between the client enum and the DTO enum. ToDto maps INVITATION and
 * CLOSED directly and sends both OPEN and NONE as OPENED. FromDto maps the three DTO values and
 * returns NONE for anything else, so NONE becomes OPEN after a round trip.
 */
using Com.NordeVo.Calls.Dto;

namespace Faction
{
	public static class FactionRecruitmentTypeUtility
	{
		public static RecruitmentType	ToDto(FactionRecruitmentType type) {
			switch (type) {
			case FactionRecruitmentType.INVITATION:
				return RecruitmentType.INVITATION;
			case FactionRecruitmentType.CLOSED:
				return RecruitmentType.CLOSED;
			}
			//type OPEN or NONE
			return RecruitmentType.OPENED;
		}

		public static FactionRecruitmentType	FromDto(RecruitmentType	dto) {
			switch (dto) {
			case RecruitmentType.CLOSED:
				return FactionRecruitmentType.CLOSED;
			case RecruitmentType.INVITATION:
				return FactionRecruitmentType.INVITATION;
			case RecruitmentType.OPENED:
				return FactionRecruitmentType.OPEN;
			//no default
			}
			return FactionRecruitmentType.NONE;
		}
	}
}
