using Com.NordeVo.Calls.Dto;
using Shop;
using UnityEngine;

namespace Users
{
	/// <summary>
	/// Maps a vehicle trip between the client model and the server message, with the source
	/// territory and its price.
	/// </summary>
	public class UserDataVehicleComing
	{
		public long TerritoryIdFrom;
		public Transaction TravelPrice;
		
		public UserDataVehicleComing()
		{
		}
		
		public static UserDataVehicleComing FromDto(UserVehicleComing dto)
		{
			if (null == dto)
			{
				return null;
			}
			return new UserDataVehicleComing()
				{
					TerritoryIdFrom = dto.territory_id_from,
					TravelPrice = Transaction.FromDto(dto.travel_price)
				};
		}
		
		/// <summary>
		/// Leaves travel_price null if TravelPrice is null; FromDto leaves it null whenever the
		/// DTO has no travel price.
		/// </summary>
		public UserVehicleComing ToDto()
		{
			return new UserVehicleComing()
				{
					territory_id_from = TerritoryIdFrom,
					travel_price = null == TravelPrice ? null : TravelPrice.ToDto()
				};
		}
	}
}
