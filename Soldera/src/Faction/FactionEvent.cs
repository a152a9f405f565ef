/*
 * Event payload passed between faction controllers, their call handlers and the UI, together with
 * the event-name constants they use. The EVT_CTR_ names are request event types; the EVT_FACTION_
 * names are results and notifications. The payload is one flat bag of public fields, and each
 * command reads only what it needs. For example, CmdSearchFactions reads SearchedInput,
 * CmdInvitePlayerToMyFaction reads UserId, CmdSendCandidatureToFaction reads Tag, and
 * CmdFactionUpgradeUser reads FactionUser. Fields a sender leaves unset keep their defaults of
 * null, 0 or false; only chatEvent starts non-null.
 */
using Chat;
using Com.NordeVo.Calls.Dto;
using SOLDERA.Map;
using Com.NordeVo.Core.Event;

namespace Faction
{
	public class FactionEvent : IEventData
	{
		// faction or faction member event
		public const string EVT_CTR_FACTION_QUIT = "EVT_CTR_FACTION_QUIT";
		public const string EVT_CTR_FACTION_UPGRADE_MEMBER = "EVT_CTR_FACTION_UPGRADE_MEMBER";
		public const string EVT_CTR_FACTION_DOWNGRADE_MEMBER = "EVT_CTR_FACTION_DOWNGRADE_MEMBER";
		public const string EVT_CTR_FACTION_CREATE_FACTION = "EVT_CTR_FACTION_CREATE_FACTION";
		public const string EVT_CTR_FACTION_EDIT_FACTION = "EVT_CTR_FACTION_EDIT_FACTION";
		public const string EVT_CTR_FACTION_INVITE = "EVT_CTR_FACTION_INVITE";
		public const string EVT_CTR_FACTION_APPLY = "EVT_CTR_FACTION_APPLY";
		public const string EVT_CTR_FACTION_ANSWER_APPLICATION = "EVT_CTR_FACTION_ANSWER_APPLICATION";
		public const string EVT_CTR_FACTION_ANSWER_INVITATION = "EVT_CTR_FACTION_ANSWER_INVITATION";
		public const string EVT_CTR_FACTION_EXCLUDE_MEMBER = "EVT_CTR_FACTION_EXCLUDE_MEMBER";
		public const string EVT_CTR_FACTION_SEARCH_FACTIONS = "EVT_CTR_FACTION_SEARCH_FACTIONS";
		public const string EVT_CTR_FACTION_REFRESH_WORLD_LEADERBOARD = "EVT_CTR_FACTION_REFRESH_WORLD_LEADERBOARD";
		public const string EVT_CTR_FACTION_GET_FIGHT_RESULT = "EVT_CTR_FACTION_GET_FIGHT_RESULT";
		public const string EVT_CTR_FACTION_GET_MY_FACTION_MEMBERS = "EVT_CTR_FACTION_GET_MY_FACTION_MEMBERS";
		public const string EVT_CTR_FORCE_REFRESH_ALL_FACTIONS = "EVT_CTR_FORCE_REFRESH_ALL_FACTIONS";
		public const string EVT_CTR_STOP_REQUESTING_WORLD_LEADERBOARD = "EVT_CTR_STOP_REQUESTING_WORLD_LEADERBOARD";
		
		
		/// <summary>
		/// The success event that the fight-result, world-leaderboard, member-list and search
		/// commands subscribe to on their call handlers.
		/// </summary>
		public const string EVT_FACTION_ON_SERVER_CALL_RESULT = "EVT_FACTION_ON_SERVER_CALL_RESULT";
		public const string EVT_FACTION_ON_UPDATE = "EVT_FACTION_ON_UPDATE";
		public const string EVT_FACTION_ON_ERROR = "EVT_FACTION_ON_ERROR";
		public const string EVT_FACTION_WILL_DISPOSE = "EVT_FACTION_WILL_DISPOSE";

		// Constantes d'evenements de retour de calls de modif de faction
		public const string EVT_FACTION_DID_QUIT_MY_FACTION = "EVT_FACTION_DID_QUIT_MY_FACTION";
		public const string EVT_FACTION_MEMBER_ROLE_WAS_SET = "EVT_FACTION_MEMBER_ROLE_WAS_SET";
		public const string EVT_FACTION_FACTION_WAS_EDITED = "EVT_FACTION_FACTION_WAS_EDITED";

		/// <summary>
		/// Success for sending a candidature. EVT_FACTION_PLAYER_HAS_JOINED is also success, both
		/// for a candidature and for an invitation.
		/// </summary>
		public const string EVT_FACTION_PLAYER_HAS_APPLIED = "EVT_FACTION_PLAYER_HAS_APPLIED";
		public const string EVT_FACTION_PLAYER_HAS_JOINED = "EVT_FACTION_PLAYER_HAS_JOINED";
		//Autres
		public const string EVT_FACTION_APPLICATION_WAS_ANSWERED = "EVT_FACTION_APPLICATION_WAS_ANSWERED";
		public const string EVT_FACTION_INVITATION_WAS_ANSWERED = "EVT_FACTION_INVITATION_WAS_ANSWERED";
		public const string EVT_FACTION_USER_IN_FACTION_STATUS_CHANGED = "EVT_FACTION_USER_IN_FACTION_STATUS_CHANGED";
		public const string EVT_FACTION_DID_SEND_INVITATION_TO_PLAYER = "EVT_FACTION_DID_SEND_INVITATION_TO_PLAYER";
		public const string EVT_FACTION_DID_EXCLUDE_MEMBER = "EVT_FACTION_DID_EXCLUDE_MEMBER";
		public const string EVT_FACTION_ON_SEARCH_RESULTS_UPDATE = "EVT_FACTION_ON_SEARCH_RESULTS_UPDATE";
		public const string EVT_FACTION_ON_MY_FACTION_MEMBERS_UPDATE = "EVT_FACTION_ON_MY_FACTION_MEMBERS_UPDATE";
		public const string EVT_FACTION_WORLD_LEADERBOARD_DID_UPDATE = "EVT_FACTION_WORLD_LEADERBOARD_DID_UPDATE";
		public const string EVT_FACTION_WORLD_LEADERBOARD_UPDATE_FAILED = "EVT_FACTION_WORLD_LEADERBOARD_UPDATE_FAILED";
		public const string EVT_FACTION_DID_PROCESS_FIGHT_RESULT = "EVT_FACTION_DID_PROCESS_FIGHT_RESULT";
		public const string EVT_FACTION_DID_FAIL_FIGHT_RESULT = "EVT_FACTION_DID_FAIL_FIGHT_RESULT";

		/// <summary>
		/// CmdFactionGeneric.HandleEvent stores this handler and sends it the start, success and
		/// error callbacks. While a request is pending, a new event's handler gets an immediate
		/// error instead.
		/// </summary>
		public IFactionActionHandler FactionActionHandler;
		/// <summary>
		/// CmdFactionUpgradeUser needs this user to have the MEMBER role and to supply the UserId
		/// being promoted.
		/// </summary>
		public IFactionUserDataProvider FactionUser;
		public global::Com.NordeVo.Calls.Dto.Faction FactionDto;

		public string UserId;
		public string Description;
		public FactionRecruitmentType RecruitmentType;
		/// <summary>
		/// Created with every event, so readers never see it as null, unlike the other reference
		/// fields.
		/// </summary>
		public ChatEvent chatEvent = new ChatEvent();
		public int BlasonId;
		/// <summary>
		/// CmdSendCandidatureToFaction uses this tag to look up the target faction in the factions
		/// manager.
		/// </summary>
		public string Tag;
		public string Name;
		public string OriginCode;
		public bool acceptApplication;
		public long chatMessageId;
		/// <summary>
		/// Search text. A null value skips CmdSearchFactions' length checks.
		/// </summary>
		public string SearchedInput;
		public long SectorId;
		public long FightId;
		public CallActionOut ServerCallResult;
		public ISectorFight FactionFightResult;
	}
}
