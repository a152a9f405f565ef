/*
 * Converts enemy kinds both ways between the game's Troops.EnemyType and the DTO EnemyType used in
 * calls.
 */
using Com.NordeVo.Calls.Dto;
using Fight;

namespace Troops
{
	public static class EnnemyTypeUtility
	{
		public static global::Com.NordeVo.Calls.Dto.EnemyType ToDto(Troops.EnemyType type)
		{
			switch (type)
			{
			case Troops.EnemyType.ZOMBIE_BOSS:
				return global::Com.NordeVo.Calls.Dto.EnemyType.ZOMBIE_BOSS;
			case Troops.EnemyType.ZOMBIE_NEST:
				return global::Com.NordeVo.Calls.Dto.EnemyType.ZOMBIE_NEST;
			// Any type other than the two zombie specials becomes ZOMBIES on the wire, NONE
			// included, so ToDto then FromDto turns NONE into ZOMBIES.
			default:
				return global::Com.NordeVo.Calls.Dto.EnemyType.ZOMBIES;
			}
		}

		public static Troops.EnemyType FromDto(global::Com.NordeVo.Calls.Dto.EnemyType dto)
		{
			switch (dto)
			{
			case global::Com.NordeVo.Calls.Dto.EnemyType.ZOMBIES:
				return Troops.EnemyType.ZOMBIES;
			case global::Com.NordeVo.Calls.Dto.EnemyType.ZOMBIE_NEST:
				return Troops.EnemyType.ZOMBIE_NEST;
			case global::Com.NordeVo.Calls.Dto.EnemyType.ZOMBIE_BOSS:
				return Troops.EnemyType.ZOMBIE_BOSS;
			// DTO values not listed here come back as NONE.
			default:
				return Troops.EnemyType.NONE;
			}
		}
	}
}
