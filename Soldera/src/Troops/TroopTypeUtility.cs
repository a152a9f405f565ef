/*
 * Maps troop types both ways between the game enum and the DTO TroopType, one case per type. The
 * zombie tiers are named ZOMBIE_TYPE_n in the game and ZOMBIE_LEVEL_n in the DTO, with the same n
 * on both sides. The boss keeps the same name in both enums. The two directions differ only for
 * unlisted values, which each side sends to its own default.
 */
using DtoTroopType = Com.NordeVo.Calls.Dto.TroopType;

namespace Troops
{
	public static class TroopTypeUtility
	{
		public static DtoTroopType ToDto(TroopType type)
		{
			switch (type)
			{
			case TroopType.SOLDIER:
				return DtoTroopType.SOLDIER;
			case TroopType.HUNTER:
				return DtoTroopType.HUNTER;
			case TroopType.LUMBERJACK:
				return DtoTroopType.LUMBERJACK;
			case TroopType.BLACKSMITH:
				return DtoTroopType.BLACKSMITH;
			case TroopType.ENGINEER:
				return DtoTroopType.ENGINEER;
			// The boss is a troop type in its own right, separate from the numbered tiers.
			case TroopType.ZOMBIE_TYPE_BOSS:
				return DtoTroopType.ZOMBIE_TYPE_BOSS;
			case TroopType.ZOMBIE_TYPE_1:
				return DtoTroopType.ZOMBIE_LEVEL_1;
			case TroopType.ZOMBIE_TYPE_2:
				return DtoTroopType.ZOMBIE_LEVEL_2;
			case TroopType.ZOMBIE_TYPE_3:
				return DtoTroopType.ZOMBIE_LEVEL_3;
			case TroopType.ZOMBIE_TYPE_4:
				return DtoTroopType.ZOMBIE_LEVEL_4;
			case TroopType.ZOMBIE_TYPE_5:
				return DtoTroopType.ZOMBIE_LEVEL_5;
			case TroopType.ZOMBIE_TYPE_6:
				return DtoTroopType.ZOMBIE_LEVEL_6;
			// An unlisted type is sent as SOLDIER, NONE included, so ToDto then FromDto turns NONE
			// into SOLDIER.
			default:
				return DtoTroopType.SOLDIER;
			}
		}
		
		public static TroopType FromDto(DtoTroopType dto)
		{
			switch (dto)
			{
			case DtoTroopType.SOLDIER:
				return TroopType.SOLDIER;
			case DtoTroopType.HUNTER:
				return TroopType.HUNTER;
			case DtoTroopType.LUMBERJACK:
				return TroopType.LUMBERJACK;
			case DtoTroopType.BLACKSMITH:
				return TroopType.BLACKSMITH;
			case DtoTroopType.ENGINEER:
				return TroopType.ENGINEER;
			case DtoTroopType.ZOMBIE_LEVEL_1:
				return TroopType.ZOMBIE_TYPE_1;
			case DtoTroopType.ZOMBIE_LEVEL_2:
				return TroopType.ZOMBIE_TYPE_2;
			case DtoTroopType.ZOMBIE_LEVEL_3:
				return TroopType.ZOMBIE_TYPE_3;
			case DtoTroopType.ZOMBIE_LEVEL_4:
				return TroopType.ZOMBIE_TYPE_4;
			case DtoTroopType.ZOMBIE_LEVEL_5:
				return TroopType.ZOMBIE_TYPE_5;
			case DtoTroopType.ZOMBIE_LEVEL_6:
				return TroopType.ZOMBIE_TYPE_6;
			case DtoTroopType.ZOMBIE_TYPE_BOSS:
				return TroopType.ZOMBIE_TYPE_BOSS;
			// Unknown DTO values become NONE rather than any real troop.
			default:
				return TroopType.NONE;
			}
		}
	}
}
