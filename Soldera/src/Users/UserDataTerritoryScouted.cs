/*
 * Maps a territory whose scouting is finished to and from its DTO. It carries the reward
 * transaction, the difficulty, the reward influence points and an optional hostile state that
 * follows. FromDto returns null for a null DTO.
 */
using Com.NordeVo.Calls.Dto;
using SOLDERA.Map;
using Shop;

namespace Users
{
	public class UserDataTerritoryScouted
	{
        public long						TerritoryId;
		public Transaction				Reward;
		public int						Difficulty;
		public UserDataTerritoryHostile	NextStateHostile;
		public int						RewardInfluencePoints;

		public static UserDataTerritoryScouted FromDto(UserTerritoryScouted dto)
		{
			if (dto == null)
			{
				return null;
			}

			UserDataTerritoryScouted udScouted = new UserDataTerritoryScouted();
			udScouted.TerritoryId = dto.territory_id;
			udScouted.Reward = Shop.Transaction.FromDto(dto.rewards);
			udScouted.Difficulty = dto.difficulty;
			// NextStateHostile stays null when the DTO has no next hostile state.
			// UserDataTerritories relies on that null when it looks for a boss.
			if (dto.next_state_hostile != null) udScouted.NextStateHostile = UserDataTerritoryHostile.FromDto(dto.next_state_hostile);
			udScouted.RewardInfluencePoints = dto.reward_influence_points;

			return udScouted;
		}

		public UserTerritoryScouted ToDto()
		{
            UserTerritoryScouted utScouted = new UserTerritoryScouted();
			utScouted.territory_id = this.TerritoryId;
			utScouted.difficulty = this.Difficulty;
			// Reward is dereferenced directly, so it must be non-null when ToDto is called.
			utScouted.rewards = this.Reward.ToDto();
			// next_state_hostile is written only when a hostile state is present.
			if (this.NextStateHostile != null) utScouted.next_state_hostile = this.NextStateHostile.ToDto();
			utScouted.reward_influence_points = this.RewardInfluencePoints;
			return utScouted;
		}
	}
}
