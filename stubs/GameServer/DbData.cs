// Part of the stand-in for the game's server: reads the bundled DB content of data/ (one JSON file
// per DbType, field names = the DTO field names, enums by name) into the DTO objects of
// ComNordeVoCallsDto, and the other JSON files of data/ the server answers from (events.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Com.NordeVo.Calls.Dto;

namespace GameServer
{
	public static class DbData
	{
		/// <summary>
		/// The DB types the client loads at start: file name (the client's DbType name, lower case)
		/// and the DTO its holder deserializes. TEXT_DEFAULT is the localization set (one labels
		/// list per language).
		/// </summary>
		public static readonly Dictionary<DbType, (string Name, Type Dto)> Types = new Dictionary<DbType, (string, Type)>
		{
			{ DbType.GAME_SETTINGS, ("game_settings", typeof(GameSettingsDb)) },
			{ DbType.HQ, ("hq", typeof(HqDb)) },
			{ DbType.LEADERBOARD, ("leaderboard", typeof(LeaderboardDb)) },
			{ DbType.BUILDING, ("building", typeof(BuildingDb)) },
			{ DbType.QUESTS, ("quests", typeof(QuestsDb)) },
			{ DbType.SHOP, ("shop", typeof(ShopDb)) },
			{ DbType.TROOP, ("troop", typeof(TroopDb)) },
			{ DbType.USER, ("user", typeof(UserBackup)) },
			{ DbType.XP_LEVELS, ("xp_levels", typeof(XpDb)) },
			{ DbType.CONVERSION, ("conversion", typeof(ConversionDb)) },
			{ DbType.FACTIONS, ("factions", typeof(FactionDb)) },
			{ DbType.TUTORIALS, ("tutorials", typeof(TutorialsDb)) },
			{ DbType.NOTIFICATIONS, ("notifications", typeof(NotificationsDb)) },
			{ DbType.TEXT_DEFAULT, ("text_default", typeof(LocalizationSet)) },
		};

		private static readonly JsonSerializerOptions _options = new JsonSerializerOptions
		{
			IncludeFields = true,
			Converters = { new JsonStringEnumConverter() },
		};

		/// <summary>
		/// Reads data/&lt;type&gt;.json into its DTO.
		/// </summary>
		public static object Load(string dataDir, DbType type)
		{
			var entry = Types[type];
			return Load(dataDir, entry.Name, entry.Dto);
		}

		/// <summary>
		/// Reads data/&lt;name&gt;.json into an object of this type.
		/// </summary>
		public static object Load(string dataDir, string name, Type dto)
		{
			return JsonSerializer.Deserialize(File.ReadAllText(Path.Combine(dataDir, name + ".json")), dto, _options);
		}
	}
}
