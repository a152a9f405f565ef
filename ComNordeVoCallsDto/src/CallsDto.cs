/*
 * Defines the numeric codes and message shapes that travel between the game client and server,
 * serialized with protobuf-net. The enums map names to integer codes. Many of them declare extra
 * names that reuse an existing value, so different spellings go over the wire as the same number.
 * The four classes hold zombie attack, boss and nest data as public fields with ProtoMember tag
 * numbers. Each class overrides ToString to build a brace-wrapped text dump with one field per
 * line. None of the types keeps shared state, and no member depends on the order of calls.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Com.NordeVo.Calls.Dto
{
    /// <summary>
    /// For values 1 through 39, the number is the same as the two-digit prefix of the long name.
    /// The two event-quest steps whose names read 38_10 and 38_20 carry 40 and 41, so a value
    /// cannot be derived from its name. The short names below that point at an existing member add
    /// no new codes. From 42 onward every member has its own value, and the values run without gaps
    /// up to 75.
    /// </summary>
    [ProtoContract]
    public enum AnalyticsClientTutoLinEventType
    {
        ANALYTICS_TUTLIN_EVENT__01_00_MAIN_LOADING_BEGINNING = 1,
        ANALYTICS_TUTLIN_EVENT__02_00_MAIN_LOADING_END = 2,
        ANALYTICS_TUTLIN_EVENT__03_00_INTRO_SCREEN_1_EARTH = 3,
        ANALYTICS_TUTLIN_EVENT__04_00_INTRO_SCREEN_2_ZOMBIES = 4,
        ANALYTICS_TUTLIN_EVENT__05_00_INTRO_SCREEN_3_CAR = 5,
        ANALYTICS_TUTLIN_EVENT__06_00_INTRO_SCREEN_4_READY = 6,
        ANALYTICS_TUTLIN_EVENT__07_00_INTRO_SCREEN_5_RV_GIFT = 7,
        ANALYTICS_TUTLIN_EVENT__08_00_INTRO_SCREEN_6_USERNAME = 8,
        ANALYTICS_TUTLIN_EVENT__09_00_INTRO_SCREEN_7_CHOOSE_GEOLOC = 9,
        ANALYTICS_TUTLIN_EVENT__10_00_RV_PLACED = 10,
        ANALYTICS_TUTLIN_EVENT__11_00_TUT_SCOUT_TERR__SELECT_TERRITORY = 11,
        ANALYTICS_TUTLIN_EVENT__12_00_TUT_SCOUT_TERR__SEND = 12,
        ANALYTICS_TUTLIN_EVENT__13_00_TUT_SCOUT_TERR__ACCELERATE = 13,
        ANALYTICS_TUTLIN_EVENT__14_00_TUT_SCOUT_TERR__DISPLAY_RESULT = 14,
        ANALYTICS_TUTLIN_EVENT__15_00_TUT_SCOUT_TERR__COLLECT = 15,
        ANALYTICS_TUTLIN_EVENT__16_00_TUT_ATTACK_TERR__SELECT_TERRITORY = 16,
        ANALYTICS_TUTLIN_EVENT__17_00_TUT_ATTACK_TERR__OPEN_RECRUITMENT = 17,
        ANALYTICS_TUTLIN_EVENT__18_00_TUT_ATTACK_TERR__FILL_SLOT = 18,
        ANALYTICS_TUTLIN_EVENT__19_00_TUT_ATTACK_TERR__CONFIRM_RECRUITMENT = 19,
        ANALYTICS_TUTLIN_EVENT__20_00_TUT_ATTACK_TERR__ACCELERATE = 20,
        ANALYTICS_TUTLIN_EVENT__21_00_TUT_ATTACK_TERR__LAUNCH_FIGHT = 21,
        ANALYTICS_TUTLIN_EVENT__22_00_TUT_ATTACK_TERR__EXPLAIN_FIGHT = 22,
        ANALYTICS_TUTLIN_EVENT__23_00_TUT_ATTACK_TERR__COLLECT = 23,
        ANALYTICS_TUTLIN_EVENT__24_00_TUT_BUILD_BUILDING__SELECT_TERRITORY = 24,
        ANALYTICS_TUTLIN_EVENT__25_00_TUT_BUILD_BUILDING__DISPLAY_CONSTRUCTION_POPUP = 25,
        ANALYTICS_TUTLIN_EVENT__26_00_TUT_BUILD_BUILDING__LAUNCH_CONSTRUCTION = 26,
        ANALYTICS_TUTLIN_EVENT__27_00_TUT_BUILD_BUILDING__ACCELERATE = 27,
        ANALYTICS_TUTLIN_EVENT__28_00_TUT_BUILD_BUILDING__OPEN_RECRUITMENT = 28,
        ANALYTICS_TUTLIN_EVENT__29_00_TUT_BUILD_BUILDING__FILL_SLOT = 29,
        ANALYTICS_TUTLIN_EVENT__30_00_TUT_BUILD_BUILDING__CONFIRM_RECRUITMENT = 30,
        ANALYTICS_TUTLIN_EVENT__31_00_TUT_BUILD_VEHICLE__OPEN_HQ = 31,
        ANALYTICS_TUTLIN_EVENT__32_00_TUT_BUILD_VEHICLE__COLLECT_PROD = 32,
        ANALYTICS_TUTLIN_EVENT__33_00_TUT_BUILD_VEHICLE__OPEN_VEHICLES_SHOP = 33,
        ANALYTICS_TUTLIN_EVENT__34_00_TUT_BUILD_VEHICLE__SELECT_VEHICLE_IN_SHOP = 34,
        ANALYTICS_TUTLIN_EVENT__35_00_TUT_BUILD_VEHICLE__CONFIRM_PURCHASE = 35,
        ANALYTICS_TUTLIN_EVENT__36_00_TUT_BUILD_VEHICLE__OPEN_MAP = 36,
        ANALYTICS_TUTLIN_EVENT__37_00_TUT_FINAL_COLLECT__PRESS_REWARD_BUBBLE = 37,
        ANALYTICS_TUTLIN_EVENT__38_00_TUT_FINAL_COLLECT__COLLECT_REWARD = 38,
        ANALYTICS_TUTLIN_EVENT__39_00_USER_RECOVERED_SOCIAL_CONNECT_BACKUP = 39,
        ANALYTICS_TUTLIN_EVENT__38_10_TUT_EVENT_QUESTS__OPEN_PANEL = 40,
        ANALYTICS_TUTLIN_EVENT__38_20_TUT_EVENT_QUESTS__CLOSE_HINT = 41,
        /// <summary>
        /// These seven aliases serialize exactly like their targets. When an aliased value is
        /// turned into text with Enum.ToString, .NET does not guarantee which of the equal names
        /// comes back, so logs may show either the long or the short form.
        /// </summary>
        APP_LAUNCHED = ANALYTICS_TUTLIN_EVENT__01_00_MAIN_LOADING_BEGINNING,
        LOADING = ANALYTICS_TUTLIN_EVENT__02_00_MAIN_LOADING_END,
        INTRO_END_GIFT = ANALYTICS_TUTLIN_EVENT__07_00_INTRO_SCREEN_5_RV_GIFT,
        INTRO_SCIENTIST = ANALYTICS_TUTLIN_EVENT__08_00_INTRO_SCREEN_6_USERNAME,
        INTRO_GEOLOCATION = ANALYTICS_TUTLIN_EVENT__09_00_INTRO_SCREEN_7_CHOOSE_GEOLOC,
        OPEN_LIN_SOLDERA_CORE = ANALYTICS_TUTLIN_EVENT__10_00_RV_PLACED,
        BACKUP_REPLACED = ANALYTICS_TUTLIN_EVENT__39_00_USER_RECOVERED_SOCIAL_CONNECT_BACKUP,
        /// <summary>
        /// The new codes start at 42, one past the highest value declared above (41), so they
        /// cannot collide with any earlier name or alias.
        /// </summary>
        TUTO_LIN_EVENT_LAUNCH = 42,
        INTRO_START = 43,
        INTRO_MID = 44,
        INTRO_END = 45,
        eventQuest1 = 46,
        eventQuest2 = 47,
        runningGO = 48,
        runningGOComplete = 49,
        claimQuest = 50,
        swapPart = 51,
        goToMarket = 52,
        upgradePart = 53,
        buyPart = 54,
        clickOnLevelUp = 55,
        moneyForRefill = 56,
        goToClaimQuests = 57,
        clickOnShop = 58,
        goBackToStructure = 59,
        questTracker = 60,
        goToQuests = 61,
        claimEventQuests = 62,
        finishLinearTuto = 63,
        upgradeSiteTuto = 64,
        chooseSite = 65,
        createSite = 66,
        upgradeSite = 67,
        noMoreSite = 68,
        completeGO = 69,
        notEnoughEternum = 70,
        taskDoing = 71,
        goUpgradeSiteToLVL5 = 72,
        firstTask = 73,
        claimTaskReward = 74,
        goToClaimQuests5 = 75
    }

    /// <summary>
    /// Values run from 1 to 41, but 19, 28 and 30 are not declared, so the type cannot be walked as
    /// a dense range. Several names share one code. Value 2 is shared by
    /// ANALYTICS_EVENT__TIME_BETWEEN_UPGRADES, BUILDING_UPGRADED, BUILDING_BUILD_COMPLETE and
    /// vehicle_purchase. Value 38 is shared by ANALYTICS_EVENT__ACCELERATE and four aliases. A
    /// receiver sees only the number and cannot tell which of those names the sender used.
    /// </summary>
    [ProtoContract]
    public enum AnalyticsEventType
    {
        ANALYTICS_EVENT__TIMED_TASK = 1,
        ANALYTICS_EVENT__TIME_BETWEEN_UPGRADES = 2,
        ANALYTICS_EVENT__TIME_BETWEEN_UPGRADES_RV = 3,
        ANALYTICS_EVENT__VEHICLES_COUNT = 4,
        ANALYTICS_EVENT__VEHICLES_UPGRADES_COUNT = 5,
        ANALYTICS_EVENT__VEHICLES_COUNT_SCOUT = 6,
        ANALYTICS_EVENT__UNLOCKED_TROOPS_COUNT = 7,
        ANALYTICS_EVENT__RV_GEOLOCATION_STATE = 8,
        ANALYTICS_EVENT__SCOUT = 9,
        ANALYTICS_EVENT__ATTACK = 10,
        ANALYTICS_EVENT__ZOMBIE_TASK = 11,
        ANALYTICS_EVENT__SECURED_ZONE = 12,
        ANALYTICS_EVENT__SECURED_TOTAL_ZONE = 13,
        ANALYTICS_EVENT__NIGHT_LOST_ZONE = 14,
        ANALYTICS_EVENT__BUILDING_CANCEL = 15,
        ANALYTICS_EVENT__BUILDING_UPGRADE = 16,
        ANALYTICS_EVENT__FACTION_VEHICULE = 17,
        ANALYTICS_EVENT__TROOPS_UPGRADES_COUNT = 18,
        ANALYTICS_EVENT__FACTION_MEMBER_COUNT = 20,
        ANALYTICS_EVENT__FACTION_LIEUTENANT_COUNT = 21,
        ANALYTICS_EVENT__FACTION_ATTACK = 22,
        ANALYTICS_EVENT__NEST_LOST_ZONE = 23,
        ANALYTICS_EVENT__PLAYER_FACTION_UPDATE = 24,
        ANALYTICS_EVENT__NEW_PLAYER = 25,
        ANALYTICS_EVENT__ATTACK_BOSS = 26,
        ANALYTICS_EVENT__ATTACK_NEST = 27,
        ANALYTICS_EVENT__PLAYER_GRADE = 29,
        ANALYTICS_EVENT__CRASH_REPORT = 31,
        ANALYTICS_EVENT__BUILDING = 32,
        ANALYTICS_EVENT__BUILDING_UPGRADE_CANCEL = 33,
        ANALYTICS_EVENT__USERNAME = 34,
        ANALYTICS_EVENT__PERF_FPS = 35,
        ANALYTICS_EVENT__CHEAT = 36,
        ANALYTICS_EVENT__IAP = 37,
        ANALYTICS_EVENT__ACCELERATE = 38,
        ANALYTICS_EVENT__NEC_WC_VIEW = 39,
        ANALYTICS_EVENT__NEC_WC_APPLY = 40,
        ANALYTICS_EVENT__NEC_SC_VIEW = 41,
        /// <summary>
        /// From here to the end of the enum every member is an alias and adds no value. The casing
        /// varies (vehicle_purchase, NotEnoughCurrency, B_ConvertSC), but only the integer is
        /// carried, so the casing has no effect on the wire.
        /// </summary>
        TASK_SUCCESSED = ANALYTICS_EVENT__TIMED_TASK,
        BUILDING_UPGRADED = ANALYTICS_EVENT__TIME_BETWEEN_UPGRADES,
        BUILDING_BUILD_COMPLETE = ANALYTICS_EVENT__TIME_BETWEEN_UPGRADES,
        vehicle_purchase = ANALYTICS_EVENT__TIME_BETWEEN_UPGRADES,
        RV_UPGRADED = ANALYTICS_EVENT__TIME_BETWEEN_UPGRADES_RV,
        rv_purchase = ANALYTICS_EVENT__TIME_BETWEEN_UPGRADES_RV,
        OWN_VEHICLE = ANALYTICS_EVENT__VEHICLES_COUNT,
        vehicle_buy = ANALYTICS_EVENT__VEHICLES_COUNT,
        VEHICLE_UPGRADED = ANALYTICS_EVENT__VEHICLES_UPGRADES_COUNT,
        vehicle_upgrade = ANALYTICS_EVENT__VEHICLES_UPGRADES_COUNT,
        OWN_SCOUT = ANALYTICS_EVENT__VEHICLES_COUNT_SCOUT,
        scout_buy = ANALYTICS_EVENT__VEHICLES_COUNT_SCOUT,
        troops_unlocked = ANALYTICS_EVENT__UNLOCKED_TROOPS_COUNT,
        CLICK_SETTINGS_GEOLOCATION_AUTO = ANALYTICS_EVENT__RV_GEOLOCATION_STATE,
        EXCEPTION = ANALYTICS_EVENT__CRASH_REPORT,
        FPS = ANALYTICS_EVENT__PERF_FPS,
        ACCELERATE = ANALYTICS_EVENT__ACCELERATE,
        ACCELERATION_BUILDING_LEVEL_COMPLETE = ANALYTICS_EVENT__ACCELERATE,
        TASK_TIMED_ACCELERATION = ANALYTICS_EVENT__ACCELERATE,
        P3_PLAYER_SPENDS_STRONG_CURRENCY_ON_ACCELERATION = ANALYTICS_EVENT__ACCELERATE,
        NotEnoughCurrency = ANALYTICS_EVENT__NEC_WC_VIEW,
        B_ConvertSC = ANALYTICS_EVENT__NEC_WC_APPLY,
        MissingSC = ANALYTICS_EVENT__NEC_SC_VIEW
    }

    /// <summary>
    /// There are five distinct codes, 1 to 5. The long spellings are aliases, so
    /// CONSTRUCTION_CURRENCY_1 == CC1 is true and either name can be used in switch cases, though
    /// not both in the same switch.
    /// </summary>
    [ProtoContract]
    public enum CurrencyType
    {
        CC1 = 1,
        CC2 = 2,
        CC3 = 3,
        TC = 4,
        SC = 5,
        CONSTRUCTION_CURRENCY_1 = CC1,
        CONSTRUCTION_CURRENCY_2 = CC2,
        CONSTRUCTION_CURRENCY_3 = CC3,
        TROOP_CURRENCY = TC,
        STRONG_CURRENCY = SC
    }

    /// <summary>
    /// Sixteen distinct codes, 1 to 16. VERSION, ILEVELS and FACTION are aliases for 2, 10 and 14,
    /// not further entries.
    /// </summary>
    [ProtoContract]
    public enum DbType
    {
        TEXT_DEFAULT = 1,
        APP_BUILD_NUM = 2,
        TROOP = 3,
        HQ = 4,
        SHOP = 5,
        USER = 6,
        BUILDING = 7,
        CONVERSION = 8,
        GAME_SETTINGS = 9,
        XP_LEVELS = 10,
        LEADERBOARD = 11,
        QUESTS = 12,
        GAMEPLAY_SETTINGS = 13,
        FACTIONS = 14,
        TUTORIALS = 15,
        NOTIFICATIONS = 16,
        VERSION = APP_BUILD_NUM,
        ILEVELS = XP_LEVELS,
        FACTION = FACTIONS
    }

    /// <summary>
    /// ZOMBIES is the same value as ZOMBIE_ZONE (1), so there are only three distinct enemy codes.
    /// </summary>
    [ProtoContract]
    public enum EnemyType
    {
        ZOMBIE_ZONE = 1,
        ZOMBIE_NEST = 2,
        ZOMBIE_BOSS = 3,
        ZOMBIES = ZOMBIE_ZONE
    }

    /// <summary>
    /// Five distinct results, 1 to 5, with no aliases. The forfeit variants are separate codes from
    /// the plain victories, so a check for code 1 alone does not match code 3.
    /// </summary>
    [ProtoContract]
    public enum FactionFightResultType
    {
        FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY = 1,
        FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY = 2,
        FACTION_FIGHT_RESULT_TYPE_ATTACK_VICTORY_FORFEIT = 3,
        FACTION_FIGHT_RESULT_TYPE_DEFENSE_VICTORY_FORFEIT = 4,
        FACTION_FIGHT_RESULT_TYPE_COCKBLOCKED = 5
    }

    /// <summary>
    /// BUILDING and TROOP are short aliases for 1 and 2.
    /// </summary>
    [ProtoContract]
    public enum FighterType
    {
        FIGHTER_BUILDING = 1,
        FIGHTER_TROOP = 2,
        BUILDING = FIGHTER_BUILDING,
        TROOP = FIGHTER_TROOP
    }

    /// <summary>
    /// VALIDATION_PENDING and PENDING are both 2, so the status has four distinct states.
    /// </summary>
    [ProtoContract]
    public enum IapStatus
    {
        NONE = 1,
        PENDING = 2,
        VALID = 3,
        INVALID = 4,
        VALIDATION_PENDING = PENDING
    }

    /// <summary>
    /// The plural VEHICLE_TROOPS_RECRUITMENT is the same value 3 as the singular name.
    /// </summary>
    [ProtoContract]
    public enum LevelType
    {
        XP = 1,
        VEHICLE_RV = 2,
        VEHICLE_TROOP_RECRUITMENT = 3,
        VEHICLE_TROOPS_RECRUITMENT = VEHICLE_TROOP_RECRUITMENT
    }

    /// <summary>
    /// None of the enums in this document declares the value 0. The default of any of these types,
    /// such as default(LocationMode) or an enum field left unset, therefore holds a number with no
    /// name. Here NONE aliases the undefined code 1, not 0.
    /// </summary>
    [ProtoContract]
    public enum LocationMode
    {
        LOCATION_MODE_UNDEFINED = 1,
        AUTO_MODE = 2,
        MANUAL_MODE = 3,
        NONE = LOCATION_MODE_UNDEFINED
    }

    /// <summary>
    /// NONE is again an alias for the undefined code 1. There are six distinct states, 1 to 6.
    /// </summary>
    [ProtoContract]
    public enum LocationState
    {
        LOCATION_STATE_UNDEFINED = 1,
        IS_INITIALIZING = 2,
        IS_LOCATING_AUTO = 3,
        IS_LOCATING_MANUAL = 4,
        IS_DISABLED_NATIVE = 5,
        IS_FAILING = 6,
        NONE = LOCATION_STATE_UNDEFINED
    }

    /// <summary>
    /// Codes are grouped by hundreds: 1–2, 101–113, 201–208, 301–303, 401–404, 800–803 and 901.
    /// Every MESSAGE_TYPE_ name is an alias for one of these. FAKE_IAP_PUNISHMENT (802) and
    /// FAKE_IAP_SC_PENALITY (803) have no prefixed alias.
    /// </summary>
    [ProtoContract]
    public enum MessageType
    {
        NORMAL = 1,
        DIRECT = 2,
        PLAYER_INVITATION_SENT = 101,
        PLAYER_INVITATION_REFUSED = 102,
        PLAYER_INVITATION_ACCEPTED = 103,
        PLAYER_PENDING_REQUEST = 104,
        PLAYER_REQUEST_REFUSED = 105,
        PLAYER_REQUEST_ACCEPTED = 106,
        PLAYER_LEADER_QUIT = 107,
        PLAYER_QUIT = 108,
        PLAYER_EXCLUDED = 109,
        PLAYER_WELCOMING = 110,
        PLAYER_ROLE_UPGRADE = 111,
        PLAYER_JOINED = 112,
        PLAYER_ROLE_DOWNGRADE = 113,
        FACTION_WAR_REINFORCEMENT = 201,
        FACTION_WAR_VICTORY = 202,
        FACTION_WAR_DEFEAT = 203,
        FACTION_WAR_FORFAIT = 204,
        FACTION_WAR_AUTOFORFAIT = 205,
        FACTION_WAR_ATTACK_INTERRUPTED = 206,
        FACTION_WAR_DEFEND_VICTORY = 207,
        FACTION_WAR_DEFEND_DEFEAT = 208,
        SECTOR_FOCUS = 301,
        WORLD_LEADERBOARD_REWARD = 302,
        WORLD_LEADERBOARD_NO_REWARD = 303,
        PENDING_INVITATION = 401,
        REQUEST_SENT = 402,
        REQUEST_REFUSED = 403,
        EXCLUSION = 404,
        ADMIN = 800,
        INFOBUG = 801,
        FAKE_IAP_PUNISHMENT = 802,
        FAKE_IAP_SC_PENALITY = 803,
        EVENT_REWARD = 901,
        /// <summary>
        /// The prefixed forms end in FORFEIT while their targets end in FORFAIT. Both spellings
        /// resolve to 204 and 205. Similarly, the LEADERBOARD aliases point at the
        /// WORLD_LEADERBOARD members.
        /// </summary>
        MESSAGE_TYPE_NORMAL = NORMAL,
        MESSAGE_TYPE_DIRECT = DIRECT,
        MESSAGE_TYPE_PLAYER_INVITATION_SENT = PLAYER_INVITATION_SENT,
        MESSAGE_TYPE_PLAYER_INVITATION_REFUSED = PLAYER_INVITATION_REFUSED,
        MESSAGE_TYPE_PLAYER_INVITATION_ACCEPTED = PLAYER_INVITATION_ACCEPTED,
        MESSAGE_TYPE_PLAYER_PENDING_REQUEST = PLAYER_PENDING_REQUEST,
        MESSAGE_TYPE_PLAYER_REQUEST_REFUSED = PLAYER_REQUEST_REFUSED,
        MESSAGE_TYPE_PLAYER_REQUEST_ACCEPTED = PLAYER_REQUEST_ACCEPTED,
        MESSAGE_TYPE_PLAYER_LEADER_QUIT = PLAYER_LEADER_QUIT,
        MESSAGE_TYPE_PLAYER_QUIT = PLAYER_QUIT,
        MESSAGE_TYPE_PLAYER_EXCLUDED = PLAYER_EXCLUDED,
        MESSAGE_TYPE_PLAYER_WELCOMING = PLAYER_WELCOMING,
        MESSAGE_TYPE_PLAYER_ROLE_UPGRADE = PLAYER_ROLE_UPGRADE,
        MESSAGE_TYPE_PLAYER_JOINED = PLAYER_JOINED,
        MESSAGE_TYPE_PLAYER_ROLE_DOWNGRADE = PLAYER_ROLE_DOWNGRADE,
        MESSAGE_TYPE_FACTION_WAR_REINFORCEMENT = FACTION_WAR_REINFORCEMENT,
        MESSAGE_TYPE_FACTION_WAR_VICTORY = FACTION_WAR_VICTORY,
        MESSAGE_TYPE_FACTION_WAR_DEFEAT = FACTION_WAR_DEFEAT,
        MESSAGE_TYPE_FACTION_WAR_FORFEIT = FACTION_WAR_FORFAIT,
        MESSAGE_TYPE_FACTION_WAR_AUTOFORFEIT = FACTION_WAR_AUTOFORFAIT,
        MESSAGE_TYPE_FACTION_WAR_ATTACK_INTERRUPTED = FACTION_WAR_ATTACK_INTERRUPTED,
        MESSAGE_TYPE_FACTION_WAR_DEFEND_VICTORY = FACTION_WAR_DEFEND_VICTORY,
        MESSAGE_TYPE_FACTION_WAR_DEFEND_DEFEAT = FACTION_WAR_DEFEND_DEFEAT,
        MESSAGE_TYPE_SECTOR_FOCUS = SECTOR_FOCUS,
        MESSAGE_TYPE_LEADERBOARD_REWARD = WORLD_LEADERBOARD_REWARD,
        MESSAGE_TYPE_LEADERBOARD_NO_REWARD = WORLD_LEADERBOARD_NO_REWARD,
        MESSAGE_TYPE_PENDING_INVITATION = PENDING_INVITATION,
        MESSAGE_TYPE_REQUEST_SENT = REQUEST_SENT,
        MESSAGE_TYPE_REQUEST_REFUSED = REQUEST_REFUSED,
        MESSAGE_TYPE_EXCLUSION = EXCLUSION,
        MESSAGE_TYPE_ADMIN = ADMIN,
        MESSAGE_TYPE_INFOBUG = INFOBUG,
        MESSAGE_TYPE_EVENT_REWARD = EVENT_REWARD
    }

    /// <summary>
    /// Values start at 19, not 1. Codes 19 to 36 each have a GAMEACTOR_ alias. Codes 37 to 54 are
    /// declared after the alias block and have no alias, and their numbering continues directly
    /// from 36.
    /// </summary>
    [ProtoContract]
    public enum NotificationId
    {
        NOTIFICATION_LOCAL_SCOUT_READY = 19,
        NOTIFICATION_LOCAL_ATTACK_READY = 20,
        NOTIFICATION_LOCAL_UPGRADE_BUILDING_COMPLETE = 21,
        NOTIFICATION_LOCAL_UPGRADE_VEHICLE_COMPLETE = 22,
        NOTIFICATION_LOCAL_UPGRADE_TROOP_COMPLETE = 23,
        NOTIFICATION_LOCAL_UPGRADE_RV_COMPLETE = 24,
        NOTIFICATION_LOCAL_TASK_COMPLETE = 25,
        NOTIFICATION_LOCAL_TASK_REFRESHED = 26,
        NOTIFICATION_LOCAL_ZOMBIE_NIGHT_ATTACK_IMMINENT = 27,
        NOTIFICATION_LOCAL_ZOMBIE_NEST_ATTACK_IMMINENT = 28,
        NOTIFICATION_LOCAL_ZOMBIE_BOSS_END_IMMINENT = 29,
        NOTIFICATION_LOCAL_DAILY_INFLUENCE_REWARD_READY = 30,
        NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_1 = 31,
        NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_2 = 32,
        NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_3 = 33,
        NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_4 = 34,
        NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_5 = 35,
        NOTIFICATION_LOCAL_STARTER_PACK_END = 36,
        GAMEACTOR_NOTIFICATION_LOCAL_SCOUT_READY = NOTIFICATION_LOCAL_SCOUT_READY,
        GAMEACTOR_NOTIFICATION_LOCAL_ATTACK_READY = NOTIFICATION_LOCAL_ATTACK_READY,
        GAMEACTOR_NOTIFICATION_LOCAL_UPGRADE_BUILDING_COMPLETE = NOTIFICATION_LOCAL_UPGRADE_BUILDING_COMPLETE,
        GAMEACTOR_NOTIFICATION_LOCAL_UPGRADE_VEHICLE_COMPLETE = NOTIFICATION_LOCAL_UPGRADE_VEHICLE_COMPLETE,
        GAMEACTOR_NOTIFICATION_LOCAL_UPGRADE_TROOP_COMPLETE = NOTIFICATION_LOCAL_UPGRADE_TROOP_COMPLETE,
        GAMEACTOR_NOTIFICATION_LOCAL_UPGRADE_RV_COMPLETE = NOTIFICATION_LOCAL_UPGRADE_RV_COMPLETE,
        GAMEACTOR_NOTIFICATION_LOCAL_TASK_COMPLETE = NOTIFICATION_LOCAL_TASK_COMPLETE,
        GAMEACTOR_NOTIFICATION_LOCAL_TASK_REFRESHED = NOTIFICATION_LOCAL_TASK_REFRESHED,
        GAMEACTOR_NOTIFICATION_LOCAL_ZOMBIE_NIGHT_ATTACK_IMMINENT = NOTIFICATION_LOCAL_ZOMBIE_NIGHT_ATTACK_IMMINENT,
        GAMEACTOR_NOTIFICATION_LOCAL_ZOMBIE_NEST_ATTACK_IMMINENT = NOTIFICATION_LOCAL_ZOMBIE_NEST_ATTACK_IMMINENT,
        GAMEACTOR_NOTIFICATION_LOCAL_ZOMBIE_BOSS_END_IMMINENT = NOTIFICATION_LOCAL_ZOMBIE_BOSS_END_IMMINENT,
        GAMEACTOR_NOTIFICATION_LOCAL_DAILY_INFLUENCE_REWARD_READY = NOTIFICATION_LOCAL_DAILY_INFLUENCE_REWARD_READY,
        GAMEACTOR_NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_1 = NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_1,
        GAMEACTOR_NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_2 = NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_2,
        GAMEACTOR_NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_3 = NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_3,
        GAMEACTOR_NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_4 = NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_4,
        GAMEACTOR_NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_5 = NOTIFICATION_LOCAL_LONG_TIME_NO_SEE_5,
        GAMEACTOR_NOTIFICATION_LOCAL_STARTER_PACK_END = NOTIFICATION_LOCAL_STARTER_PACK_END,
        /// <summary>
        /// Numbering resumes at 37, right after NOTIFICATION_LOCAL_STARTER_PACK_END (36), so the
        /// new names do not reuse any earlier code.
        /// </summary>
        DETECT_MINE = 37,
        CLEAR_MINE = 38,
        GIFT_30 = 39,
        EPIC_30 = 40,
        ALLY_ONLINE_30 = 41,
        COMM_ROOM = 42,
        UPGRADE_OK_3 = 43,
        PRODUCTION_OK_120 = 44,
        BACK_TO_GAME_7 = 45,
        OUT_OF_HP_2 = 46,
        COMPLETED_QUEST_1 = 47,
        FRIEND_30 = 48,
        CAMPAIGN_1 = 49,
        CAMPAIGN_2 = 50,
        CAMPAIGN_3 = 51,
        CAMPAIGN_4 = 52,
        CAMPAIGN_5 = 53,
        CAMPAIGN_6 = 54
    }

    /// <summary>
    /// Three names share value 4: UNITY, None and UNKNOWN. A platform sent as UNITY therefore
    /// compares equal to Platform.None and Platform.UNKNOWN when read back. The mixed-case Android
    /// is the same value as ANDROID (2).
    /// </summary>
    [ProtoContract]
    public enum Platform
    {
        IOS = 1,
        ANDROID = 2,
        AMAZON = 3,
        UNITY = 4,
        TESTPLATFORM = 5,
        Android = ANDROID,
        None = UNITY,
        UNKNOWN = UNITY
    }

    /// <summary>
    /// Twenty-three distinct codes, 1 to 23, with no aliases and no gaps.
    /// </summary>
    [ProtoContract]
    public enum QuestType
    {
        COUNT_SCOUT = 1,
        COUNT_RECRUIT = 2,
        COMPLETE_ALL_DAILY_QUESTS = 3,
        COUNT_SCOUT_NEST = 4,
        COUNT_SCOUT_BOSS = 5,
        COUNT_SECURED_ZONE = 6,
        TERRITORY_SIZE = 7,
        COUNT_ZOMBIE_TYPE_KILL = 8,
        COUNT_ZOMBIE_KILL = 9,
        COUNT_NEST_KILL = 10,
        KILL_BOSS = 11,
        COUNT_VEHICLE_TYPE_BUILD = 12,
        COUNT_BUILDING_BUILD = 13,
        UPGRADE_VEHICLE_TYPE = 14,
        UPGRADE_BUILDING = 15,
        UPGRADE_PLAYER = 16,
        UPGRADE_RANK = 17,
        UPGRADE_GRADE = 18,
        COUNT_IP = 19,
        COUNT_IP_DAILY = 20,
        COUNT_INSTANT_TASK = 21,
        COUNT_SCOUT_ACCELERATION = 22,
        UPGRADE_TROOP_TYPE = 23
    }

    /// <summary>
    /// OPENED is the same value as OPEN (1). There are three distinct recruitment modes.
    /// </summary>
    [ProtoContract]
    public enum RecruitmentType
    {
        OPEN = 1,
        INVITATION = 2,
        CLOSED = 3,
        OPENED = OPEN
    }

    [ProtoContract]
    public enum ResourceType
    {
        WOOD = 1,
        METAL = 2,
        ELECTRONICS = 3
    }

    /// <summary>
    /// The numbers are plain codes. Nothing here defines an ordering between roles, so comparing
    /// them with &lt; or &gt; compares only the codes.
    /// </summary>
    [ProtoContract]
    public enum Role
    {
        LEADER = 1,
        MEMBER = 2,
        LIEUTENANT = 3,
        RECRUIT = 4
    }

    [ProtoContract]
    public enum ScoutedResultType
    {
        HOSTILE = 1
    }

    /// <summary>
    /// VEHICLES shares 1 with NOT_IN_SHOP, and STRONG_CURRENCY_PACK shares 2 with
    /// STRONG_CURRENCY_PACKS. There are three distinct categories.
    /// </summary>
    [ProtoContract]
    public enum ShopCategory
    {
        NOT_IN_SHOP = 1,
        STRONG_CURRENCY_PACKS = 2,
        PROMO_PACKS = 3,
        STRONG_CURRENCY_PACK = STRONG_CURRENCY_PACKS,
        VEHICLES = NOT_IN_SHOP
    }

    /// <summary>
    /// The type has a single value: BESTSELLER and NOT_HIGHLIGHTED both equal 1, so comparing with
    /// either name gives the same result.
    /// </summary>
    [ProtoContract]
    public enum ShopProductHighlightType
    {
        NOT_HIGHLIGHTED = 1,
        BESTSELLER = NOT_HIGHLIGHTED
    }

    /// <summary>
    /// GPlayIdType is the same value as GOOGLE_PLAY (2).
    /// </summary>
    [ProtoContract]
    public enum SocialIdType
    {
        GAME_CENTER = 1,
        GOOGLE_PLAY = 2,
        CROSS_PLATFORM_LINK = 3,
        GPlayIdType = GOOGLE_PLAY
    }

    /// <summary>
    /// HEAVY_ARMOR equals LOREM (1) and ARCHER equals IPSUM (2), so there are two distinct codes.
    /// </summary>
    [ProtoContract]
    public enum SpecialtyType
    {
        LOREM = 1,
        IPSUM = 2,
        HEAVY_ARMOR = LOREM,
        ARCHER = IPSUM
    }

    [ProtoContract]
    public enum TaskType
    {
        ZOMBIE_ATTACK = 1,
        DANGEROUS_SPOT = 2
    }

    [ProtoContract]
    public enum TerritoryNextState
    {
        SCOUTED = 1
    }

    /// <summary>
    /// Codes 1 to 5 are the non-zombie troop names and 6 to 14 are zombie names. ZOMBIE_TYPE_4 to
    /// ZOMBIE_TYPE_6 are 12 to 14, not 9 to 11, because SMITH_ZOMBIE, ENGINEER_ZOMBIE and
    /// ZOMBIE_TYPE_BOSS hold 9 to 11. A zombie level therefore cannot be computed as 5 + n for
    /// every n; for example, ZOMBIE_LEVEL_4 is 12, not 9.
    /// </summary>
    [ProtoContract]
    public enum TroopType
    {
        SOLDIER = 1,
        HUNTER = 2,
        LUMBERJACK = 3,
        BLACKSMITH = 4,
        ENGINEER = 5,
        ZOMBIE_TYPE_1 = 6,
        ZOMBIE_TYPE_2 = 7,
        ZOMBIE_TYPE_3 = 8,
        SMITH_ZOMBIE = 9,
        ENGINEER_ZOMBIE = 10,
        ZOMBIE_TYPE_BOSS = 11,
        ZOMBIE_TYPE_4 = 12,
        ZOMBIE_TYPE_5 = 13,
        ZOMBIE_TYPE_6 = 14,
        ZOMBIE_LEVEL_1 = ZOMBIE_TYPE_1,
        ZOMBIE_LEVEL_2 = ZOMBIE_TYPE_2,
        ZOMBIE_LEVEL_3 = ZOMBIE_TYPE_3,
        ZOMBIE_LEVEL_4 = ZOMBIE_TYPE_4,
        ZOMBIE_LEVEL_5 = ZOMBIE_TYPE_5,
        ZOMBIE_LEVEL_6 = ZOMBIE_TYPE_6
    }

    /// <summary>
    /// Twenty-eight distinct codes, 1 to 28, and each one has a shorter alias. The alias block is
    /// not in value order (ZNA_UNSEEN_REPORT sits next to ZNA), but every alias takes its value
    /// from its target.
    /// </summary>
    [ProtoContract]
    public enum TutorialId
    {
        TUT_LINEAR_MAIN = 1,
        TUT_EVT_QUESTS = 2,
        TUT_EVT_QUESTS_DAILY = 3,
        TUT_EVT_HQ_RV = 4,
        TUT_EVT_HQ_RECRUITMENT_VAN = 5,
        TUT_EVT_HQ_TRANSPORT_VEHICLE = 6,
        TUT_EVT_BUILDING_INFO_PROD = 7,
        TUT_EVT_BUILDING_RECRUIT_HUNTER = 8,
        TUT_EVT_BUILDING_TASKS_UNLOCKED = 9,
        TUT_EVT_LEAGUES_MAP_UNLOCK = 10,
        TUT_EVT_LEAGUES_POPUP = 11,
        TUT_EVT_DAILY_REWARD = 12,
        TUT_EVT_ZNA = 13,
        TUT_EVT_NEST = 14,
        TUT_EVT_FACTION_VEHICLE = 15,
        TUT_EVT_SECTORS_UNLOCK = 16,
        TUT_EVT_SECTORS_VIEW = 17,
        TUT_EVT_SECTORS_MANAGE = 18,
        TUT_EVT_CHAT = 19,
        TUT_EVT_TROOP_UNLOCK_HUNTER = 20,
        TUT_EVT_TROOP_UNLOCK_LUMBERJACK = 21,
        TUT_EVT_TROOP_UNLOCK_BLACKSMITH = 22,
        TUT_EVT_TROOP_UNLOCK_ENGINEER = 23,
        TUT_EVT_FACTION_VEHICLE_BUY = 24,
        TUT_EVT_SECTOR_DETAILS = 25,
        TUT_EVT_SECTOR_DETAILS_RECRUIT = 26,
        TUT_EVT_SECTOR_PANEL = 27,
        TUT_EVT_ZNA_UNSEEN_REPORT = 28,
        TUTORIAL_1 = TUT_LINEAR_MAIN,
        PLAN_LIST = TUT_EVT_QUESTS,
        DAILY_TASKS = TUT_EVT_QUESTS_DAILY,
        HQ_RV = TUT_EVT_HQ_RV,
        HQ_RECRUITMENT_VAN = TUT_EVT_HQ_RECRUITMENT_VAN,
        HQ_TRANSPORT_VEHICLE = TUT_EVT_HQ_TRANSPORT_VEHICLE,
        BUILDING_INFO_AND_PROD = TUT_EVT_BUILDING_INFO_PROD,
        BUILDING_RECRUIT_HUNTER = TUT_EVT_BUILDING_RECRUIT_HUNTER,
        BUILDING_TASKS_UNLOCKED = TUT_EVT_BUILDING_TASKS_UNLOCKED,
        LEAGUES_MAP_UNLOCK = TUT_EVT_LEAGUES_MAP_UNLOCK,
        LEAGUES_POPUP = TUT_EVT_LEAGUES_POPUP,
        DAILY_REWARD = TUT_EVT_DAILY_REWARD,
        ZNA = TUT_EVT_ZNA,
        ZNA_UNSEEN_REPORT = TUT_EVT_ZNA_UNSEEN_REPORT,
        NEST = TUT_EVT_NEST,
        FACTION_VEHICLE = TUT_EVT_FACTION_VEHICLE,
        FACTION_VEHICLE_BUY = TUT_EVT_FACTION_VEHICLE_BUY,
        SECTORS_UNLOCK = TUT_EVT_SECTORS_UNLOCK,
        SECTORS_VIEW = TUT_EVT_SECTORS_VIEW,
        SECTORS_MANAGE = TUT_EVT_SECTORS_MANAGE,
        CHAT = TUT_EVT_CHAT,
        TROOP_UNLOCK_BLACKSMITH = TUT_EVT_TROOP_UNLOCK_BLACKSMITH,
        TROOP_UNLOCK_ENGINEER = TUT_EVT_TROOP_UNLOCK_ENGINEER,
        TROOP_UNLOCK_HUNTER = TUT_EVT_TROOP_UNLOCK_HUNTER,
        TROOP_UNLOCK_LUMBERJACK = TUT_EVT_TROOP_UNLOCK_LUMBERJACK,
        SECTOR_DETAILS = TUT_EVT_SECTOR_DETAILS,
        SECTOR_DETAILS_RECRUIT = TUT_EVT_SECTOR_DETAILS_RECRUIT,
        SECTOR_PANEL = TUT_EVT_SECTOR_PANEL
    }

    /// <summary>
    /// Six codes, 1 to 6. TUT_SEC_EVT_UNIQUE (6) is the only one without a short alias.
    /// </summary>
    [ProtoContract]
    public enum TutorialsLinearSectionType
    {
        TUT_SEC_SCOUT_TERRITORY = 1,
        TUT_SEC_ATTACK_TERRITORY = 2,
        TUT_SEC_BUILD_BUILDING = 3,
        TUT_SEC_BUILD_VEHICLE = 4,
        TUT_SEC_FINAL_COLLECT = 5,
        TUT_SEC_EVT_UNIQUE = 6,
        SCOUT = TUT_SEC_SCOUT_TERRITORY,
        ATTACK = TUT_SEC_ATTACK_TERRITORY,
        BUILDING = TUT_SEC_BUILD_BUILDING,
        VEHICLE = TUT_SEC_BUILD_VEHICLE,
        REWARDS = TUT_SEC_FINAL_COLLECT
    }

    /// <summary>
    /// Request codes run from 1 to 69, with 10, 13 and 14 undeclared. The alias block gives second
    /// names to 20, 23, 29, 36, 37, 49 and 63.
    /// </summary>
    [ProtoContract]
    public enum ActionType
    {
        GET_TOKEN = 1,
        GET_PROFILE = 2,
        GET_TERRITORIES = 3,
        GET_DBS = 4,
        INIT_GAME = 5,
        GET_ZOMBIE_NIGHT_ATTACKS = 6,
        GET_SCOUTED_TERRITORY_RESULT = 7,
        ATTACK_HOSTILE_TERRITORY = 8,
        SET_TROOP_ARMY = 9,
        SET_TROOP_LEVEL = 11,
        SET_BUILDING_LEVEL = 12,
        SET_XP_LEVEL = 15,
        SET_RV_LEVEL = 16,
        ATTACK_ZOMBIE_TASK = 17,
        GET_DAILY_REWARDS = 18,
        LINK_SOCIAL_ID = 19,
        GET_BACKUP = 20,
        GET_NEW_TASKS = 21,
        VERIFY_IAP = 22,
        GET_SERVER_TIME = 23,
        GET_LEADERBOARD_LOCAL = 24,
        GET_LEADERBOARD_GRADE = 25,
        GET_LEADERBOARD_WORLD = 26,
        INIT_RV_LOCATION = 27,
        START_ENEMY_TIMER = 28,
        GET_ZOMBIE_NESTS_ATTACKS = 29,
        GET_SCOUTED_TERRITORY_RESULT_TUTORIAL = 30,
        ATTACK_HOSTILE_TERRITORY_TUTORIAL = 31,
        SET_USERNAME = 32,
        SET_BACKUP = 33,
        ACTIVATE_INSTALL = 34,
        GET_FACTION_CHAT = 35,
        PUT_FACTION_MESSAGE = 36,
        GET_SECTORS = 37,
        GET_FACTIONS = 38,
        QUIT_FACTION = 39,
        EXCLUDE_FACTION_MEMBER = 40,
        EDIT_FACTION = 41,
        PLAYER_SEND_FACTION_CANDIDATURE = 42,
        SET_FACTION_MEMBER_ROLE = 43,
        ANSWER_TO_FACTION_INVITATION = 44,
        ANSWER_TO_FACTION_APPLICATION = 45,
        FACTION_SEND_PLAYER_INVITATION = 46,
        SET_FACTION_VEHICLE = 47,
        SEARCH_FACTIONS = 48,
        GET_MY_SECTORS = 49,
        GET_SECTOR_DETAILS = 50,
        SYNC_INVENTORY = 51,
        START_FACTION_SECTOR_WAR = 52,
        SET_TROOP_ARMY_ON_SECTOR = 53,
        GET_FACTION_FIGHTS_HISTORY = 54,
        SET_LINEAR_TUTO_COMPLETE = 55,
        GET_FACTIONS_WORLD_LEADERBOARD = 56,
        GET_FACTION_FIGHT_RESULT = 57,
        SEND_ANALYTICS = 58,
        SEND_SINGLE_REWARD_MESSAGE = 59,
        GET_MY_FACTION_MEMBERS = 60,
        GET_NEAR_BY_USERS = 61,
        GET_LOCAL_CHAT = 62,
        PUT_LOCAL_CHAT_MESSAGE = 63,
        REPORT_LOCAL_CHAT_MESSAGE = 64,
        GET_EVENTS = 65,
        GET_TIMESTAMP = GET_SERVER_TIME,
        GET_ZOMBIE_NESTS_ATTACK = GET_ZOMBIE_NESTS_ATTACKS,
        TYPE_ACTION_GET_SECTORS = GET_SECTORS,
        TYPE_ACTION_GET_MY_SECTORS = GET_MY_SECTORS,
        POST_FACTION_CHAT_MSG = PUT_FACTION_MESSAGE,
        POST_CHAT_MSG = PUT_LOCAL_CHAT_MESSAGE,
        LOAD_USER_DATA = GET_BACKUP,
        /// <summary>
        /// New codes resume at 66, one past GET_EVENTS (65), so they follow directly after the last
        /// non-alias value declared before the aliases.
        /// </summary>
        DEVICE_STATUS = 66,
        DEVICE_INFOS = 67,
        SETTINGS_SET = 68,
        SETTINGS_GET = 69
    }

    /// <summary>
    /// All four fields are required scalars with tags 1 to 4. Because IsRequired is true,
    /// protobuf-net writes each one even when it holds 0, so a zero count still appears on the
    /// wire. The wire format identifies each field by its tag number, not by its Name or C# field
    /// name, so changing a tag makes old data unreadable into that field.
    /// </summary>
    [ProtoContract]
    public class ZombieAttackResult
    {
        [ProtoMember(1, IsRequired = true, Name = "zombie_attack_timestamp")]
        public long zombie_attack_timestamp = default(long);

        [ProtoMember(2, IsRequired = true, Name = "zombies_killed")]
        public int zombies_killed = default(int);

        [ProtoMember(3, IsRequired = true, Name = "troops_killed")]
        public int troops_killed = default(int);

        [ProtoMember(4, IsRequired = true, Name = "attack_id")]
        public long attack_id = default(long);

        /// <summary>
        /// A parameterless constructor lets the serializer create an instance before it fills
        /// fields from the stream. Fields that are not in the stream keep their initializer values.
        /// </summary>
        public ZombieAttackResult() { }

        /// <summary>
        /// Builds text by repeated string concatenation: first "{\n", then one "name: value\n" line
        /// per field in tag order, then "}\n". For example, timestamp 1000, zombies_killed 12,
        /// troops_killed 3 and attack_id 7 give "{\nzombie_attack_timestamp: 1000\nzombies_killed:
        /// 12\ntroops_killed: 3\nattack_id: 7\n}\n". Because the result ends in a newline, an outer
        /// dump that adds its own "\n" after this object leaves a blank line.
        /// </summary>
        public override string ToString()
        {
            string content = "{\n";

            content += "zombie_attack_timestamp:";
            content += " " + zombie_attack_timestamp;
            content += "\n";

            content += "zombies_killed:";
            content += " " + zombies_killed;
            content += "\n";

            content += "troops_killed:";
            content += " " + troops_killed;
            content += "\n";

            content += "attack_id:";
            content += " " + attack_id;
            content += "\n";

            content += "}\n";

            return content;
        }
    }

    /// <summary>
    /// Mixes optional lists (tags 1, 2 and 6), required object references (tags 3 and 4) and a
    /// required int (tag 5). The lists start as null, not empty. For repeated fields protobuf-net
    /// writes only the elements, so an empty list and a null list look the same on the wire. When
    /// no element arrives, the list on the receiving side stays null, so readers must handle null
    /// as well as empty.
    /// </summary>
    [ProtoContract]
    public class ZombieBoss
    {
        /// <summary>
        /// Repeated-field encoding keeps element order, so favorites and worst arrive in the order
        /// in which they were added.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "favorites")]
        public List<FighterId> favorites = null;

        [ProtoMember(2, IsRequired = false, Name = "worst")]
        public List<FighterId> worst = null;

        /// <summary>
        /// desc and fighter start null even though they are marked required. ToString prints them
        /// either way.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = "desc")]
        public Description desc = null;

        [ProtoMember(4, IsRequired = true, Name = "fighter")]
        public FighterDef fighter = null;

        [ProtoMember(5, IsRequired = true, Name = "influence_points")]
        public int influence_points = default(int);

        /// <summary>
        /// Holds plain strings. As with the other lists, it stays null after reading when no
        /// entries were sent.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = "verbose_dialog_ids")]
        public List<string> verbose_dialog_ids = null;

        public ZombieBoss() { }

        /// <summary>
        /// Each list is printed only when it is non-null. A null list leaves no line at all, while
        /// an empty list prints "favorites:[" and "]" on two lines. Each element goes on its own
        /// line after one space, using that element's ToString. For example, worst holding items a
        /// and b with favorites null prints "worst:[\n a\n b\n]\n" and nothing for favorites.
        /// </summary>
        public override string ToString()
        {
            string content = "{\n";

            // This check is required because foreach over a null list throws a
            // NullReferenceException and the whole dump would fail.
            if (favorites != null)
            {
                content += "favorites:" + "[\n";
                foreach (var item_ in favorites)
                {
                    content += " " + item_;
                    content += "\n";
                }
                content += "]\n";
            }

            if (worst != null)
            {
                content += "worst:" + "[\n";
                foreach (var item_ in worst)
                {
                    content += " " + item_;
                    content += "\n";
                }
                content += "]\n";
            }

            // There is no null check here: string concatenation turns null into an empty string,
            // so a missing desc prints as "desc: " followed by a newline, and the same holds for
            // fighter.
            content += "desc:";
            content += " " + desc;
            content += "\n";

            content += "fighter:";
            content += " " + fighter;
            content += "\n";

            content += "influence_points:";
            content += " " + influence_points;
            content += "\n";

            // This guard does the same job as the favorites guard: a null verbose_dialog_ids list
            // is skipped rather than iterated.
            if (verbose_dialog_ids != null)
            {
                content += "verbose_dialog_ids:" + "[\n";
                foreach (var item_ in verbose_dialog_ids)
                {
                    content += " " + item_;
                    content += "\n";
                }
                content += "]\n";
            }

            content += "}\n";

            return content;
        }
    }

    /// <summary>
    /// territory_id and attack_range are required, and end_timer_date is optional at tag 3. Being
    /// optional, end_timer_date is left out by protobuf-net when it is 0, and the receiver keeps
    /// the initializer 0, so "zero" and "not sent" are the same. In ZombieNestOut the
    /// end_timer_date field uses tag 2, so the two classes cannot be read as each other.
    /// </summary>
    [ProtoContract]
    public class ZombieNestIn
    {
        [ProtoMember(1, IsRequired = true, Name = "territory_id")]
        public long territory_id = default(long);

        [ProtoMember(2, IsRequired = true, Name = "attack_range")]
        public int attack_range = default(int);

        [ProtoMember(3, IsRequired = false, Name = "end_timer_date")]
        public long end_timer_date = default(long);

        public ZombieNestIn() { }

        /// <summary>
        /// Always prints all three fields. For example, territory 42, range 5 and end 0 give
        /// "{\nterritory_id: 42\nattack_range: 5\nend_timer_date: 0\n}\n".
        /// </summary>
        public override string ToString()
        {
            string content = "{\n";

            content += "territory_id:";
            content += " " + territory_id;
            content += "\n";

            content += "attack_range:";
            content += " " + attack_range;
            content += "\n";

            content += "end_timer_date:";
            content += " " + end_timer_date;
            content += "\n";

            content += "}\n";

            return content;
        }
    }

    /// <summary>
    /// territory_id is required. end_timer_date (tag 2) and army (tag 3) are optional. army starts
    /// null and stays null after reading when the sender left it out.
    /// </summary>
    [ProtoContract]
    public class ZombieNestOut
    {
        [ProtoMember(1, IsRequired = true, Name = "territory_id")]
        public long territory_id = default(long);

        [ProtoMember(2, IsRequired = false, Name = "end_timer_date")]
        public long end_timer_date = default(long);

        [ProtoMember(3, IsRequired = false, Name = "army")]
        public TroopArmy army = null;

        public ZombieNestOut() { }

        /// <summary>
        /// army is printed without a null check. When it is null, the line reads "army: ".
        /// Otherwise the text from army's ToString, which may span several lines, is placed between
        /// "army: " and the newline.
        /// </summary>
        public override string ToString()
        {
            string content = "{\n";

            content += "territory_id:";
            content += " " + territory_id;
            content += "\n";

            content += "end_timer_date:";
            content += " " + end_timer_date;
            content += "\n";

            content += "army:";
            content += " " + army;
            content += "\n";

            content += "}\n";

            return content;
        }
    }
}
