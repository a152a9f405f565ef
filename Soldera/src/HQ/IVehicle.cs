/*
 * A vehicle placed on a grid, combining its data, level and purchasable traits with a movability
 * flag and a grid coordinate set whole or by column and row.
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

	public interface IVehicle : IDisposable, IEventDispatcher, IVehicleData, IVehicleLevelData, IVehicleLevel, Shop.IPurchasable
	{
		SOLDERA.Primitive.Index GridCoord { get; set; }

		void SetGridCoord(int columnIdx, int rowIdx);


		bool IsMovableOnGrid { get; }
	}
}
