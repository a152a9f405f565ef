/*
 * Maps an owned territory to and from its DTO. It carries the level, the task list, the troop
 * army, the per-currency production entries and the base influence points. ToDto builds a new DTO
 * and leaves null members out.
 */
using Com.NordeVo.Calls.Dto;
using SOLDERA.Map;
using System.Collections.Generic;

namespace Users
{
	public class UserDataTerritoryOwned
	{
        public long				TerritoryId;
		public UserDataLevel	Level;
		public UserDataTasksList		Tasks;
		public Troops.TroopArmy				Troops;
        public List<UserDataTerritoryProduction> Prod;
		public int				InfluencePointsBase;

		public static UserDataTerritoryOwned FromDto(UserTerritoryOwned dto)
		{
			// Unlike most territory wrappers, there is no null check, so dto must be non-null.
			UserDataTerritoryOwned terr = new UserDataTerritoryOwned();

			terr.TerritoryId = dto.territory_id;
			terr.Level = UserDataLevel.FromDto(dto.level);
			// Tasks ends up null when dto.tasks is null, because UserDataTasksList.FromDto returns
			// null for null input.
			terr.Tasks = UserDataTasksList.FromDto(dto.tasks);
			terr.Troops = global::Troops.TroopArmy.FromDto(dto.troops, null);
			terr.InfluencePointsBase = dto.influence_points_base;
            terr.Prod = new List<UserDataTerritoryProduction>();
            // A null production list in the DTO gives an empty Prod list, not null.
            int nCount = dto.prod == null ? 0 : dto.prod.Count;
            for(int i = 0; i < nCount; ++i)
            {
                terr.Prod.Add(UserDataTerritoryProduction.FromDto(dto.prod[i]));
            }

			return terr;
		}

		public UserTerritoryOwned ToDto()
		{
			UserTerritoryOwned terr = new UserTerritoryOwned();
			terr.influence_points_base = this.InfluencePointsBase;

			// Null Level, Tasks and Troops are skipped, leaving those DTO fields at their
			// defaults.
			if (this.Level != null) terr.level = this.Level.ToDto();

            // prod is a new list on every call and is empty when Prod is null.
            terr.prod = new List<UserTerritoryProduction>();
            int nCount = this.Prod == null ? 0 : this.Prod.Count;
            for(int i = 0; i < nCount; ++i)
            {
                terr.prod.Add(this.Prod[i].ToDto());
            }

			if (this.Tasks != null) terr.tasks = this.Tasks.ToDto();

			terr.territory_id = this.TerritoryId;

			if (this.Troops != null) terr.troops = this.Troops.ToDto(true);

			return terr;
		}
	}
}
