/*
 * Event data for building production messages: the constants name the harvest and production-init
 * events, and the fields carry the territory, level index, army, start timestamp, troop type and
 * production status list between sender and handler.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Users;
using TroopArmy = Troops.TroopArmy;
using TroopType = Troops.TroopType;

namespace SOLDERA.Map
{
    public class BuildingProdEvent : IEventData
    {
        public const string EVT_BUILDING_CTRL_HARVEST_BUILDINGS_NOW = "EVT_BUILDING_CTRL_HARVEST_BUILDINGS_NOW";
        public const string EVT_BUILDING_CTRL_INIT_PROD_ADD_TROOP_SPECS = "EVT_BUILDING_CTRL_INIT_PROD_ADD_TROOP_SPECS";
        public const string EVT_BUILDING_CTRL_INIT_PROD_ADD_BUILDING_SPECS = "EVT_BUILDING_CTRL_INIT_PROD_ADD_BUILDING_SPECS";

        public long TerritoryId;
        public int LevelIndex;
        public TroopArmy Army;
        public long StartTimestamp;
        public TroopType TroopType;
        public List<UserDataTerritoryProduction> ProdStatus;
        public bool AlreadyRunning;
    }
}
