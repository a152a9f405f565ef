/*
 * A shop vehicle with ownership counts: how many are owned, the cap, and whether the cap is
 * reached or locks the purchase.
 */
namespace HQ
{
   	using System;
    using Level;
    using SOLDERA.Primitive;
    using Shop;
    using Conversion;
    using Com.NordeVo.Localization;
    using Com.NordeVo.Utility;
    using Troops;
    using Com.NordeVo.Core.Event;

	public interface IVehicleForSale : IDisposable, IEventDispatcher, IVehicleData, IVehicleLevelData, IVehicle, IVehicleLevel, Shop.IPurchasable
	{
		bool IsMaxCountReached { get; }
		
		int CurrentOwnedCount { get; }
		int MaxOwnedCount { get; }

		bool IsLockedBecauseOfMaxCountReached { get; }
	}
}
