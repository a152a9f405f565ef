/*
 * TerritoryLifebar scales a UI sprite's width to a health fraction. It also switches between
 * yellow, orange and red sprites by threshold, and can destroy its own GameObject. TroopToIcon
 * maps each troop type to its sprite name, for either the versus icon or the portrait. For bosses
 * it appends a level index, and for any other type it returns the caller's fallback.
 */
using UnityEngine;

namespace SOLDERA.Map
{
	public class TerritoryLifebar : MonoBehaviour {

		public UISprite bar;
		/// <summary>
		/// Starts as the high sprite, so the first call at high health does not reassign the
		/// sprite.
		/// </summary>
		private string currentSpritename = LIFE_HIGH;

		public void SetBar(float percent)
		{
			if(bar == null)
			{
				Debug.LogWarning("Bar parameter is null: cannot set lifebar");
				return;
			}

			// 216 is the width at full health. Example: 0.7 gives (int)151.2 = 151. Nothing is
			// clamped, so values outside 0 to 1 go straight into the width.
			bar.width = (int)(216 * percent);
			
			string nextSpriteName;
			// Thresholds are strict: exactly 0.66 gives orange and exactly 0.33 gives red.
			if(percent > 0.66f){
				nextSpriteName = LIFE_HIGH;
			} else if(percent > 0.33f){
				nextSpriteName = LIFE_MEDIUM;
			} else {
				nextSpriteName = LIFE_LOW;
			}
			
			// Assigns the sprite only when its color band changes.
			if(nextSpriteName == currentSpritename) return;
			
			bar.spriteName = nextSpriteName;
			currentSpritename = nextSpriteName;
		}
		
		public void Destroy()
		{
			// Destroys the whole GameObject, not just this component. The null check uses Unity's
			// overloaded comparison for destroyed objects.
			if(gameObject != null) Destroy(gameObject);
		}

		private const string LIFE_HIGH = "lifebar_map_content_yellow";
		private const string LIFE_MEDIUM = "lifebar_map_content_orange";
		private const string LIFE_LOW = "lifebar_map_content_red";	
	}

	public class TroopToIcon
	{
		public const string SpriteName_Versus_Blacksmith = "troop_versus_blacksmith_0";
		public const string SpriteName_Versus_Engineer   = "troop_versus_engineer_0";
		public const string SpriteName_Versus_Hunter     = "troop_versus_hunter_0";
		public const string SpriteName_Versus_LumberJack = "troop_versus_lumberjack_0";
		public const string SpriteName_Versus_Soldier    = "troop_versus_soldier_0";

		public const string SpriteName_Versus_Zombie_Type_1 = "zombie_versus_medium";
		public const string SpriteName_Versus_Zombie_Type_2 = "zombie_versus_light";
		public const string SpriteName_Versus_Zombie_Type_3 = "zombie_versus_heavy";
		public const string SpriteName_Versus_Zombie_Type_4 = "zombie_versus_04";
		public const string SpriteName_Versus_Zombie_Type_5 = "zombie_versus_05";
		public const string SpriteName_Versus_Zombie_Type_6 = "zombie_versus_06";
		public const string SpriteName_Versus_ZombieBossPrefix = "icon_boss_"; //icon_boss_0 
		public const string SpriteName_Versus_Default        = "troop_versus_empty";

		public const string SpriteName_Portrait_Blacksmith = "troop_portrait_blacksmith_0";
		public const string SpriteName_Portrait_Engineer   = "troop_portrait_engineer_0";
		public const string SpriteName_Portrait_Hunter     = "troop_portrait_hunter_0";
		public const string SpriteName_Portrait_LumberJack = "troop_portrait_lumberjack_0";
		public const string SpriteName_Portrait_Soldier    = "troop_portrait_soldier_0";

		public const string SpriteName_Portrait_Zombie_Type_1 = "zombie_portrait_medium";
		public const string SpriteName_Portrait_Zombie_Type_2 = "zombie_portrait_light";
		public const string SpriteName_Portrait_Zombie_Type_3 = "zombie_portrait_heavy";
		public const string SpriteName_Portrait_Zombie_Type_4 = "zombie_4_0_portrait";
		public const string SpriteName_Portrait_Zombie_Type_5 = "zombie_5_0_portrait";
		public const string SpriteName_Portrait_Zombie_Type_6 = "zombie_6_0_portrait";
		public const string SpriteName_Portrait_ZombieBossPrefix = "icon_boss_"; //icon_boss_0 
		public const string SpriteName_Portrait_Default          = "troop_portrait_empty";


		/// <summary>
		/// Example: a boss at level index 2 gives "icon_boss_2". Unlisted types return defaultType,
		/// not SpriteName_Versus_Default.
		/// </summary>
		public static string GetVersusIcon(Troops.TroopType type, string defaultType, int bossLevelIndex = 0)
		{
			switch(type)
			{
			case Troops.TroopType.BLACKSMITH:
				return SpriteName_Versus_Blacksmith;
			case Troops.TroopType.ENGINEER:
				return SpriteName_Versus_Engineer;
			case Troops.TroopType.HUNTER:
				return SpriteName_Versus_Hunter;
			case Troops.TroopType.LUMBERJACK:
				return SpriteName_Versus_LumberJack;
			case Troops.TroopType.SOLDIER:
				return SpriteName_Versus_Soldier;
			case Troops.TroopType.ZOMBIE_TYPE_1:
				return SpriteName_Versus_Zombie_Type_1;
			case Troops.TroopType.ZOMBIE_TYPE_2:
				return SpriteName_Versus_Zombie_Type_2;
			case Troops.TroopType.ZOMBIE_TYPE_3:
				return SpriteName_Versus_Zombie_Type_3;
			case Troops.TroopType.ZOMBIE_TYPE_4:
				return SpriteName_Versus_Zombie_Type_4;
			case Troops.TroopType.ZOMBIE_TYPE_5:
				return SpriteName_Versus_Zombie_Type_5;
			case Troops.TroopType.ZOMBIE_TYPE_6:
				return SpriteName_Versus_Zombie_Type_6;
			case Troops.TroopType.ZOMBIE_TYPE_BOSS:
				return SpriteName_Versus_ZombieBossPrefix + bossLevelIndex;
			default:
				return defaultType;
			}
		}

		/// <summary>
		/// Same mapping as GetVersusIcon, but with portrait sprite names; bosses share the
		/// "icon_boss_" prefix.
		/// </summary>
		public static string GetPortraitIcon(Troops.TroopType type, string defaultType, int bossLevelIndex = 0)
		{
			switch(type)
			{
			case Troops.TroopType.BLACKSMITH:
				return SpriteName_Portrait_Blacksmith;
			case Troops.TroopType.ENGINEER:
				return SpriteName_Portrait_Engineer;
			case Troops.TroopType.HUNTER:
				return SpriteName_Portrait_Hunter;
			case Troops.TroopType.LUMBERJACK:
				return SpriteName_Portrait_LumberJack;
			case Troops.TroopType.SOLDIER:
				return SpriteName_Portrait_Soldier;
			case Troops.TroopType.ZOMBIE_TYPE_1:
				return SpriteName_Portrait_Zombie_Type_1;
			case Troops.TroopType.ZOMBIE_TYPE_2:
				return SpriteName_Portrait_Zombie_Type_2;
			case Troops.TroopType.ZOMBIE_TYPE_3:
				return SpriteName_Portrait_Zombie_Type_3;
			case Troops.TroopType.ZOMBIE_TYPE_4:
				return SpriteName_Portrait_Zombie_Type_4;
			case Troops.TroopType.ZOMBIE_TYPE_5:
				return SpriteName_Portrait_Zombie_Type_5;
			case Troops.TroopType.ZOMBIE_TYPE_6:
				return SpriteName_Portrait_Zombie_Type_6;
			case Troops.TroopType.ZOMBIE_TYPE_BOSS:
				return SpriteName_Portrait_ZombieBossPrefix + bossLevelIndex;
			default:
				return defaultType;
			}
		}
	}
}
