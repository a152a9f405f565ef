/*
 * One faction member: identity, role, last connection timestamp, territory count and XP level,
 * combined with rights, map location, pooling and player interfaces. IsMe flags the current user.
 */
using System;
using Com.NordeVo.Core.Event;
using Soldera.Utils;
using Shop;

using SOLDERA.Map;
using SOLDERA.Map.Location;

namespace Faction
{
	public interface IFactionUserDataProvider : IDisposable, IEventDispatcher, IFactionUserRights, IPoolable, IGeolocCoordProvider, IMapData, SOLDERA.Player.IZZPlayer
	{
		string UserId { get; }

		IGeolocCoordProvider GeolocCoord { get; }

		long LastConnectionTimeStamp { get; }

		string UserName { get; }

		FactionUserRole Role { get; }
		
		int TerritoriesCount { get; }

		int XpLevelIndex { get; }

		bool IsMe { get; }
	}
}
