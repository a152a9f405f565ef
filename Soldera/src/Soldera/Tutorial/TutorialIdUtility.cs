/*
 * Converts tutorial identifiers in both directions between the game's own TutorialId enum and the
 * DTO TutorialId enum used by the calls layer. The two switches list the same 28 pairs, mirrored,
 * so any listed id survives a round trip: TUT_EVT_QUESTS becomes PLAN_LIST and comes back as
 * TUT_EVT_QUESTS. The fallbacks differ, though. An unlisted value goes to TUTORIAL_1 in one
 * direction and to NONE in the other. Adding a tutorial means adding a case to both switches.
 */
using Com.NordeVo.Calls.Dto;
using DtoTutorialId = Com.NordeVo.Calls.Dto.TutorialId;

namespace SOLDERA.Tutorial
{
	public static class TutorialIdUtility
	{
		/// <summary>
		/// Returns the DTO id for a game id by looking it up in the switch. No case handles NONE or
		/// any other unlisted value, so they all fall through to TUTORIAL_1. As a result, NONE sent
		/// out this way comes back from FromDto as TUT_LINEAR_MAIN, not NONE.
		/// </summary>
		public static DtoTutorialId ToDto(SOLDERA.Tutorial.TutorialId i_id)
		{
			switch (i_id)
			{
			// The main linear tutorial is the only entry that maps to the numbered DTO value.
			// Every other case pairs an event tutorial with a DTO name.
			case SOLDERA.Tutorial.TutorialId.TUT_LINEAR_MAIN:
				return DtoTutorialId.TUTORIAL_1;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_QUESTS:
				return DtoTutorialId.PLAN_LIST;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_QUESTS_DAILY:
				return DtoTutorialId.DAILY_TASKS;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_HQ_RV:
				return DtoTutorialId.HQ_RV;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_HQ_RECRUITMENT_VAN:
				return DtoTutorialId.HQ_RECRUITMENT_VAN;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_HQ_TRANSPORT_VEHICLE:
				return DtoTutorialId.HQ_TRANSPORT_VEHICLE;

			// The names differ slightly here (INFO_PROD against INFO_AND_PROD), so this pair
			// cannot be derived from the names alone.
			case SOLDERA.Tutorial.TutorialId.TUT_EVT_BUILDING_INFO_PROD:
				return DtoTutorialId.BUILDING_INFO_AND_PROD;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_BUILDING_RECRUIT_HUNTER:
				return DtoTutorialId.BUILDING_RECRUIT_HUNTER;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_BUILDING_TASKS_UNLOCKED:
				return DtoTutorialId.BUILDING_TASKS_UNLOCKED;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_LEAGUES_MAP_UNLOCK:
				return DtoTutorialId.LEAGUES_MAP_UNLOCK;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_LEAGUES_POPUP:
				return DtoTutorialId.LEAGUES_POPUP;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_DAILY_REWARD:
				return DtoTutorialId.DAILY_REWARD;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_ZNA:
				return DtoTutorialId.ZNA;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_ZNA_UNSEEN_REPORT:
				return DtoTutorialId.ZNA_UNSEEN_REPORT;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_NEST:
				return DtoTutorialId.NEST;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_FACTION_VEHICLE:
				return DtoTutorialId.FACTION_VEHICLE;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_FACTION_VEHICLE_BUY:
				return DtoTutorialId.FACTION_VEHICLE_BUY;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_SECTORS_UNLOCK:
				return DtoTutorialId.SECTORS_UNLOCK;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_SECTORS_VIEW:
				return DtoTutorialId.SECTORS_VIEW;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_SECTORS_MANAGE:
				return DtoTutorialId.SECTORS_MANAGE;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_CHAT:
				return DtoTutorialId.CHAT;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH:
				return DtoTutorialId.TROOP_UNLOCK_BLACKSMITH;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER:
				return DtoTutorialId.TROOP_UNLOCK_ENGINEER;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER:
				return DtoTutorialId.TROOP_UNLOCK_HUNTER;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK:
				return DtoTutorialId.TROOP_UNLOCK_LUMBERJACK;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_SECTOR_DETAILS:
				return DtoTutorialId.SECTOR_DETAILS;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_SECTOR_DETAILS_RECRUIT:
				return DtoTutorialId.SECTOR_DETAILS_RECRUIT;

			case SOLDERA.Tutorial.TutorialId.TUT_EVT_SECTOR_PANEL:
				return DtoTutorialId.SECTOR_PANEL;
			}
			// Reached by any game id without a case, including NONE. It is indistinguishable from
			// a real request for the main linear tutorial.
			return DtoTutorialId.TUTORIAL_1;
		}

		/// <summary>
		/// Returns the game id for a DTO id by looking it up in the switch, mirroring ToDto case
		/// for case.
		/// </summary>
		public static SOLDERA.Tutorial.TutorialId FromDto(DtoTutorialId i_dto)
		{
			switch (i_dto)
			{
			case DtoTutorialId.TUTORIAL_1:
				return SOLDERA.Tutorial.TutorialId.TUT_LINEAR_MAIN;

			case DtoTutorialId.PLAN_LIST:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_QUESTS;

			case DtoTutorialId.DAILY_TASKS:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_QUESTS_DAILY;

			case DtoTutorialId.HQ_RV:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_HQ_RV;

			case DtoTutorialId.HQ_RECRUITMENT_VAN:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_HQ_RECRUITMENT_VAN;

			case DtoTutorialId.HQ_TRANSPORT_VEHICLE:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_HQ_TRANSPORT_VEHICLE;

			case DtoTutorialId.BUILDING_INFO_AND_PROD:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_BUILDING_INFO_PROD;

			case DtoTutorialId.BUILDING_RECRUIT_HUNTER:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_BUILDING_RECRUIT_HUNTER;

			case DtoTutorialId.BUILDING_TASKS_UNLOCKED:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_BUILDING_TASKS_UNLOCKED;

			case DtoTutorialId.LEAGUES_MAP_UNLOCK:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_LEAGUES_MAP_UNLOCK;

			case DtoTutorialId.LEAGUES_POPUP:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_LEAGUES_POPUP;

			case DtoTutorialId.DAILY_REWARD:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_DAILY_REWARD;

			case DtoTutorialId.ZNA:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_ZNA;

			case DtoTutorialId.ZNA_UNSEEN_REPORT:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_ZNA_UNSEEN_REPORT;

			case DtoTutorialId.NEST:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_NEST;

			case DtoTutorialId.FACTION_VEHICLE:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_FACTION_VEHICLE;

			case DtoTutorialId.FACTION_VEHICLE_BUY:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_FACTION_VEHICLE_BUY;

			case DtoTutorialId.SECTORS_UNLOCK:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_SECTORS_UNLOCK;

			case DtoTutorialId.SECTORS_VIEW:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_SECTORS_VIEW;

			case DtoTutorialId.SECTORS_MANAGE:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_SECTORS_MANAGE;

			case DtoTutorialId.CHAT:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_CHAT;

			case DtoTutorialId.TROOP_UNLOCK_BLACKSMITH:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH;

			case DtoTutorialId.TROOP_UNLOCK_ENGINEER:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER;

			case DtoTutorialId.TROOP_UNLOCK_HUNTER:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER;

			case DtoTutorialId.TROOP_UNLOCK_LUMBERJACK:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK;

			case DtoTutorialId.SECTOR_DETAILS:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_SECTOR_DETAILS;

			case DtoTutorialId.SECTOR_DETAILS_RECRUIT:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_SECTOR_DETAILS_RECRUIT;

			case DtoTutorialId.SECTOR_PANEL:
				return SOLDERA.Tutorial.TutorialId.TUT_EVT_SECTOR_PANEL;
			}
			// An unlisted DTO value, such as one the client has no case for yet, yields NONE here.
			// That lets callers tell it apart from a real tutorial, unlike the TUTORIAL_1 fallback
			// in ToDto.
			return SOLDERA.Tutorial.TutorialId.NONE;
		}
	}
}
