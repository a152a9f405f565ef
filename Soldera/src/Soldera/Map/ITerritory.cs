/*
 * One map territory: coordinate, sector and territory ids, selection and protection flags, and
 * distance invalidation, combined with map data, tasks, territory state and purchasing.
 */
using Com.NordeVo.Core.Event;
using System;
using Utils = SOLDERA.Map.Utils;
using SOLDERA.Timer;
using Troops;
using Fight;
using HQ;
using Shop;

namespace SOLDERA.Map
{
	public interface ITerritory : IDisposable, IEventDispatcher, IMapData, ITasksProvider, ITerritoryState, IPurchasable
	{
		Utils.ITileCoordQr TerritoryCoord { get; }
		long SectorId { get; }
		long TerritoryId { get; }
		bool IsSelected { get; }

		bool IsProtected { get; }

		void InvalidateDistance();
	}
}
