/*
 * Combines the light, mid and full sector detail contracts with faction-on-sector data, which is
 * also inherited through the mid details. It adds selection, state for my faction, fight
 * collection by id, a history-seen marker and a name lookup that requires a localizer.
 */
using Com.NordeVo.Core.Event;
using Soldera.Utils;
using System;
using SOLDERA.Map.Utils;
using Com.NordeVo.Localization;

namespace SOLDERA.Map
{
	public interface ISector : IDisposable, IEventDispatcher, IPoolable, ISectorLightDetails, ISectorMidDetailsAndFightsLight, ISectorFullDetailsAndFightsFull, IFactionOnSector
	{
		bool IsSelected { get; }
		bool IsSectorOfMyFaction { get; }
		bool HaveAtLeastOneTerritory { get; }
		FactionStateOnSector StateOfMyFaction { get; }
		bool HasFullDetails { get; }

		bool HasFightToCollect { get; }
		int NumberFightToCollect { get; }

		bool HasUnseenFight { get; }

		void SetHistorySeen();

		bool CollectFight( long i_fightId );
		
		bool IsMyFactionLeaderOnSector { get; }
		bool CanMyFactionFight { get; }

		string GetSectorName( ILocalizer localizer );
	}
}
