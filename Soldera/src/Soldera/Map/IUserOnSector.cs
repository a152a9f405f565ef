/*
 * Pooled member on a sector: id, name, XP level, territory count, coordinate, last connection UTC
 * timestamp, grade index, faction role, troops, rights, and whether it is me.
 */
using Com.NordeVo.Core.Event;
using System;
using Soldera.Utils;
using SOLDERA.Map.Utils;
using Faction;
using Troops;

namespace SOLDERA.Map
{
	public interface IUserOnSector : IDisposable, IPoolable
	{
		string UoSId { get; }
		int UoSTerritoriesCount { get; }
		string UoSName { get; }
		int UoSXpLevel { get; }
		TileCoordQr UoSCoord { get; }
		long UoSLastConnexionTimestampUtc { get; }
		int UoSGradeIndex { get; }
		FactionUserRole UoSRole { get; }
		ITroopUnit UoSTroops { get; }
		bool IsMe { get; }
		IFactionUserRights UserRights { get; }
	}
}
