/*
 * Mutable territory access: selection with a selection type, and lookup by id, by q and r, or by
 * TileCoordQr, each with forceNew defaulting to false. It also has write-only vehicle lists, troop
 * placement, remarkable territories and a zone refresh.
 */
using Shop;
using Utils = SOLDERA.Map.Utils;
using Troops;
using HQ;
using SOLDERA.Map.Sprite;
using Fight;
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using System;

namespace SOLDERA.Map
{
	public interface ITerritoriesManager : IDisposable, IEventDispatcher, ITerritoriesProvider
	{
		void SetSelectedTerritory( long territoryID, TerritorySelectionType selectionType );

		Territory GetTerritoryMutable( long id, bool forceNew = false );
		Territory GetTerritoryMutable( int q, int r, bool forceNew = false );
		Territory GetTerritoryMutable( Utils.TileCoordQr coord, bool forceNew = false );

		List<VehicleOwned> ScoutVehicles { set; }
		List<VehicleOwned> TransportVehicles { set; }

		/// <summary>
		/// The territory defaults to null and the timestamp to -1, so callers may pass only the
		/// army.
		/// </summary>
		bool SetTroopsOnTerritory( TroopArmy army, Territory territory = null, long timestamp = -1 );

		IEnumerator<Territory> RemarquableTerritoriesMutable { get; }

		void RefreshAllZones();
	}
}
