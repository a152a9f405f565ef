/*
 * Maps a territory being scouted, with its travel start time, duration in seconds and vehicle, to
 * and from its DTO. FromDto returns null for a null DTO.
 */
using Com.NordeVo.Calls.Dto;

namespace Users
{
	public class UserDataTerritoryScouting
	{
        public long				TerritoryId;
		public long				TravelStartTime;
		public int				TravelDurationSeconds;
		public UserDataVehicleComing			VehicleComing;

		public static UserDataTerritoryScouting FromDto(UserTerritoryScouting dto)
		{
			if (dto == null)
			{
				return null;
			}

			return new UserDataTerritoryScouting()
			{
                TerritoryId = dto.territory_id,
				TravelStartTime = dto.travel_start_timestamp,
				TravelDurationSeconds = dto.travel_duration_sec,
				VehicleComing = UserDataVehicleComing.FromDto(dto.vehicle)
			};
		}

		public UserTerritoryScouting ToDto()
		{
			UserTerritoryScouting utScouting = new UserTerritoryScouting();
			utScouting.territory_id = TerritoryId;
			utScouting.travel_duration_sec = TravelDurationSeconds;
			utScouting.travel_start_timestamp = TravelStartTime;
			// VehicleComing must be set, since it is dereferenced with no null check.
			utScouting.vehicle = VehicleComing.ToDto();
			return utScouting;
		}
	}
}
