/*
 * Holds analytics counters and events in a mutable form and converts them from and to the server's
 * UserAnalyticsData DTO.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
namespace Users
{

	/// <summary>
	/// This class is used to synchronze analytics data with the server.
	/// </summary>
	public class UserDataAnalytics
	{

		private UserAnalyticsData _dto;
		public List<AnalyticsEvent> Events;
		public long LastCallDate;
		public long LastBuildingOrVehicleUpgradeOrConstructionDate;
		public long LastRvUpgradeDate;
		public int VehiclesUpgradesCount;
		public UserDataAnalytics()
		{
		}

		/// <summary>
		/// A null dto yields an object with zero dates and counts and null Events.
		/// </summary>
		public static UserDataAnalytics FromDto(UserAnalyticsData dto)
		{
			UserDataAnalytics uda = new UserDataAnalytics();
			if(dto == null)
				return uda;
			uda.LastCallDate = dto.last_call_date;
			// The events list is shared by reference with the DTO, not copied.
			uda.Events = dto.events;
			uda.LastBuildingOrVehicleUpgradeOrConstructionDate = dto.last_building_or_vehicle_upgrade_or_construction_date;
			uda.LastRvUpgradeDate = dto.last_rv_upgrade_date;
			uda.VehiclesUpgradesCount = dto.vehicles_upgrades_count;
			return uda;
		}

		public UserAnalyticsData ToDto()
		{
			// One DTO is created on the first call and then overwritten and returned on every
			// later call.
			if(_dto == null)
				_dto = new UserAnalyticsData();
			_dto.last_call_date = LastCallDate;
			_dto.events = Events;
			_dto.last_building_or_vehicle_upgrade_or_construction_date = LastBuildingOrVehicleUpgradeOrConstructionDate;
			_dto.last_rv_upgrade_date = LastRvUpgradeDate;
			_dto.vehicles_upgrades_count = VehiclesUpgradesCount;
			return _dto;
		}

	}
}
