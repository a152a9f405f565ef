/*
 * Builds a read-only snapshot of the user's saved state from the server's UserBackup DTO. FromDto
 * delegates each section to that section's own FromDto and copies plain values directly. Only a
 * few values are transformed: the hide flag is inverted, cheat entries are keyed by enum, and
 * influence data keeps at most two entries, latest daily end date first, with ip_data as a
 * fallback. The properties expose these results without setters.
 */
using System;
using System.Collections.Generic;

using Troops;
using Com.NordeVo.Calls.Dto;
using GameSettings;
using SOLDERA.Map;
using HQ;
using Users;
using Fight;
using Leaderboard.Grade;
using Com.NordeVo.Error;
using System.Linq;
using Quests;
namespace Users
{
	/// <summary>
	/// This class stores all user datas. It also manipulates this data.
	/// </summary>
	public class UserDataBackup
	{
		#region Private members
		private UserDataShop _shopData;
		private UserDataHQ _hqData;
		private UserDataTroops _troopsData;
		private UserDataTerritories _territoriesData;
		private UserDataXpLevels _xpLevelsData;
		private List<UserDataInfluence> _influenceData;
		private UserDataQuests _questsData;
		private UserDataContextualHints _hints;
		private UserDataLocation _locationData;
		private string _username;
		private UserDataSettings _settingsData;
		private int _sessionsCount;
		private string _userEmail;
		private bool _emailSent;
		private int _lastGradeSeen;
		private bool _shouldSynchronizeInventory;
		private long lastKnownZombieAttackTimestampUTC;
		private UserDataChatCollectedMessages _chatCollectedMessagesData;
		private UserDataFactionFights _factionFightsData;
		private UserDataTutorial _tutorialData;
		private UserDataAnalytics _analyticsData;
		private int _fightVictoriesCount;
		private int _notificationRegisterCount;
		private List<int> _defeatedBossIndices = new List<int>();
		private bool _hasInitRvLocation;
		private int _jetLag;
		private bool _showMeToOthersPlayers;
		#endregion

		public UserDataBackup() { }

		/// <summary>
		/// dto must not be null, since its fields are read immediately. Nested fields are handled
		/// as each section's FromDto allows.
		/// </summary>
		public static UserDataBackup FromDto(UserBackup dto)
		{
			
			UserDataBackup udb = new UserDataBackup();
			udb._shopData = UserDataShop.FromDto(dto.shop_data);
			udb._hqData = UserDataHQ.FromDto(dto.hq_data);
			udb._troopsData = UserDataTroops.FromDto(dto.troop_data);
			udb._territoriesData = UserDataTerritories.FromDto(dto.territories_data);
			udb._xpLevelsData = UserDataXpLevels.FromDto(dto.xp_data);
			udb._lastGradeSeen = dto.last_grade_seen;
			udb.lastKnownZombieAttackTimestampUTC = dto.last_known_night_attack_timestamp;
			udb._questsData = UserDataQuests.FromDto(dto.quests_data);
			udb._hints = UserDataContextualHints.FromDto(dto.contextual_hints_data);
			udb._locationData = UserDataLocation.FromDto(dto.location_data);
			udb._username = dto.username;
			udb._settingsData = UserDataSettings.FromDto(dto.settings_data);
			udb._hasInitRvLocation = dto.has_init_rv_location;
			udb._jetLag = dto.jet_lag;
			//the server dto stores hide_me_from_other_players, it is inverted into show_me_to_others_players
			udb._showMeToOthersPlayers = !dto.hide_me_from_other_players;

			udb._userEmail = dto.user_email;
			udb._emailSent = dto.user_email_sent;
			// Indices are appended to a list created with the object, so the list is empty rather
			// than null when the DTO has none.
			if(dto.defeated_boss_indices != null)
				udb._defeatedBossIndices.AddRange(dto.defeated_boss_indices);
			// Unlike the other sections, chat messages are left null when the DTO field is null.
			if(dto.chat_collected_messages != null)
				udb._chatCollectedMessagesData =  UserDataChatCollectedMessages.FromDto(dto.chat_collected_messages);
			udb._shouldSynchronizeInventory = dto.should_sync_inventory;
			udb._factionFightsData = UserDataFactionFights.FromDto(dto.faction_fights);
			udb._tutorialData = UserDataTutorial.FromDto(dto.tutorial);
			udb._analyticsData = UserDataAnalytics.FromDto(dto.analytics);
			udb._fightVictoriesCount = dto.victory_count;
			udb._notificationRegisterCount = dto.notifications_register_count;
			udb._sessionsCount = dto.sessions_count;
			udb.RateThisApp = UserDataRateThisApp.FromDto(dto.rate_this_app_data, dto.rate_this_app_appear_count);
			if (dto.cheat_data != null)
			{
				for (int i = 0; i<dto.cheat_data.Count; ++i)
				{
					// Any cheat_type other than "SPEED" or "MEMORY" is mapped to NONE.
					CheaterType cheatType = CheaterType.NONE;
					switch (dto.cheat_data[i].cheat_type)
					{
						case "SPEED":
							cheatType = CheaterType.SPEED;
							break;
						case "MEMORY":
							cheatType = CheaterType.MEMORY;
							break;
						default:
							break;
					}
					// Dictionary.Add throws ArgumentException on a repeated key. That happens, for
					// example, with two "SPEED" entries or with two unrecognized types that both
					// map to NONE.
					udb.cheatDataList.Add(cheatType, dto.cheat_data[i].timestamp_last_cheat);
				}
			}
			udb._influenceData = new List<UserDataInfluence>();

			if (dto.dr_data != null && dto.dr_data.Count > 0)
			{
				// Sorts the DTO's own list in place, latest end date first, and keeps the first
				// two. For example, end dates 10, 30 and 20 become 30, 20, 10, and the entries
				// with 30 and 20 are kept.
				dto.dr_data.Sort(_plyaingDaysSorter);
				udb._influenceData.Add(UserDataInfluence.FromDto(dto.dr_data[0]));
				if (dto.dr_data.Count > 1)
				{
					udb._influenceData.Add(UserDataInfluence.FromDto(dto.dr_data[1]));
				}
			}

			// ip_data is used only when dr_data contributed nothing.
			if(udb._influenceData.Count < 1 && dto.ip_data != null)
			{
				udb._influenceData.Add(UserDataInfluence.FromDto(dto.ip_data));
			}
			
			return udb;
		}

		/// <summary>
		/// Returns -1 when a ends later, which makes List.Sort order the entries in descending
		/// order of daily_ip_end_date.
		/// </summary>
		private static int _plyaingDaysSorter(UserInfluenceData a, UserInfluenceData b)
		{
			if (a.daily_ip_end_date > b.daily_ip_end_date)
			{
				return -1;
			}
			else if (a.daily_ip_end_date < b.daily_ip_end_date)
			{
				return 1;
			}
			return 0;
		}


		private Dictionary<CheaterType, long> cheatDataList = new Dictionary<CheaterType, long>();

		//other actors, shouldn't refer to this backup directly, it is for the operators to extract data to backup
		public Dictionary<CheaterType, long> CheatDataList
		{
			get
			{
				return cheatDataList;
			}
		}

		public int SessionsCount
		{
			get
			{
				return _sessionsCount;
			}
		}

		public int FightVictoriesCount
		{
			get 
			{
				return _fightVictoriesCount;
			}
		}
		public int NotificationRegisterCount
		{
			get 
			{
				return _notificationRegisterCount;
			}
		}

		public long LastKnownZombieAttackTimestampUTC
		{
			get
			{
				return lastKnownZombieAttackTimestampUTC;
			}
		}
		public UserDataContextualHints Hints
		{
			get
			{
				return _hints;
			}
		}

		public UserDataLocation LocationData
		{
			get
			{
				return _locationData;
			}
		}

		public UserDataSettings SettingsData
		{
			get
			{
				return _settingsData;
			}
		}

		public UserDataChatCollectedMessages ChatCollectedMessages
		{
			get
			{
				return _chatCollectedMessagesData;
			}
		}

		public UserDataFactionFights FactionFights
		{
			get
			{
				return _factionFightsData;
			}
		}

		public UserDataTutorial Tutorial
		{
			get
			{
				return _tutorialData;
			}
		}

		public UserDataAnalytics Analytics
		{
			get
			{
				return _analyticsData;
			}
		}

		/// <summary>
		/// Built from two DTO fields, the rate data and its appear count.
		/// </summary>
		public UserDataRateThisApp RateThisApp {
			get;
			private set;
		}
			
		public int LastGradeSeen {
			get {
				return this._lastGradeSeen;
			}
		}
		public UserDataShop ShopData {
			get {
				return this._shopData;
			}
		}

		public UserDataHQ HQData {
			get {
				return this._hqData;
			}
		}

		public UserDataTroops TroopsData {
			get {
				return this._troopsData;
			}
		}

		public UserDataTerritories TerritoriesData {
			get {
				return this._territoriesData;
			}
		}

		public string Username {
			get {
				return this._username;
			}
		}

		public bool UserEmailWasSentToServer
		{
			get {
				return this._emailSent;
			}
		}

		public string UserEmail
		{
			get {
				return this._userEmail;
			}
		}

		public UserDataXpLevels XpLevelsData {
			get {
				return this._xpLevelsData;
			}
		}

		/// <summary>
		/// Returns null only when _influenceData was never set, as happens with the parameterless
		/// constructor. After FromDto it yields zero to two entries.
		/// </summary>
		public IEnumerator<UserDataInfluence> GetInfluenceData()
		{
			if(_influenceData == null)
			{
				return null;
			}
			return _influenceData.GetEnumerator() as IEnumerator<UserDataInfluence>;

		}

		public UserDataQuests QuestsData
		{
			get
			{
				return _questsData;
			}
		}

		/// <summary>
		/// Returns the live list, so changes made by callers alter this backup.
		/// </summary>
		public List<int> DefeatedBossIndices
		{
			get
			{
				return _defeatedBossIndices;
			}
		}

		public bool HasInitRvLocation
		{
			get
			{
				return _hasInitRvLocation;
			}
		}

		public int JetLag
		{
			get
			{
				return _jetLag;
			}
		}
		public bool ShowMeToOthersPlayers
		{
			get
			{
				return _showMeToOthersPlayers;
			}
		}
		public bool ShouldSynchronizeInventory
		{
			get
			{
				return _shouldSynchronizeInventory;
			}
		}

	}
}
