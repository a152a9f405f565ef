/*
 * FactionUserData is one pooled faction member, filled from a UserInfo DTO and read through
 * several player and map interfaces. FactionUserDataProviderPool supplies instances and takes them
 * back. UpdateWithDto copies the DTO fields, takes a pooled geolocation object the first time, and
 * gets the member's rights and inactivity delay from the config provider. Every rights query is
 * forwarded to that rights object and answers false when it is null. Reset notifies and detaches
 * listeners, releases the geolocation object and clears most fields, so a reused instance starts
 * mostly empty.
 */
using Com.NordeVo;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using SOLDERA.Map.Location;
using SOLDERA.Player;
using Com.NordeVo.Calls;
using Soldera.Utils;
using Com.NordeVo.Calls.Dto;
using UnityEngine;

namespace Faction
{
	public static class FactionUserDataProviderPool
	{
		static ManagedPool<FactionUserData>		_pool = new ManagedPool<FactionUserData>();

		public static FactionUserData			GetPooledFactionUserProvider()
		{
			return _pool.GetItem();
		}

		public static void	ReleasePooledFactionUserProvider(FactionUserData	provider) 
		{
			if (null == provider)
			{
				return;
			}

			_pool.ResetItem(provider);
		}
	}

	public class FactionUserData : EventDispatcher, IFactionUserDataProvider, IFactionUserRights, IPoolable, IGeolocCoordProvider, IMapData, IZZPlayer
	{
		public		FactionUserData()
		{
		}

		public FactionUserData	UpdateWithDto(UserInfo	dto, bool	isMe, IFactionsConfigProvider	configProvider) {
			// Missing input sends this instance back to the pool and returns null; callers, such
			// as FactionData, must use the return value and drop their own reference.
			if (null == dto || null == configProvider) {
				FactionUserDataProviderPool.ReleasePooledFactionUserProvider(this);
				Debug.LogError("dto is null in faction member");
				return null;
			}

			// An empty id is only logged; the member is still filled in (FactionData keys no member
			// with a null id).
			if (string.IsNullOrEmpty(dto.user_id)) {
				Debug.LogError("id is null or empty in faction member");
			}

			//set values no controls
			_userId = dto.user_id;
			// The geolocation object is kept across updates and only refilled; Reset is what
			// releases it.
			if (null == _geolocCoord) {
				_geolocCoord = GeolocCoordProviderPool.GetPooledGeolocCoordProvider();
			}
			_geolocCoord.UpdateWithDto(dto.geo_coord);

			_lastConnectionTimeStamp = dto.last_connexion;
			_role = FactionUserRoleUtility.FromDto(dto.role);
			_territoriesCount = dto.territories_count;
			_userName = dto.user_name;
			_xpLevelIndex = dto.user_xp_level;
			_isMe = isMe;
			// Rights are looked up from config by role, so a role change in a later update also
			// changes the rights.
			_rights = configProvider.GetFactionUserRights(_role);
			_blazonId = dto.blason_id;
			_factionTag = dto.faction_tag;
			_factionMembersSecondsBeforeInactivity = configProvider.FactionMembersSecondsBeforeInactivity;

			return this;
		}
        #region IFactionUserDataProvider
        #region SOLDERA.Player.IZZPlayer

        /// <summary>
        /// Obtient l'id du joueur.
        /// </summary>
        public string	UserId					{ get { return _userId; } }

		/// <summary>
		/// Obtient les coordonnées du joueur
		/// </summary>
		public IGeolocCoordProvider	GeolocCoord		{ get { return _geolocCoord; } }

		/// <summary>
		/// Obtient la date de dernière connexion
		/// </summary>
		public long				LastConnectionTimeStamp	{ get { return _lastConnectionTimeStamp; } }

		/// <summary>
		/// si je suis l'utilisateur
		/// </summary>
		public bool				IsMe		{get {return _isMe;}}

		//################################################
		// IFactionMemberDataProvider
		//################################################
		public string						UserName			{ get { return _userName; } }
		public FactionUserRole				Role				{ get { return _role; } }
		public int							TerritoriesCount	{ get { return _territoriesCount; } }
		public int							XpLevelIndex		{ get { return _xpLevelIndex; } }
		//IFactionUserRights
		public bool			CanUpgrade(FactionUserRole roleToUpgrade)			{
			// A null _rights, as after Reset or when config gives none, denies this and every
			// other rights query.
			if (null == _rights) {
				return false;
			}
			return _rights.CanUpgrade(roleToUpgrade);
		}
		public bool			CanDowngrade(FactionUserRole roleToDowngrade)		{
			if (null == _rights) {
				return false;
			}
			return _rights.CanDowngrade(roleToDowngrade);
		}
		public bool			CanExclude(FactionUserRole roleToExclude)			{
			if (null == _rights) {
				return false;
			}
			return _rights.CanExclude(roleToExclude);
		}
		public bool			CanUpgrade(IFactionUserDataProvider userToUpgrade)	{
			if (null == _rights) {
				return false;
			}
			return _rights.CanUpgrade(userToUpgrade);
		}
		public bool			CanDowngrade(IFactionUserDataProvider userToDowngrade)	{
			if (null == _rights) {
				return false;
			}
			return _rights.CanDowngrade(userToDowngrade);
		}
		public bool			CanExclude(IFactionUserDataProvider userToExclude)	{
			if (null == _rights) {
				return false;
			}
			return _rights.CanExclude(userToExclude);
		}
		public bool			CanEditFaction {
			get {
				if (null == _rights) {
					return false;
				}
				return _rights.CanEditFaction;
			}
		}
		public bool			CanAnswerApplication {
			get {
				if (null == _rights) {
					return false;
				}
				return _rights.CanAnswerApplication;
			}
		}
		public bool			CanLaunchFight {
			get {
				if (null == _rights) {
					return false;
				}
				return _rights.CanLaunchFight;
			}
		}
		public bool			CanInvite {
			get {
				if (null == _rights) {
					return false;
				}
				return _rights.CanInvite;
			}
		}
		public bool			CanContributeFight {
			get {
				if (null == _rights) {
					return false;
				}
				return _rights.CanContributeFight;
			}
		}
		public bool			CanChat {
			get {
				if (null == _rights) {
					return false;
				}
				return _rights.CanChat;
			}
		}
		//################################################
		//################################################
		#endregion

		#endregion

        #region IGeolocCoordProvider
        public double		Longitude		{ get { if (null == _geolocCoord) { return 0; } return _geolocCoord.Longitude; } }
		/// <summary>
		/// Without a geolocation object, both coordinates read as 0.
		/// </summary>
		public double		Latitude		{ get { if (null == _geolocCoord) { return 0; } return _geolocCoord.Latitude; } }
		#endregion

		#region IPoolable

		#region private
		string				_userId;
		string				_userName;
		GeolocCoord			_geolocCoord;
		long				_lastConnectionTimeStamp;
		FactionUserRole		_role;
		int					_territoriesCount = 0;
		int					_xpLevelIndex = 0;
		bool				_isMe = false;
		IFactionUserRights	_rights;
		int					_blazonId;
		string				_factionTag;
		int					_factionMembersSecondsBeforeInactivity;
		/// <summary>
		/// Reset this instance.
		/// </summary>
		public void Reset() {
			// Listeners are notified and detached only while the instance is not disposed.
			if (!_disposed) {
				DispatchEvent("EVT_WILL_DISPOSE");
				RemoveAllListeners();
			}

			_userId = null;
			_userName = null;
			if (null != _geolocCoord) {
				GeolocCoordProviderPool.ReleasePooledGeolocCoordProvider(_geolocCoord);
				_geolocCoord = null;
			}
			_role = FactionUserRole.NONE;
			_territoriesCount = 0;
			_xpLevelIndex = 0;
			_isMe = false;
			_rights = null;
			_blazonId = -1;
			_factionTag = null;
			_factionMembersSecondsBeforeInactivity = 0;
		}
		#endregion
		#endregion

		#region IZZPlayer interface

		public string UserIdZZPlayer
		{
			get
			{
				return _userId;
			}
		}

		public string UserNameZZPlayer
		{
			get
			{
				return _userName;
			}
		}

		public IGeolocCoordProvider	GeolocCoordZZPlayer
		{
			get
			{
				return _geolocCoord;
			}
		}

		public long LastConnectionTimeStampZZPlayer
		{
			get
			{
				return _lastConnectionTimeStamp;
			}
		}
	
		public bool IsMeZZPlayer
		{
			get
			{
				return _isMe;
			}
		}

		/// <summary>
		/// Always true for a faction member.
		/// </summary>
		public bool	HasFactionVehicule	{ get { return true; } }

		public int	BlazonId	{ get { return _blazonId; } }
		public string	FactionTag	{ get { return _factionTag; } set { _factionTag = value; } }
		/// <summary>
		/// The division by 1000 treats both timestamps as milliseconds, with integer truncation.
		/// Example: timestamp 1,000,000 and last connection 400,000 give 600 seconds, which is
		/// active only if the inactivity delay is above 600.
		/// </summary>
		public bool		IsActiveSince(long	timestamp) {
			return ((timestamp - _lastConnectionTimeStamp) / 1000) < _factionMembersSecondsBeforeInactivity;
		}

		public bool		IsMemberOfFaction(string	tag) {
			// string.Compare treats two nulls as equal, so a member without a tag matches a null
			// tag.
			return string.Compare(_factionTag, tag) == 0;
		}

		#endregion

		/// <summary>
		/// Reset runs first, so listeners are notified and the geolocation object goes back to its
		/// pool before base disposal.
		/// </summary>
		public override void Dispose() {
			Reset();
			base.Dispose();
		}
	}

}
