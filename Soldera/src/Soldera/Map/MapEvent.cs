/*
 * Defines the event type names used for map, building, territory, vehicle and player events,
 * together with one payload class carrying the fields such events may need. A dispatcher is given
 * one of the string constants as the event type; the public fields are plain, mutable and left at
 * their defaults unless set, so a listener should read only the fields the sender of that event
 * fills in. Some events, such as the building lock-state change dispatched by Building and
 * BuildingLevel, are sent with the type name alone and no payload.
 */
namespace SOLDERA.Map
{
    using System.Collections.Generic;

    using SOLDERA.Player;
    using Shop;

    /// <summary>
    /// Event passé en argument du déclenchement d'un <c>Com.NordeVo.Core.Event.IEventDispatcher</c>.
    /// Son identifiant permet de savoir quelle propriété est valide.
    /// </summary>
    public class MapEvent : Com.NordeVo.Core.Event.IEventData
    {
        /// <summary>
        /// Being const, these strings are embedded at compile time in each assembly that uses them,
        /// so changing a value means rebuilding those assemblies. Values must stay distinct, since
        /// listeners tell events apart only by the string.
        /// </summary>
        public const string EVT_MAP_DID_CHANGE_LOD                       = "EVT_MAP_DID_CHANGE_LOD";

        /// <summary>
        /// Of this building group, only EVT_MAP_BUILDING_LOCK_STATE_CHANGED is dispatched by the
        /// building classes in this map code.
        /// </summary>
        public const string EVT_MAP_BUILDING_LEVEL_CHANGED               = "EVT_MAP_BUILDING_LEVEL_CHANGED";
        public const string EVT_MAP_BUILDING_ACTIVE_LEVEL_CHANGED        = "EVT_MAP_BUILDING_ACTIVE_LEVEL_CHANGED";
        public const string EVT_MAP_BUILDING_MOVE_FINISHED               = "EVT_MAP_BUILDING_MOVE_FINISHED";
        public const string EVT_MAP_BUILDING_UPGRADE_FINISHED            = "EVT_MAP_BUILDING_UPGRADE_FINISHED";
        public const string EVT_MAP_BUILDING_UPGRADE_STARTED             = "EVT_MAP_BUILDING_UPGRADE_STARTED";
        public const string EVT_MAP_BUILDING_UPGRADE_CANCELLED           = "EVT_MAP_BUILDING_UPGRADE_CANCELLED";
        /// <summary>
        /// Dispatched by BuildingLevel when its lock flag changes and by Building when its count
        /// crosses the max or when it forwards its level's change; in each case only the type
        /// string is sent.
        /// </summary>
        public const string EVT_MAP_BUILDING_LOCK_STATE_CHANGED          = "EVT_MAP_BUILDING_LOCK_STATE_CHANGED";
        public const string EVT_MAP_BUILDING_ACTIVATE_STATE_CHANGED      = "EVT_MAP_BUILDING_ACTIVATE_STATE_CHANGED";

        public const string EVT_MAP_INVENTORY_NEW_BUILDING_OWNED         = "EVT_MAP_INVENTORY_NEW_BUILDING_OWNED";
        public const string EVT_MAP_OWNED_TERRITORIES_COUNT_CHANGED      = "EVT_MAP_OWNED_TERRITORIES_COUNT_CHANGED";
        public const string EVT_MAP_PROTECTION_ZONE_CHANGED              = "EVT_MAP_PROTECTION_ZONE_CHANGED";

        public const string EVT_MAP_TERRITORY_DATA_LOADED                = "EVT_MAP_TERRITORY_DATA_LOADED";
        public const string EVT_MAP_TERRITORY_STATE_CHANGED              = "EVT_MAP_TERRITORY_STATE_CHANGED";
        public const string EVT_MAP_TERRITORY_ARMY_CHANGED               = "EVT_MAP_TERRITORY_ARMY_CHANGED";
        public const string EVT_MAP_TERRITORY_STATE_IS_READY             = "EVT_MAP_TERRITORY_STATE_IS_READY";
        public const string EVT_MAP_TERRITORY_SELECTED_CHANGED           = "EVT_MAP_TERRITORY_SELECTED_CHANGED";
        public const string EVT_MAP_TERRITORY_SELECTED_STATE_CHANGED     = "EVT_MAP_TERRITORY_SELECTED_STATE_CHANGED";
        public const string EVT_MAP_TERRITORY_ACCELERATION_PRICE_CHANGED = "EVT_MAP_TERRITORY_ACCELERATION_PRICE_CHANGED";

        public const string EVT_MAP_CTRL_SELECT_TERRITORY                = "EVT_MAP_CTRL_SELECT_TERRITORY";
        public const string EVT_MAP_CTRL_UNSELECT_SELECTED_TERRITORY     = "EVT_MAP_CTRL_UNSELECT_SELECTED_TERRITORY";
        public const string EVT_MAP_CTRL_ACCELERATE_TRAVEL               = "EVT_MAP_CTRL_ACCELERATE_TRAVEL";
        public const string EVT_MAP_CTRL_CANCEL_TRAVEL                   = "EVT_MAP_CTRL_CANCEL_TRAVEL";
        public const string EVT_MAP_CTRL_TERRITORY_SET_HOSTILE           = "EVT_MAP_CTRL_TERRITORY_SET_HOSTILE";

        public const string EVT_MAP_TERRITORY_VEHICLE_COMING_NEW         = "EVT_MAP_TERRITORY_VEHICLE_COMING_NEW";
        public const string EVT_MAP_TERRITORY_VEHICLE_COMING_REMOVED     = "EVT_MAP_TERRITORY_VEHICLE_COMING_REMOVED";

        public const string EVT_MAP_REFRESH_TERRITORY_ISLANDS            = "EVT_MAP_REFRESH_TERRITORY_ISLANDS";

        public const string EVT_MAP_CTRL_ON_SCOUT_COLLECTED              = "EVT_MAP_CTRL_ON_SCOUT_COLLECTED";
        public const string EVT_MAP_CTRL_ON_SCOUT_NEST_COLLECTED         = "EVT_MAP_CTRL_ON_SCOUT_NEST_COLLECTED";
        public const string EVT_MAP_CTRL_ON_SCOUT_BOSS_COLLECTED         = "EVT_MAP_CTRL_ON_SCOUT_BOSS_COLLECTED";
        public const string EVT_MAP_CTRL_ON_SECURED_ZONE_COLLECTED       = "EVT_MAP_CTRL_ON_SECURED_ZONE_COLLECTED";
        public const string EVT_MAP_CTRL_ON_ENEMY_KILLED                 = "EVT_MAP_CTRL_ON_ENEMY_KILLED";
        public const string EVT_MAP_CTRL_ON_BUILDING_LEVEL_CHANGED       = "EVT_MAP_CTRL_ON_BUILDING_LEVEL_CHANGED";
        public const string EVT_MAP_CTR_TERRITORY_TO_COLLECT_DISPLAYED   = "EVT_MAP_CTR_TERRITORY_TO_COLLECT_DISPLAYED";
        public const string EVT_MAP_END_ANIMATED_ZOOM                    = "EVT_MAP_END_ANIMATED_ZOOM";
        public const string EVT_MAP_START_REFRESH_SECTORS_ON_MAP         = "EVT_MAP_START_REFRESH_SECTORS_ON_MAP";

        public const string EVT_CTR_REQUEST_MAP_DATA                     = "EVT_CTR_REQUEST_MAP_DATA";

        // Player
        public const string EVT_UPDATE_PLAYERS_ON_MAP                    = "EVT_UPDATE_PLAYERS_ON_MAP";
        public const string EVT_CTR_ON_END_RV_INTRODUCTION               = "EVT_CTR_ON_END_RV_INTRODUCTION";
        public const string EVT_UPDATE_SHOW_ME_TO_OTHERS_PLAYERS         = "EVT_UPDATE_SHOW_ME_TO_OTHERS_PLAYERS";

        /// <summary>
        /// Its string value does not contain REQUEST, so anything matching the raw string must use
        /// the value shown instead of the constant's name; every other constant here repeats its
        /// own name.
        /// </summary>
        public const string EVT_CTR_REQUEST_SELECT_PLAYER_ON_MAP         = "EVT_CTR_SELECT_PLAYER_ON_MAP";
        public const string EVT_CTR_UNSELECT_SELECTED_PLAYER             = "EVT_CTR_UNSELECT_SELECTED_PLAYER";

        public const string EVT_MAP_SELECTED_PLAYER_CHANGED              = "EVT_MAP_SELECTED_PLAYER_CHANGED";

        /// <summary>
        /// The building owned.
        /// </summary>
        public IBuildingOwned BuildingOwned;

        /// <summary>
        /// The territory.
        /// </summary>
        public ITerritory Territory;

        /// <summary>
        /// The id of the territory
        /// </summary>
        public long TerritoryID;

        /// <summary>
        /// The previous territory - useful on territory selection for example.
        /// </summary>
        public ITerritory PreviousTerritory;

        /// <summary>
        /// The id of the previous territory
        /// </summary>
        public long PreviousTerritoryID;

        /// <summary>
        /// The territory selection type.
        /// </summary>
        public TerritorySelectionType TerritorySelectionType;

        /// <summary>
        /// The previous territory selection type - useful in EVT_MAP_TERRITORY_SELECTED_STATE_CHANGED for example.
        /// </summary>
        public TerritorySelectionType PreviousTerritorySelectionType;

        /// <summary>
        /// The purchase listener.
        /// </summary>
        public IPurchaseListener PurchaseListener;

        // Players : EVT_UPDATE_PLAYERS_ON_MAP
        public List<IZZPlayer> PlayersOnMap;

        // EVT_MAP_SELECTED_PLAYER_CHANGED
        public IZZPlayer Player;
        /// <summary>
        /// Separate from Player; nothing in this class keeps the two in step, so a sender that
        /// needs both must set both.
        /// </summary>
        public string PlayerId;
        /// <summary>
        /// Same pairing for the previously selected player, with the same rule: the object and its
        /// id are set independently.
        /// </summary>
        public IZZPlayer PreviousPlayer;
        /// <summary>
        /// Null when the sender leaves it unset, like every reference field here.
        /// </summary>
        public string PreviousPlayerId;

        /// <summary>
        /// Defaults to false, so an event sent without setting it reads as false to listeners.
        /// </summary>
        public bool ShowMeToOthersPlayers;
    }
}
