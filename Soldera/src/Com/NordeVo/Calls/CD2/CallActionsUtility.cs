/*
 * Builds the outgoing CallActionIn requests for each server action type, and merges two pending
 * requests of the same type into one. Each public Build method takes a fresh id from a counter and
 * passes it to a private _build helper that fills in the payload for that type. Some helpers
 * accept an existing action and append to its list instead of creating a new action. Merge
 * switches on action_type and calls a per-type _merge helper that writes into caiInto in one of
 * three ways: it overwrites fields with caiFrom's values, it unions or appends list entries, or it
 * leaves caiInto unchanged. The single instance is created lazily through Instance, and the id
 * counter lives on that instance, so every caller shares one id sequence.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Troops;
using Shop;

namespace Com.NordeVo.Calls.CD2
{
	/// <summary>
	/// Utility class for building and parsing CallActions
	/// </summary>
    public class CallActionsUtility : ICallActionsUtility 
    {

		/* -------------------------------------------------------------------------*/
		/* ----------------------------- Singleton ---------------------------------*/
		/* -------------------------------------------------------------------------*/

        private static volatile CallActionsUtility _instance = null;
        /// <summary>
        /// Lock object used only while creating the singleton. Once _instance is set, readers never
        /// take the lock.
        /// </summary>
        private static object _syncRoot = new object();

        /// <summary>
        /// Lazily creates the one shared instance. The outer null test lets every call after the
        /// first skip the lock. The inner test runs under the lock and stops two threads that both
        /// saw null from each creating an instance. If that happened, each thread would hold its
        /// own id counter.
        /// </summary>
        public static CallActionsUtility Instance
        {
            get 
            {
                if (_instance == null) 
                {
                    lock (_syncRoot) 
                    {
                        // Second check. Another thread may have created the instance between the
                        // outer test and acquiring the lock.
                        if (_instance == null) 
                            _instance = new CallActionsUtility();
                    }
                }

                return _instance;
            }
        }

		/// <summary>
		///  Private constructor
		/// </summary>
		private CallActionsUtility()
		{

		}

		/* -------------------------------------------------------------------------*/
		/* --------------------------- Merging -------------------------------------*/
		/* -------------------------------------------------------------------------*/

		/// <summary>
		///  Merges 2 CallActionIn of the same type
		/// </summary>
		/// <returns>The merged CallActionIn</returns>
		/// <param name="caiFrom">CallActionIn that iformation will be retreived.</param>
		/// <param name="caiInto">CallActionIn that may differ from the first one, and informations from first one will be used to patches its previous version.</param>
		public CallActionIn Merge(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// A null on either side returns the other argument untouched, and two nulls return
			// null. No helper below ever sees a null action.
			if(caiFrom == null) return caiInto;
			if(caiInto == null) return caiFrom;
			// The same object passed twice is returned as is. Without this check, the appending
			// helpers would read a list's count and then add every entry of that list back into
			// itself, doubling it.
			if(caiFrom == caiInto) return caiFrom;
			// When the types differ, nothing is merged and caiFrom's data is dropped. The helpers
			// below may therefore read the same payload field on both arguments.
			if(caiInto.action_type != caiFrom.action_type) return caiInto;

			// Every helper mutates caiInto in place and returns it. The caller's caiInto object
			// changes even if the return value is ignored. Each helper reads the type-specific
			// payload of both arguments, so those payloads must be set, as the builders in this
			// class always do.
			switch(caiFrom.action_type)
			{
			// Only udid is carried over. An idfa already set on caiInto stays as it was.
			case ActionType.GET_TOKEN : // merge last token done
				return _mergeGetToken(caiFrom, caiInto);

			case ActionType.GET_DBS : // merge last get_db done (last versions, ...)
				return _mergeGetDbs(caiFrom, caiInto);

			// The helper for this type returns caiInto unchanged, so caiFrom's scouted territories
			// and boss flag are not added.
			case ActionType.GET_SCOUTED_TERRITORY_RESULT : // merge scouted territories
				return _mergeGetScoutedTerritoryResult(caiFrom, caiInto);

			case ActionType.ATTACK_HOSTILE_TERRITORY : // merge last attack done
				return _mergeAttackHostileTerritory(caiFrom, caiInto);

			// All four fields of the attack, including both army DTOs, are replaced by caiFrom's.
			case ActionType.ATTACK_ZOMBIE_TASK : // merge last attack done
				return _mergeAttackZombieTask(caiFrom, caiInto);

			// Territory and acceleration flag are both replaced, so the later request's values
			// win.
			case ActionType.GET_NEW_TASKS : // merge last new tasks done
				return _mergeGetNewTasks(caiFrom, caiInto);

			// For daily rewards, xp level, local leaderboard, night attacks, rv location and
			// similar single-value payloads, caiFrom's value simply overwrites caiInto's.
			case ActionType.GET_DAILY_REWARDS :
				return _mergeGetDailyRewards(caiFrom, caiInto);

			case ActionType.VERIFY_IAP :
				return _mergeVerifyIap(caiFrom, caiInto);

			case ActionType.SET_XP_LEVEL :
				return _mergeSetXpLevel(caiFrom, caiInto);

			// The grade and world leaderboard helpers, like timestamp, init game, activate install
			// and the other parameterless requests below, return caiInto unchanged because there
			// is nothing to combine.
			case ActionType.GET_LEADERBOARD_GRADE :
				return _mergeGetLeaderboardGrade(caiFrom, caiInto);

			case ActionType.GET_LEADERBOARD_WORLD :
				return _mergeGetLeaderboardWorld(caiFrom, caiInto);

			case ActionType.GET_LEADERBOARD_LOCAL :
				return _mergeGetLeaderboardLocal(caiFrom, caiInto);

			case ActionType.GET_TIMESTAMP:
				return _mergeGetTimestamp(caiFrom, caiInto);

			case ActionType.GET_ZOMBIE_NIGHT_ATTACKS : // merge last get done (last over_time, ...)
				return _mergeGetZombieNightAttackReport(caiFrom, caiInto);
				
			case ActionType.INIT_RV_LOCATION :
				return _mergeInitRvLocation(caiFrom, caiInto);

            // Building levels, troop levels, zombie nests and sector armies accumulate: caiFrom's
            // entries are appended to caiInto's lists. Merging {territory 5} into {territory 7}
            // gives a list holding 7 then 5.
            case ActionType.SET_BUILDING_LEVEL:
                return _mergeSetBuildingLevel(caiFrom, caiInto);

            case ActionType.SET_TROOP_LEVEL:
                return _mergeSetTroopLevel(caiFrom, caiInto);

			case ActionType.START_ENEMY_TIMER : // merge last waitEnd request
				return _mergeStartEnemyTimer(caiFrom, caiInto);

			case ActionType.GET_ZOMBIE_NESTS_ATTACK :
				return _mergeGetZombieNestsAttacks(caiFrom, caiInto);

			// Only username is merged. caiInto keeps its own email.
			case ActionType.SET_USERNAME:
				return _mergeSetUsername(caiFrom, caiInto);

			case ActionType.SET_BACKUP :
				return _mergeSetBackup(caiFrom, caiInto);

			case ActionType.GET_BACKUP :
				return _mergeGetBackup(caiFrom, caiInto);

			case ActionType.INIT_GAME :
				return _mergeInitGame(caiFrom, caiInto);

            case ActionType.ACTIVATE_INSTALL :
				return _mergeActivateInstall(caiFrom, caiInto);

			case ActionType.LINK_SOCIAL_ID:
				return _mergeLinkSocialId(caiFrom, caiInto);

			case ActionType.SET_RV_LEVEL :
				return _mergeSetRvLevel(caiFrom, caiInto);

			case ActionType.GET_SECTORS :
				return _mergeGetSectors(caiFrom, caiInto);

			// Faction tags are unioned rather than replaced; see _mergeGetFactions.
			case ActionType.GET_FACTIONS :
				return _mergeGetFactions(caiFrom, caiInto);

			case ActionType.GET_FACTION_CHAT :
				return _mergeGetChatMessages(caiFrom, caiInto);

			case ActionType.PUT_FACTION_MESSAGE :
				return _mergePostChatMessage(caiFrom, caiInto);

			case ActionType.QUIT_FACTION :
				return _mergeQuitFaction(caiFrom, caiInto);

			case ActionType.SET_FACTION_MEMBER_ROLE :
				return _mergeSetMemberRole(caiFrom, caiInto);

			case ActionType.EDIT_FACTION :
				return _mergeEditFaction(caiFrom, caiInto);

			case ActionType.ANSWER_TO_FACTION_APPLICATION :
				return _mergeAnswerFactionApplication(caiFrom, caiInto);

			case ActionType.PLAYER_SEND_FACTION_CANDIDATURE :
				return _mergeSendFactionCandidature(caiFrom, caiInto);

			case ActionType.SET_FACTION_VEHICLE :
				return _mergeSetFactionVehicleLevel(caiFrom, caiInto);

			case ActionType.FACTION_SEND_PLAYER_INVITATION:
				return _mergeInvitePlayerToMyFaction(caiFrom, caiInto);

			case ActionType.EXCLUDE_FACTION_MEMBER :
				return _mergeExcludeFromfaction(caiFrom, caiInto);

			case ActionType.ANSWER_TO_FACTION_INVITATION:
				return _mergeAnswerFactionInvitation(caiFrom, caiInto);

			// Only the search input is taken from caiFrom. caiInto's sector list is kept.
			case ActionType.SEARCH_FACTIONS :
				return _mergeSearchFactions(caiFrom, caiInto);

			case ActionType.GET_MY_SECTORS :
				return _mergeGetMySectors(caiFrom, caiInto);

			// All four inventory parts are replaced by caiFrom's references.
			case ActionType.SYNC_INVENTORY :
				return _mergeSyncInventory(caiFrom, caiInto);

			case ActionType.START_FACTION_SECTOR_WAR :
				return _mergeLaunchFightOnSector(caiFrom, caiInto);

			case ActionType.GET_SECTOR_DETAILS :
				return _mergeGetSectorDetails(caiFrom, caiInto);

			case ActionType.SET_TROOP_ARMY_ON_SECTOR :
				return _mergeSetTroopArmyOnSector(caiFrom, caiInto);

			case ActionType.GET_FACTION_FIGHTS_HISTORY :
				return _mergeGetFactionFightsHistory(caiFrom, caiInto);

            case ActionType.SET_LINEAR_TUTO_COMPLETE :
                return _mergeSetLinearTutoComplete(caiFrom, caiInto);

			case ActionType.GET_FACTIONS_WORLD_LEADERBOARD :
				return _mergeGetFactionWorldLeaderboard(caiFrom, caiInto);

			case ActionType.GET_FACTION_FIGHT_RESULT :
				return _mergeGetFactionFightResult(caiFrom, caiInto);

			case ActionType.SEND_ANALYTICS :
				return _mergeSendAnalytics(caiFrom, caiInto);


			case ActionType.GET_MY_FACTION_MEMBERS :
				return _mergeGetMyFactionMembers(caiFrom, caiInto);

			case ActionType.GET_NEAR_BY_USERS :
				return _mergeGetNearByUsers(caiFrom, caiInto);
				
			case ActionType.GET_LOCAL_CHAT :
				return _mergeGetLocalChatMessages(caiFrom, caiInto);
				
			case ActionType.PUT_LOCAL_CHAT_MESSAGE :
				return _mergePostLocalChatMessage(caiFrom, caiInto);
				
			case ActionType.REPORT_LOCAL_CHAT_MESSAGE :
				return _mergeReportLocalChatMessage(caiFrom, caiInto);


			case ActionType.GET_EVENTS :
				return _mergeGetEvents(caiFrom, caiInto);


			// Any action type without a case here, for example GET_TIMESTAMP's siblings not listed
			// or future types, leaves caiInto as it is.
			default :
                return caiInto;
			}
		}

		/* -------------------------------------------------------------------------*/
		/* --------------------------- Building ------------------------------------*/
		/* -------------------------------------------------------------------------*/

		/// <summary>
		///  Builds the get token call.
		/// </summary>
		/// <param name="udid">Udid.</param>
		public CallActionIn BuildGetToken(string udid, string idfa)
		{
			// Every public builder draws its id first through _generateNextActionId, so each call
			// advances the shared counter by one. Builders given toAddInside also advance it, even
			// though that id is then discarded.
			return _buildGetToken(_generateNextActionId(), udid, idfa);
		}


		/// <summary>
		///  Builds the get dbs call.
		/// </summary>
		/// <param name="versions">Versions.</param>
		public CallActionIn BuildGetDbs(Dictionary<DbType, int> versions)
		{
			// Each dictionary entry becomes one DbVersion entry. An empty dictionary gives a
			// request with an empty versions list.
			return _buildGetDbs(_generateNextActionId(), versions);
		}


		/// <summary>
		///  Builds the get scouted territory result call.
		/// </summary>
		/// <param name="territoryId"></param>
		/// <param name="distanceToNearestBuildingOwned"></param>
		/// <param name="ownedTerritoriesInRange"></param>
		/// <param name="shouldCheckTerritoryState"></param>
		/// <param name="toAddInside">If not null, puts the result into the given CallActionIn</param>
		public CallActionIn BuildGetScoutedTerritoryResult (long territoryId, int distanceToNearestBuildingOwned, bool bossPresence, List<int> ownedTerritoriesInRange, bool shouldCheckTerritoryState, CallActionIn toAddInside = null)
		{
			// When toAddInside is given, the territory is appended to that action's scouted list.
			// The newly drawn id is not used in that case.
			return _buildGetScoutedTerritoryResult(_generateNextActionId(), territoryId, distanceToNearestBuildingOwned, bossPresence, ownedTerritoriesInRange, shouldCheckTerritoryState, toAddInside);
		}


		/// <summary>
		///  Builds the attack hostile territory call.
		/// </summary>
		/// <param name="territoryId">Territory identifier.</param>
		/// <param name="difficulty">Difficulty.</param>
		public CallActionIn BuildAttackHostileTerritory(long territoryId, Troops.TroopArmy humans, Troops.Enemy enemy, int difficulty)
		{
			// Either army or enemy may be null; the matching DTO field is then left unset.
			return _buildAttackHostileTerritory(_generateNextActionId(), territoryId, humans, enemy, difficulty);
		}

		/// <summary>
		///  Builds a get new tasks call action
		/// </summary>
		/// <param name="territoryId">Territory identifier.</param>
		/// <param name="isAccelerated">If set to <c>true</c> is accelerated.</param>
        public CallActionIn BuildGetNewTasks(long territoryId, bool isAccelerated)
		{
			// Builds a one-off GET_NEW_TASKS request; a later merge with another such request
			// keeps the newer territory and flag.
			return _buildGetNewTasks(_generateNextActionId(), territoryId, isAccelerated);
		}

		/// <summary>
		///  Builds an attack zombie task CallActionIn object
		/// </summary>
		/// <param name="territoryId">Territory identifier.</param>
		/// <param name="taskId">Task identifier.</param>
		/// <param name="zombies">Zombies.</param>
		/// <param name="playerTroops">Player troops.</param>
		public CallActionIn BuildAttackZombieTask(long territoryId, string taskId, Troops.TroopArmy zombies, Troops.TroopArmy playerTroops)
		{
			// Either army may be null; the corresponding DTO field is then left unset.
			return _buildAttackZombieTask(_generateNextActionId(), territoryId, taskId, zombies, playerTroops);
		}

		/// <summary>
		///  Builds a get_daily_rewards CallActionIn
		/// </summary>
		/// <param name="influencePoints">Points.</param>
		public CallActionIn BuildGetDailyRewards(int influencePoints)
		{
			return _buildGetDailyRewards(_generateNextActionId(), influencePoints);
		}
		
		/// <summary>
		///  Builds the set XP level call.
		/// </summary>
		/// <param name="levelId">Level identifier.</param>
		public CallActionIn BuildSetXpLevel(int levelId)
		{
			return _buildSetXpLevel(_generateNextActionId(), levelId);
		}

		/// <summary>
		/// Builds the get timestamp call
		/// </summary>
		public CallActionIn BuildGetTimestamp()
		{
			return _buildGetTimestamp(_generateNextActionId());
		}

		/// <summary>
		/// Builds the verify iap call
		/// </summary>
		/// <param name="receipts">Receipts.</param>
		public CallActionIn BuildVerifyIap(List<IInAppPurchaseReceipt> receipts)
		{
			// The receipts are flattened into five parallel string lists, so index i in each list
			// describes the same receipt.
			return _buildVerifyIap(_generateNextActionId(), receipts);
		}

		/// <summary>
		/// Builds the get zombie night attack report call.
		/// </summary>
		/// <param name="fromTime">The time from which we want to retrieve the zombie night attack</param>
		public CallActionIn BuildGetZombieNightAttackReport (long fromTime)
		{
			// fromTime is stored as from_time unchanged; merging two such requests keeps the later
			// one's value.
			return _buildGetZombieNightAttackReport(_generateNextActionId(), fromTime);
		}
		
		public CallActionIn BuildGetLeaderboardGrade ()
		{
			return _buildGetLeaderboardGrade(_generateNextActionId());
		}
		
		public CallActionIn BuildGetLeaderboardWorld ()
		{
			return _buildGetLeaderboardWorld(_generateNextActionId());
		}
		
		public CallActionIn BuildGetLeaderboardLocal (long territoryId)
		{
			return _buildGetLeaderboardLocal(_generateNextActionId(), territoryId);
		}

		public CallActionIn BuildInitRvLocation (long territoryId)
		{
			return _buildInitRvLocation(_generateNextActionId(), territoryId);
		}

		/// <summary>
		/// Adds one building level entry. Pass an earlier SET_BUILDING_LEVEL action as toAddInside
		/// to group several territories in one request.
		/// </summary>
		public CallActionIn BuildSetBuildingLevel(long territoryId, int curLevIndex, int delayedLevIndex, long delayedTimestamp, CallActionIn toAddInside = null)
		{
			return _buildSetBuildingLevel(_generateNextActionId(), territoryId, curLevIndex, delayedLevIndex, delayedTimestamp, toAddInside);
		}

		public CallActionIn BuildSetRVLevel(int curLevIndex, int delayedLevIndex, long delayedTimestamp)
		{
			return _buildSetRVLevel(_generateNextActionId(), curLevIndex, delayedLevIndex, delayedTimestamp);
		}

		public CallActionIn BuildSetFactionVehicleLevel(int curLevIndex, int delayedLevIndex, long delayedTimestamp)
		{
			return _buildSetFactionVehicleLevel(_generateNextActionId(), curLevIndex, delayedLevIndex, delayedTimestamp);
		}

		/// <summary>
		/// Troop armies go into the same SET_BUILDING_LEVEL action as building levels, but into its
		/// troops list. One action can therefore carry both for many territories. A null army is
		/// sent as an empty army DTO.
		/// </summary>
		public CallActionIn BuildSetBuildingTroops(long territoryId, Troops.TroopArmy army, CallActionIn toAddInside = null)
		{
			return _buildSetBuildingLevel(_generateNextActionId(), territoryId, army, toAddInside);
		}

        /// <summary>
        /// Appends one troop level entry to a new action or to toAddInside, in the same way as the
        /// building builder.
        /// </summary>
        public CallActionIn BuildSetTroopLevel(Troops.TroopType troopType, int curLevIndex, int delayedLevIndex, long delayedTimestamp, CallActionIn toAddInside = null)
        {
            return _buildSetTroopLevel(_generateNextActionId(), troopType, curLevIndex, delayedLevIndex, delayedTimestamp, toAddInside);
        }

		/// <summary>
		/// enemy is required here: its ToDto is called directly, unlike in the attack builders.
		/// </summary>
		public CallActionIn BuildStartEnemyTimer(long territoryId, Troops.Enemy enemy)
		{
			return _buildStartEnemyTimer(_generateNextActionId(), territoryId, enemy);
		}

		/// <summary>
		/// A negative territoryId adds no nest. The result is then a GET_ZOMBIE_NESTS_ATTACK action
		/// with an empty nests list, or toAddInside unchanged except for its type.
		/// </summary>
		public CallActionIn BuildGetZombieNestsAttacks(long territoryId, int attackRange, long endTimerTimestamp = 0, CallActionIn toAddInside = null)
		{
			return _buildGetZombieNestsAttacks(_generateNextActionId(), territoryId, attackRange, endTimerTimestamp, toAddInside);
		}

		/// <summary>
		///  Builds a CallAction to set the username
		/// </summary>
		/// <param name="username">Username.</param>
		/// <param name="email">Email.</param>
		public CallActionIn BuildSetUsername(string username, string email)
		{
			return _buildSetUsername(_generateNextActionId(), username, email);
		}

		public CallActionIn BuildSetBackup(UserBackup backup)
		{
			return _buildSetBackup(_generateNextActionId(), backup);
		}

		public CallActionIn BuildGetBackup(SocialId socialId)
		{
			return _buildGetBackup(_generateNextActionId(), socialId);
		}

		public CallActionIn BuildInitGame()
		{
			return _buildInitGame(_generateNextActionId());
		}

        public CallActionIn BuildActivateInstall()
		{
			return _buildActivateInstall(_generateNextActionId());
		}

		/// <summary>
		/// A null tag list is passed through as null. _mergeGetFactions treats null on the incoming
		/// side as nothing to add.
		/// </summary>
		public CallActionIn BuildGetFactions(List<string> factionsTags = null)
		{
			return _buildGetFactions(_generateNextActionId(), factionsTags);
		}

		public CallActionIn BuildGetChatMessages(long lastKnownTimestamp)
		{
			return _buildGetChatMessages(_generateNextActionId(), lastKnownTimestamp);
		}

		/// <summary>
		/// By default no target user and sector -1 are sent. These go into target_backup_id and
		/// target_sector_id as given.
		/// </summary>
		public CallActionIn BuildPostChatMessage(string message, string targetUserId = null, long sectorId = -1)
		{
			return _buildPostChatMessage (_generateNextActionId(), message, targetUserId, sectorId);
		}

		public CallActionIn BuildGetLocalChatMessages(long lastKnownTimestamp)
		{
			return _buildGetLocalChatMessages (_generateNextActionId(), lastKnownTimestamp);
		}

		/// <summary>
		/// Same defaults as the faction chat post, plus the chat id of the local chat.
		/// </summary>
		public CallActionIn BuildPostLocalChatMessage(string message, long chatId, string targetUserId = null, long sectorId = -1)
		{
			return _buildPostLocalChatMessage (_generateNextActionId(), message, chatId, targetUserId, sectorId);
		}

		public CallActionIn BuildReportLocalChatMessage(long messageUuid, long chatId)
		{
			return _buildReportLocalChatMessage (_generateNextActionId(), messageUuid, chatId);
		}

		public CallActionIn BuildGetEvents()
		{
			return _buildGetEvents (_generateNextActionId());
		}

		public CallActionIn BuildLinkSocialId(SocialId socialId)
		{
			return _buildLinkSocialId (_generateNextActionId(), socialId);
		}

		public CallActionIn BuildGetSectors(long i_centralSectorId, int i_radius)
		{
			return _buildGetSectors (_generateNextActionId(), i_centralSectorId, i_radius);
		}

		public CallActionIn BuildQuitFaction(bool i_deleteFaction)
		{
			return _buildQuitFaction (_generateNextActionId(), i_deleteFaction);
		}

		public CallActionIn BuildSetMemberRole (string userId, Role role)
		{
			return _buildSetMemberRole (_generateNextActionId(), userId, role);
		}

		public CallActionIn BuildInvitePlayerToMyFaction(string userId)
		{
			return _buildInvitePlayerToMyFaction (_generateNextActionId(), userId);
		}

		public CallActionIn BuildEditFaction(string description, RecruitmentType recruitmentType, int blasonId, string tag, string name, string originCode)
		{
			return _buildEditFaction (_generateNextActionId(), description, recruitmentType, blasonId, tag, name, originCode);
		}

		public CallActionIn BuildAnswerFactionApplication(string userId, bool accept, long uuid)
		{
			return _buildAnswerFactionApplication (_generateNextActionId(), userId, accept, uuid);
		}

		public CallActionIn BuildAnswerFactionInvitation(bool i_accept, string i_factionTag, long i_uuid, string i_senderUserId, string i_senderUsername, string i_senderUserGrade)
		{
			return _buildAnswerFactionInvitation(_generateNextActionId(), i_accept, i_factionTag, i_uuid, i_senderUserId, i_senderUsername, i_senderUserGrade);
		}

		public CallActionIn BuildSendFactionCandidature(string i_factionTag)
		{
			return _buildSendFactionCandidature (_generateNextActionId(), i_factionTag);
		}

		public CallActionIn BuildExcludeFromFaction(string i_userId)
		{
			return _buildExcludeFromFaction (_generateNextActionId(), i_userId);
		}

		public CallActionIn BuildSearchFactions(string input, List<long> i_sectorIds)
		{
			return _buildSearchFactions (_generateNextActionId(), input, i_sectorIds);
		}

		public CallActionIn BuildGetMySectors()
		{
			return _buildGetMySectors (_generateNextActionId());
		}

		public CallActionIn BuildGetSectorDetails(long i_sectorId)
		{
			return _buildGetSectorDetails (_generateNextActionId(), i_sectorId);
		}

		/// <summary>
		/// Bundles the payloads of three previously built actions into one SYNC_INVENTORY request.
		/// Only their set_troop_level, set_building_level and set_rv_level objects are taken, so
		/// all three arguments must be non-null, and their own action ids are not carried.
		/// </summary>
		public CallActionIn BuildSyncInventory(string syncId, CallActionIn setTroopLevel, CallActionIn setBuildingAndTroops, CallActionIn setRvLevel)
		{
			return _buildSyncInventory (_generateNextActionId(), syncId, setTroopLevel, setBuildingAndTroops, setRvLevel);
		}

		public CallActionIn BuildLaunchFightOnSector(string i_attackedFactionTag, long i_sectorId)
		{
			return _buildLaunchFightOnSector (_generateNextActionId(), i_attackedFactionTag, i_sectorId);
		}

		/// <summary>
		/// Records one sector's new and old armies along with the two faction tags and soldier
		/// counts. Repeated calls with toAddInside gather several sectors in one action.
		/// </summary>
		public CallActionIn BuildSetTroopArmyOnSector(long sectorId, Troops.TroopArmy armyNew, Troops.TroopArmy armyOld, string aboveFactionTag, int aboveFactionSoldiersCount, string underFactionTag, int underFactionSoldiersCount, CallActionIn toAddInside = null)
		{
			return _buildSetTroopArmyOnSector (_generateNextActionId(), sectorId, armyNew, armyOld, aboveFactionTag, aboveFactionSoldiersCount, underFactionTag, underFactionSoldiersCount, toAddInside);
		}

		public CallActionIn BuildGetFactionFightsHistory()
		{
			return _buildGetFactionFightsHistory (_generateNextActionId());
		}

        public CallActionIn BuildSetLinearTutoComplete()
        {
            return _buildSetLinearTutoComplete(_generateNextActionId());
        }

		/// <summary>
		/// The event list is stored by reference. Items added to it after building still end up in
		/// the request.
		/// </summary>
		public CallActionIn BuildSendAnalytics(List<AnalyticsEvent> events)
		{
			return _buildSendAnalytics (_generateNextActionId(), events);
		}

		public CallActionIn BuildGetMyFactionMembers()
		{
			return _buildGetMyFactionMembers (_generateNextActionId());
		}

		public CallActionIn BuildGetNearByUsers()
		{
			return _buildGetNearByUsers (_generateNextActionId());
		}

		public CallActionIn BuildGetFactionWorldLeaderboard()
		{
			return _buildGetFactionWorldLeaderboard (_generateNextActionId());
		}

		public CallActionIn BuildGetFactionFightResult(long i_sectorId, long i_fightId)
		{
			return _buildGetFactionFightResult (_generateNextActionId(), i_sectorId, i_fightId);
		}


		/// <summary>
		/// Builds an error type call action out
		/// </summary>
		/// <returns>The error call action out.</returns>
		/// <param name="callError">Call error.</param>
		public CallActionOut BuildError(ActionType actionType, string actionId, CallError callError)
		{
			// Builds a failed response locally, with success false and the given error. It uses
			// the caller's action id and type rather than drawing a new id.
			CallActionOut cao = new CallActionOut();
			cao.action_id = actionId;
			cao.action_type = actionType;
			cao.success = false;
			cao.error = callError;

			return cao;
		}

		/* -------------------------------------------------------------------------*/
		/* --------------------------- Building Utilities --------------------------*/
		/* -------------------------------------------------------------------------*/


		/// <summary>
		///  Builds the call action get_token.
		/// </summary>
		/// <returns>The get token action.</returns>
		/// <param name="actionId">Action identifier</param>
		/// <param name="udid">Udid</param>
		CallActionIn _buildGetToken(string actionId, string udid, string idfa)
		{
			// Creates a fresh GET_TOKEN payload. udid is always set.
			CAIGetToken caiGetToken = new CAIGetToken();
			caiGetToken.udid = udid;
			// idfa is set only when it is non-empty; otherwise the DTO's default is left in place.
			if(!string.IsNullOrEmpty(idfa))
			{
				caiGetToken.idfa = idfa;
			}

			return new CallActionIn{action_type = ActionType.GET_TOKEN, action_id = actionId, get_token = caiGetToken};
		}


		CallActionIn _mergeGetToken(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// Merge replaces only udid. The idfa on caiInto, set or not, is kept.
			caiInto.get_token.udid = caiFrom.get_token.udid;
			return caiInto;
		}


		/// <summary>
		///  Builds the call action get_dbs.
		/// </summary>
		/// <returns></returns>
		/// <param name="actionId">Action identifier.</param>
		/// <param name="versions"></param>
		CallActionIn _buildGetDbs(string actionId, Dictionary<DbType, int> versions)
		{
			CAIGetDbs caiGetDbs = new CAIGetDbs();
			// A new list is created here, so the request never shares a list with the caller's
			// dictionary.
			caiGetDbs.versions = new List<DbVersion>();
			DbVersion dbVersion;
			// Entries follow the dictionary's enumeration order. Each DbType appears once because
			// dictionary keys are unique.
			foreach (KeyValuePair<DbType,int> item in versions) 
			{
				dbVersion = new DbVersion();
				dbVersion.type = item.Key;
				dbVersion.version = item.Value;
				caiGetDbs.versions.Add(dbVersion);
			}

			return new CallActionIn{action_type = ActionType.GET_DBS, action_id = actionId, get_dbs = caiGetDbs};
		}


		CallActionIn _mergeGetDbs(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// The whole versions list reference is taken from caiFrom, so after merging both
			// actions point to the same list object.
			caiInto.get_dbs.versions = caiFrom.get_dbs.versions;
			return caiInto;
		}


		/// <summary>
		///  Builds the call action get_scouted_territory_result.
		/// </summary>
		/// <returns>The get scouted territory result action.</returns>
		/// <param name="actionId">Action identifier.</param>
		/// <param name="toAddInside">If not null, puts the result into the given CallActionIn</param>
		CallActionIn _buildGetScoutedTerritoryResult(string actionId, long territoryId, int distanceToNearestBuildingOwned, bool bossPresence, List<int> ownedTerritoriesInRange, bool shouldCheckTerritoryState, CallActionIn toAddInside = null)
		{
			// The base helper either creates a new action or reuses toAddInside, and guarantees
			// the payload and its scouted list exist before the Add below.
			CallActionIn cai = _getBaseCAIGetScoutedTerritoryResult(actionId, territoryId, toAddInside);

			ScoutedTerritory scoutedTerritory = new ScoutedTerritory();
			scoutedTerritory.territory_id = territoryId;
			scoutedTerritory.distance_to_nearest_building = distanceToNearestBuildingOwned;
			scoutedTerritory.territories_by_attack_range = ownedTerritoriesInRange;
			scoutedTerritory.should_check_territory_state = shouldCheckTerritoryState;
			// Each call appends one territory. The territory list passed in is stored by
			// reference, not copied.
			cai.get_scouted_territory_result.scouted_territories.Add(scoutedTerritory);

			// The boss flag is a single value per action, so the last territory appended decides
			// it for the whole request.
			cai.get_scouted_territory_result.zombie_boss_on_map = bossPresence;

			return cai;
		}


		/// <summary>
		/// Shared preparation for scouted-territory requests. It creates or reuses the action and
		/// lazily creates the payload and list. For example, with toAddInside holding a payload
		/// whose list is null, the list is created and existing payload fields stay as they were.
		/// </summary>
		CallActionIn _getBaseCAIGetScoutedTerritoryResult(string actionId, long territoryId, CallActionIn toAddInside = null)
		{
			// A given toAddInside keeps its own action_id; only a new action receives actionId.
			CallActionIn cai = toAddInside == null ? new CallActionIn() : toAddInside;
			if(toAddInside == null) cai.action_id = actionId;
			
			CAIGetScoutedTerritoryResult caiGstr = cai.get_scouted_territory_result;
			if(caiGstr == null)	cai.get_scouted_territory_result = caiGstr = new CAIGetScoutedTerritoryResult();
			if(caiGstr.scouted_territories == null) caiGstr.scouted_territories = new List<ScoutedTerritory>();
			// The type is always overwritten. An action of another type passed as toAddInside is
			// retyped, while its other payload fields stay in place.
			cai.action_type = ActionType.GET_SCOUTED_TERRITORY_RESULT;
			
			return cai;
		}

		CallActionIn _mergeGetScoutedTerritoryResult(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// No fields are copied for this type, so the older request in caiInto is sent as it
			// was.
			return caiInto;
		}

		/// <summary>
		///  Builds the call action attack_hostile_territory.
		/// </summary>
		/// <returns>The attack hostile territory action.</returns>
		/// <param name="actionId">Action identifier.</param>
		/// <param name="territoryId">Territory identifier.</param>
		/// <param name="difficulty">Difficulty.</param>
		CallActionIn _buildAttackHostileTerritory(string actionId, long territoryId, Troops.TroopArmy humans, Troops.Enemy enemy, int difficulty)
		{
			CAIAttackHostileTerritory caiAhTerritory = new CAIAttackHostileTerritory();
			caiAhTerritory.territory_id = territoryId;
			caiAhTerritory.difficulty = difficulty;
			// The armies are converted with ToDto(false); the building and sector builders use
			// ToDto(true).
			if(humans != null) caiAhTerritory.troop_army = humans.ToDto(false);
			if(enemy != null) caiAhTerritory.enemy = enemy.ToDto();

			return new CallActionIn {action_type = ActionType.ATTACK_HOSTILE_TERRITORY, action_id = actionId, attack_hostile_territory = caiAhTerritory};
		}


		CallActionIn _mergeAttackHostileTerritory(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.attack_hostile_territory.territory_id = caiFrom.attack_hostile_territory.territory_id;
			// Army and enemy DTOs are taken by reference from caiFrom, not copied.
			caiInto.attack_hostile_territory.troop_army = caiFrom.attack_hostile_territory.troop_army;
			caiInto.attack_hostile_territory.enemy = caiFrom.attack_hostile_territory.enemy;
			caiInto.attack_hostile_territory.difficulty = caiFrom.attack_hostile_territory.difficulty;

			return caiInto;
		}


		/// <summary>
		///  Builds the call action get zombie night attack report.
		/// </summary>
		/// <returns>The get zombie night attacks action.</returns>
		/// <param name="actionId">The action id.</param>
		/// <param name="fromTime">The time from which we want to retrieve the zombie night attack</param>
		CallActionIn _buildGetZombieNightAttackReport(string actionId, long fromTime)
		{
			CAIGetZombieNightAttacks caiGetZna = new CAIGetZombieNightAttacks();
			caiGetZna.from_time = fromTime;

			return new CallActionIn() {action_id = actionId, action_type = ActionType.GET_ZOMBIE_NIGHT_ATTACKS, get_zombie_night_attacks = caiGetZna};
		}


		CallActionIn _mergeGetZombieNightAttackReport(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// Only from_time exists on this payload, so the later request's start time wins.
			caiInto.get_zombie_night_attacks.from_time = caiFrom.get_zombie_night_attacks.from_time;
			return caiInto;
		}


		/// <summary>
		///  Builds the call action attack_zombie_task.
		/// </summary>
		/// <returns>The attack zombie task action.</returns>
		/// <param name="actionId">Action identifier.</param>
		/// <param name="territoryId">Territory identifier.</param>
		/// <param name="taskId">Task identifier.</param>
		/// <param name="zombies">Zombies.</param>
		/// <param name="playerTroops">Player troops.</param>
		CallActionIn _buildAttackZombieTask(string actionId, long territoryId, string taskId, Troops.TroopArmy zombies, Troops.TroopArmy playerTroops)
		{
			CAIAttackZombieTask caiAztask = new CAIAttackZombieTask();
			caiAztask.territory_id = territoryId;
			caiAztask.task_id = taskId;
			// Zombie and player armies are each converted only when non-null.
			if(zombies != null) caiAztask.zombie_army = zombies.ToDto(false);
			if(playerTroops != null) caiAztask.troop_army = playerTroops.ToDto(false);
			
			return new CallActionIn {action_type = ActionType.ATTACK_ZOMBIE_TASK, action_id = actionId, attack_zombie_task = caiAztask};
		}



		CallActionIn _mergeAttackZombieTask(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.attack_zombie_task.territory_id = caiFrom.attack_zombie_task.territory_id;
			caiInto.attack_zombie_task.task_id = caiFrom.attack_zombie_task.task_id;
			// Both armies are taken from caiFrom by reference, so the merged request shares those
			// DTO objects with caiFrom.
			caiInto.attack_zombie_task.zombie_army = caiFrom.attack_zombie_task.zombie_army;
			caiInto.attack_zombie_task.troop_army = caiFrom.attack_zombie_task.troop_army;

			return caiInto;
		}

		/// <summary>
		///  Builds the call action get_new_tasks.
		/// </summary>
		/// <returns>The get new tasks action.</returns>
		/// <param name="actionId">Action identifier.</param>
		/// <param name="territoryId">Territory identifier.</param>
		/// <param name="isAccelerated">If set to <c>true</c> is accelerated.</param>
		CallActionIn _buildGetNewTasks(string actionId, long territoryId, bool isAccelerated)
		{
			CAIGetNewTasks caiGntasks = new CAIGetNewTasks();
			caiGntasks.territory_id = territoryId;
			caiGntasks.is_accelerated = isAccelerated;
			
			return new CallActionIn {action_type = ActionType.GET_NEW_TASKS, action_id = actionId, get_new_tasks = caiGntasks};
		}


		CallActionIn _mergeGetNewTasks(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.get_new_tasks.territory_id = caiFrom.get_new_tasks.territory_id;
			caiInto.get_new_tasks.is_accelerated = caiFrom.get_new_tasks.is_accelerated;

			return caiInto;
		}


		/// <summary>
		///  Builds the call action GET_DAILY_REWARDS.
		/// </summary>
		/// <returns>The get daily rewards action.</returns>
		/// <param name="actionId">Action identifier.</param>
		/// <param name="points">Points.</param>
		CallActionIn _buildGetDailyRewards(string actionId, int points)
		{
			CAIGetDailyRewards caiGetDailyRewards = new CAIGetDailyRewards();
			// The influence points are sent as points; a merge keeps the later value.
			caiGetDailyRewards.points = points;
			
			return new CallActionIn {action_type = ActionType.GET_DAILY_REWARDS, action_id = actionId, get_daily_rewards = caiGetDailyRewards};
		}


		CallActionIn _mergeGetDailyRewards(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.get_daily_rewards.points = caiFrom.get_daily_rewards.points;
			
			return caiInto;
		}

		/// <summary>
		/// Builds verify iap action.
		/// </summary>
		/// <param name="receipts">Receipts.</param>
		/// <param name="actionId">Action identifier.</param>
		CallActionIn _buildVerifyIap(string actionId, List<IInAppPurchaseReceipt> receipts)
		{
			CAIVerifyIap caiVerifyIap = new CAIVerifyIap();
			// All five lists are created before the loop, so an empty receipt list still yields
			// five empty, non-null lists. The receipts list itself must be non-null for the
			// foreach.
			caiVerifyIap.order_ids = new List<string>();
			caiVerifyIap.signatures = new List<string>();
			caiVerifyIap.tokens = new List<string> ();
			caiVerifyIap.payloads = new List<string> ();
			caiVerifyIap.datas = new List<string> ();

			// Values are added in step, keeping the five lists the same length and aligned by
			// receipt.
			foreach (IInAppPurchaseReceipt receipt in receipts) 
			{
				caiVerifyIap.order_ids.Add(receipt.OrderId);
				caiVerifyIap.signatures.Add(receipt.Signature);
				caiVerifyIap.tokens.Add(receipt.Token);
				caiVerifyIap.payloads.Add(receipt.Payload);
				caiVerifyIap.datas.Add(receipt.Data);
			}

			return new CallActionIn{ action_type = ActionType.VERIFY_IAP, action_id = actionId, verify_iap = caiVerifyIap };
		}


		CallActionIn _mergeVerifyIap(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// All five list references are replaced together, which keeps the lists aligned.
			// Mixing lists from the two actions would break the index pairing.
			caiInto.verify_iap.order_ids = caiFrom.verify_iap.order_ids;
			caiInto.verify_iap.signatures = caiFrom.verify_iap.signatures;
			caiInto.verify_iap.tokens = caiFrom.verify_iap.tokens;
			caiInto.verify_iap.payloads = caiFrom.verify_iap.payloads;
			caiInto.verify_iap.datas = caiFrom.verify_iap.datas;

			return caiInto;
		}


		/// <summary>
		///  Builds the call action set_xp_level.
		/// </summary>
		/// <returns>The set xp level action.</returns>
		/// <param name="actionId">Action identifier.</param>
		/// <param name="levelId">Level identifier.</param>
		CallActionIn _buildSetXpLevel(string actionId, int levelId)
		{
			CAISetXPLevel caiSetLocation = new CAISetXPLevel();
			// levelId is sent as level_index.
			caiSetLocation.level_index = levelId;
			
			return new CallActionIn {action_type = ActionType.SET_XP_LEVEL, action_id = actionId, set_xp_level = caiSetLocation};
		}


		CallActionIn _mergeSetXpLevel(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.set_xp_level.level_index = caiFrom.set_xp_level.level_index;
			return caiInto;
		}


		/// <summary>
		///  Builds the call action get_leaderboard_grade.
		/// </summary>
		/// <returns>The get leaderboard grade action.</returns>
		/// <param name="actionId">Action identifier.</param>
		CallActionIn _buildGetLeaderboardGrade(string actionId)
		{
			CAIGetLeaderboardGrade caiGetLeaderboard = new CAIGetLeaderboardGrade();
			
			// The grade leaderboard payload has no fields; it is created empty so the request
			// still carries the object.
			return new CallActionIn {action_type = ActionType.GET_LEADERBOARD_GRADE, action_id = actionId, get_leaderboard_grade = caiGetLeaderboard};
		}


		CallActionIn _mergeGetLeaderboardGrade(CallActionIn caiFrom, CallActionIn caiInto)
		{
			return caiInto;
		}


		/// <summary>
		///  Builds the call action get_leaderboard_world.
		/// </summary>
		/// <returns>The get leaderboard world action.</returns>
		/// <param name="actionId">Action identifier.</param>
		CallActionIn _buildGetLeaderboardWorld(string actionId)
		{
			CAIGetLeaderboardWorld caiGetLeaderboard = new CAIGetLeaderboardWorld();
			// Like the grade request, the world leaderboard payload is sent empty.
			return new CallActionIn {action_type = ActionType.GET_LEADERBOARD_WORLD, action_id = actionId, get_leaderboard_world = caiGetLeaderboard};
		}


		CallActionIn _mergeGetLeaderboardWorld(CallActionIn caiFrom, CallActionIn caiInto)
		{
			return caiInto;
		}


		/// <summary>
		///  Builds the call action get_leaderboard_local.
		/// </summary>
		/// <returns>The get leaderboard local action.</returns>
		/// <param name="actionId">Action identifier.</param>
		/// <param name="territoryId">Territory identifier.</param>
		CallActionIn _buildGetLeaderboardLocal(string actionId, long territoryId)
		{
			CAIGetLeaderboardLocal caiGetLeaderboard = new CAIGetLeaderboardLocal();
			caiGetLeaderboard.territory_id = territoryId;
			
			return new CallActionIn {action_type = ActionType.GET_LEADERBOARD_LOCAL, action_id = actionId, get_leaderboard_local = caiGetLeaderboard};
		}


		CallActionIn _mergeGetLeaderboardLocal(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// Only the territory changes between two local leaderboard requests, and the later
			// one's wins.
			caiInto.get_leaderboard_local.territory_id = caiFrom.get_leaderboard_local.territory_id;
			
			return caiInto;
		}


		/// <summary>
		///  Builds the call action get_timestamp.
		/// </summary>
		/// <returns>The get timestamp call action.</returns>
		/// <param name="actionId">Action identifier.</param>
		CallActionIn _buildGetTimestamp(string actionId)
		{
			// GET_TIMESTAMP carries no payload object at all, only the id and the type.
			return new CallActionIn {action_id = actionId, action_type = ActionType.GET_TIMESTAMP};
		}


		CallActionIn _mergeGetTimestamp(CallActionIn caiFrom, CallActionIn caiInto)
		{
			return caiInto;
		}

		
		/// <summary>
		///  Builds the call action INIT_RV_LOCATION.
		/// </summary>
		/// <returns>The init rv location action.</returns>
		/// <param name="actionId">Action identifier</param>
		/// <param name="territoryId">Territory to attach to rv</param>
		CallActionIn _buildInitRvLocation(string actionId, long territoryId)
		{
			CAIInitRvLocation caiInitRvLocation = new CAIInitRvLocation();
			// Attaches the rv to the given territory; a merge keeps the later territory.
			caiInitRvLocation.territory_id = territoryId;
			
			return new CallActionIn {action_type = ActionType.INIT_RV_LOCATION, action_id = actionId, init_rv_location = caiInitRvLocation};
		}


		CallActionIn _mergeInitRvLocation(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.init_rv_location.territory_id = caiFrom.init_rv_location.territory_id;
			return caiInto;
		}


		/// <summary>
		///  Builds the call action SET_BUILDING_LEVEL.
		/// </summary>
		/// <returns>The set building level action.</returns>
		/// <param name="actionId">Action identifier.</param>
		/// <param name="curLevIndex">Current level index</param>
		/// <param name="delayedLevIndex">Delayed level index</param>
		/// <param name="delayedTimestamp">Delay date (secondes)</param>
		CallActionIn _buildSetBuildingLevel(string actionId, long territoryId, int curLevIndex, int delayedLevIndex, long delayedTimestamp, CallActionIn toAddInside = null)
		{		
			// The base helper ensures both the buildings and troops lists exist, so either
			// overload can append without null checks.
			CallActionIn cai = _getBaseCAISetBuildingLevel(actionId, territoryId, toAddInside);

			UserBuildingLevel userBuildingLev = new UserBuildingLevel();
			userBuildingLev.current_level_index = curLevIndex;
			userBuildingLev.delayed_level_index = delayedLevIndex;
			userBuildingLev.delayed_time = delayedTimestamp;
			// The territory id is stored on the entry as well. Each list item therefore identifies
			// its own territory, even when many share one action.
			userBuildingLev.territory_id = territoryId;
			cai.set_building_level.buildings.Add(userBuildingLev);

			return cai;
		}


		/// <summary>
		/// Overload chosen when a game-side Troops.TroopArmy is passed, as BuildSetBuildingTroops
		/// does.
		/// </summary>
		CallActionIn _buildSetBuildingLevel(string actionId, long territoryId, Troops.TroopArmy army, CallActionIn toAddInside = null)
		{		
			CallActionIn cai = _getBaseCAISetBuildingLevel(actionId, territoryId, toAddInside);

			UserTroopArmy userTroopArmy = new UserTroopArmy();
			userTroopArmy.territory_id = territoryId;
			// A null army becomes an empty DTO rather than a null field, so every troops entry has
			// an army object.
			userTroopArmy.troop_army = army == null ? new Dto.TroopArmy() : army.ToDto(true);
			cai.set_building_level.troops.Add (userTroopArmy);
			
			return cai;
		}


		/// <summary>
		/// DTO overload, used by the merge. The stored army is reused as is, so it is not converted
		/// a second time.
		/// </summary>
		CallActionIn _buildSetBuildingLevel(string actionId, long territoryId, Dto.TroopArmy armyDto, CallActionIn toAddInside = null)
		{		
			CallActionIn cai = _getBaseCAISetBuildingLevel(actionId, territoryId, toAddInside);
			
			UserTroopArmy userTroopArmy = new UserTroopArmy();
			userTroopArmy.territory_id = territoryId;
			userTroopArmy.troop_army = armyDto;
			cai.set_building_level.troops.Add (userTroopArmy);
			
			return cai;
		}


		/// <summary>
		/// Shared preparation for SET_BUILDING_LEVEL. It reuses toAddInside or creates a new
		/// action, and lazily creates the payload, the buildings list and the troops list. The
		/// territoryId parameter is not used here.
		/// </summary>
		CallActionIn _getBaseCAISetBuildingLevel(string actionId, long territoryId, CallActionIn toAddInside = null)
		{
			CallActionIn cai = toAddInside == null ? new CallActionIn() : toAddInside;
			// Only a brand-new action gets actionId. When merging, caiInto keeps its id and the
			// "noActionId" placeholder is never stored.
			if(toAddInside == null) cai.action_id = actionId;
			
			CAISetBuildingLevel caiSbl = cai.set_building_level;
			if(caiSbl == null)	cai.set_building_level = caiSbl = new CAISetBuildingLevel();
			if(caiSbl.buildings == null) caiSbl.buildings = new List<UserBuildingLevel>();
			if(caiSbl.troops == null) caiSbl.troops = new List<UserTroopArmy>();
			// Always forces the type, as the other base helpers do, so a reused action becomes a
			// SET_BUILDING_LEVEL action.
			cai.action_type = ActionType.SET_BUILDING_LEVEL;
			
			return cai;
		}


		/// <summary>
		/// Appends every building entry and then every troop entry of caiFrom to caiInto through
		/// the normal builders. Entries are not deduplicated. If both actions hold territory 7,
		/// caiInto ends with two entries for 7, caiInto's first.
		/// </summary>
		CallActionIn _mergeSetBuildingLevel(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// A null list counts as zero entries, so a caiFrom payload missing either list merges
			// nothing for that part.
			int nBuildings = caiFrom.set_building_level.buildings == null ? 0 : caiFrom.set_building_level.buildings.Count;
			UserBuildingLevel userBl;
			for(int i=0; i<nBuildings; i++)
			{
				userBl = caiFrom.set_building_level.buildings[i];
				// caiInto is passed as toAddInside, so the entry goes into its list and its id is
				// kept.
				_buildSetBuildingLevel("noActionId", userBl.territory_id, userBl.current_level_index, userBl.delayed_level_index, userBl.delayed_time, caiInto);
			}

			// The counter variable is reused for the troops list; the count is taken before the
			// loop.
			nBuildings = caiFrom.set_building_level.troops == null ? 0 : caiFrom.set_building_level.troops.Count;
			UserTroopArmy userTa;
			for(int i=0; i<nBuildings; i++)
			{
				userTa = caiFrom.set_building_level.troops[i];
				// troop_army is already a DTO here, so the DTO overload is selected and no
				// conversion happens.
				_buildSetBuildingLevel("noActionId", userTa.territory_id, userTa.troop_army, caiInto);
			}
			
			return caiInto;
		}

		/// <summary>
		///  Builds the call action SET_USERNAME
		/// </summary>
		/// <returns>The set username action.</returns>
		/// <param name="actionId">Action identifier.</param>
		/// <param name="username">Chosen username.</param>
		/// <param name="email">Email.</param>
		CallActionIn _buildSetUsername(string actionId, string username, string email)
		{
			CAISetUsername caiSetUsername = new CAISetUsername();
			caiSetUsername.username = username;
			// Username and email are both sent, but a later merge replaces only the username.
			caiSetUsername.email = email;
			
			return new CallActionIn{action_type = ActionType.SET_USERNAME, action_id = actionId, set_username = caiSetUsername};
		}
		
		
		CallActionIn _mergeSetUsername(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.set_username.username = caiFrom.set_username.username;
			return caiInto;
		}


		CallActionIn _buildSetBackup(string actionId, UserBackup backup)
		{
			CAISetBackup caiSbackup = new CAISetBackup();
			// The backup object is stored by reference; a merge replaces it wholesale with
			// caiFrom's.
			caiSbackup.backup = backup;

			return new CallActionIn{action_type = ActionType.SET_BACKUP, action_id = actionId, set_backup = caiSbackup};
		}


		CallActionIn _mergeSetBackup(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.set_backup.backup = caiFrom.set_backup.backup;
			return caiInto;
		}


		CallActionIn _buildGetChatMessages(string actionId, long lastKnownTimestamp)
		{
			CAIGetFactionChat caiGfchat = new CAIGetFactionChat();
			// Asks for faction chat messages after the given timestamp; merging keeps the later
			// request's timestamp.
			caiGfchat.last_known_message_timestamp = lastKnownTimestamp;

			return new CallActionIn{action_type = ActionType.GET_FACTION_CHAT, action_id = actionId, get_faction_chat = caiGfchat};
		}


		CallActionIn _mergeGetChatMessages(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.get_faction_chat.last_known_message_timestamp = caiFrom.get_faction_chat.last_known_message_timestamp;
			return caiInto;
		}


		CallActionIn _buildPostChatMessage(string actionId, string message, string targetUserId = null, long sectorId = -1)
		{
			CAIPutFactionMessage caiCfel = new CAIPutFactionMessage();
			caiCfel.message = message;
			// The target user id is sent in the target_backup_id field, and the sector id in
			// target_sector_id; -1 and null are passed through unchanged.
			caiCfel.target_backup_id = targetUserId;
			caiCfel.target_sector_id = sectorId;

			return new CallActionIn{action_type = ActionType.PUT_FACTION_MESSAGE, action_id = actionId, put_faction_message = caiCfel};
		}


		CallActionIn _mergePostChatMessage(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// All three message fields are replaced together, so the merged request is exactly the
			// later message.
			caiInto.put_faction_message.message = caiFrom.put_faction_message.message;
			caiInto.put_faction_message.target_backup_id = caiFrom.put_faction_message.target_backup_id;
			caiInto.put_faction_message.target_sector_id = caiFrom.put_faction_message.target_sector_id;
			return caiInto;
		}

		CallActionIn _buildGetLocalChatMessages(string actionId, long lastKnownTimestamp)
		{
			CAIGetLocalChat caiGfchat = new CAIGetLocalChat();
			// Same pattern as faction chat, for the local chat payload.
			caiGfchat.last_known_message_timestamp = lastKnownTimestamp;
			
			return new CallActionIn{action_type = ActionType.GET_LOCAL_CHAT, action_id = actionId, get_local_chat = caiGfchat};
		}
		
		
		CallActionIn _mergeGetLocalChatMessages(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.get_local_chat.last_known_message_timestamp = caiFrom.get_local_chat.last_known_message_timestamp;
			return caiInto;
		}

		CallActionIn _buildGetEvents(string actionId)
		{
			// The events request carries an empty payload object.
			CAIGetEvents caiGE = new CAIGetEvents ();
			
			return new CallActionIn{action_type = ActionType.GET_EVENTS, action_id = actionId, get_events = caiGE};
		}
		
		
		CallActionIn _mergeGetEvents(CallActionIn caiFrom, CallActionIn caiInto)
		{
			return caiInto;
		}

		CallActionIn _buildPostLocalChatMessage(string actionId, string message, long chatId, string targetUserId = null, long sectorId = -1)
		{
			CAIPutLocalChatMessage caiCfel = new CAIPutLocalChatMessage();
			caiCfel.message = message;
			// Besides the faction message fields, a local message carries the id of the chat it
			// belongs to.
			caiCfel.chat_id = chatId;
			caiCfel.target_backup_id = targetUserId;
			caiCfel.target_sector_id = sectorId;
			
			return new CallActionIn{action_type = ActionType.PUT_LOCAL_CHAT_MESSAGE, action_id = actionId, put_local_chat_message = caiCfel};
		}
		
		
		CallActionIn _mergePostLocalChatMessage(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// All four fields, chat id included, are taken from caiFrom.
			caiInto.put_local_chat_message.message = caiFrom.put_local_chat_message.message;
			caiInto.put_local_chat_message.target_backup_id = caiFrom.put_local_chat_message.target_backup_id;
			caiInto.put_local_chat_message.target_sector_id = caiFrom.put_local_chat_message.target_sector_id;
			caiInto.put_local_chat_message.chat_id = caiFrom.put_local_chat_message.chat_id;
			return caiInto;
		}
		
		
		
		CallActionIn _buildReportLocalChatMessage(string actionId, long messageUuid, long chatId)
		{
			CAIReportLocalChatMessage caiRlcm = new CAIReportLocalChatMessage();
			// Reports one message, identified by its uuid within the given chat.
			caiRlcm.uuid = messageUuid;
			caiRlcm.chat_id = chatId;
			
			return new CallActionIn{action_type = ActionType.REPORT_LOCAL_CHAT_MESSAGE, action_id = actionId, report_local_chat_message = caiRlcm};
		}
		
		
		CallActionIn _mergeReportLocalChatMessage(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.report_local_chat_message.uuid = caiFrom.report_local_chat_message.uuid;
			caiInto.report_local_chat_message.chat_id = caiFrom.report_local_chat_message.chat_id;
			return caiInto;
		}

		CallActionIn _buildGetBackup(string actionId, SocialId socialId)
		{
			CAIGetBackup caiGbackup = new CAIGetBackup();
            // The social id object is stored by reference.
            caiGbackup.socialId = socialId;

			return new CallActionIn{action_type = ActionType.GET_BACKUP, action_id = actionId, get_backup = caiGbackup};
		}


		CallActionIn _mergeGetBackup(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.get_backup.socialId = caiFrom.get_backup.socialId;
			return caiInto;
		}


		CallActionIn _buildInitGame(string actionId)
		{
			// INIT_GAME and ACTIVATE_INSTALL send empty payload objects; their merges keep caiInto
			// as it is.
			CAIInitGame caiIg = new CAIInitGame();
			
			return new CallActionIn{action_type = ActionType.INIT_GAME, action_id = actionId, init_game = caiIg};
		}
		
		
		CallActionIn _mergeInitGame(CallActionIn caiFrom, CallActionIn caiInto)
		{
			return caiInto;
		}

        CallActionIn _buildActivateInstall(string actionId)
        {
			CAIActivateInstall caiAi = new CAIActivateInstall();
			
			return new CallActionIn{action_type = ActionType.ACTIVATE_INSTALL, action_id = actionId, activate_install = caiAi};
		}
		
		
		CallActionIn _mergeActivateInstall(CallActionIn caiFrom, CallActionIn caiInto)
		{
			return caiInto;
		}

		CallActionIn _buildGetFactions(string actionId, List<string> factionsTags = null)
		{
			CAIGetFactions caiGfs = new CAIGetFactions ();
			// The tag list is stored by reference. _mergeGetFactions may later add tags to this
			// same list.
			caiGfs.faction_tag = factionsTags;
			
			return new CallActionIn{action_type = ActionType.GET_FACTIONS, action_id = actionId, get_factions = caiGfs};
		}
		
		
		/// <summary>
		/// Unions the requested faction tags. For caiInto [A, B] and caiFrom [B, C], caiInto ends
		/// as [A, B, C], keeping its own order and appending only new tags.
		/// </summary>
		CallActionIn _mergeGetFactions(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// A null list on caiFrom adds nothing, and caiInto is returned as it was, whether its
			// own list is null or not.
			if(caiFrom.get_factions.faction_tag == null)
				return caiInto;

			// With no list on caiInto, it takes caiFrom's list object itself. Tags later added to
			// caiInto then also appear in caiFrom's list.
			if(caiInto.get_factions.faction_tag == null)
			{
				caiInto.get_factions.faction_tag = caiFrom.get_factions.faction_tag;
				return caiInto;
			}

			// The count is taken once before the loop, so tags appended to caiInto during the loop
			// are not revisited.
			int nElements = caiFrom.get_factions.faction_tag.Count;
			string tag;
			for(int i=0; i<nElements; i++)
			{
				tag = caiFrom.get_factions.faction_tag[i];
				// Contains is a linear search, so the union costs about n times m comparisons.
				// Duplicates already inside caiInto are left as they are.
				if(!caiInto.get_factions.faction_tag.Contains(tag))
					caiInto.get_factions.faction_tag.Add(tag);
			}

			return caiInto;
		}

		CallActionIn _buildLinkSocialId(string actionId, SocialId socialId)
		{
			CAILinkSocialId caiLsmId = new CAILinkSocialId();
			caiLsmId.socialId = socialId;
			
			return new CallActionIn{action_type = ActionType.LINK_SOCIAL_ID, action_id = actionId, link_social_id = caiLsmId};
		}
		
		
		CallActionIn _mergeLinkSocialId(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// The later social id replaces the earlier one.
			caiInto.link_social_id.socialId = caiFrom.link_social_id.socialId;
			return caiInto;
		}

		CallActionIn _buildSetRVLevel(string actionId, int curLevIndex, int delayedLevIndex, long delayedTimestamp)
		{
			CAISetRVLevel caiRv = new CAISetRVLevel();
			// The rv level payload has the same three fields as a building level, without a
			// territory.
			caiRv.current_level_index = curLevIndex;
			caiRv.delayed_level_index = delayedLevIndex;
			caiRv.delayed_time = delayedTimestamp;
			
			return new CallActionIn{action_type = ActionType.SET_RV_LEVEL, action_id = actionId, set_rv_level = caiRv };
		}
		
		
		CallActionIn _mergeSetRvLevel(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// All three level fields are replaced together, keeping current level, pending level
			// and time consistent.
			caiInto.set_rv_level.current_level_index = caiFrom.set_rv_level.current_level_index;
			caiInto.set_rv_level.delayed_level_index = caiFrom.set_rv_level.delayed_level_index;
			caiInto.set_rv_level.delayed_time = caiFrom.set_rv_level.delayed_time;
			
			return caiInto;
		}

		CallActionIn _buildSetFactionVehicleLevel(string actionId, int curLevIndex, int delayedLevIndex, long delayedTimestamp)
		{
			CAISetFactionVehicle caiCon = new CAISetFactionVehicle();
			caiCon.current_level_index = curLevIndex;
			caiCon.delayed_level_index = delayedLevIndex;
			// Here the delay is stored as delayed_timestamp, whereas the rv and building payloads
			// name it delayed_time.
			caiCon.delayed_timestamp = delayedTimestamp;
			
			return new CallActionIn{action_type = ActionType.SET_FACTION_VEHICLE, action_id = actionId, set_faction_vehicle = caiCon };
		}
		
		
		CallActionIn _mergeSetFactionVehicleLevel(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.set_faction_vehicle.current_level_index = caiFrom.set_faction_vehicle.current_level_index;
			caiInto.set_faction_vehicle.delayed_level_index = caiFrom.set_faction_vehicle.delayed_level_index;
			caiInto.set_faction_vehicle.delayed_timestamp = caiFrom.set_faction_vehicle.delayed_timestamp;
			
			return caiInto;
		}

		CallActionIn _buildGetSectors(string i_actionId, long i_centralSectorId, int i_radius)
		{
			CAIGetSectors caiGs = new CAIGetSectors ();
			// Requests the sectors within i_radius of the central sector; a merge replaces both
			// values.
			caiGs.central_sector_id = i_centralSectorId;
			caiGs.radius = i_radius;
			
			return new CallActionIn{action_type = ActionType.GET_SECTORS, action_id = i_actionId, get_sectors = caiGs};
		}
		
		
		CallActionIn _mergeGetSectors(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.get_sectors.central_sector_id = caiFrom.get_sectors.central_sector_id;
			caiInto.get_sectors.radius = caiFrom.get_sectors.radius;
			
			return caiInto;
		}

		CallActionIn _buildGetMySectors(string actionId)
		{
			CAIGetMySectors caiGms = new CAIGetMySectors ();

			return new CallActionIn{action_type = ActionType.GET_MY_SECTORS, action_id = actionId, get_my_sectors = caiGms};
		}		
		
		CallActionIn _mergeGetMySectors(CallActionIn caiFrom, CallActionIn caiInto)
		{
			return caiInto;
		}

		CallActionIn _buildLaunchFightOnSector(string actionId, string i_attackedFactionTag, long i_sectorId)
		{
			CAIStartFactionSectorWar caiSfsw = new CAIStartFactionSectorWar ();
			// Names the faction attacked and the sector fought over; a merge keeps the later pair.
			caiSfsw.attacked_faction_tag = i_attackedFactionTag;
			caiSfsw.sector_id = i_sectorId;

			return new CallActionIn{action_type = ActionType.START_FACTION_SECTOR_WAR, action_id = actionId, start_faction_sector_war = caiSfsw};
		}		
		
		CallActionIn _mergeLaunchFightOnSector(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.start_faction_sector_war.attacked_faction_tag = caiFrom.start_faction_sector_war.attacked_faction_tag;
			caiInto.start_faction_sector_war.sector_id = caiFrom.start_faction_sector_war.sector_id;
			
			return caiInto;
		}

		CallActionIn _buildSyncInventory(string actionId, string syncId, CallActionIn setTroopLevel, CallActionIn setBuildingAndTroops, CallActionIn setRvLevel)
		{
			// The inventory payload holds references to the three source payloads. Changing those
			// actions afterwards also changes this request.
			CAISyncInventory caiSi = new CAISyncInventory ();
			// Each argument is dereferenced directly, so all three must be non-null actions whose
			// matching payload was filled by the builders above.
			caiSi.rv = setRvLevel.set_rv_level;
			caiSi.sync_id = syncId;
			caiSi.territories = setBuildingAndTroops.set_building_level;
			caiSi.troops_levels = setTroopLevel.set_troop_level;

			return new CallActionIn{action_type = ActionType.SYNC_INVENTORY, action_id = actionId, sync_inventory = caiSi};
		}		
		
		CallActionIn _mergeSyncInventory(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// Merge replaces the whole inventory, sync id included, with caiFrom's references.
			caiInto.sync_inventory.rv = caiFrom.sync_inventory.rv;
			caiInto.sync_inventory.sync_id = caiFrom.sync_inventory.sync_id;
			caiInto.sync_inventory.territories = caiFrom.sync_inventory.territories;
			caiInto.sync_inventory.troops_levels = caiFrom.sync_inventory.troops_levels;
			
			return caiInto;
		}

        /// <summary>
        /// Appends one troop level. The base helper guarantees the troops list exists before the
        /// Add.
        /// </summary>
        CallActionIn _buildSetTroopLevel(string actionId, Troops.TroopType troopType, int curLevIndex, int delayedLevIndex, long delayedTimestamp, CallActionIn toAddInside = null)
        {
            CallActionIn cai = _getBaseCAISetTroopLevel(actionId, toAddInside);
            
            UserTroopLevel userTroopLev = new UserTroopLevel();
            // The game-side troop type is converted to its DTO form. The merge converts stored
            // entries back with FromDto so it can reuse this builder.
            userTroopLev.type = TroopTypeUtility.ToDto(troopType);
            userTroopLev.current_level_index = curLevIndex;
            userTroopLev.delayed_level_index = delayedLevIndex;
            userTroopLev.delayed_time = delayedTimestamp;
            cai.set_troop_level.troops.Add(userTroopLev);
            
            return cai;
        }

		/// <summary>
		/// Shared preparation for SET_TROOP_LEVEL. It follows the same rules as the other base
		/// helpers: it reuses toAddInside with its id, lazily creates the payload and list, and
		/// always sets the type.
		/// </summary>
		CallActionIn _getBaseCAISetTroopLevel(string actionId, CallActionIn toAddInside = null)
		{
			CallActionIn cai = toAddInside == null ? new CallActionIn() : toAddInside;
			if(toAddInside == null) cai.action_id = actionId;
			
			CAISetTroopLevel caiStl = cai.set_troop_level;
			if(caiStl == null)	cai.set_troop_level = caiStl = new CAISetTroopLevel();
			if(caiStl.troops == null) caiStl.troops = new List<UserTroopLevel>();
			cai.action_type = ActionType.SET_TROOP_LEVEL;
			
			return cai;
		}

		/// <summary>
		/// Appends each of caiFrom's troop levels to caiInto without deduplication. Two entries for
		/// the same troop type both remain, caiInto's first.
		/// </summary>
		CallActionIn _mergeSetTroopLevel(CallActionIn caiFrom, CallActionIn caiInto)
		{			
			// A null troops list on caiFrom counts as zero, so nothing is appended.
			int nTroops = caiFrom.set_troop_level.troops == null ? 0 : caiFrom.set_troop_level.troops.Count;
			UserTroopLevel userTl;
			for(int i=0; i<nTroops; i++)
			{
				userTl = caiFrom.set_troop_level.troops[i];
                // The DTO type goes back through FromDto and then ToDto again inside the builder.
                // The placeholder id is ignored because caiInto is passed as toAddInside.
                _buildSetTroopLevel("noActionId", TroopTypeUtility.FromDto(userTl.type), userTl.current_level_index, userTl.delayed_level_index, userTl.delayed_time, caiInto);
			}
			
			return caiInto;
		}



		CallActionIn _buildGetZombieNestsAttacks(string actionId, long territoryId, int attackRange, long endTimerTimestamp = 0, CallActionIn toAddInside = null)
		{
			// The base action and its nests list are prepared before the territory check, so even
			// a skipped nest leaves a valid, typed action.
			CallActionIn cai = _getBaseCAIGetZombieNestsAttacks(actionId, toAddInside);

            // Zero counts as a valid territory; only negative ids are skipped. For example, -1
            // yields an action whose nests list is empty.
            if (territoryId >= 0)
            {
                ZombieNestIn nestIn = new ZombieNestIn();
                nestIn.territory_id = territoryId;
			    // The timer end defaults to 0 when the caller omits it.
			    nestIn.end_timer_date = endTimerTimestamp;
			    nestIn.attack_range = attackRange;

                cai.get_zombie_nests_attacks.nests.Add(nestIn);
            }

			return cai;
		}


		/// <summary>
		/// Shared preparation for zombie nest requests, with the same reuse, lazy creation and
		/// retyping rules as the other base helpers.
		/// </summary>
		CallActionIn _getBaseCAIGetZombieNestsAttacks(string actionId, CallActionIn toAddInside = null)
		{
			CallActionIn cai = toAddInside == null ? new CallActionIn() : toAddInside;
			if(toAddInside == null) cai.action_id = actionId;
			
			CAIGetZombieNestsAttacks caigZnattacks = cai.get_zombie_nests_attacks;
			if(caigZnattacks == null)	cai.get_zombie_nests_attacks = caigZnattacks = new CAIGetZombieNestsAttacks();
			if(caigZnattacks.nests == null) caigZnattacks.nests = new List<ZombieNestIn>();
			cai.action_type = ActionType.GET_ZOMBIE_NESTS_ATTACK;
			
			return cai;
		}


		/// <summary>
		/// Appends caiFrom's nests to caiInto through the builder. A nest with a negative territory
		/// id would be skipped by the builder's check, and nests are not deduplicated.
		/// </summary>
		CallActionIn _mergeGetZombieNestsAttacks(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// A null nests list on caiFrom merges nothing.
			int nNests = caiFrom.get_zombie_nests_attacks.nests == null ? 0 : caiFrom.get_zombie_nests_attacks.nests.Count;
			ZombieNestIn nestIn;
			for(int i=0; i<nNests; i++)
			{
				nestIn = caiFrom.get_zombie_nests_attacks.nests[i];
				_buildGetZombieNestsAttacks("noActionId", nestIn.territory_id, nestIn.attack_range, nestIn.end_timer_date, caiInto);
			}
			
			return caiInto;
		}


		/// <summary>
		///  Builds the call action start_enemy_timer.
		/// </summary>
		/// <returns>The start enemy timer action.</returns>
		/// <param name="actionId">Action identifier.</param>
		/// <param name="territoryId">Territory identifier.</param>
		/// <param name="enemy">Enemy.</param>
		CallActionIn _buildStartEnemyTimer(string actionId, long territoryId, Troops.Enemy enemy)
		{
			CAIStartEnemyTimer caiStTimer = new CAIStartEnemyTimer();
			caiStTimer.territory_id = territoryId;
			caiStTimer.enemy = enemy.ToDto();
			
			return new CallActionIn {action_type = ActionType.START_ENEMY_TIMER, action_id = actionId, start_enemy_timer = caiStTimer};
		}


		CallActionIn _mergeStartEnemyTimer(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.start_enemy_timer.territory_id = caiFrom.start_enemy_timer.territory_id;
			// Territory and enemy DTO are replaced; the enemy DTO object is shared with caiFrom.
			caiInto.start_enemy_timer.enemy = caiFrom.start_enemy_timer.enemy;

			return caiInto;
		}

		CallActionIn _buildQuitFaction(string actionId, bool deleteFaction)
		{
			CAIQuitFaction caiQfaction = new CAIQuitFaction ();
			// The flag is sent as delete_faction; a later merge replaces it.
			caiQfaction.delete_faction = deleteFaction;
			
			return new CallActionIn{action_type = ActionType.QUIT_FACTION, action_id = actionId, quit_faction = caiQfaction};
		}
		
		CallActionIn _mergeQuitFaction(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.quit_faction.delete_faction = caiFrom.quit_faction.delete_faction;
			
			return caiInto;
		}

		CallActionIn _buildSetMemberRole(string actionId, string userId, Role role)
		{
			CAISetFactionMemberRole caiSfmr = new CAISetFactionMemberRole ();
			caiSfmr.user_id = userId;
			// Sends the member's user id and the role to assign; a merge replaces both.
			caiSfmr.new_role = role;
			
			return new CallActionIn{action_type = ActionType.SET_FACTION_MEMBER_ROLE, action_id = actionId, set_faction_member_role = caiSfmr};
		}
		
		CallActionIn _mergeSetMemberRole(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.set_faction_member_role.user_id = caiFrom.set_faction_member_role.user_id;
			caiInto.set_faction_member_role.new_role = caiFrom.set_faction_member_role.new_role;
			
			return caiInto;
		}

		CallActionIn _buildInvitePlayerToMyFaction(string actionId, string userId)
		{
			CAIFactionSendPlayerInvitation caiInvitation = new CAIFactionSendPlayerInvitation ();
			// Identifies the invited player by user id only.
			caiInvitation.user_id = userId;
			
			return new CallActionIn{action_type = ActionType.FACTION_SEND_PLAYER_INVITATION, action_id = actionId, faction_send_player_invitation = caiInvitation};
		}
		
		CallActionIn _mergeInvitePlayerToMyFaction(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.faction_send_player_invitation.user_id = caiFrom.faction_send_player_invitation.user_id;
			
			return caiInto;
		}

		CallActionIn _buildExcludeFromFaction(string actionId, string userId)
		{
			CAIExcludeFactionMember caiEfms = new CAIExcludeFactionMember ();
			// Identifies the excluded member by user id only.
			caiEfms.user_id = userId;
			
			return new CallActionIn{action_type = ActionType.EXCLUDE_FACTION_MEMBER, action_id = actionId, exclude_faction_member = caiEfms};
		}
		
		CallActionIn _mergeExcludeFromfaction(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.exclude_faction_member.user_id = caiFrom.exclude_faction_member.user_id;
			
			return caiInto;
		}

		CallActionIn _buildEditFaction(string actionId, string description, RecruitmentType recruitmentType, int blasonId, string tag, string name, string originCode)
		{
			// All six faction fields are sent together. A merge replaces every one of them, so a
			// later edit fully overrides an earlier pending edit.
			CAIEditFaction caiEf = new CAIEditFaction ();
			caiEf.description = description;
			caiEf.recruitment_type = recruitmentType;
			caiEf.blason_id = blasonId;
			caiEf.tag = tag;
			caiEf.name = name;
			caiEf.origin_code = originCode;
			
			return new CallActionIn{action_type = ActionType.EDIT_FACTION, action_id = actionId, edit_faction = caiEf};
		}
		
		CallActionIn _mergeEditFaction(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.edit_faction.description = caiFrom.edit_faction.description;
			caiInto.edit_faction.recruitment_type = caiFrom.edit_faction.recruitment_type;
			caiInto.edit_faction.blason_id = caiFrom.edit_faction.blason_id;
			caiInto.edit_faction.tag = caiFrom.edit_faction.tag;
			caiInto.edit_faction.name = caiFrom.edit_faction.name;
			caiInto.edit_faction.origin_code = caiFrom.edit_faction.origin_code;
			
			return caiInto;
		}


		CallActionIn _buildAnswerFactionApplication(string actionId, string userId, bool accept, long uuid)
		{
			CAIAnswerToFactionApplication caiAtfa = new CAIAnswerToFactionApplication();
			caiAtfa.user_id = userId;
			caiAtfa.accept = accept;
			// The uuid identifies which application is answered, alongside the applicant's user id
			// and the decision.
			caiAtfa.uuid = uuid;
			
			return new CallActionIn{action_type = ActionType.ANSWER_TO_FACTION_APPLICATION , action_id = actionId, answer_to_faction_application = caiAtfa};
		}
		
		CallActionIn _mergeAnswerFactionApplication(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.answer_to_faction_application.user_id = caiFrom.answer_to_faction_application.user_id;
			caiInto.answer_to_faction_application.accept = caiFrom.answer_to_faction_application.accept;
			caiInto.answer_to_faction_application.uuid = caiFrom.answer_to_faction_application.uuid;
			
			return caiInto;
		}

		CallActionIn _buildAnswerFactionInvitation(string actionId, bool i_accept, string i_factionTag, long i_uuid, string i_senderUserId, string i_senderUsername, string i_senderUserGrade)
		{
			CAIAnswerToFactionInvitation caiAti = new CAIAnswerToFactionInvitation ();
			caiAti.accept = i_accept;
			caiAti.faction_tag = i_factionTag;
			caiAti.uuid = i_uuid;
			// The sender's id, name and grade go into the faction_user_* fields of the payload.
			caiAti.faction_user_id = i_senderUserId;
			caiAti.faction_user_name = i_senderUsername;
			caiAti.faction_user_grade = i_senderUserGrade;

			return new CallActionIn{action_type = ActionType.ANSWER_TO_FACTION_INVITATION, action_id = actionId, answer_to_faction_invitation = caiAti};
		}
		
		CallActionIn _mergeAnswerFactionInvitation(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// All six fields are replaced together, so the merged answer is entirely the later
			// one.
			caiInto.answer_to_faction_invitation.accept = caiFrom.answer_to_faction_invitation.accept;
			caiInto.answer_to_faction_invitation.faction_tag = caiFrom.answer_to_faction_invitation.faction_tag;
			caiInto.answer_to_faction_invitation.uuid = caiFrom.answer_to_faction_invitation.uuid;
			caiInto.answer_to_faction_invitation.faction_user_id = caiFrom.answer_to_faction_invitation.faction_user_id;
			caiInto.answer_to_faction_invitation.faction_user_name = caiFrom.answer_to_faction_invitation.faction_user_name;
			caiInto.answer_to_faction_invitation.faction_user_grade = caiFrom.answer_to_faction_invitation.faction_user_grade;
			
			return caiInto;
		}

		CallActionIn _buildSendFactionCandidature(string actionId, string factionTag)
		{
			CAIPlayerSendFactionCandidature caiPsfc = new CAIPlayerSendFactionCandidature ();
			// Applies to the faction named by its tag.
			caiPsfc.faction_tag = factionTag;
			return new CallActionIn{action_type = ActionType.PLAYER_SEND_FACTION_CANDIDATURE, action_id = actionId, player_send_faction_candidature = caiPsfc};
		}
		
		CallActionIn _mergeSendFactionCandidature(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.player_send_faction_candidature.faction_tag = caiFrom.player_send_faction_candidature.faction_tag;
			
			return caiInto;
		}


		CallActionIn _buildSearchFactions(string actionId, string input, List<long> i_sectorIds)
		{
			CAISearchFactions caiSf = new CAISearchFactions ();
			caiSf.input = input;
			// The sector list is stored by reference as player_sectors.
			caiSf.player_sectors = i_sectorIds;
			return new CallActionIn{action_type = ActionType.SEARCH_FACTIONS, action_id = actionId, search_factions = caiSf};
		}
		
		CallActionIn _mergeSearchFactions(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// Only the search text is replaced. caiInto's player_sectors list stays as it was.
			caiInto.search_factions.input = caiFrom.search_factions.input;
			
			return caiInto;
		}

		CallActionIn _buildGetSectorDetails(string actionId, long i_sectorId)
		{
			CAIGetSectorDetails caiGsd = new CAIGetSectorDetails();
			// Requests details of a single sector; a merge keeps the later sector id.
			caiGsd.sector_id = i_sectorId;
			return new CallActionIn{action_type = ActionType.GET_SECTOR_DETAILS, action_id = actionId, get_sector_details = caiGsd};
		}
		
		CallActionIn _mergeGetSectorDetails(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.get_sector_details.sector_id = caiFrom.get_sector_details.sector_id;
			
			return caiInto;
		}

		CallActionIn _buildGetFactionFightsHistory(string actionId)
		{
			CAIGetFactionFightsHistory caiFh = new CAIGetFactionFightsHistory ();

			// Fight history takes no parameters, so the payload is empty and the merge keeps
			// caiInto.
			return new CallActionIn{action_type = ActionType.GET_FACTION_FIGHTS_HISTORY, action_id = actionId, get_faction_fights_history = caiFh};
		}		
		
		CallActionIn _mergeGetFactionFightsHistory(CallActionIn caiFrom, CallActionIn caiInto)
		{
			return caiInto;
		}

        CallActionIn _buildSetLinearTutoComplete(string actionId)
        {
            CAISetLinearTutoComplete caiSlt = new CAISetLinearTutoComplete();

            // Sends an empty payload object; the merge leaves caiInto unchanged.
            return new CallActionIn { action_type = ActionType.SET_LINEAR_TUTO_COMPLETE, action_id = actionId, set_linear_tuto_complete = caiSlt };
        }

        CallActionIn _mergeSetLinearTutoComplete(CallActionIn caiFrom, CallActionIn caiInto)
        {
            return caiInto;
        }

		CallActionIn _buildSendAnalytics(string actionId, List<AnalyticsEvent> events)
		{
			CAISendAnalytics caiSa = new CAISendAnalytics ();
			caiSa.events = events;
			
			return new CallActionIn{action_type = ActionType.SEND_ANALYTICS, action_id = actionId, send_analytics = caiSa};
		}		
		
		CallActionIn _mergeSendAnalytics(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// The whole events list reference is replaced by caiFrom's. caiInto's earlier events
			// are dropped rather than combined.
			caiInto.send_analytics.events = caiFrom.send_analytics.events;
			
			return caiInto;
		}

		CallActionIn _buildGetMyFactionMembers(string actionId)
		{
			CAIGetMyFactionMembers caiGmfms = new CAIGetMyFactionMembers ();
			// Members, nearby users and the faction world leaderboard all send empty payload
			// objects.
			return new CallActionIn{action_type = ActionType.GET_MY_FACTION_MEMBERS, action_id = actionId, get_my_faction_members = caiGmfms};
		}		
		
		CallActionIn _mergeGetMyFactionMembers(CallActionIn caiFrom, CallActionIn caiInto)
		{
			return caiInto;
		}

		CallActionIn _buildGetNearByUsers(string actionId)
		{
			CAIGetNearByUsers caiGns = new CAIGetNearByUsers ();
			return new CallActionIn{action_type = ActionType.GET_NEAR_BY_USERS, action_id = actionId, get_near_by_users = caiGns};
		}		
		
		CallActionIn _mergeGetNearByUsers(CallActionIn caiFrom, CallActionIn caiInto)
		{
			return caiInto;
		}

		CallActionIn _buildGetFactionWorldLeaderboard(string actionId)
		{
			CAIGetFactionsWorldLearderboard caiGwl = new CAIGetFactionsWorldLearderboard ();
			return new CallActionIn{action_type = ActionType.GET_FACTIONS_WORLD_LEADERBOARD, action_id = actionId, get_factions_world_leaderboard = caiGwl};
		}		
		
		CallActionIn _mergeGetFactionWorldLeaderboard(CallActionIn caiFrom, CallActionIn caiInto)
		{
			return caiInto;
		}

		CallActionIn _buildGetFactionFightResult(string actionId, long i_sectorId, long i_fightId)
		{
			CAIGetFactionFightResult caiGffr = new CAIGetFactionFightResult();
			caiGffr.sector_id = i_sectorId;
			// The fight id is sent as fight_uuid together with its sector.
			caiGffr.fight_uuid = i_fightId;

			return new CallActionIn{action_type = ActionType.GET_FACTION_FIGHT_RESULT, action_id = actionId, get_faction_fight_result = caiGffr};
		}		
		
		CallActionIn _mergeGetFactionFightResult(CallActionIn caiFrom, CallActionIn caiInto)
		{
			caiInto.get_faction_fight_result.sector_id = caiFrom.get_faction_fight_result.sector_id;
			caiInto.get_faction_fight_result.fight_uuid = caiFrom.get_faction_fight_result.fight_uuid;
			
			return caiInto;
		}

		/// <summary>
		/// Converts both game-side armies to DTOs and then calls the DTO overload, which does the
		/// appending.
		/// </summary>
		CallActionIn _buildSetTroopArmyOnSector(string actionId, long sectorId, Troops.TroopArmy armyNew, Troops.TroopArmy armyOld, 
			string aboveFactionTag, int aboveFactionSoldiersCount, string underFactionTag, int underFactionSoldiersCount,
			CallActionIn toAddInside = null)
		{
			// A null army becomes an empty DTO, so both army fields are always objects.
			Dto.TroopArmy armyNewDto = armyNew == null ? new Dto.TroopArmy() : armyNew.ToDto(true);
			Dto.TroopArmy armyOldDto = armyOld == null ? new Dto.TroopArmy() : armyOld.ToDto(true);
			// The old army's unit list is cleared to null when no unit has a positive count.
			if(armyOldDto.units != null)
			{
				int nUnits = armyOldDto.units.Count;
				bool emptyArmy = true;
				// Stops at the first unit with count above 0. Counts [0, 0] leave emptyArmy true,
				// and [0, 3] set it false at the second unit. An empty list also leaves it true.
				for(int i=0; i<nUnits; i++)
				{
					if(armyOldDto.units[i].count > 0)
					{
						emptyArmy = false;
						break;
					}
				}
				// With units set to null, an old army with no soldiers is sent without a unit list
				// rather than with zero-count units. The new army is not treated this way.
				if(emptyArmy) armyOldDto.units = null;
			}

			return _buildSetTroopArmyOnSector(actionId, sectorId, armyNewDto, armyOldDto, 
				aboveFactionTag, aboveFactionSoldiersCount, underFactionTag, underFactionSoldiersCount, toAddInside);
		}

		/// <summary>
		/// DTO overload. It appends one sector entry to a new action or to toAddInside. The merge
		/// calls this overload directly with stored DTOs, so the old-army check above is not
		/// applied again.
		/// </summary>
		CallActionIn _buildSetTroopArmyOnSector(string actionId, long sectorId, Dto.TroopArmy armyNew, Dto.TroopArmy armyOld, 
			string aboveFactionTag, int aboveFactionSoldiersCount, string underFactionTag, int underFactionSoldiersCount,
			CallActionIn toAddInside = null)
		{
			// The base helper guarantees the list exists. toAddInside keeps its own id and is
			// retyped to SET_TROOP_ARMY_ON_SECTOR.
			CallActionIn cai = _getBaseCAISetTroopArmyOnSector(actionId, sectorId, toAddInside);
			UserTroopArmyOnSector uTroopArmy = new UserTroopArmyOnSector();
			uTroopArmy.sector_id = sectorId;
			uTroopArmy.troop_army_new = armyNew;
			// Both army DTOs are stored by reference, so merged actions share them with their
			// source.
			uTroopArmy.troop_army_old = armyOld;
			uTroopArmy.above_faction_tag = aboveFactionTag;
			uTroopArmy.above_faction_soldiers_count = aboveFactionSoldiersCount;
			uTroopArmy.under_faction_tag = underFactionTag;
			uTroopArmy.under_faction_soldiers_count = underFactionSoldiersCount;
			cai.set_troop_army_on_sector.troop_armies_on_sectors.Add(uTroopArmy);
			
			return cai;
		}


		/// <summary>
		/// Shared preparation for sector army requests, following the same rules as the other base
		/// helpers. The sectorId parameter is not used here.
		/// </summary>
		CallActionIn _getBaseCAISetTroopArmyOnSector(string actionId, long sectorId, CallActionIn toAddInside = null)
		{
			CallActionIn cai = toAddInside == null ? new CallActionIn() : toAddInside;
			if(toAddInside == null) cai.action_id = actionId;
			
			CAISetTroopArmyOnSector caiSbl = cai.set_troop_army_on_sector;
			if(caiSbl == null)	cai.set_troop_army_on_sector = caiSbl = new CAISetTroopArmyOnSector();
			if(caiSbl.troop_armies_on_sectors == null) caiSbl.troop_armies_on_sectors = new List<UserTroopArmyOnSector>();
			cai.action_type = ActionType.SET_TROOP_ARMY_ON_SECTOR;
			
			return cai;
		}


		/// <summary>
		/// Appends each of caiFrom's sector entries to caiInto, in order, without deduplication.
		/// Two entries for the same sector both remain.
		/// </summary>
		CallActionIn _mergeSetTroopArmyOnSector(CallActionIn caiFrom, CallActionIn caiInto)
		{
			// A null list on caiFrom counts as zero entries.
			int nTroopArmies = caiFrom.set_troop_army_on_sector.troop_armies_on_sectors == null ? 0 : caiFrom.set_troop_army_on_sector.troop_armies_on_sectors.Count;
			UserTroopArmyOnSector userTa;
			for(int i=0; i<nTroopArmies; i++)
			{
				userTa = caiFrom.set_troop_army_on_sector.troop_armies_on_sectors[i];
				// Placeholder id, ignored because caiInto is passed as toAddInside and keeps its
				// own id.
				_buildSetTroopArmyOnSector("noActionId", userTa.sector_id, userTa.troop_army_new, userTa.troop_army_old, 
					userTa.above_faction_tag, userTa.above_faction_soldiers_count, userTa.under_faction_tag, userTa.under_faction_soldiers_count, caiInto);
			}
			
			return caiInto;
		}


		/// <summary>
		/// Produces ids "CallActionId.1", "CallActionId.2" and so on from the counter on the
		/// singleton, incrementing before use so the first id ends in 1.
		/// </summary>
		string _generateNextActionId()
		{
			_nActionIdHelper++;

			// Wraps after 999999. The call after "CallActionId.999999" pushes the counter to
			// 1000000, which is reset to 1, so ids repeat every 999,999 calls.
			if(_nActionIdHelper > 999999)
				_nActionIdHelper = 1;

			string id = "CallActionId." + _nActionIdHelper;
			return id;
		}

		/// <summary>
		/// Starts at 0 and is shared by every Build call on the instance. Each builder call
		/// advances it, including calls whose id is discarded.
		/// </summary>
		protected int _nActionIdHelper = 0;

		/* -------------------------------------------------------------------------*/
		/* ------------------------ Debug Tools ------- ---------------------------*/
		/* -------------------------------------------------------------------------*/

		/// <summary>
		/// Utility function for debugging
		/// </summary>
		/// <returns>The call action in to string.</returns>
		/// <param name="cai">Cai.</param>
		public string CallActionInToString(CallActionIn cai)
		{
			return null;
		}

		
		/// <summary>
		/// Utility function for debugging
		/// </summary>
		/// <returns>The call action out to string.</returns>
		/// <param name="cao">Cao.</param>
		public string CallActionOutToString(CallActionOut cao)
		{
			return null;
		}

        public CallActionOut SimulateSuccess(CallActionOut failedActionOut, CallActionIn failedActionIn)
        {
            return failedActionOut;
        }
    }
}
