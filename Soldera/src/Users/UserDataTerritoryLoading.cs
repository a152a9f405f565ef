/*
 * Maps a territory in its loading state to and from its DTO. It carries the id, the state it will
 * move to and the flag telling the server to check the territory's state.
 */
using Com.NordeVo.Calls.Dto;
using SOLDERA.Map;

namespace Users
{
	public class UserDataTerritoryLoading
	{
        public long					TerritoryId;
		public TerritoryStateType	NextTerritoryStateType;
		public bool					ServerShouldCheckTerritoryState;

		public static UserDataTerritoryLoading FromDto(UserTerritoryLoading dto)
		{
			if (dto == null)
			{
				return null;
			}

			return new UserDataTerritoryLoading()
			{
                TerritoryId = dto.territory_id,
				NextTerritoryStateType = SOLDERA.Map.TerritoryStateTypeUtility.FromDtoNext(dto.next_state_type),
				ServerShouldCheckTerritoryState = dto.should_check_territory_state
			};
		}

		public UserTerritoryLoading ToDto()
		{
			UserTerritoryLoading utLoading = new UserTerritoryLoading();
            utLoading.territory_id = TerritoryId;
            utLoading.next_state_type = SOLDERA.Map.TerritoryStateTypeUtility.ToDtoNext(NextTerritoryStateType);
            utLoading.should_check_territory_state = ServerShouldCheckTerritoryState;
			return utLoading;
		}
	}
}
