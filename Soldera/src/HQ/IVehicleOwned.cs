/*
 * A vehicle the user owns, adding state to the sale data: a viewed flag, construction with an
 * acceleration price and countdown, and travel with its own countdown. It also tracks production
 * waiting to be collected, current, next and active levels, caps unlocked at the next level, and
 * its troop army.
 */
namespace HQ
{
	using System;
    using Level;
    using SOLDERA.Primitive;
    using Shop;
    using System.Collections.Generic;
    using Conversion;
    using Com.NordeVo.Localization;
    using Com.NordeVo.Utility;
    using Troops;
    using Com.NordeVo.Core.Event;
    using SOLDERA.Timer;
    using UI;

	public interface IVehicleOwned : IDisposable, IEventDispatcher, IVehicleData, IVehicleLevelData, IVehicle, IVehicleLevel, IVehicleForSale, Shop.IPurchasable, IUpgradableType
	{
		bool IsViewed { get; }

		/// <summary>
		/// The price is a TransactionItem, not a full Transaction.
		/// </summary>
		TransactionItem AccelerationPrice { get; }

		bool IsUnderConstruction { get; }

		int RemainingTimeInSeconds { get; }

		SOLDERA.Timer.Countdown Countdown { get; }


		//=================
		// TRAVEL  

		bool IsTravelling { get; }
		int RemainingTravelTimeInSeconds { get; }
		SOLDERA.Timer.Countdown TravelCountdown { get; }

		//==============
		//    PRODUCTION
		int ProductionValueToCollect { get; }//What is produced
		bool ProductionValueToCollectShouldBePrompted { get; }//Is it to be collected next session

		bool CanCollect { get; }

		IVehicleLevel Level { get; }
		IVehicleLevel NextLevel { get; }

		Dictionary<VehicleType, int> MaxCountsUnlocksInNextLevel { get; }

		IVehicleLevel ActiveLevel { get; }

		Troops.ITroopArmy Army { get; }
	}
}
