/*
 * Maps a hostile territory, with its id, attack count, enemy and difficulty, to and from its DTO.
 * The enemy goes through Troops.Enemy's own FromDto and ToDto.
 */
using Com.NordeVo;
using Com.NordeVo.Calls.Dto;

namespace Users
{
	public class UserDataTerritoryHostile
	{
        public long		TerritoryId;
		public int		AttacksCount;
		public Troops.Enemy Enemy;
		public int							Difficulty;

        /// <summary>
        /// Returns null for a null DTO, so callers such as UserDataTerritories and
        /// UserDataTerritoryScouted must test for null before reading fields.
        /// </summary>
        public static UserDataTerritoryHostile FromDto(UserTerritoryHostile dto)
		{
			if (dto == null)
			{
				return null;
			}

			return new UserDataTerritoryHostile()
			{
                TerritoryId = dto.territory_id,
                AttacksCount = dto.attacks_count,
                Enemy = Troops.Enemy.FromDto(dto.enemy),
                Difficulty = dto.difficulty
			};
		}

        public UserTerritoryHostile ToDto()
		{
			UserTerritoryHostile utHostile = new UserTerritoryHostile();
			utHostile.territory_id = TerritoryId;
			utHostile.attacks_count = AttacksCount;
			// A missing Enemy becomes a null enemy in the DTO.
			utHostile.enemy = (Enemy == null ? null : Enemy.ToDto());
			utHostile.difficulty = Difficulty;
			return utHostile;
		}
	}
}
