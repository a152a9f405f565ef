/*
 * Encodes one CallActionIn into a protobuf stream field by field, inside a partial ProtoSerializer
 * that derives from protobuf-net's TypeModel. It first checks that the runtime type is exactly
 * CallActionIn, then writes action_type as field 1 and action_id as field 2 when present. After
 * that, every non-null sub-message property is written as a length-delimited field numbered
 * between 500 and 564. Each sub-message is framed by a StartSubItem/EndSubItem pair that reuses
 * one token variable, and the Write overload for that property's type writes the nested body
 * between the two calls. Fields come out in ascending number order, and a null property adds no
 * bytes at all.
 */
using Com.NordeVo.Calls.Dto;
using ProtoBuf;
namespace Com.NordeVo.Calls.Dto;

public sealed partial class ProtoSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// The method is static and keeps no state; everything goes into writer at its current
    /// position, so when this message is itself a nested item its bytes land inside the enclosing
    /// frame. A null value is not accepted: GetType on the next line would throw
    /// NullReferenceException before anything is written.
    /// </summary>
    private static void Write(CallActionIn value, ProtoWriter writer) {
        // The comparison is for exact type equality, not an is/as test. An instance of any class
        // derived from CallActionIn is therefore passed, together with its actual type, to
        // ThrowUnexpectedSubtype instead of being written with this field layout.
        if (value.GetType() != typeof(CallActionIn)) {
            ThrowUnexpectedSubtype(typeof(CallActionIn), value.GetType());
        }

        // The enum is read once into a local, so the switch check and the later WriteInt32 use the
        // same value even if the property getter returned something different on a second read.
        ActionType actionType = value.action_type;
        // The header is written before the value is validated. It is a single key byte, 8 (field 1
        // shifted left three bits, OR wire type 0 for varint). So when the switch falls to
        // default, this header is already in the writer with no value after it.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // Only these integer values are accepted: 1 to 9, 11, 12 and 15 to 65. Zero, 10, 13, 14,
        // any negative number and anything from 66 upward go to the default branch. So an
        // ActionType left at its default of 0 is never written as a value. For example, 42 passes
        // and is written as the single varint byte 0x2A, while 10 is rejected.
        switch ((int)actionType) {
            case 1: case 2: case 3: case 4: case 5: case 6: case 7: case 8: case 9:
            case 11: case 12:
            case 15: case 16: case 17: case 18: case 19: case 20:
            case 21: case 22: case 23: case 24: case 25: case 26: case 27: case 28: case 29: case 30:
            case 31: case 32: case 33: case 34: case 35: case 36: case 37: case 38: case 39: case 40:
            case 41: case 42: case 43: case 44: case 45: case 46: case 47: case 48: case 49: case 50:
            case 51: case 52: case 53: case 54: case 55: case 56: case 57: case 58: case 59: case 60:
            case 61: case 62: case 63: case 64: case 65:
                // Every accepted value is below 128, so the varint payload is always one byte.
                // Field 1 therefore costs exactly two bytes on the wire: key 8 plus the value.
                ProtoWriter.WriteInt32((int)actionType, writer);
                break;
            default:
                // Any value outside the list above ends up here with the writer and the raw enum
                // value. The field-1 header from above is left without a following value.
                ProtoWriter.ThrowEnumException(writer, actionType);
                break;
        }

        // Only null is skipped. An empty string is not null, so it still gets a field-2 header and
        // a zero length, and a reader sees the field as present rather than absent.
        string actionId = value.action_id;
        if (actionId != null) {
            // The key is 18 (2 shifted left three bits, OR wire type 2). WireType.String is
            // protobuf's length-delimited type: the string goes out as a length prefix followed by
            // its UTF-8 bytes.
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(actionId, writer);
        }

        // One token serves every block below. Each block finishes its StartSubItem/EndSubItem pair
        // before the next block begins, so the previous token is never needed again when the
        // variable is overwritten.
        SubItemToken token;

        // Each sub-message block checks only its own property for null. Nothing here ties the
        // written sub-message to action_type, so several blocks can write in one call if several
        // properties are set, and none write if all are null.
        CAIGetToken getToken = value.get_token;
        if (getToken != null) {
            // For field 500 with wire type 2, the key is 500 shifted left three bits OR 2, which
            // is 4002. That is above 127 and below 16384, so it takes two varint bytes. The same
            // is true for every field from 500 to 564 in this method.
            ProtoWriter.WriteFieldHeader(500, WireType.String, writer);
            // The nested body's length is not known until its Write overload has finished.
            // StartSubItem opens a frame for this instance and returns the token that EndSubItem
            // needs to close it and complete the length prefix. Pairs must nest strictly: ending
            // frames out of order, or skipping EndSubItem, leaves the stream with a wrong frame.
            token = ProtoWriter.StartSubItem(getToken, writer);
            // The call resolves at compile time to the Write overload whose first parameter is
            // CAIGetToken, because that is the local's static type. Every block below follows the
            // same pattern with its own type.
            Write(getToken, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // No block writes field 501, so the numbers jump from 500 to 502. Field numbers are fixed
        // per property: changing one here changes what a reader expecting the old number sees.
        CAIGetTerritories getTerritories = value.get_territories;
        if (getTerritories != null) {
            ProtoWriter.WriteFieldHeader(502, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getTerritories, writer);
            Write(getTerritories, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetDbs getDbs = value.get_dbs;
        if (getDbs != null) {
            ProtoWriter.WriteFieldHeader(503, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getDbs, writer);
            Write(getDbs, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // init_game goes out as field 504 after get_dbs (503), which keeps the sequence in
        // ascending order.
        CAIInitGame initGame = value.init_game;
        if (initGame != null) {
            ProtoWriter.WriteFieldHeader(504, WireType.String, writer);
            token = ProtoWriter.StartSubItem(initGame, writer);
            Write(initGame, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // The blocks run in field-number order, so the output is sorted by field number. Protobuf
        // readers accept fields in any order, but any new block has to keep this order to preserve
        // that property.
        CAIGetZombieNightAttacks getZombieNightAttacks = value.get_zombie_night_attacks;
        if (getZombieNightAttacks != null) {
            ProtoWriter.WriteFieldHeader(505, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getZombieNightAttacks, writer);
            Write(getZombieNightAttacks, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetScoutedTerritoryResult getScoutedTerritoryResult = value.get_scouted_territory_result;
        if (getScoutedTerritoryResult != null) {
            ProtoWriter.WriteFieldHeader(506, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getScoutedTerritoryResult, writer);
            Write(getScoutedTerritoryResult, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIAttackHostileTerritory attackHostileTerritory = value.attack_hostile_territory;
        if (attackHostileTerritory != null) {
            ProtoWriter.WriteFieldHeader(507, WireType.String, writer);
            token = ProtoWriter.StartSubItem(attackHostileTerritory, writer);
            Write(attackHostileTerritory, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // set_troop_army is field 508, and the next block uses 510, so 509 is never emitted here.
        CAISetTroopArmy setTroopArmy = value.set_troop_army;
        if (setTroopArmy != null) {
            ProtoWriter.WriteFieldHeader(508, WireType.String, writer);
            token = ProtoWriter.StartSubItem(setTroopArmy, writer);
            Write(setTroopArmy, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // Field 510. It follows 508 directly because no property in this method maps to 509.
        CAISetTroopLevel setTroopLevel = value.set_troop_level;
        if (setTroopLevel != null) {
            ProtoWriter.WriteFieldHeader(510, WireType.String, writer);
            token = ProtoWriter.StartSubItem(setTroopLevel, writer);
            Write(setTroopLevel, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAISetBuildingLevel setBuildingLevel = value.set_building_level;
        if (setBuildingLevel != null) {
            ProtoWriter.WriteFieldHeader(511, WireType.String, writer);
            token = ProtoWriter.StartSubItem(setBuildingLevel, writer);
            Write(setBuildingLevel, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // Field 514 follows 511; 512 and 513 are not written by this method.
        CAISetXPLevel setXpLevel = value.set_xp_level;
        if (setXpLevel != null) {
            ProtoWriter.WriteFieldHeader(514, WireType.String, writer);
            token = ProtoWriter.StartSubItem(setXpLevel, writer);
            Write(setXpLevel, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAISetRVLevel setRvLevel = value.set_rv_level;
        if (setRvLevel != null) {
            ProtoWriter.WriteFieldHeader(515, WireType.String, writer);
            token = ProtoWriter.StartSubItem(setRvLevel, writer);
            Write(setRvLevel, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIAttackZombieTask attackZombieTask = value.attack_zombie_task;
        if (attackZombieTask != null) {
            ProtoWriter.WriteFieldHeader(516, WireType.String, writer);
            token = ProtoWriter.StartSubItem(attackZombieTask, writer);
            Write(attackZombieTask, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetDailyRewards getDailyRewards = value.get_daily_rewards;
        if (getDailyRewards != null) {
            ProtoWriter.WriteFieldHeader(517, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getDailyRewards, writer);
            Write(getDailyRewards, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAILinkSocialId linkSocialId = value.link_social_id;
        if (linkSocialId != null) {
            ProtoWriter.WriteFieldHeader(518, WireType.String, writer);
            token = ProtoWriter.StartSubItem(linkSocialId, writer);
            Write(linkSocialId, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // get_backup uses field 519, which is separate from set_backup's 531 further down; both
        // can be present in the same message.
        CAIGetBackup getBackup = value.get_backup;
        if (getBackup != null) {
            ProtoWriter.WriteFieldHeader(519, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getBackup, writer);
            Write(getBackup, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // Field 520. Like every block here it is length-delimited, so even a sub-message with no
        // set fields is written as a header plus a zero-length body rather than being omitted.
        CAIGetNewTasks getNewTasks = value.get_new_tasks;
        if (getNewTasks != null) {
            ProtoWriter.WriteFieldHeader(520, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getNewTasks, writer);
            Write(getNewTasks, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIVerifyIap verifyIap = value.verify_iap;
        if (verifyIap != null) {
            ProtoWriter.WriteFieldHeader(521, WireType.String, writer);
            token = ProtoWriter.StartSubItem(verifyIap, writer);
            Write(verifyIap, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetLeaderboardLocal getLeaderboardLocal = value.get_leaderboard_local;
        if (getLeaderboardLocal != null) {
            ProtoWriter.WriteFieldHeader(522, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getLeaderboardLocal, writer);
            Write(getLeaderboardLocal, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetLeaderboardGrade getLeaderboardGrade = value.get_leaderboard_grade;
        if (getLeaderboardGrade != null) {
            ProtoWriter.WriteFieldHeader(523, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getLeaderboardGrade, writer);
            Write(getLeaderboardGrade, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetLeaderboardWorld getLeaderboardWorld = value.get_leaderboard_world;
        if (getLeaderboardWorld != null) {
            ProtoWriter.WriteFieldHeader(524, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getLeaderboardWorld, writer);
            Write(getLeaderboardWorld, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // Field 525. From 514 up to 540 the numbers in this method run without gaps.
        CAIInitRvLocation initRvLocation = value.init_rv_location;
        if (initRvLocation != null) {
            ProtoWriter.WriteFieldHeader(525, WireType.String, writer);
            token = ProtoWriter.StartSubItem(initRvLocation, writer);
            Write(initRvLocation, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIStartEnemyTimer startEnemyTimer = value.start_enemy_timer;
        if (startEnemyTimer != null) {
            ProtoWriter.WriteFieldHeader(526, WireType.String, writer);
            token = ProtoWriter.StartSubItem(startEnemyTimer, writer);
            Write(startEnemyTimer, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetZombieNestsAttacks getZombieNestsAttacks = value.get_zombie_nests_attacks;
        if (getZombieNestsAttacks != null) {
            ProtoWriter.WriteFieldHeader(527, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getZombieNestsAttacks, writer);
            Write(getZombieNestsAttacks, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // The tutorial variant is a different type with its own field, 528, separate from
        // get_scouted_territory_result at 506. Setting one has no effect on whether the other is
        // written.
        CAIGetScoutedTerritoryResultTutorial getScoutedTerritoryResultTutorial = value.get_scouted_territory_result_tutorial;
        if (getScoutedTerritoryResultTutorial != null) {
            ProtoWriter.WriteFieldHeader(528, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getScoutedTerritoryResultTutorial, writer);
            Write(getScoutedTerritoryResultTutorial, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // This also mirrors a non-tutorial counterpart: attack_hostile_territory_tutorial is 529,
        // and attack_hostile_territory is 507.
        CAIAttackHostileTerritoryTutorial attackHostileTerritoryTutorial = value.attack_hostile_territory_tutorial;
        if (attackHostileTerritoryTutorial != null) {
            ProtoWriter.WriteFieldHeader(529, WireType.String, writer);
            token = ProtoWriter.StartSubItem(attackHostileTerritoryTutorial, writer);
            Write(attackHostileTerritoryTutorial, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAISetUsername setUsername = value.set_username;
        if (setUsername != null) {
            ProtoWriter.WriteFieldHeader(530, WireType.String, writer);
            token = ProtoWriter.StartSubItem(setUsername, writer);
            Write(setUsername, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // Field 531. This block is independent of the get_backup block at 519, so a message
        // carrying both writes both fields, the lower number first.
        CAISetBackup setBackup = value.set_backup;
        if (setBackup != null) {
            ProtoWriter.WriteFieldHeader(531, WireType.String, writer);
            token = ProtoWriter.StartSubItem(setBackup, writer);
            Write(setBackup, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIActivateInstall activateInstall = value.activate_install;
        if (activateInstall != null) {
            ProtoWriter.WriteFieldHeader(532, WireType.String, writer);
            token = ProtoWriter.StartSubItem(activateInstall, writer);
            Write(activateInstall, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetFactionChat getFactionChat = value.get_faction_chat;
        if (getFactionChat != null) {
            ProtoWriter.WriteFieldHeader(533, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getFactionChat, writer);
            Write(getFactionChat, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIPutFactionMessage putFactionMessage = value.put_faction_message;
        if (putFactionMessage != null) {
            ProtoWriter.WriteFieldHeader(534, WireType.String, writer);
            token = ProtoWriter.StartSubItem(putFactionMessage, writer);
            Write(putFactionMessage, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetSectors getSectors = value.get_sectors;
        if (getSectors != null) {
            ProtoWriter.WriteFieldHeader(535, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getSectors, writer);
            Write(getSectors, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetFactions getFactions = value.get_factions;
        if (getFactions != null) {
            ProtoWriter.WriteFieldHeader(536, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getFactions, writer);
            Write(getFactions, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIQuitFaction quitFaction = value.quit_faction;
        if (quitFaction != null) {
            ProtoWriter.WriteFieldHeader(537, WireType.String, writer);
            token = ProtoWriter.StartSubItem(quitFaction, writer);
            Write(quitFaction, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIExcludeFactionMember excludeFactionMember = value.exclude_faction_member;
        if (excludeFactionMember != null) {
            ProtoWriter.WriteFieldHeader(538, WireType.String, writer);
            token = ProtoWriter.StartSubItem(excludeFactionMember, writer);
            Write(excludeFactionMember, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIEditFaction editFaction = value.edit_faction;
        if (editFaction != null) {
            ProtoWriter.WriteFieldHeader(539, WireType.String, writer);
            token = ProtoWriter.StartSubItem(editFaction, writer);
            Write(editFaction, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // Field 540 is the last one before a gap; the next block writes 542, and no block writes
        // 541.
        CAIPlayerSendFactionCandidature playerSendFactionCandidature = value.player_send_faction_candidature;
        if (playerSendFactionCandidature != null) {
            ProtoWriter.WriteFieldHeader(540, WireType.String, writer);
            token = ProtoWriter.StartSubItem(playerSendFactionCandidature, writer);
            Write(playerSendFactionCandidature, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // Field 542, directly after 540 because 541 is unused in this method.
        CAISetFactionMemberRole setFactionMemberRole = value.set_faction_member_role;
        if (setFactionMemberRole != null) {
            ProtoWriter.WriteFieldHeader(542, WireType.String, writer);
            token = ProtoWriter.StartSubItem(setFactionMemberRole, writer);
            Write(setFactionMemberRole, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIAnswerToFactionInvitation answerToFactionInvitation = value.answer_to_faction_invitation;
        if (answerToFactionInvitation != null) {
            ProtoWriter.WriteFieldHeader(543, WireType.String, writer);
            token = ProtoWriter.StartSubItem(answerToFactionInvitation, writer);
            Write(answerToFactionInvitation, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIAnswerToFactionApplication answerToFactionApplication = value.answer_to_faction_application;
        if (answerToFactionApplication != null) {
            ProtoWriter.WriteFieldHeader(544, WireType.String, writer);
            token = ProtoWriter.StartSubItem(answerToFactionApplication, writer);
            Write(answerToFactionApplication, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIFactionSendPlayerInvitation factionSendPlayerInvitation = value.faction_send_player_invitation;
        if (factionSendPlayerInvitation != null) {
            ProtoWriter.WriteFieldHeader(545, WireType.String, writer);
            token = ProtoWriter.StartSubItem(factionSendPlayerInvitation, writer);
            Write(factionSendPlayerInvitation, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAISetFactionVehicle setFactionVehicle = value.set_faction_vehicle;
        if (setFactionVehicle != null) {
            ProtoWriter.WriteFieldHeader(546, WireType.String, writer);
            token = ProtoWriter.StartSubItem(setFactionVehicle, writer);
            Write(setFactionVehicle, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAISearchFactions searchFactions = value.search_factions;
        if (searchFactions != null) {
            ProtoWriter.WriteFieldHeader(547, WireType.String, writer);
            token = ProtoWriter.StartSubItem(searchFactions, writer);
            Write(searchFactions, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetMySectors getMySectors = value.get_my_sectors;
        if (getMySectors != null) {
            ProtoWriter.WriteFieldHeader(548, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getMySectors, writer);
            Write(getMySectors, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetSectorDetails getSectorDetails = value.get_sector_details;
        if (getSectorDetails != null) {
            ProtoWriter.WriteFieldHeader(549, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getSectorDetails, writer);
            Write(getSectorDetails, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // sync_inventory is field 550, and its body depends entirely on the Write overload for
        // CAISyncInventory, called between the frame calls.
        CAISyncInventory syncInventory = value.sync_inventory;
        if (syncInventory != null) {
            ProtoWriter.WriteFieldHeader(550, WireType.String, writer);
            token = ProtoWriter.StartSubItem(syncInventory, writer);
            Write(syncInventory, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIStartFactionSectorWar startFactionSectorWar = value.start_faction_sector_war;
        if (startFactionSectorWar != null) {
            ProtoWriter.WriteFieldHeader(551, WireType.String, writer);
            token = ProtoWriter.StartSubItem(startFactionSectorWar, writer);
            Write(startFactionSectorWar, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAISetTroopArmyOnSector setTroopArmyOnSector = value.set_troop_army_on_sector;
        if (setTroopArmyOnSector != null) {
            ProtoWriter.WriteFieldHeader(552, WireType.String, writer);
            token = ProtoWriter.StartSubItem(setTroopArmyOnSector, writer);
            Write(setTroopArmyOnSector, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetFactionFightsHistory getFactionFightsHistory = value.get_faction_fights_history;
        if (getFactionFightsHistory != null) {
            ProtoWriter.WriteFieldHeader(553, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getFactionFightsHistory, writer);
            Write(getFactionFightsHistory, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAISetLinearTutoComplete setLinearTutoComplete = value.set_linear_tuto_complete;
        if (setLinearTutoComplete != null) {
            ProtoWriter.WriteFieldHeader(554, WireType.String, writer);
            token = ProtoWriter.StartSubItem(setLinearTutoComplete, writer);
            Write(setLinearTutoComplete, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // The local's type name and the property name are spelled differently, but only the
        // property value and field number 555 affect the output.
        CAIGetFactionsWorldLearderboard getFactionsWorldLeaderboard = value.get_factions_world_leaderboard;
        if (getFactionsWorldLeaderboard != null) {
            ProtoWriter.WriteFieldHeader(555, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getFactionsWorldLeaderboard, writer);
            Write(getFactionsWorldLeaderboard, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetFactionFightResult getFactionFightResult = value.get_faction_fight_result;
        if (getFactionFightResult != null) {
            ProtoWriter.WriteFieldHeader(556, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getFactionFightResult, writer);
            Write(getFactionFightResult, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // Field 557. The same null-skip and frame pattern applies as in every other block; nothing
        // special is done for analytics data.
        CAISendAnalytics sendAnalytics = value.send_analytics;
        if (sendAnalytics != null) {
            ProtoWriter.WriteFieldHeader(557, WireType.String, writer);
            token = ProtoWriter.StartSubItem(sendAnalytics, writer);
            Write(sendAnalytics, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAISendSingleRewardMessage sendSingleRewardMessage = value.send_single_reward_message;
        if (sendSingleRewardMessage != null) {
            ProtoWriter.WriteFieldHeader(558, WireType.String, writer);
            token = ProtoWriter.StartSubItem(sendSingleRewardMessage, writer);
            Write(sendSingleRewardMessage, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetMyFactionMembers getMyFactionMembers = value.get_my_faction_members;
        if (getMyFactionMembers != null) {
            ProtoWriter.WriteFieldHeader(559, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getMyFactionMembers, writer);
            Write(getMyFactionMembers, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetNearByUsers getNearByUsers = value.get_near_by_users;
        if (getNearByUsers != null) {
            ProtoWriter.WriteFieldHeader(560, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getNearByUsers, writer);
            Write(getNearByUsers, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIGetLocalChat getLocalChat = value.get_local_chat;
        if (getLocalChat != null) {
            ProtoWriter.WriteFieldHeader(561, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getLocalChat, writer);
            Write(getLocalChat, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // put_local_chat_message (562) follows get_local_chat (561), and report_local_chat_message
        // (563) follows it. The three are independent fields with no shared state.
        CAIPutLocalChatMessage putLocalChatMessage = value.put_local_chat_message;
        if (putLocalChatMessage != null) {
            ProtoWriter.WriteFieldHeader(562, WireType.String, writer);
            token = ProtoWriter.StartSubItem(putLocalChatMessage, writer);
            Write(putLocalChatMessage, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        CAIReportLocalChatMessage reportLocalChatMessage = value.report_local_chat_message;
        if (reportLocalChatMessage != null) {
            ProtoWriter.WriteFieldHeader(563, WireType.String, writer);
            token = ProtoWriter.StartSubItem(reportLocalChatMessage, writer);
            Write(reportLocalChatMessage, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // Field 564 is the highest number this method writes, and its key is 564 shifted left
        // three bits OR 2, which is 4514, still two bytes. Nothing follows it: the message has no
        // end marker of its own, because its extent comes from an enclosing frame's length prefix
        // or from the end of the stream.
        CAIGetEvents getEvents = value.get_events;
        if (getEvents != null) {
            ProtoWriter.WriteFieldHeader(564, WireType.String, writer);
            token = ProtoWriter.StartSubItem(getEvents, writer);
            Write(getEvents, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }
}
