/*
 * Writes any of the DTO types in Com.NordeVo.Calls.Dto to a protobuf-net ProtoWriter by
 * dispatching on an integer key. ProtoSerializer derives from protobuf-net's TypeModel. The base
 * model resolves a type to a key and then calls the Serialize override here. The override casts
 * the boxed value back to the single type that key stands for and passes it to the Write overload
 * for that type. Keys run from 0 to 336 with no gaps and one case per type, so this model must use
 * the same numbering wherever it maps a type to its key.
 */
namespace Com.NordeVo.Calls.Dto
{
	public sealed partial class ProtoSerializer : global::ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Receives a key the caller has already resolved, the value as a plain object so that one
		/// signature serves all 337 types, and the writer the output goes to. It returns nothing,
		/// and it writes nothing of its own beyond what the chosen Write overload does. The value
		/// is not checked against the key before the cast. If the value belongs to an unrelated
		/// class or struct, the cast throws InvalidCastException and nothing is written for that
		/// key.
		/// </summary>
		protected override void Serialize(int key, object value, global::ProtoBuf.ProtoWriter dest)
		{
			// Example: key 2 with a CallResponse instance selects case 2, which casts to
			// CallResponse and calls Write(CallResponse, dest). The overload is bound from the
			// static type the cast produces, not from the runtime type of value, so the cast is
			// what routes each key to its own writer. A key below 0 or above 336 matches no case,
			// and the method returns having written nothing.
			switch (key)
			{
				// Key 0 is a real entry, not a sentinel. A value that resolves to key 0 is written
				// as ActionType, so 0 cannot stand for "no type" anywhere this numbering is used.
				case 0:
					// With a null value, a cast to a class type passes null on to Write. A cast to
					// a struct or enum type instead throws NullReferenceException during unboxing,
					// before Write runs.
					Write((global::Com.NordeVo.Calls.Dto.ActionType)value, dest);
					// Each case ends in break because C# does not let one case section run into
					// the next. Dropping a break is a compile error rather than a silent second
					// write.
					break;
				case 1:
					Write((global::Com.NordeVo.Calls.Dto.CallQuery)value, dest);
					break;
				case 2:
					Write((global::Com.NordeVo.Calls.Dto.CallResponse)value, dest);
					break;
				case 3:
					// Keys 0 to 9 hold ten types that appear in no numbered CAI/CAO pairing,
					// unlike most of the keys from 10 onward.
					Write((global::Com.NordeVo.Calls.Dto.KinesisCallWrapper)value, dest);
					break;
				case 4:
					Write((global::Com.NordeVo.Calls.Dto.Inject)value, dest);
					break;
				case 5:
					Write((global::Com.NordeVo.Calls.Dto.SocialIdType)value, dest);
					break;
				case 6:
					Write((global::Com.NordeVo.Calls.Dto.SocialId)value, dest);
					break;
				case 7:
					Write((global::Com.NordeVo.Calls.Dto.CallActionIn)value, dest);
					break;
				case 8:
					Write((global::Com.NordeVo.Calls.Dto.CallActionOut)value, dest);
					break;
				case 9:
					Write((global::Com.NordeVo.Calls.Dto.CallError)value, dest);
					break;
				case 10:
					// From key 10, types whose names begin with CAI and CAO sit next to each other
					// when they share a suffix. For example, 10 and 11 both end in GetToken, and
					// 12 and 13 both end in GetTerritories.
					Write((global::Com.NordeVo.Calls.Dto.CAIGetToken)value, dest);
					break;
				case 11:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetToken)value, dest);
					break;
				case 12:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetTerritories)value, dest);
					break;
				case 13:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetTerritories)value, dest);
					break;
				case 14:
					// DbType at 14 and DbVersion at 15 sit between two pairs, so being even or odd
					// says nothing about which prefix a key has. Both 10 and 16 are CAI types, and
					// both 11 and 17 are CAO types.
					Write((global::Com.NordeVo.Calls.Dto.DbType)value, dest);
					break;
				case 15:
					Write((global::Com.NordeVo.Calls.Dto.DbVersion)value, dest);
					break;
				case 16:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetDbs)value, dest);
					break;
				case 17:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetDbs)value, dest);
					break;
				case 18:
					Write((global::Com.NordeVo.Calls.Dto.CAIInitGame)value, dest);
					break;
				case 19:
					Write((global::Com.NordeVo.Calls.Dto.CAOInitGame)value, dest);
					break;
				case 20:
					Write((global::Com.NordeVo.Calls.Dto.CAILinkSocialId)value, dest);
					break;
				case 21:
					Write((global::Com.NordeVo.Calls.Dto.CAOLinkSocialId)value, dest);
					break;
				case 22:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetBackup)value, dest);
					break;
				case 23:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetBackup)value, dest);
					break;
				case 24:
					Write((global::Com.NordeVo.Calls.Dto.CAISetBackup)value, dest);
					break;
				case 25:
					Write((global::Com.NordeVo.Calls.Dto.CAOSetBackup)value, dest);
					break;
				case 26:
					Write((global::Com.NordeVo.Calls.Dto.CAIActivateInstall)value, dest);
					break;
				case 27:
					Write((global::Com.NordeVo.Calls.Dto.CAOActivateInstall)value, dest);
					break;
				case 28:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetZombieNightAttacks)value, dest);
					break;
				case 29:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetZombieNightAttacks)value, dest);
					break;
				case 30:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetZombieNestsAttacks)value, dest);
					break;
				case 31:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetZombieNestsAttacks)value, dest);
					break;
				case 32:
					Write((global::Com.NordeVo.Calls.Dto.ZombieNestIn)value, dest);
					break;
				case 33:
					Write((global::Com.NordeVo.Calls.Dto.ZombieNestOut)value, dest);
					break;
				case 34:
					// Keys 34 and 36 share the suffix GetScoutedTerritoryResult, with
					// ScoutedTerritory at 35 between them. A CAO type is therefore not always the
					// key just after its CAI partner. Each key must be read from its own case,
					// never found by adding one to its partner's key.
					Write((global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResult)value, dest);
					break;
				case 35:
					Write((global::Com.NordeVo.Calls.Dto.ScoutedTerritory)value, dest);
					break;
				case 36:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResult)value, dest);
					break;
				case 37:
					Write((global::Com.NordeVo.Calls.Dto.ScoutedTerritoryResult)value, dest);
					break;
				case 38:
					Write((global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritory)value, dest);
					break;
				case 39:
					Write((global::Com.NordeVo.Calls.Dto.CAOAttackHostileTerritory)value, dest);
					break;
				case 40:
					Write((global::Com.NordeVo.Calls.Dto.CAISetTroopArmy)value, dest);
					break;
				case 41:
					Write((global::Com.NordeVo.Calls.Dto.CAOSetTroopArmy)value, dest);
					break;
				case 42:
					Write((global::Com.NordeVo.Calls.Dto.CAISetTroopLevel)value, dest);
					break;
				case 43:
					// UserTroopLevel at 43 splits the SetTroopLevel pair at 42 and 44 in the same
					// way that 35 splits 34 and 36.
					Write((global::Com.NordeVo.Calls.Dto.UserTroopLevel)value, dest);
					break;
				case 44:
					Write((global::Com.NordeVo.Calls.Dto.CAOSetTroopLevel)value, dest);
					break;
				case 45:
					// The SetBuildingLevel pair is four keys apart: CAI at 45 and CAO at 48.
					// UserBuildingLevel at 46 and UserTroopArmy at 47 lie between them, even
					// though UserTroopArmy shares no suffix with this pair.
					Write((global::Com.NordeVo.Calls.Dto.CAISetBuildingLevel)value, dest);
					break;
				case 46:
					Write((global::Com.NordeVo.Calls.Dto.UserBuildingLevel)value, dest);
					break;
				case 47:
					Write((global::Com.NordeVo.Calls.Dto.UserTroopArmy)value, dest);
					break;
				case 48:
					Write((global::Com.NordeVo.Calls.Dto.CAOSetBuildingLevel)value, dest);
					break;
				case 49:
					Write((global::Com.NordeVo.Calls.Dto.CAISetXPLevel)value, dest);
					break;
				case 50:
					Write((global::Com.NordeVo.Calls.Dto.CAOSetXPLevel)value, dest);
					break;
				case 51:
					Write((global::Com.NordeVo.Calls.Dto.CAISetRVLevel)value, dest);
					break;
				case 52:
					Write((global::Com.NordeVo.Calls.Dto.CAOSetRVLevel)value, dest);
					break;
				case 53:
					// From 49 to 56, the pairs are adjacent again with nothing between them:
					// 49/50, 51/52, 53/54 and 55/56.
					Write((global::Com.NordeVo.Calls.Dto.CAIGetNewTasks)value, dest);
					break;
				case 54:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetNewTasks)value, dest);
					break;
				case 55:
					Write((global::Com.NordeVo.Calls.Dto.CAIVerifyIap)value, dest);
					break;
				case 56:
					Write((global::Com.NordeVo.Calls.Dto.CAOVerifyIap)value, dest);
					break;
				case 57:
					// IapStatus at 57 comes after the VerifyIap pair at 55 and 56 rather than
					// between them.
					Write((global::Com.NordeVo.Calls.Dto.IapStatus)value, dest);
					break;
				case 58:
					Write((global::Com.NordeVo.Calls.Dto.CAIAttackZombieTask)value, dest);
					break;
				case 59:
					Write((global::Com.NordeVo.Calls.Dto.CAOAttackZombieTask)value, dest);
					break;
				case 60:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetDailyRewards)value, dest);
					break;
				case 61:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetDailyRewards)value, dest);
					break;
				case 62:
					// Keys 60 to 89 are again plain adjacent pairs, fifteen of them, each CAI type
					// on an even key and its CAO type on the next odd one.
					Write((global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardLocal)value, dest);
					break;
				case 63:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardLocal)value, dest);
					break;
				case 64:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardGrade)value, dest);
					break;
				case 65:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardGrade)value, dest);
					break;
				case 66:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetLeaderboardWorld)value, dest);
					break;
				case 67:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetLeaderboardWorld)value, dest);
					break;
				case 68:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetFactionsWorldLearderboard)value, dest);
					break;
				case 69:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetFactionsWorldLearderboard)value, dest);
					break;
				case 70:
					Write((global::Com.NordeVo.Calls.Dto.CAIInitRvLocation)value, dest);
					break;
				case 71:
					Write((global::Com.NordeVo.Calls.Dto.CAOInitRvLocation)value, dest);
					break;
				case 72:
					Write((global::Com.NordeVo.Calls.Dto.CAIStartEnemyTimer)value, dest);
					break;
				case 73:
					Write((global::Com.NordeVo.Calls.Dto.CAOStartEnemyTimer)value, dest);
					break;
				case 74:
					Write((global::Com.NordeVo.Calls.Dto.CAISetUsername)value, dest);
					break;
				case 75:
					Write((global::Com.NordeVo.Calls.Dto.CAOSetUsername)value, dest);
					break;
				case 76:
					Write((global::Com.NordeVo.Calls.Dto.CAISyncInventory)value, dest);
					break;
				case 77:
					Write((global::Com.NordeVo.Calls.Dto.CAOSyncInventory)value, dest);
					break;
				case 78:
					Write((global::Com.NordeVo.Calls.Dto.CAISetLinearTutoComplete)value, dest);
					break;
				case 79:
					Write((global::Com.NordeVo.Calls.Dto.CAOSetLinearTutoComplete)value, dest);
					break;
				case 80:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetSectors)value, dest);
					break;
				case 81:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetSectors)value, dest);
					break;
				case 82:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetMySectors)value, dest);
					break;
				case 83:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetMySectors)value, dest);
					break;
				case 84:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetSectorDetails)value, dest);
					break;
				case 85:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetSectorDetails)value, dest);
					break;
				case 86:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetFactionFightsHistory)value, dest);
					break;
				case 87:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetFactionFightsHistory)value, dest);
					break;
				case 88:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetFactionFightResult)value, dest);
					break;
				case 89:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetFactionFightResult)value, dest);
					break;
				case 90:
					// Keys 90 to 98 are nine consecutive types outside any CAI/CAO pairing. They
					// sit between the pair ending at 89 and the pair starting at 99.
					Write((global::Com.NordeVo.Calls.Dto.SectorMidDetailsAndFightsLight)value, dest);
					break;
				case 91:
					Write((global::Com.NordeVo.Calls.Dto.SectorFullDetailsAndFightsFull)value, dest);
					break;
				case 92:
					Write((global::Com.NordeVo.Calls.Dto.SectorMidDetails)value, dest);
					break;
				case 93:
					Write((global::Com.NordeVo.Calls.Dto.FactionFightLight)value, dest);
					break;
				case 94:
					Write((global::Com.NordeVo.Calls.Dto.SectorFullDetails)value, dest);
					break;
				case 95:
					Write((global::Com.NordeVo.Calls.Dto.FactionFightFull)value, dest);
					break;
				case 96:
					Write((global::Com.NordeVo.Calls.Dto.FactionOnSector)value, dest);
					break;
				case 97:
					Write((global::Com.NordeVo.Calls.Dto.FactionInFight)value, dest);
					break;
				case 98:
					Write((global::Com.NordeVo.Calls.Dto.UserOnSector)value, dest);
					break;
				case 99:
					Write((global::Com.NordeVo.Calls.Dto.CAISetTroopArmyOnSector)value, dest);
					break;
				case 100:
					Write((global::Com.NordeVo.Calls.Dto.CAOSetTroopArmyOnSector)value, dest);
					break;
				case 101:
					// UserTroopArmyOnSector at 101 comes after the SetTroopArmyOnSector pair at 99
					// and 100. It has its own key, separate from UserTroopArmy at 47, so the two
					// are written by different overloads.
					Write((global::Com.NordeVo.Calls.Dto.UserTroopArmyOnSector)value, dest);
					break;
				case 102:
					Write((global::Com.NordeVo.Calls.Dto.CAISendSingleRewardMessage)value, dest);
					break;
				case 103:
					Write((global::Com.NordeVo.Calls.Dto.CAOSendSingleRewardMessage)value, dest);
					break;
				case 104:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetMyFactionMembers)value, dest);
					break;
				case 105:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetMyFactionMembers)value, dest);
					break;
				case 106:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetNearByUsers)value, dest);
					break;
				case 107:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetNearByUsers)value, dest);
					break;
				case 108:
					Write((global::Com.NordeVo.Calls.Dto.CAISendAnalytics)value, dest);
					break;
				case 109:
					Write((global::Com.NordeVo.Calls.Dto.CAOSendAnalytics)value, dest);
					break;
				case 110:
					// After the SendAnalytics pair at 108 and 109, keys 110 to 113 hold four more
					// types before pairing resumes at 114.
					Write((global::Com.NordeVo.Calls.Dto.AnalyticsEvent)value, dest);
					break;
				case 111:
					Write((global::Com.NordeVo.Calls.Dto.AnalyticsEventType)value, dest);
					break;
				case 112:
					Write((global::Com.NordeVo.Calls.Dto.AnalyticsParam)value, dest);
					break;
				case 113:
					Write((global::Com.NordeVo.Calls.Dto.Faction)value, dest);
					break;
				case 114:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetFactions)value, dest);
					break;
				case 115:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetFactions)value, dest);
					break;
				case 116:
					Write((global::Com.NordeVo.Calls.Dto.CAIEditFaction)value, dest);
					break;
				case 117:
					Write((global::Com.NordeVo.Calls.Dto.CAOEditFaction)value, dest);
					break;
				case 118:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetFactionChat)value, dest);
					break;
				case 119:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetFactionChat)value, dest);
					break;
				case 120:
					Write((global::Com.NordeVo.Calls.Dto.CAIPutFactionMessage)value, dest);
					break;
				case 121:
					Write((global::Com.NordeVo.Calls.Dto.CAOPutFactionMessage)value, dest);
					break;
				case 122:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetLocalChat)value, dest);
					break;
				case 123:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetLocalChat)value, dest);
					break;
				case 124:
					Write((global::Com.NordeVo.Calls.Dto.CAIPutLocalChatMessage)value, dest);
					break;
				case 125:
					Write((global::Com.NordeVo.Calls.Dto.CAOPutLocalChatMessage)value, dest);
					break;
				case 126:
					Write((global::Com.NordeVo.Calls.Dto.CAIReportLocalChatMessage)value, dest);
					break;
				case 127:
					Write((global::Com.NordeVo.Calls.Dto.CAOReportLocalChatMessage)value, dest);
					break;
				case 128:
					Write((global::Com.NordeVo.Calls.Dto.CAIGetEvents)value, dest);
					break;
				case 129:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetEvents)value, dest);
					break;
				case 130:
					Write((global::Com.NordeVo.Calls.Dto.CAIQuitFaction)value, dest);
					break;
				case 131:
					Write((global::Com.NordeVo.Calls.Dto.CAOQuitFaction)value, dest);
					break;
				case 132:
					Write((global::Com.NordeVo.Calls.Dto.CAIExcludeFactionMember)value, dest);
					break;
				case 133:
					Write((global::Com.NordeVo.Calls.Dto.CAOExcludeFactionMember)value, dest);
					break;
				case 134:
					Write((global::Com.NordeVo.Calls.Dto.CAIPlayerSendFactionCandidature)value, dest);
					break;
				case 135:
					Write((global::Com.NordeVo.Calls.Dto.CAOPlayerSendFactionCandidature)value, dest);
					break;
				case 136:
					Write((global::Com.NordeVo.Calls.Dto.CAIFactionSendPlayerInvitation)value, dest);
					break;
				case 137:
					Write((global::Com.NordeVo.Calls.Dto.CAOFactionSendPlayerInvitation)value, dest);
					break;
				case 138:
					Write((global::Com.NordeVo.Calls.Dto.CAISetFactionMemberRole)value, dest);
					break;
				case 139:
					Write((global::Com.NordeVo.Calls.Dto.CAOSetFactionMemberRole)value, dest);
					break;
				case 140:
					Write((global::Com.NordeVo.Calls.Dto.CAISearchFactions)value, dest);
					break;
				case 141:
					Write((global::Com.NordeVo.Calls.Dto.CAOSearchFactions)value, dest);
					break;
				case 142:
					// SearchFactionsResult at 142 follows the SearchFactions pair at 140 and 141.
					// From 143 to 154, the keys go back to adjacent pairs.
					Write((global::Com.NordeVo.Calls.Dto.SearchFactionsResult)value, dest);
					break;
				case 143:
					Write((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionInvitation)value, dest);
					break;
				case 144:
					Write((global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionInvitation)value, dest);
					break;
				case 145:
					Write((global::Com.NordeVo.Calls.Dto.CAIAnswerToFactionApplication)value, dest);
					break;
				case 146:
					Write((global::Com.NordeVo.Calls.Dto.CAOAnswerToFactionApplication)value, dest);
					break;
				case 147:
					Write((global::Com.NordeVo.Calls.Dto.CAISetFactionVehicle)value, dest);
					break;
				case 148:
					Write((global::Com.NordeVo.Calls.Dto.CAOSetFactionVehicle)value, dest);
					break;
				case 149:
					Write((global::Com.NordeVo.Calls.Dto.CAIStartFactionSectorWar)value, dest);
					break;
				case 150:
					Write((global::Com.NordeVo.Calls.Dto.CAOStartFactionSectorWar)value, dest);
					break;
				case 151:
					// Keys 151 to 154 use the names of keys 34, 36, 38 and 39 with Tutorial
					// appended. Each has its own key and case, so a tutorial variant is never
					// written through the overload of the plain type.
					Write((global::Com.NordeVo.Calls.Dto.CAIGetScoutedTerritoryResultTutorial)value, dest);
					break;
				case 152:
					Write((global::Com.NordeVo.Calls.Dto.CAOGetScoutedTerritoryResultTutorial)value, dest);
					break;
				case 153:
					Write((global::Com.NordeVo.Calls.Dto.CAIAttackHostileTerritoryTutorial)value, dest);
					break;
				case 154:
					Write((global::Com.NordeVo.Calls.Dto.CAOAttackHostileTerritoryTutorial)value, dest);
					break;
				case 155:
					// From 155 onward, no further types with CAI or CAO names appear. Every
					// remaining key maps to a single type.
					Write((global::Com.NordeVo.Calls.Dto.TaskType)value, dest);
					break;
				case 156:
					Write((global::Com.NordeVo.Calls.Dto.Task)value, dest);
					break;
				case 157:
					Write((global::Com.NordeVo.Calls.Dto.ZombieAttack)value, dest);
					break;
				case 158:
					Write((global::Com.NordeVo.Calls.Dto.LostTerritory)value, dest);
					break;
				case 159:
					Write((global::Com.NordeVo.Calls.Dto.ScoutedResultType)value, dest);
					break;
				case 160:
					Write((global::Com.NordeVo.Calls.Dto.FightTurnResults)value, dest);
					break;
				case 161:
					Write((global::Com.NordeVo.Calls.Dto.FightTurn)value, dest);
					break;
				case 162:
					Write((global::Com.NordeVo.Calls.Dto.FighterState)value, dest);
					break;
				case 163:
					Write((global::Com.NordeVo.Calls.Dto.Fight)value, dest);
					break;
				case 164:
					// From 164 to 248, types whose names end in Db are interleaved with other
					// types, with no fixed stride between one Db type and the next.
					Write((global::Com.NordeVo.Calls.Dto.ConversionDb)value, dest);
					break;
				case 165:
					Write((global::Com.NordeVo.Calls.Dto.ConversionSubDb)value, dest);
					break;
				case 166:
					Write((global::Com.NordeVo.Calls.Dto.GameSettingsDb)value, dest);
					break;
				case 167:
					Write((global::Com.NordeVo.Calls.Dto.PlayersOnMapSettings)value, dest);
					break;
				case 168:
					Write((global::Com.NordeVo.Calls.Dto.FpsSettings)value, dest);
					break;
				case 169:
					Write((global::Com.NordeVo.Calls.Dto.FactionLocation)value, dest);
					break;
				case 170:
					Write((global::Com.NordeVo.Calls.Dto.GameplaySettingsDb)value, dest);
					break;
				case 171:
					Write((global::Com.NordeVo.Calls.Dto.XpDb)value, dest);
					break;
				case 172:
					Write((global::Com.NordeVo.Calls.Dto.XpLevel)value, dest);
					break;
				case 173:
					Write((global::Com.NordeVo.Calls.Dto.LeaderboardDb)value, dest);
					break;
				case 174:
					Write((global::Com.NordeVo.Calls.Dto.GradeDb)value, dest);
					break;
				case 175:
					Write((global::Com.NordeVo.Calls.Dto.Grade)value, dest);
					break;
				case 176:
					Write((global::Com.NordeVo.Calls.Dto.GradeSubdivision)value, dest);
					break;
				case 177:
					Write((global::Com.NordeVo.Calls.Dto.QuestsDb)value, dest);
					break;
				case 178:
					Write((global::Com.NordeVo.Calls.Dto.QuestType)value, dest);
					break;
				case 179:
					Write((global::Com.NordeVo.Calls.Dto.QuestsList)value, dest);
					break;
				case 180:
					Write((global::Com.NordeVo.Calls.Dto.Quest)value, dest);
					break;
				case 181:
					// Keys 181 to 202 are twenty-two consecutive types whose names begin with
					// QuestParam, each written by its own overload.
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCountScout)value, dest);
					break;
				case 182:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCountScoutNest)value, dest);
					break;
				case 183:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCountScoutBoss)value, dest);
					break;
				case 184:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCountRecruit)value, dest);
					break;
				case 185:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCountSecuredZone)value, dest);
					break;
				case 186:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamTerritorySize)value, dest);
					break;
				case 187:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCountZombieTypeKill)value, dest);
					break;
				case 188:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCountZombieKill)value, dest);
					break;
				case 189:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCountNestKill)value, dest);
					break;
				case 190:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamKillBoss)value, dest);
					break;
				case 191:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCountVehicleTypeBuild)value, dest);
					break;
				case 192:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCountBuildingBuild)value, dest);
					break;
				case 193:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamUpgradeVehicleType)value, dest);
					break;
				case 194:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamUpgradeBuilding)value, dest);
					break;
				case 195:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamUpgradePlayer)value, dest);
					break;
				case 196:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamUpgradeRank)value, dest);
					break;
				case 197:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamUpgradeGrade)value, dest);
					break;
				case 198:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCountIP)value, dest);
					break;
				case 199:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCountIPDaily)value, dest);
					break;
				case 200:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCompleteAllDailyQuests)value, dest);
					break;
				case 201:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCountInstantTask)value, dest);
					break;
				case 202:
					Write((global::Com.NordeVo.Calls.Dto.QuestParamCountScoutAcceleration)value, dest);
					break;
				case 203:
					Write((global::Com.NordeVo.Calls.Dto.FactionDb)value, dest);
					break;
				case 204:
					Write((global::Com.NordeVo.Calls.Dto.FactionWorldLeaderboardReward)value, dest);
					break;
				case 205:
					Write((global::Com.NordeVo.Calls.Dto.FactionSectorLeaderReward)value, dest);
					break;
				case 206:
					Write((global::Com.NordeVo.Calls.Dto.FactionUserRights)value, dest);
					break;
				case 207:
					// Keys 207 to 213 hold seven consecutive types whose names begin with Tutorial
					// or LinearTutorial.
					Write((global::Com.NordeVo.Calls.Dto.TutorialsDb)value, dest);
					break;
				case 208:
					Write((global::Com.NordeVo.Calls.Dto.TutorialsLinearSectionType)value, dest);
					break;
				case 209:
					Write((global::Com.NordeVo.Calls.Dto.TutorialsLinearStepType)value, dest);
					break;
				case 210:
					Write((global::Com.NordeVo.Calls.Dto.TutorialId)value, dest);
					break;
				case 211:
					Write((global::Com.NordeVo.Calls.Dto.LinearTutorialDb)value, dest);
					break;
				case 212:
					Write((global::Com.NordeVo.Calls.Dto.LinearTutorialSection)value, dest);
					break;
				case 213:
					Write((global::Com.NordeVo.Calls.Dto.LinearTutorialStep)value, dest);
					break;
				case 214:
					Write((global::Com.NordeVo.Calls.Dto.NotificationsDb)value, dest);
					break;
				case 215:
					Write((global::Com.NordeVo.Calls.Dto.NotificationData)value, dest);
					break;
				case 216:
					Write((global::Com.NordeVo.Calls.Dto.NotificationId)value, dest);
					break;
				case 217:
					// Currency at 217 and CurrencyType at 313 are separate keys and separate
					// casts, despite the similar names. A value of one cannot be sent under the
					// other's key.
					Write((global::Com.NordeVo.Calls.Dto.Currency)value, dest);
					break;
				case 218:
					Write((global::Com.NordeVo.Calls.Dto.ShopDb)value, dest);
					break;
				case 219:
					Write((global::Com.NordeVo.Calls.Dto.ShopCategory)value, dest);
					break;
				case 220:
					Write((global::Com.NordeVo.Calls.Dto.ShopProductHighlightType)value, dest);
					break;
				case 221:
					Write((global::Com.NordeVo.Calls.Dto.ShopProduct)value, dest);
					break;
				case 222:
					Write((global::Com.NordeVo.Calls.Dto.PromoData)value, dest);
					break;
				case 223:
					Write((global::Com.NordeVo.Calls.Dto.Abilities)value, dest);
					break;
				case 224:
					Write((global::Com.NordeVo.Calls.Dto.LevelPrice)value, dest);
					break;
				case 225:
					Write((global::Com.NordeVo.Calls.Dto.LevelType)value, dest);
					break;
				case 226:
					Write((global::Com.NordeVo.Calls.Dto.LevelConstraint)value, dest);
					break;
				case 227:
					Write((global::Com.NordeVo.Calls.Dto.UserLevel)value, dest);
					break;
				case 228:
					Write((global::Com.NordeVo.Calls.Dto.BuildingLevel)value, dest);
					break;
				case 229:
					Write((global::Com.NordeVo.Calls.Dto.FighterDef)value, dest);
					break;
				case 230:
					Write((global::Com.NordeVo.Calls.Dto.SpecialtyType)value, dest);
					break;
				case 231:
					Write((global::Com.NordeVo.Calls.Dto.SpecialtyDef)value, dest);
					break;
				case 232:
					Write((global::Com.NordeVo.Calls.Dto.Specialty)value, dest);
					break;
				case 233:
					Write((global::Com.NordeVo.Calls.Dto.TroopLevel)value, dest);
					break;
				case 234:
					Write((global::Com.NordeVo.Calls.Dto.Troop)value, dest);
					break;
				case 235:
					Write((global::Com.NordeVo.Calls.Dto.ZombieBoss)value, dest);
					break;
				case 236:
					Write((global::Com.NordeVo.Calls.Dto.EnemyType)value, dest);
					break;
				case 237:
					Write((global::Com.NordeVo.Calls.Dto.Enemy)value, dest);
					break;
				case 238:
					Write((global::Com.NordeVo.Calls.Dto.Asset)value, dest);
					break;
				case 239:
					Write((global::Com.NordeVo.Calls.Dto.LocalizationSet)value, dest);
					break;
				case 240:
					Write((global::Com.NordeVo.Calls.Dto.Description)value, dest);
					break;
				case 241:
					Write((global::Com.NordeVo.Calls.Dto.TroopDb)value, dest);
					break;
				case 242:
					Write((global::Com.NordeVo.Calls.Dto.BuildingDb)value, dest);
					break;
				case 243:
					Write((global::Com.NordeVo.Calls.Dto.VehicleCategType)value, dest);
					break;
				case 244:
					Write((global::Com.NordeVo.Calls.Dto.VehicleCateg)value, dest);
					break;
				case 245:
					Write((global::Com.NordeVo.Calls.Dto.VehicleMaxCount)value, dest);
					break;
				case 246:
					Write((global::Com.NordeVo.Calls.Dto.VehicleLevel)value, dest);
					break;
				case 247:
					Write((global::Com.NordeVo.Calls.Dto.Vehicle)value, dest);
					break;
				case 248:
					Write((global::Com.NordeVo.Calls.Dto.HqDb)value, dest);
					break;
				case 249:
					// Keys 249 to 298 run through LocalUserData, UserBackup and many types
					// prefixed with User. Each key is still cast independently, with no grouping
					// logic.
					Write((global::Com.NordeVo.Calls.Dto.LocalUserData)value, dest);
					break;
				case 250:
					Write((global::Com.NordeVo.Calls.Dto.UserBackup)value, dest);
					break;
				case 251:
					Write((global::Com.NordeVo.Calls.Dto.CheatData)value, dest);
					break;
				case 252:
					Write((global::Com.NordeVo.Calls.Dto.RateThisAppCycleData)value, dest);
					break;
				case 253:
					Write((global::Com.NordeVo.Calls.Dto.UserAnalyticsData)value, dest);
					break;
				case 254:
					Write((global::Com.NordeVo.Calls.Dto.AnalyticsClientTutoLinEventType)value, dest);
					break;
				case 255:
					Write((global::Com.NordeVo.Calls.Dto.UserNotificationSetting)value, dest);
					break;
				case 256:
					Write((global::Com.NordeVo.Calls.Dto.UserTutorialData)value, dest);
					break;
				case 257:
					Write((global::Com.NordeVo.Calls.Dto.UserTutorialDataLinear)value, dest);
					break;
				case 258:
					Write((global::Com.NordeVo.Calls.Dto.UserTutorialDataLinearStep)value, dest);
					break;
				case 259:
					Write((global::Com.NordeVo.Calls.Dto.UserFactionFightsData)value, dest);
					break;
				case 260:
					Write((global::Com.NordeVo.Calls.Dto.UserFactionFightsFaction)value, dest);
					break;
				case 261:
					Write((global::Com.NordeVo.Calls.Dto.UserFactionFightsSector)value, dest);
					break;
				case 262:
					Write((global::Com.NordeVo.Calls.Dto.UserChatCollectedData)value, dest);
					break;
				case 263:
					Write((global::Com.NordeVo.Calls.Dto.UserFactionChatCollectedMessages)value, dest);
					break;
				case 264:
					Write((global::Com.NordeVo.Calls.Dto.UserSettingData)value, dest);
					break;
				case 265:
					Write((global::Com.NordeVo.Calls.Dto.HasSeenData)value, dest);
					break;
				case 266:
					Write((global::Com.NordeVo.Calls.Dto.UserContextualHintsData)value, dest);
					break;
				case 267:
					Write((global::Com.NordeVo.Calls.Dto.UserQuestsData)value, dest);
					break;
				case 268:
					Write((global::Com.NordeVo.Calls.Dto.UserQuestsDataDaily)value, dest);
					break;
				case 269:
					Write((global::Com.NordeVo.Calls.Dto.UserQuestsDataSurvival)value, dest);
					break;
				case 270:
					Write((global::Com.NordeVo.Calls.Dto.UserQuestProgression)value, dest);
					break;
				case 271:
					Write((global::Com.NordeVo.Calls.Dto.UserInfluenceData)value, dest);
					break;
				case 272:
					Write((global::Com.NordeVo.Calls.Dto.UserXpData)value, dest);
					break;
				case 273:
					Write((global::Com.NordeVo.Calls.Dto.UserShopData)value, dest);
					break;
				case 274:
					Write((global::Com.NordeVo.Calls.Dto.IapReceipt)value, dest);
					break;
				case 275:
					Write((global::Com.NordeVo.Calls.Dto.IapShopReceipt)value, dest);
					break;
				case 276:
					Write((global::Com.NordeVo.Calls.Dto.UserDataLevel)value, dest);
					break;
				case 277:
					// GridCoord at 277 and GeoCoord at 322 are distinct keys, so a value must
					// arrive with the key of its exact type.
					Write((global::Com.NordeVo.Calls.Dto.GridCoord)value, dest);
					break;
				case 278:
					Write((global::Com.NordeVo.Calls.Dto.UserVehicleData)value, dest);
					break;
				case 279:
					Write((global::Com.NordeVo.Calls.Dto.UserHqData)value, dest);
					break;
				case 280:
					Write((global::Com.NordeVo.Calls.Dto.UserTroopsData)value, dest);
					break;
				case 281:
					Write((global::Com.NordeVo.Calls.Dto.UserTroopData)value, dest);
					break;
				case 282:
					Write((global::Com.NordeVo.Calls.Dto.UserTerritoriesData)value, dest);
					break;
				case 283:
					// Keys 283 to 293 are mostly types whose names begin with UserTerritory, with
					// TerritoryNextState at 284 between them.
					Write((global::Com.NordeVo.Calls.Dto.UserTerritoryScouted)value, dest);
					break;
				case 284:
					Write((global::Com.NordeVo.Calls.Dto.TerritoryNextState)value, dest);
					break;
				case 285:
					Write((global::Com.NordeVo.Calls.Dto.UserTerritoryLoading)value, dest);
					break;
				case 286:
					Write((global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsComing)value, dest);
					break;
				case 287:
					Write((global::Com.NordeVo.Calls.Dto.UserTerritoryOwned)value, dest);
					break;
				case 288:
					Write((global::Com.NordeVo.Calls.Dto.UserTerritoryProduction)value, dest);
					break;
				case 289:
					Write((global::Com.NordeVo.Calls.Dto.UserTerritoryScouting)value, dest);
					break;
				case 290:
					Write((global::Com.NordeVo.Calls.Dto.UserTerritoryCleaned)value, dest);
					break;
				case 291:
					Write((global::Com.NordeVo.Calls.Dto.UserTerritoryHostile)value, dest);
					break;
				case 292:
					Write((global::Com.NordeVo.Calls.Dto.UserTerritoryHostileAttackResult)value, dest);
					break;
				case 293:
					Write((global::Com.NordeVo.Calls.Dto.UserTerritoryHostileTroopsArrived)value, dest);
					break;
				case 294:
					Write((global::Com.NordeVo.Calls.Dto.UserTasksList)value, dest);
					break;
				case 295:
					Write((global::Com.NordeVo.Calls.Dto.UserVehicleComing)value, dest);
					break;
				case 296:
					Write((global::Com.NordeVo.Calls.Dto.LocationState)value, dest);
					break;
				case 297:
					Write((global::Com.NordeVo.Calls.Dto.LocationMode)value, dest);
					break;
				case 298:
					Write((global::Com.NordeVo.Calls.Dto.UserLocationData)value, dest);
					break;
				case 299:
					// From 299 onward, the remaining keys cover map, territory, troop, wallet,
					// faction and chat types, each with one dedicated case.
					Write((global::Com.NordeVo.Calls.Dto.MapTilesDb)value, dest);
					break;
				case 300:
					Write((global::Com.NordeVo.Calls.Dto.MapTileFile)value, dest);
					break;
				case 301:
					Write((global::Com.NordeVo.Calls.Dto.Territory)value, dest);
					break;
				case 302:
					Write((global::Com.NordeVo.Calls.Dto.PlayerGlobalTerritoryInfo)value, dest);
					break;
				case 303:
					Write((global::Com.NordeVo.Calls.Dto.ZombieAttackResult)value, dest);
					break;
				case 304:
					Write((global::Com.NordeVo.Calls.Dto.PlayerLocalTerritoryInfo)value, dest);
					break;
				case 305:
					Write((global::Com.NordeVo.Calls.Dto.BuildingInfo)value, dest);
					break;
				case 306:
					Write((global::Com.NordeVo.Calls.Dto.BuildingResourceInfo)value, dest);
					break;
				case 307:
					Write((global::Com.NordeVo.Calls.Dto.ResourceType)value, dest);
					break;
				case 308:
					Write((global::Com.NordeVo.Calls.Dto.TroopInfo)value, dest);
					break;
				case 309:
					Write((global::Com.NordeVo.Calls.Dto.AnalyticsPayload)value, dest);
					break;
				case 310:
					Write((global::Com.NordeVo.Calls.Dto.Leaderboard)value, dest);
					break;
				case 311:
					Write((global::Com.NordeVo.Calls.Dto.FactionChat)value, dest);
					break;
				case 312:
					// Keys 312 to 336 form the tail of the table and follow the same pattern of
					// one cast and one Write call per key.
					Write((global::Com.NordeVo.Calls.Dto.Platform)value, dest);
					break;
				case 313:
					Write((global::Com.NordeVo.Calls.Dto.CurrencyType)value, dest);
					break;
				case 314:
					Write((global::Com.NordeVo.Calls.Dto.VehicleType)value, dest);
					break;
				case 315:
					Write((global::Com.NordeVo.Calls.Dto.TroopType)value, dest);
					break;
				case 316:
					Write((global::Com.NordeVo.Calls.Dto.TroopUnit)value, dest);
					break;
				case 317:
					Write((global::Com.NordeVo.Calls.Dto.TroopArmy)value, dest);
					break;
				case 318:
					Write((global::Com.NordeVo.Calls.Dto.FighterType)value, dest);
					break;
				case 319:
					Write((global::Com.NordeVo.Calls.Dto.FighterId)value, dest);
					break;
				case 320:
					Write((global::Com.NordeVo.Calls.Dto.WalletItem)value, dest);
					break;
				case 321:
					Write((global::Com.NordeVo.Calls.Dto.Wallet)value, dest);
					break;
				case 322:
					Write((global::Com.NordeVo.Calls.Dto.GeoCoord)value, dest);
					break;
				case 323:
					Write((global::Com.NordeVo.Calls.Dto.UserInfo)value, dest);
					break;
				case 324:
					Write((global::Com.NordeVo.Calls.Dto.Role)value, dest);
					break;
				case 325:
					Write((global::Com.NordeVo.Calls.Dto.RecruitmentType)value, dest);
					break;
				case 326:
					Write((global::Com.NordeVo.Calls.Dto.Sector)value, dest);
					break;
				case 327:
					Write((global::Com.NordeVo.Calls.Dto.FactionLightData)value, dest);
					break;
				case 328:
					Write((global::Com.NordeVo.Calls.Dto.MessageType)value, dest);
					break;
				case 329:
					Write((global::Com.NordeVo.Calls.Dto.ChatMessage)value, dest);
					break;
				case 330:
					Write((global::Com.NordeVo.Calls.Dto.LabelValue)value, dest);
					break;
				case 331:
					Write((global::Com.NordeVo.Calls.Dto.LocalizedLabels)value, dest);
					break;
				case 332:
					Write((global::Com.NordeVo.Calls.Dto.FactionFightSnapshotFactionData)value, dest);
					break;
				case 333:
					Write((global::Com.NordeVo.Calls.Dto.FactionFightSnapshotFightStats)value, dest);
					break;
				case 334:
					Write((global::Com.NordeVo.Calls.Dto.FactionFightResultType)value, dest);
					break;
				case 335:
					Write((global::Com.NordeVo.Calls.Dto.FactionFightSnapshot)value, dest);
					break;
				case 336:
					// 336 is the highest key. A new type added as 337 after this case leaves every
					// existing number unchanged. Inserting one in the middle would require
					// renumbering every later case and every place in this model that assigns
					// those keys.
					Write((global::Com.NordeVo.Calls.Dto.FactionFightPlayersDetails)value, dest);
					break;
			}
		}
	}
}
