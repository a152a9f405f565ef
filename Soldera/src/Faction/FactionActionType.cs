/*
 * Tags each faction server operation so that IFactionActionHandler callbacks can tell which
 * request started, failed or succeeded.
 */
namespace Faction
{
	public enum FactionActionType
	{
		QUIT_FACTION,
		UPGRADE_FACTION_USER,
		DOWNGRADE_FACTION_USER,
		CREATE_FACTION,
		EDIT_FACTION,
		ANSWER_TO_FACTION_APPLICATION,
		SEND_APPLICATION_TO_FACTION,
		INVITE_TO_MY_FACTION,
		ANSWER_TO_FACTION_INVITATION,
		EXCLUDE_MEMBER,
		SEARCH_FACTIONS,
		GET_WORLD_LEADERBOARD,
		GET_FIGHT_RESULT,
		GET_MY_FACTION_MEMBERS
	}
}
