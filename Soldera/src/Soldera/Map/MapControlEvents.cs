/*
 * Holds the event name strings used for map notifications, plus a zombie-kill animation delay.
 */
using UnityEngine;

namespace SOLDERA.Map
{
	public class MapControlEvents
	{
		public static readonly string EVENT_MapDidLoad				= "EVENT_MapDidLoad";
		public static readonly string EVENT_TerritoryBoundsChanged	= "EVENT_TerritoryBoundsChanged";
		public static readonly string EVENT_HasReceivedTerritories   = "EVENT_HasReceivedTerritories";
		public static readonly string EVENT_HasReceivedVehicles      = "EVENT_HasReceivedVehicles";
		public static readonly string EVENT_DidTouchTerritory		= "EVENT_DidTouchTerritory";
		public static readonly string EVENT_DidDismissMapUI			= "EVENT_DidDismissMapUI";
	}
	public static class MapControlConstants
	{
		public static readonly float KILL_ZOMBIE_ANIM_DELAY_DEFAULT = 1.5f;
		/// <summary>
		/// Mutable copy of the default delay, so code can change it and later restore it from
		/// KILL_ZOMBIE_ANIM_DELAY_DEFAULT.
		/// </summary>
		public static float KILL_ZOMBIE_ANIM_DELAY = KILL_ZOMBIE_ANIM_DELAY_DEFAULT;
	}
}
