/*
 * Maps one currency production entry, with its currency type, produced amount and start time, to
 * and from its DTO. The currency type goes through CurrencyTypeUtility.
 */
using Com.NordeVo.Calls.Dto;
using Shop;
using CurrencyType = Shop.CurrencyType;

namespace Users
{
	public class UserDataTerritoryProduction
	{
		public CurrencyType CurrencyType;
		public double Prod;
		public long StartTimestamp;

		/// <summary>
		/// There is no null check here, so dto must be non-null.
		/// </summary>
		public static UserDataTerritoryProduction FromDto(UserTerritoryProduction dto)
		{
            return new UserDataTerritoryProduction()
            {
                CurrencyType = Shop.CurrencyTypeUtility.FromDto(dto.currency_type),
                Prod = dto.prod,
                StartTimestamp = dto.start_time
            };
        }

        public UserTerritoryProduction ToDto()
        {
            UserTerritoryProduction dto = new UserTerritoryProduction();
            dto.currency_type = Shop.CurrencyTypeUtility.ToDto(CurrencyType);
            dto.prod = Prod;
            dto.start_time = StartTimestamp;
            return dto;
        }
	}
}
