/*
 * Maps the outcome of an attack on a hostile territory to and from its DTO. The outcome covers the
 * enemy, the fight, the reward transaction, the influence points earned and the difficulty.
 * FromDto returns null for a null DTO.
 */
using Com.NordeVo;
using Com.NordeVo.Calls.Dto;
using Fight;

namespace Users
{
	public class UserDataTerritoryHostileAttackResult
	{
		public long							TerritoryId;
		public Troops.Enemy						Enemy;
		public FightLogic					Fight;
		public Shop.Transaction				Reward;
		public int							RewardInfluencePoints;
		public int							Difficulty;

		public static UserDataTerritoryHostileAttackResult FromDto(UserTerritoryHostileAttackResult dto)
		{
			if (dto == null)
			{
				return null;
			}

			return new UserDataTerritoryHostileAttackResult()
			{
				TerritoryId = dto.territory_id,
				Enemy = Troops.Enemy.FromDto(dto.enemy),
				Fight = new FightLogic(FightResult.FromDto(dto.fight)),
				Reward = Shop.Transaction.FromDto(dto.rewards),
				RewardInfluencePoints = dto.influence_points,
				Difficulty = dto.difficulty
			};
		}

		public UserTerritoryHostileAttackResult ToDto()
		{
            UserTerritoryHostileAttackResult utHostileAttack = new UserTerritoryHostileAttackResult();
            utHostileAttack.territory_id = TerritoryId;
            utHostileAttack.enemy = Enemy == null ? null : Enemy.ToDto();
            utHostileAttack.fight = Fight == null ? null : Fight.ToDto();
            utHostileAttack.influence_points = RewardInfluencePoints;
            utHostileAttack.difficulty = Difficulty;
            // A null Reward is replaced on this object by Transaction.ZERO, so ToDto changes the
            // instance and Reward is non-null after the first call.
            if (Reward == null)
            {
                Reward = Shop.Transaction.ZERO;
            }

            utHostileAttack.rewards = Reward.ToDto();
            return utHostileAttack;
		}
	}
}
