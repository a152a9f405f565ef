/*
 * Holds shared game constants: draw depths for UI layers and HQ tiles, length limits for usernames
 * and chat messages, resource paths and counts for list item prefabs, and a few sprite names and
 * level counts. All of them are public static fields without readonly or const, so any code can
 * change them at run time and every reader sees the change.
 */
using UnityEngine;

public class ZZConstants
{
    //Depth values
    public static int DEPTH_HEADER = 15;
    public static int DEPTH_BUBBLE = 20;
    public static int DEPTH_POPUP = 25;
    public static int DEPTH_TOAST = 30;
    /// <summary>
    /// Shares 20 with DEPTH_BUBBLE, just as DEPTH_HQ_MENU shares 15 with DEPTH_HEADER.
    /// </summary>
    public static int DEPTH_HQ_SHOP = 20;
    public static int DEPTH_HQ_MENU = 15;
    public static int DEPTH_HQ_TILE = 10;
    /// <summary>
    /// Separate from the fixed HQ tile depths below, which run from 5000 to 20000.
    /// </summary>
    public static int DEPTH_HQ_TILE_OFFSET = 100;
    /// <summary>
    /// Has no initializer, so it holds the default 0, one below DEPTH_TILE_LAYER_TILE.
    /// </summary>
    public static int DEPTH_TILE_LAYER_BACKGROUND; // MAPv2
    public static int DEPTH_TILE_LAYER_TILE = 1; // MAPv2
    /// <summary>
    /// The highest depth here. It sits above the button (15000) and the bubble (10000), and above
    /// the progress, title and level depths, which share 5000.
    /// </summary>
    public static int DEPTH_HQ_TILE_ON_TOP = 20000;
    public static int DEPTH_HQ_TILE_PROGRESS = 5000;
    public static int DEPTH_HQ_TILE_TITLE = 5000;
    public static int DEPTH_HQ_TILE_LEVEL = 5000;
    public static int DEPTH_HQ_TILE_BUBBLE = 10000;
    public static int DEPTH_HQ_TILE_BUTTON = 15000;

    public static string BUILDING_INFECTED = "building_infected";
    public static string ICON_SKULL = "icon_skull";

    /// <summary>
    /// Limits in characters; whether a bound is inclusive is decided by the code that checks it.
    /// </summary>
    public static int USERNAME_CHARACTERS_MINIMUM = 2;
    public static int USERNAME_CHARACTERS_MAXIMUM = 15;

    public static int CHAT_MESSAGE_CHARACTERS_MINIMUM = 1;
    /// <summary>
    /// Chat messages run from 1 to 128 characters under the same rule.
    /// </summary>
    public static int CHAT_MESSAGE_CHARACTERS_MAXIMUM = 128;

    // Quest Panel
    public static string FILENAME_QUEST_ITEM_PREFAB = "Prefabs/Map/Quests/QuestItemUI";
    /// <summary>
    /// 10 * 10 gives 100 items.
    /// </summary>
    public static int COUNT_QUEST_ITEM_PREFAB = 10 * 10; // As of 131125, 10 quest max
    public static string FILENAME_QUEST_PRIMARY_ITEM_PREFAB = "Prefabs/Map/Quests/QuestPrimaryItemUI";
    /// <summary>
    /// The primary quest item needs a count of only one.
    /// </summary>
    public static int COUNT_QUEST_PRIMARY_ITEM_PREFAB = 1;

    // Leaderboard
    public static string FILENAME_LEADERBOARD_ITEM_PREFAB = "Prefabs/UI/Leaderboard/PopupLeaderboardItem";
    /// <summary>
    /// Only the item prefab has a count, 11 * 10 = 110; the faction item and separator paths have
    /// none.
    /// </summary>
    public static string FILENAME_LEADERBOARD_FACTION_ITEM_PREFAB = "Prefabs/UI/Leaderboard/PopupLeaderboardFactionItem";
    public static string FILENAME_LEADERBOARD_SEPARATOR_PREFAB = "Prefabs/UI/Leaderboard/PopupLeaderboardSeparator";
    public static int COUNT_LEADERBOARD_ITEM_PREFAB = 11 * 10; // As of 131125, 11 leaderboards max, (max pop does not change)

    //Shop garage
    public static string FILENAME_VEHICLE_SHOP_ITEM_PREFAB = "Prefabs/UI/PopupVehicleShopItem";
    public static int COUNT_VEHICLE_SHOP_ITEM_PREFAB = 20; // 20 < max lenght | 

    // User Faction panel
    public static string FILENAME_USER_FACTION_HEADER_PREFAB = "Prefabs/UI/Faction/PopupUserFactionHeader";
    public static string FILENAME_USER_FACTION_ITEM_PREFAB = "Prefabs/UI/Faction/PopupUserFactionItem";
    
    // Faction Info panel
    public static string FILENAME_FACTION_INFO_ITEM_PREFAB = "Prefabs/UI/Faction/PopupFactionInfoItem";

    // Chat panel
    public static string FILENAME_CHAT_PANEL_ITEM_UI_PREFAB = "Prefabs/Map/Chat/ChatPanelItemUI";
    public static string FILENAME_CHAT_PANEL_ITEM_USER_UI_PREFAB = "Prefabs/Map/Chat/ChatPanelItemUserUI";
    public static string FILENAME_CHAT_PANEL_ITEM_USER_LOCAL_UI_PREFAB = "Prefabs/Map/Chat/ChatPanelItemUserLocalUI";
    public static string FILENAME_CHAT_PANEL_ITEM_USER_LOCAL_NO_FACTION_VEHICLE_UI_PREFAB = "Prefabs/Map/Chat/ChatPanelItemUserLocalNoFactionVehicleUI";
    public static string FILENAME_CHAT_PANEL_ITEM_USER_REPLY_UI_PREFAB = "Prefabs/Map/Chat/ChatPanelItemUserReplyUI";
    public static string FILENAME_CHAT_PANEL_ITEM_USER_DECISION_UI_PREFAB = "Prefabs/Map/Chat/ChatPanelItemUserDecisionUI";
    public static string FILENAME_CHAT_PANEL_ITEM_SECTOR_COMBAT_UI_PREFAB = "Prefabs/Map/Chat/ChatPanelItemSectorCombatUI";
    public static string FILENAME_CHAT_PANEL_ITEM_SECTOR_USER_UI_PREFAB = "Prefabs/Map/Chat/ChatPanelItemSectorUserUI";
    public static string FILENAME_CHAT_PANEL_ITEM_SECTOR_REWARD_UI_PREFAB = "Prefabs/Map/Chat/ChatPanelItemSectorRewardUI";
    public static string FILENAME_CHAT_PANEL_ITEM_SECTOR_NO_REWARD_UI_PREFAB = "Prefabs/Map/Chat/ChatPanelItemSectorNoRewardUI";
    public static string FILENAME_CHAT_PANEL_ITEM_ADMIN_REWARD_UI_PREFAB = "Prefabs/Map/Chat/ChatPanelItemAdminRewardUI";
    public static string FILENAME_CHAT_PANEL_ITEM_ADMIN_NO_REWARD_UI_PREFAB = "Prefabs/Map/Chat/ChatPanelItemAdminNoRewardUI";

    // Chat panel - Event
    public static string FILENAME_CHAT_PANEL_ITEM_EVENT_REWARD_UI_PREFAB = "Prefabs/Map/Chat/ChatPanelItemEventRewardUI";

    // Popup CountrySelector
    public static string FILENAME_POPUP_COUNTRY_SELECTOR_ITEM_UI_PREFAB = "Prefabs/UI/PopupCountrySelectorItem";

    // Blazon
    public static string FILENAME_BLAZON_UI_PREFAB = "Prefabs/UI/BlazonUI";

    // Sector (Popup)
    public static string FILENAME_SECTOR_ITEM_UI_PREFAB = "Prefabs/UI/Sector/SectorItemUI";
    /// <summary>
    /// These sector popup row prefabs, unlike the quest and leaderboard prefabs, have no count
    /// defined here.
    /// </summary>
    public static string FILENAME_SECTOR_LEADERBOARD_ITEM_UI_PREFAB = "Prefabs/UI/Sector/SectorLeaderboardItemUI";
    public static string FILENAME_SECTOR_MEMBER_DETAIL_ITEM_UI_PREFAB = "Prefabs/UI/Sector/SectorMemberDetailItemUI";
    public static string FILENAME_SECTOR_COMBAT_HISTORY_ITEM_UI_PREFAB = "Prefabs/UI/Sector/SectorCombatHistoryItemUI";

    /// <summary>
    /// A fixed EULA address, separate from the EulaUrl that GameSettingsManager reads from the
    /// settings db.
    /// </summary>
    public static string URL_EULA = "http://www.studio.example/#privacy";

    // Troops
    public static int TROOP_COUNT_LEVEL = 5;

    // Buildings
    public static int BUILDING_COUNT_LEVEL = 10;

    // Icon, for MAP2
    public static string ICON_BULLET_FINISHED = "icon_bullet_finished";
    /// <summary>
    /// The ongoing counterpart of ICON_BULLET_FINISHED.
    /// </summary>
    public static string ICON_BULLET_ON_GOING = "icon_bullet_ongoing";

    /// <summary>
    /// A sprite name, not a prefab path; its dark variant follows.
    /// </summary>
    public static string BACKGROUND_USER_FACTION_ITEM = "rectangle_green_laurel";
    public static string BACKGROUND_USER_FACTION_ITEM_ME = "rectangle_green_laurel_dark";
}
