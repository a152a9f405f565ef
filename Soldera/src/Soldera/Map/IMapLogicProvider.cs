/*
 * Read side of map logic: the fight victory count, the players on the map and a settable
 * visibility flag, on top of buildings and territories.
 */
using Com.NordeVo.Core.Event;
using HQ;
using Leaderboard;
using SOLDERA.Player;
using Shop;
using System;
using System.Collections.Generic;

namespace SOLDERA.Map
{
	public interface IMapLogicProvider : IDisposable, IEventDispatcher, IBuildingsProvider, ITerritoriesProvider
	{
		int FightVictoriesCount { get; }

		List<IZZPlayer> PlayersOnMap { get; }

		bool ShowToOthersPlayers { get; set; }
	}
}
