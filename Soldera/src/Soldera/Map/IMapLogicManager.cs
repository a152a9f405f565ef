/*
 * Combines map logic, the map shop, buildings and territories into one manager contract. It adds a
 * built flag, territory lookup for an owned vehicle, the player's sector ids, a refresh of the
 * player list from faction and nearby enumerators, player selection by id, and scout finalization.
 */
using Com.NordeVo.Core.Event;
using HQ;
using Leaderboard;
using SOLDERA.Map.Sprite;
using SOLDERA.Player;
using Shop;
using System;
using System.Collections;
using System.Collections.Generic;
using Utils = SOLDERA.Map.Utils;

namespace SOLDERA.Map
{
	public interface IMapLogicManager : IDisposable, IEventDispatcher, IMapLogicProvider, IMapShopProvider, IBuildingsManager, IBuildingsProvider, ITerritoriesManager, ITerritoriesProvider
	{
		bool IsBuilt { get; }

		long GetTerritoryIDFromOwnedVehicle( IVehicleOwned vehicle );

		List<long> PlayerSectorIds { get; }

		void RefreshGlobalPlayersList( IEnumerator<IZZPlayer> i_factionPlayers, IEnumerator<IZZPlayer> i_nearByPlayers );

		void SetSelectedPlayer( string i_playerId );

		void FinalizeScout( Territory scoutedTerritory );
	}
}
