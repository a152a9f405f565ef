/*
 * Mutable sector access: lookup by sector id, where createIfNeeded defaults to true, or by
 * territory id. It can refresh around a center within a radius, where canForce defaults to false,
 * or for my faction's sectors, and also handles selection and faction fight data.
 */
using Com.NordeVo.Core.Event;
using System;
using Users;

namespace SOLDERA.Map
{
	public interface ISectorManager : IDisposable, IEventDispatcher, ISectorProvider
	{
		Sector GetSectorMutable( long i_sectorId, bool createIfNeeded = true );
		Sector GetSectorMutableByTerritoryId( long i_territoryId );
		void RefreshSectorsOnMap( long i_centralId, int i_radius, bool canForce = false );
		void RefreshSectorsOfMyFaction();
		void SetSelectedSector( long i_selectedSectorId );

        UserDataFactionFights UserDataFactionFights{ get; }
	}
}
