/*
 * Represents one faction member on a sector, filled in place from a server DTO, and provides a
 * static pool of these objects. UserOnSectorPool hands out instances from a ManagedPool and resets
 * them on release. UserOnSector.UpdateFromDto copies the DTO's identity, position, activity, role
 * and troop fields. When a faction provider is supplied, the update also works out whether the
 * member is the local user and which rights its role grants.
 */
using System;
using UnityEngine;

using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls.Dto;
using Soldera.Utils;
using Faction;
using Troops;
using Users;
using SOLDERA.Map.Utils;
using TroopUnit = Troops.TroopUnit;
using TroopType = Troops.TroopType;

namespace SOLDERA.Map
{
	public static class UserOnSectorPool
	{		
		private static ManagedPool<UserOnSector> userOnSectorPool = new ManagedPool<UserOnSector>(-1);

		public static UserOnSector GetPooledUserOnSector()
		{
			return userOnSectorPool.GetItem();
		}
		public static void ReleasePooledObject(UserOnSector i_user)
		{
			// A null user is ignored; any other is reset through the pool.
			if (i_user == null)
				return;

			userOnSectorPool.ResetItem(i_user);
		}
		public static int GetTotalCount()
		{
			return userOnSectorPool.TotalCount;
		}

		public static int GetUsedCount()
		{
			return userOnSectorPool.UsedCount;
		}
	}

	public class UserOnSector : EventDispatcher, IDisposable, IPoolable, IUserOnSector
	{	
		/// ATTRIBUTES
		private string uoSId = null;
		private int uoSTerritoriesCount = 0;
		private string uoSName = null;
		private int uoSXpLevel = 0;
		private TileCoordQr uoSCoord = null;
		private long uoSLastConnexionTimestampUtc = -1;
		private int uoSGradeIndex = 0;
		private FactionUserRole uoSRole = FactionUserRole.NONE;
		private TroopUnit uoSTroops = null;
		private bool isMe = false;
		private IFactionUserRights userRights;
		
		/// constructor
		public UserOnSector () { }

		public UserOnSector UpdateFromDto(Com.NordeVo.Calls.Dto.UserOnSector i_dto, IFactionsProvider i_factionsProvider = null)
		{
			if (i_dto == null)
				return null;

			uoSId = i_dto.user_id;
			uoSTerritoriesCount = i_dto.territories_count;
			uoSName = i_dto.user_name;
			uoSXpLevel = (int)i_dto.user_xp_level;

			// The coordinate object is created on the first update; after that, only its latitude
			// and longitude are overwritten.
			if (uoSCoord == null)
			{
				uoSCoord = TileCoordQr.FromDto(i_dto.geo_coord);
			}
			else
			{
				uoSCoord.Lat = i_dto.geo_coord.latitude;
				uoSCoord.Lng = i_dto.geo_coord.longitude;
			}

			uoSLastConnexionTimestampUtc = i_dto.last_connexion;
			uoSGradeIndex = i_dto.grade_index;
			uoSRole = FactionUserRoleUtility.FromDto(i_dto.role);

			if (uoSTroops == null)
			{
				uoSTroops = new TroopUnit (TroopType.NONE, 0, -1);
			}
			if (i_dto.troops != null)
			{
				uoSTroops.UpdateData (TroopTypeUtility.FromDto(i_dto.troops.type), i_dto.troops.count, i_dto.troops.level);
			}
			else
			{
				uoSTroops.UpdateData (TroopType.NONE, 0, -1);
			}

			// Without a provider, isMe and userRights keep whatever earlier updates set.
			if (i_factionsProvider != null)
			{
				isMe = i_factionsProvider.MyUserId == uoSId;
				userRights = i_factionsProvider.GetFactionUserRights(uoSRole);
			}

			return this;
		}

		/// <summary>
		/// Notifies listeners with EVT_WILL_DISPOSE and removes them unless already disposed, then
		/// clears the data fields. isMe and userRights are not cleared here, and nulling uoSCoord
		/// and uoSTroops makes the next update build new ones.
		/// </summary>
		public virtual void Reset ()
		{
			if (!_disposed) {
				DispatchEvent ("EVT_WILL_DISPOSE");
				RemoveAllListeners ();
			}

			/// ATTRIBUTES
			uoSId = null;
			uoSTerritoriesCount = 0;
			uoSName = null;
			uoSXpLevel = 0;
			uoSCoord = null;
			uoSLastConnexionTimestampUtc = -1;
			uoSGradeIndex = 0;
			uoSRole = FactionUserRole.NONE;
			uoSTroops = null;
		}

		/// GETTERS
		public string UoSId { get { return uoSId; } }
		public int UoSTerritoriesCount { get { return uoSTerritoriesCount; } }
		public string UoSName { get { return uoSName; } }
		public int UoSXpLevel { get { return uoSXpLevel; } }
		public TileCoordQr UoSCoord { get { return uoSCoord; } }
		public long UoSLastConnexionTimestampUtc { get { return uoSLastConnexionTimestampUtc; } }
		public int UoSGradeIndex { get { return uoSGradeIndex; } }
		public FactionUserRole UoSRole { get { return uoSRole; } }
		public ITroopUnit UoSTroops { get { return uoSTroops; } }
		public bool IsMe { get { return isMe; } }
		/// <summary>
		/// LEADER and LIEUTENANT count as important, while IsLeader below is true for LEADER only.
		/// </summary>
		public bool IsImportant {get{return uoSRole == FactionUserRole.LEADER || uoSRole == FactionUserRole.LIEUTENANT;}}
		public bool IsLeader {get{return uoSRole == FactionUserRole.LEADER;}}
		public IFactionUserRights UserRights { get { return userRights; } }

		/// HELPERS

		public override void Dispose ()
		{
			Reset ();
			base.Dispose ();
		}
	}
}
