/*
 * Event payload for troop configuration. It names the configuration change events and the
 * controller requests to create configuration managers or to apply a territory or sector
 * configuration. It also carries the data those events need: the territory and sector
 * configuration managers, a troop list, a configuration listener and the target territory.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;

namespace Troops
{
	public class TroopConfigEvent : IEventData
	{
		public const string EVT_TROOP_CONF_TRAVEL_TIME_CHANGED = "EVT_TROOP_CONF_TRAVEL_TIME_CHANGED";

		public const string EVT_TROOP_CONF_DISPOSED = "EVT_TROOP_CONF_DISPOSED";

		public const string EVT_TROOP_CONF_SLOT_LOCK_STATE_CHANGED = "EVT_TROOP_CONF_SLOT_LOCK_STATE_CHANGED";

		public const string EVT_TROOP_CONF_SLOT_SOLDIERS_COUNT_CHANGED = "EVT_TROOP_CONF_SLOT_SOLDIERS_COUNT_CHANGED";

		public const string EVT_TROOP_CONF_TOTAL_PROP_CHANGED = "EVT_TROOP_CONF_TOTAL_PROP_CHANGED";

		public const string EVT_TROOP_CTRL_CREATE_CONFIG_MANAGER = "EVT_TROOP_CTRL_CREATE_CONFIG_MANAGER";

		public const string EVT_TROOP_CTRL_CREATE_SECTOR_CONFIG_MANAGER = "EVT_TROOP_CTRL_CREATE_SECTOR_CONFIG_MANAGER";

		public const string EVT_TROOP_CTRL_APPLY_TERRITORY_CONFIG = "EVT_TROOP_CTRL_APPLY_TERRITORY_CONFIG";

		public const string EVT_TROOP_CTRL_APPLY_SECTOR_CONFIG = "EVT_TROOP_CTRL_APPLY_SECTOR_CONFIG";

		public TroopConfigurationManager TroopConfigurationManager;

		public TroopSectorConfigurationManager TroopSectorConfigurationManager;

		public List<Troop> Troops;

		public ITroopConfigurationListener ConfigListener;

		public ITerritory Territory;
	}
}
