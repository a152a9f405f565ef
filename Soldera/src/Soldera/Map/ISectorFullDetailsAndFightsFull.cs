/*
 * Full sector details: the factions above and under, enumerators of members and leaderboard
 * factions, and the fight history.
 */
using Com.NordeVo.Core.Event;
using System;
using System.Collections;
using System.Collections.Generic;

namespace SOLDERA.Map
{
	public interface ISectorFullDetailsAndFightsFull : IDisposable, IEventDispatcher
	{
		IFactionOnSector FactionAbove { get; }
		IFactionOnSector FactionUnder { get; }
		IEnumerator<IUserOnSector> Members { get; }
		IEnumerator<IFactionOnSector> LeaderboardFactions { get; }
		ISectorFightHistory FightHistory { get; }
	}
}
