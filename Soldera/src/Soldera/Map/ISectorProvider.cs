/*
 * Read access to sectors by sector or territory id, with a sector's territories, living and
 * my-faction enumerators, global fight history, selection and fight launch. It also has seen and
 * collect markers for the global history and the minimum territory count for a leaderboard.
 */
using Com.NordeVo.Core.Event;
using System;
using System.Collections;
using System.Collections.Generic;
using SOLDERA.Map.Utils;

namespace SOLDERA.Map
{
	public interface ISectorProvider : IDisposable, IEventDispatcher
	{
		ISector GetSector( long i_sectorId );
		ISector GetSectorByTerritoryId( long i_territoryId );

		IEnumerator<ITerritory> GetSectorTerritories( long i_sectorId );

		IEnumerator<ISector> AllLivingSectors { get; }
		IEnumerator<ISector> MyFactionSectors { get; }

		IEnumerator<ISectorFight> GetFightGlobalHistory();
		ISector SelectedSector { get; }

		/// <summary>
		/// i_forceCallNow defaults to false, and the call also returns an ISector.
		/// </summary>
		ISector RequestFullDetailsForSector( long i_sectorId, bool i_forceCallNow = false );
		void LaunchFightOnSector( long i_sectorId );
		bool HasUnseenFightInGlobalHistory { get; }
		bool HasFightToCollectInGlobalHistory { get; }

		void SetHistorySeenGlobal();
		bool CollectFightInGlobalHistory( long i_fightId );

		int MinTerritoryCountForLeaderboard { get; }
		bool IsMyFactionLeaderOnSector( long i_sectorId );
	}
}
