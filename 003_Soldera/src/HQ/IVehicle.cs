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
	/// A vehicle that can be placed on the HQ grid.
	/// </summary>
	public interface IVehicle : IDisposable, IEventDispatcher, IVehicleData, IVehicleLevelData, IVehicleLevel, Shop.IPurchasable
	{
		/// <summary>
		/// The grid position as a column and row index.
		/// </summary>
		SOLDERA.Primitive.Index GridCoord { get; set; }

		void SetGridCoord(int columnIdx, int rowIdx);


		/// <summary>
		/// Tells whether this vehicle can be moved on the grid.
		/// </summary>
		bool IsMovableOnGrid { get; }
	}
}
