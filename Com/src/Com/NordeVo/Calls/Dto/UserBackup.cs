/*
 * Holds a player's saved state as a single protobuf-net message: a format version, sub-records for
 * each game area, counters, flags and lists. Each field is identified on the wire by its
 * ProtoMember tag, not by its name or position, so reusing or renumbering a tag breaks reading of
 * stored backups.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[ProtoContract]
	public class UserBackup
	{
		/// <summary>
		/// IsRequired makes protobuf-net write this value even when it is 0, the default it would
		/// otherwise skip.
		/// </summary>
		[ProtoMember(1, IsRequired = true)]
		public int version;

		[ProtoMember(2)]
		public UserShopData shop_data;

		[ProtoMember(3)]
		public UserHqData hq_data;

		[ProtoMember(4)]
		public UserTroopsData troop_data;

		[ProtoMember(5)]
		public UserTerritoriesData territories_data;

		[ProtoMember(6)]
		public UserXpData xp_data;

		[ProtoMember(7)]
		public UserInfluenceData ip_data;

		/// <summary>
		/// Required like version, so a value of 0 is still written.
		/// </summary>
		[ProtoMember(8, IsRequired = true)]
		public int last_grade_seen;

		[ProtoMember(9)]
		public long last_known_night_attack_timestamp;

		/// <summary>
		/// An empty list writes no elements, so after reading it may come back null.
		/// </summary>
		[ProtoMember(10)]
		public List<int> defeated_boss_indices;

		[ProtoMember(11)]
		public UserQuestsData quests_data;

		[ProtoMember(12)]
		public UserContextualHintsData contextual_hints_data;

		[ProtoMember(13)]
		public UserLocationData location_data;

		[ProtoMember(14)]
		public string username;

		[ProtoMember(15)]
		public UserSettingData settings_data;

		[ProtoMember(16)]
		public bool has_init_rv_location;

		[ProtoMember(17)]
		public int jet_lag;

		[ProtoMember(18)]
		public UserChatCollectedData chat_collected_messages;

		[ProtoMember(19)]
		public bool should_sync_inventory;

		[ProtoMember(20)]
		public UserFactionFightsData faction_fights;

		[ProtoMember(21)]
		public UserTutorialData tutorial;

		[ProtoMember(22)]
		public int victory_count;

		[ProtoMember(23)]
		public int notifications_register_count;

		[ProtoMember(24)]
		public int sessions_count;

		[ProtoMember(25)]
		public UserAnalyticsData analytics;

		[ProtoMember(26)]
		public int rate_this_app_appear_count;

		[ProtoMember(27)]
		public List<RateThisAppCycleData> rate_this_app_data;

		[ProtoMember(28)]
		public bool show_me_to_others_players;

		[ProtoMember(29)]
		public bool hide_me_from_other_players;

		[ProtoMember(30)]
		public List<CheatData> cheat_data;

		/// <summary>
		/// Each entry uses the same type as ip_data.
		/// </summary>
		[ProtoMember(31)]
		public List<UserInfluenceData> dr_data;

		[ProtoMember(32)]
		public string user_email;

		[ProtoMember(33)]
		public bool user_email_sent;
	}
}
