/*
 * Holds one nearby player's map data, filled from a UserInfo dto and reused through a pool.
 * UpdateWithDto copies the dto fields in and fetches a pooled geoloc coordinate provider when none
 * is held. With a null dto it instead returns this instance to the nearby-users pool and returns
 * null, so callers must use the return value rather than the instance they called it on. Reset
 * puts the fields back to their defaults, and Dispose calls Reset.
 */
using System;
using SOLDERA.Player;
using SOLDERA.Map;
using SOLDERA.Map.Location;
using Com.NordeVo.Calls.Dto;

public class NearByPlayer : IDisposable, Soldera.Utils.IPoolable, IMapData, IZZPlayer
{
        private string userIdZZPlayer = null;
        public string UserIdZZPlayer
        {
            get { return userIdZZPlayer; }
        }

        private string userNameZZPlayer = null;
        public string UserNameZZPlayer
        {
            get { return userNameZZPlayer; }
        }

        private string factionTag = null;
        public string FactionTag
        {
            set
            {
                factionTag = value;
            }
            get
            {
                return factionTag;
            }
        }

        private int blazonId = -1;
        public int BlazonId
        {
            get { return blazonId; }
        }

        private GeolocCoord geolocCoordZZPlayer = null;
        public IGeolocCoordProvider GeolocCoordZZPlayer
        {
            get { return geolocCoordZZPlayer; }
        }

        private long lastConnectionTimestampZZPlayer = -1;
        public long LastConnectionTimeStampZZPlayer
        {
            get { return lastConnectionTimestampZZPlayer; }
        }

        private bool isMeZZPlayer = false;
        public bool IsMeZZPlayer
        {
            get { return isMeZZPlayer; }
        }

        private bool hasFactionVehicule = false;
        public bool HasFactionVehicule
        {
            get { return hasFactionVehicule; }
        }

        public NearByPlayer()
        {
        }

        public NearByPlayer UpdateWithDto(UserInfo dto, bool isMe, int playersOnMapSecondsBeforeInactivity)
        {
            if (dto == null)
            {
                // The instance goes back to the pool before returning null, so the caller must
                // stop using it.
                NearByUsersDataProviderPool.ReleasePooledNearByUsersProvider(this);
                UnityEngine.Debug.LogError("dto is null in near by");
                return null;
            }

            // An empty id is only logged; the update continues and stores it.
            if (string.IsNullOrEmpty(dto.user_id))
            {
                UnityEngine.Debug.LogError("id is null or empty in near by");
            }

            userIdZZPlayer = dto.user_id;
            // The provider is kept across updates and fetched from the pool only when missing, for
            // example after Reset cleared it.
            if (geolocCoordZZPlayer == null)
            {
                geolocCoordZZPlayer = GeolocCoordProviderPool.GetPooledGeolocCoordProvider();
            }
            geolocCoordZZPlayer.UpdateWithDto(dto.geo_coord);

            lastConnectionTimestampZZPlayer = dto.last_connexion;
            userNameZZPlayer = dto.user_name;

            isMeZZPlayer = isMe;
            blazonId = dto.blason_id;

            factionTag = dto.faction_tag;
            hasFactionVehicule = dto.has_faction_vehicle;

            return this;
        }

        public bool IsActiveSince(long timestamp)
        {
            return true;
        }

        /// <summary>
        /// Two null or empty tags return false, so two players without a faction never count as the
        /// same faction. Otherwise string.Compare does a case-sensitive, culture-aware comparison.
        /// Example: "ABC" with "ABC" gives true, and "ABC" with "abc" gives false.
        /// </summary>
        public bool IsMemberOfFaction(string tag)
        {
            if (string.IsNullOrEmpty(factionTag) && string.IsNullOrEmpty(tag))
            {
                return false;
            }

            return string.Compare(factionTag, tag) == 0;
        }

        public void Reset()
        {
            userIdZZPlayer = null;
            userNameZZPlayer = null;
            factionTag = null;

            blazonId = -1;

            // Only the reference is dropped, so the next UpdateWithDto takes a new provider from
            // the pool.
            geolocCoordZZPlayer = null;

            lastConnectionTimestampZZPlayer = -1;

            isMeZZPlayer = false;
        }

        public void Dispose()
        {
            Reset();
        }
}
