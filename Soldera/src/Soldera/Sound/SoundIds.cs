/*
 * String ids of sounds, each value equal to its constant's name and used as the clip name after
 * the resources folder. An id plays only if a sound manager loads it with a group through
 * loadSound; a missing clip leaves it out of both maps, so getAudioSource finds nothing for it.
 */
namespace SOLDERA.Sound
{
	/// <summary>
	/// Sound ids. Each is the name of its clip under the Sounds resources folder.
	/// </summary>
	public static class SoundIds
	{
		/// <summary>
		/// Values are looked up by exact string, so changing one means renaming its clip as well;
		/// renaming only the constant changes nothing at runtime.
		/// </summary>
		public const string ANIM_ATTACK_READY = "ANIM_ATTACK_READY";
		public const string ANIM_BOSS_REVEAL = "ANIM_BOSS_REVEAL";
		public const string ANIM_BUBBLE_NOTIFICATION = "ANIM_BUBBLE_NOTIFICATION";
		public const string ANIM_FIGHT_TROOP_DESTROYED = "ANIM_FIGHT_TROOP_DESTROYED";
		public const string ANIM_FIGHT_ZOMBIE_DESTROYED = "ANIM_FIGHT_ZOMBIE_DESTROYED";
		public const string ANIM_LEAGUE_DOWN = "ANIM_LEAGUE_DOWN";
		public const string ANIM_LEAGUE_UP = "ANIM_LEAGUE_UP";
		public const string ANIM_LEVEL_UP = "ANIM_LEVEL_UP";
		public const string ANIM_MOVE_VEHICLE_ATTACK = "ANIM_MOVE_VEHICLE_ATTACK";
		public const string ANIM_MOVE_VEHICLE_SCOUT = "ANIM_MOVE_VEHICLE_SCOUT";
		public const string ANIM_SCOUT_READY = "ANIM_SCOUT_READY";
		public const string ANIM_UPGRADE_BUILDING = "ANIM_UPGRADE_BUILDING";
		public const string ANIM_UPGRADE_BUILDING_COMPLETE = "ANIM_UPGRADE_BUILDING_COMPLETE";
		public const string ANIM_UPGRADE_TROOP = "ANIM_UPGRADE_TROOP";
		public const string ANIM_UPGRADE_TROOP_COMPLETE = "ANIM_UPGRADE_TROOP_COMPLETE";
		public const string ANIM_UPGRADE_VEHICLE = "ANIM_UPGRADE_VEHICLE";
		public const string ANIM_UPGRADE_VEHICLE_COMPLETE = "ANIM_UPGRADE_VEHICLE_COMPLETE";
		public const string ANIM_ZONE_DESTROY_BOSS = "ANIM_ZONE_DESTROY_BOSS";
		public const string ANIM_ZONE_DESTROY_NEST = "ANIM_ZONE_DESTROY_NEST";
		public const string ANIM_ZONE_SECURED = "ANIM_ZONE_SECURED";
		/// <summary>
		/// Close and open ids are separate clips; sharing one sound between them needs the same
		/// clip loaded under each id.
		/// </summary>
		public const string CLOSE_COM_ROOM = "CLOSE_COM_ROOM";
		public const string CLOSE_FIGHT = "CLOSE_FIGHT";
		public const string CLOSE_PANEL_DEFAULT = "CLOSE_PANEL_DEFAULT";
		public const string CLOSE_POPUP_DEFAULT = "CLOSE_POPUP_DEFAULT";
		/// <summary>
		/// Each numbered loop is its own id and clip, so each needs its own loadSound call to be
		/// playable.
		/// </summary>
		public const string DEFAULT_THEME_LOOP_1 = "DEFAULT_THEME_LOOP_1";
		public const string DEFAULT_THEME_LOOP_2 = "DEFAULT_THEME_LOOP_2";
		public const string DEFAULT_THEME_LOOP_3 = "DEFAULT_THEME_LOOP_3";
		public const string FIGHT_LOOP = "FIGHT_LOOP";
		/// <summary>
		/// Each ON and OFF pair is two clips; loading them with different groups sends them to
		/// different audio sources.
		/// </summary>
		public const string HARVEST_CC1_OFF = "HARVEST_CC1_OFF";
		public const string HARVEST_CC1_ON = "HARVEST_CC1_ON";
		public const string HARVEST_CC2_OFF = "HARVEST_CC2_OFF";
		public const string HARVEST_CC2_ON = "HARVEST_CC2_ON";
		public const string HARVEST_CC3_OFF = "HARVEST_CC3_OFF";
		public const string HARVEST_CC3_ON = "HARVEST_CC3_ON";
		public const string HARVEST_IP_ON = "HARVEST_IP_ON";
		public const string HARVEST_SC_ON = "HARVEST_SC_ON";
		public const string HARVEST_TC_OFF = "HARVEST_TC_OFF";
		public const string HARVEST_TC_ON = "HARVEST_TC_ON";
		public const string HARVEST_XP_ON = "HARVEST_XP_ON";
		/// <summary>
		/// The value keeps this spelling, and the clip under the folder must carry the same name.
		/// </summary>
		public const string OPENNING_JINGLE = "OPENNING_JINGLE";
		public const string OPEN_COM_ROOM = "OPEN_COM_ROOM";
		public const string OPEN_FIGHT = "OPEN_FIGHT";
		public const string OPEN_HQ = "OPEN_HQ";
		public const string OPEN_MAP = "OPEN_MAP";
		public const string OPEN_PANEL_DEFAULT = "OPEN_PANEL_DEFAULT";
		public const string OPEN_POPUP_DEFAULT = "OPEN_POPUP_DEFAULT";
		public const string OPEN_POPUP_FIGHT_DEFEAT = "OPEN_POPUP_FIGHT_DEFEAT";
		public const string OPEN_POPUP_FIGHT_VICTORY = "OPEN_POPUP_FIGHT_VICTORY";
		public const string OPEN_TROOP = "OPEN_TROOP";
		public const string SCREENS = "SCREENS";
		/// <summary>
		/// The ten numbered ids run from 0 to 9, one clip each; an id added past 9 needs its own
		/// constant and clip.
		/// </summary>
		public const string SPECIAL_FX_0 = "SPECIAL_FX_0";
		public const string SPECIAL_FX_1 = "SPECIAL_FX_1";
		public const string SPECIAL_FX_2 = "SPECIAL_FX_2";
		public const string SPECIAL_FX_3 = "SPECIAL_FX_3";
		public const string SPECIAL_FX_4 = "SPECIAL_FX_4";
		public const string SPECIAL_FX_5 = "SPECIAL_FX_5";
		public const string SPECIAL_FX_6 = "SPECIAL_FX_6";
		public const string SPECIAL_FX_7 = "SPECIAL_FX_7";
		public const string SPECIAL_FX_8 = "SPECIAL_FX_8";
		public const string SPECIAL_FX_9 = "SPECIAL_FX_9";
		public const string TAP_BUTTON_COLLECT = "TAP_BUTTON_COLLECT";
		public const string TAP_BUTTON_DEFAULT = "TAP_BUTTON_DEFAULT";
		public const string TAP_ZONE_BOSS = "TAP_ZONE_BOSS";
		public const string TAP_ZONE_DEFAULT = "TAP_ZONE_DEFAULT";
		public const string TAP_ZONE_NEST = "TAP_ZONE_NEST";
		/// <summary>
		/// Adding an id after this one needs a matching clip under the folder before it can load.
		/// </summary>
		public const string WARNING_MODE = "WARNING_MODE";
	}
}
