/*
 * Data for one vehicle level: building and per-type vehicle caps, XP gain, level and sale prices,
 * and whether a next level exists. It also covers currency production per hour, stock cap, collect
 * prompt threshold, description, and troop slot and count limits.
 */
namespace HQ
{
	using System.Collections.Generic;
	
	public interface IVehicleLevelData
	{
		int BuildingsMaxCount { get; }

		int XpGains { get; }

		int GetVehiclesMaxCount(VehicleType vehicleType);

		Dictionary<VehicleType, int>  VehiclesMaxCounts { get; }

		int LevelIndex { get; }

		Level.LevelDataPrice LevelPrice { get; }

		IList<Level.LevelDataPrice>  SalePrices { get; }

		bool HasNextLevel { get; }

		// STOCK and PROD
		bool IsCurrenciesProducer { get; }

		Shop.Transaction ProductionPerHour { get; }

		Shop.Transaction MaxCurrenciesStock { get; }

		int PromptCollectThreshold { get; }

		Com.NordeVo.Utility.Description Description { get; }

		bool IsConstrainingVehiclesMaxCounts { get; }

		VehicleType VehicleType { get; }

		int UnlockedTroopsSlotsCount { get; }
		int TroopsMaxCount { get; }
	}
}
