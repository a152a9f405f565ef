/*
 * Maps a hostile territory whose enemy troops have arrived to and from its DTO. It carries the id,
 * the enemy, the troop army and the difficulty. FromDto returns null for a null DTO.
 */
using Com.NordeVo;
using Com.NordeVo.Calls.Dto;

namespace Users
{
	public class UserDataTerritoryHostileTroopsArrived
	{
        public long							TerritoryId;
		public Troops.Enemy						Enemy;
		public Troops.TroopArmy				Army;
		public int							Difficulty;

		public static UserDataTerritoryHostileTroopsArrived FromDto(UserTerritoryHostileTroopsArrived dto)
		{
			if (dto == null)
			{
				return null;
			}

			return new UserDataTerritoryHostileTroopsArrived()
			{
                TerritoryId = dto.territory_id,
				Enemy = Troops.Enemy.FromDto(dto.enemy),
				Army = Troops.TroopArmy.FromDto(dto.troops, null),
				Difficulty = dto.difficulty
			};
		}

		public UserTerritoryHostileTroopsArrived ToDto()
		{
			UserTerritoryHostileTroopsArrived utHostileTroopsArrived = new UserTerritoryHostileTroopsArrived();
            utHostileTroopsArrived.territory_id = TerritoryId;
            utHostileTroopsArrived.enemy = Enemy == null ? null : Enemy.ToDto();
            // Army is dereferenced with no null branch, unlike Enemy, so it must be set before
            // ToDto is called.
            utHostileTroopsArrived.troops = Army.ToDto(true);
            utHostileTroopsArrived.difficulty = Difficulty;
            return utHostileTroopsArrived;
		}
	}
}
