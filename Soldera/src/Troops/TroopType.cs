using System;

namespace Troops
{
	/// <summary>
	/// Enum for Troops Categories
	/// </summary>
	public enum TroopType
	{
		/// <summary>
		/// NONE is value 0. Player troops and zombie kinds share this enum, so keep the ranges
		/// grouped when adding members.
		/// </summary>
		NONE, 

		SOLDIER, 
		HUNTER, 
		LUMBERJACK, 
		BLACKSMITH, 
		ENGINEER,

		/// <summary>
		/// The ZOMBIE_TYPE_* values are the keys used by IZombieDataProvider.
		/// </summary>
		ZOMBIE_TYPE_1, 
		ZOMBIE_TYPE_2, 
		ZOMBIE_TYPE_3, 
		ZOMBIE_TYPE_4, 
		ZOMBIE_TYPE_5, 
		ZOMBIE_TYPE_6,

		ZOMBIE_TYPE_BOSS
	}
}
