namespace HQ
{
   	using System;
    using Level;
    using SOLDERA.Primitive;
    using Shop;
    using Conversion;
    using Com.NordeVo.Localization;
    using Utility;
    using Exploration;
    using Com.NordeVo.Utility;
    using Reward;
    using Troops;
    using ZombieAttack;
    using Quest;
    using Inventory;
    using Combat;
    using Grid;
    using Core;
    using Game.Dynamics;
    using Config;
    using Game;
    using Com.NordeVo.Util;
    using Inventory.Currency;
    using Com.NordeVo.Core.Event;
    using Utils;

	/// <summary>
	/// A vehicle offered in the shop, with ownership counts.
	/// </summary>
	public interface IVehicleForSale : IDisposable, IEventDispatcher, IVehicleData, IVehicleLevelData, IVehicle, IVehicleLevel, Shop.IPurchasable
	{
		/// <summary>
		/// Max count is reached when CurrentOwnedCount reaches MaxOwnedCount.
		/// </summary>
		bool IsMaxCountReached { get; }
		
		int CurrentOwnedCount { get; }
		int MaxOwnedCount { get; }

		/// <summary>
		/// Tells whether the vehicle is locked only because the max count is reached.
		/// </summary>
		bool IsLockedBecauseOfMaxCountReached { get; }
	}
}
