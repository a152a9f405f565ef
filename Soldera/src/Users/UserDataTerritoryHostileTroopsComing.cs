/*
 * Maps a hostile territory with enemy troops on the way to and from its DTO. It carries the enemy,
 * the vehicle, the travel start time, the duration in seconds and the difficulty. FromDto returns
 * null for a null DTO.
 */
using Com.NordeVo;
using Com.NordeVo.Calls.Dto;

namespace Users
{
	public class UserDataTerritoryHostileTroopsComing
	{
        public long							TerritoryId;
		public Troops.Enemy						Enemy;
		public UserDataVehicleComing		VehicleComing;
		public long							TravelStartTime;
		public int							TravelDurationSeconds;
		public int							Difficulty;

		public static UserDataTerritoryHostileTroopsComing FromDto(UserTerritoryHostileTroopsComing dto)
		{
			if (dto == null)
			{
				return null;
			}

			return new UserDataTerritoryHostileTroopsComing()
			{
                TerritoryId = dto.territory_id,
				Enemy = Troops.Enemy.FromDto(dto.enemy),
				VehicleComing = UserDataVehicleComing.FromDto(dto.vehicle),
				TravelStartTime = dto.travel_start_timestamp,
				TravelDurationSeconds = dto.travel_duration_sec,
				Difficulty = dto.difficulty
			};
		}

		public UserTerritoryHostileTroopsComing ToDto()
		{
			return new UserTerritoryHostileTroopsComing()
			{
                territory_id = TerritoryId,
				enemy = Enemy == null ? null : Enemy.ToDto(),
				vehicle = VehicleComing.ToDto(),
				travel_duration_sec = TravelDurationSeconds,
				travel_start_timestamp = TravelStartTime,
				difficulty = Difficulty
			};
		}
	}
}
