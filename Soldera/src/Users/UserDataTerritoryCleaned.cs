/*
 * Copies a cleaned territory's id and base influence points to and from its DTO; FromDto returns
 * null for a null DTO, and ToDto builds a new DTO on each call.
 */
using Com.NordeVo.Calls.Dto;

namespace Users
{
	public class UserDataTerritoryCleaned
	{
		public long TerritoryId;
		public int InfluencePointsBase;

		public static UserDataTerritoryCleaned FromDto(UserTerritoryCleaned dto)
		{
			if (dto == null)
			{
				return null;
			}

			return new UserDataTerritoryCleaned()
			{
				TerritoryId = dto.territory_id,
				InfluencePointsBase = dto.influence_points_base
			};
		}

		public UserTerritoryCleaned ToDto()
		{
			UserTerritoryCleaned utCleaned = new UserTerritoryCleaned();
			utCleaned.territory_id = TerritoryId;
			utCleaned.influence_points_base = InfluencePointsBase;
			return utCleaned;
		}
	}
}
