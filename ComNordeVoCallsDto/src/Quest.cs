/*
 * Defines a quest as a protobuf-net message with five required core fields, an optional list of
 * prerequisite ids, two optional achievement id strings and twenty-two optional parameter objects,
 * one per kind of goal. The tags fall into the ranges 1 to 5, 100, 201 to 202 and 500 to 521, with
 * gaps between the groups. ToString prints every field in tag order and skips only a null
 * prerequisite list, so an unset parameter object appears as its label with nothing after the
 * space.
 */
namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class Quest
	{
		/// <summary>
		/// The five core tags are required, so protobuf-net writes them even at default values,
		/// such as a quest_id or rank of 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"quest_id")]
		public int quest_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"quest_type")]
		public QuestType quest_type;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"quest_desc")]
		public Description quest_desc;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"earnings")]
		public Wallet earnings;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"rank")]
		public int rank;
		/// <summary>
		/// The prerequisite ids are plain ints. The class does not resolve them to other quests and
		/// does not check them for duplicates or cycles.
		/// </summary>
		[global::ProtoBuf.ProtoMember(100, IsRequired = false, Name=@"prerequisite_quest_ids")]
		public System.Collections.Generic.List<int> prerequisite_quest_ids;
		/// <summary>
		/// The two achievement id strings sit at tags 201 and 202. As optional references, a null
		/// string is not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(201, IsRequired = false, Name=@"achievement_id_gc")]
		public string achievement_id_gc;
		[global::ProtoBuf.ProtoMember(202, IsRequired = false, Name=@"achievement_id_gpgs")]
		public string achievement_id_gpgs;
		/// <summary>
		/// Each quest_param member is a separate message type with its own fields. protobuf-net
		/// writes only the non-null ones, so a single quest can carry none, one or several of them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(500, IsRequired = false, Name=@"quest_param_count_scout")]
		public QuestParamCountScout quest_param_count_scout;
		[global::ProtoBuf.ProtoMember(501, IsRequired = false, Name=@"quest_param_count_scout_nest")]
		public QuestParamCountScoutNest quest_param_count_scout_nest;
		[global::ProtoBuf.ProtoMember(502, IsRequired = false, Name=@"quest_param_count_scout_boss")]
		public QuestParamCountScoutBoss quest_param_count_scout_boss;
		[global::ProtoBuf.ProtoMember(503, IsRequired = false, Name=@"quest_param_count_recruit")]
		public QuestParamCountRecruit quest_param_count_recruit;
		[global::ProtoBuf.ProtoMember(504, IsRequired = false, Name=@"quest_param_count_secured_zone")]
		public QuestParamCountSecuredZone quest_param_count_secured_zone;
		[global::ProtoBuf.ProtoMember(505, IsRequired = false, Name=@"quest_param_territory_size")]
		public QuestParamTerritorySize quest_param_territory_size;
		[global::ProtoBuf.ProtoMember(506, IsRequired = false, Name=@"quest_param_count_zombie_type_kill")]
		public QuestParamCountZombieTypeKill quest_param_count_zombie_type_kill;
		[global::ProtoBuf.ProtoMember(507, IsRequired = false, Name=@"quest_param_count_zombie_kill")]
		public QuestParamCountZombieKill quest_param_count_zombie_kill;
		[global::ProtoBuf.ProtoMember(508, IsRequired = false, Name=@"quest_param_count_nest_kill")]
		public QuestParamCountNestKill quest_param_count_nest_kill;
		[global::ProtoBuf.ProtoMember(509, IsRequired = false, Name=@"quest_param_kill_boss")]
		public QuestParamKillBoss quest_param_kill_boss;
		[global::ProtoBuf.ProtoMember(510, IsRequired = false, Name=@"quest_param_count_vehicle_type_build")]
		public QuestParamCountVehicleTypeBuild quest_param_count_vehicle_type_build;
		[global::ProtoBuf.ProtoMember(511, IsRequired = false, Name=@"quest_param_count_building_build")]
		public QuestParamCountBuildingBuild quest_param_count_building_build;
		/// <summary>
		/// Tags 500 to 521 run without gaps. Reusing any of them for a different type would misread
		/// data already written with that tag.
		/// </summary>
		[global::ProtoBuf.ProtoMember(512, IsRequired = false, Name=@"quest_param_upgrade_vehicle_type")]
		public QuestParamUpgradeVehicleType quest_param_upgrade_vehicle_type;
		[global::ProtoBuf.ProtoMember(513, IsRequired = false, Name=@"quest_param_upgrade_building")]
		public QuestParamUpgradeBuilding quest_param_upgrade_building;
		[global::ProtoBuf.ProtoMember(514, IsRequired = false, Name=@"quest_param_upgrade_player")]
		public QuestParamUpgradePlayer quest_param_upgrade_player;
		[global::ProtoBuf.ProtoMember(515, IsRequired = false, Name=@"quest_param_upgrade_rank")]
		public QuestParamUpgradeRank quest_param_upgrade_rank;
		[global::ProtoBuf.ProtoMember(516, IsRequired = false, Name=@"quest_param_upgrade_grade")]
		public QuestParamUpgradeGrade quest_param_upgrade_grade;
		[global::ProtoBuf.ProtoMember(517, IsRequired = false, Name=@"quest_param_count_ip")]
		public QuestParamCountIP quest_param_count_ip;
		[global::ProtoBuf.ProtoMember(518, IsRequired = false, Name=@"quest_param_count_ip_daily")]
		public QuestParamCountIPDaily quest_param_count_ip_daily;
		[global::ProtoBuf.ProtoMember(519, IsRequired = false, Name=@"quest_param_complete_all_daily_quests")]
		public QuestParamCompleteAllDailyQuests quest_param_complete_all_daily_quests;
		[global::ProtoBuf.ProtoMember(520, IsRequired = false, Name=@"quest_param_count_instant_task")]
		public QuestParamCountInstantTask quest_param_count_instant_task;
		[global::ProtoBuf.ProtoMember(521, IsRequired = false, Name=@"quest_param_count_scout_acceleration")]
		public QuestParamCountScoutAcceleration quest_param_count_scout_acceleration;

		public override string ToString()
		{
			// The text is built by repeated concatenation, starting with the opening brace line
			// and adding three pieces per field: the label with its colon, a space plus the value,
			// and a newline.
			string serialization = "{\n";

			// Non-string members turn into text through their own ToString during concatenation,
			// and a null reference adds nothing after the space.
			serialization += "quest_id:";
			serialization += " " + quest_id;
			serialization += "\n";
			serialization += "quest_type:";
			serialization += " " + quest_type;
			serialization += "\n";
			serialization += "quest_desc:";
			serialization += " " + quest_desc;
			serialization += "\n";
			serialization += "earnings:";
			serialization += " " + earnings;
			serialization += "\n";
			serialization += "rank:";
			serialization += " " + rank;
			serialization += "\n";
			// prerequisite_quest_ids is the only member tested for null, because foreach over a
			// null list would throw. For example, ids 3 and 8 print as prerequisite_quest_ids:[,
			// then 3 and 8 on their own lines, each preceded by a space, then ].
			if (prerequisite_quest_ids != null){
				serialization += "prerequisite_quest_ids:[\n";
				foreach (var item in prerequisite_quest_ids){
					// The elements are ints, so item.ToString() here never meets a null element.
					serialization += " " + item.ToString();
					serialization += "\n";
				}
				serialization += "]\n";
			}
			serialization += "achievement_id_gc:";
			serialization += " " + achievement_id_gc;
			serialization += "\n";
			serialization += "achievement_id_gpgs:";
			serialization += " " + achievement_id_gpgs;
			serialization += "\n";
			// The twenty-two parameter fields print unconditionally in tag order. For a quest with
			// only quest_param_count_recruit set, the other twenty-one lines show just the label
			// and a trailing space.
			serialization += "quest_param_count_scout:";
			serialization += " " + quest_param_count_scout;
			serialization += "\n";
			serialization += "quest_param_count_scout_nest:";
			serialization += " " + quest_param_count_scout_nest;
			serialization += "\n";
			serialization += "quest_param_count_scout_boss:";
			serialization += " " + quest_param_count_scout_boss;
			serialization += "\n";
			serialization += "quest_param_count_recruit:";
			serialization += " " + quest_param_count_recruit;
			serialization += "\n";
			serialization += "quest_param_count_secured_zone:";
			serialization += " " + quest_param_count_secured_zone;
			serialization += "\n";
			serialization += "quest_param_territory_size:";
			serialization += " " + quest_param_territory_size;
			serialization += "\n";
			serialization += "quest_param_count_zombie_type_kill:";
			serialization += " " + quest_param_count_zombie_type_kill;
			serialization += "\n";
			serialization += "quest_param_count_zombie_kill:";
			serialization += " " + quest_param_count_zombie_kill;
			serialization += "\n";
			serialization += "quest_param_count_nest_kill:";
			serialization += " " + quest_param_count_nest_kill;
			serialization += "\n";
			serialization += "quest_param_kill_boss:";
			serialization += " " + quest_param_kill_boss;
			serialization += "\n";
			serialization += "quest_param_count_vehicle_type_build:";
			serialization += " " + quest_param_count_vehicle_type_build;
			serialization += "\n";
			serialization += "quest_param_count_building_build:";
			serialization += " " + quest_param_count_building_build;
			serialization += "\n";
			serialization += "quest_param_upgrade_vehicle_type:";
			serialization += " " + quest_param_upgrade_vehicle_type;
			serialization += "\n";
			serialization += "quest_param_upgrade_building:";
			serialization += " " + quest_param_upgrade_building;
			serialization += "\n";
			serialization += "quest_param_upgrade_player:";
			serialization += " " + quest_param_upgrade_player;
			serialization += "\n";
			serialization += "quest_param_upgrade_rank:";
			serialization += " " + quest_param_upgrade_rank;
			serialization += "\n";
			serialization += "quest_param_upgrade_grade:";
			serialization += " " + quest_param_upgrade_grade;
			serialization += "\n";
			serialization += "quest_param_count_ip:";
			serialization += " " + quest_param_count_ip;
			serialization += "\n";
			serialization += "quest_param_count_ip_daily:";
			serialization += " " + quest_param_count_ip_daily;
			serialization += "\n";
			serialization += "quest_param_complete_all_daily_quests:";
			serialization += " " + quest_param_complete_all_daily_quests;
			serialization += "\n";
			serialization += "quest_param_count_instant_task:";
			serialization += " " + quest_param_count_instant_task;
			serialization += "\n";
			serialization += "quest_param_count_scout_acceleration:";
			serialization += " " + quest_param_count_scout_acceleration;
			serialization += "\n";
			// The closing-brace line ends with a newline, so any caller that joins several quests
			// gets each block starting on a fresh line.
			serialization += "}\n";

			return serialization;
		}
	}
}
