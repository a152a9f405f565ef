/*
 * Keeps the player's last known location data and converts it to and from UserLocationData. This
 * covers tile position, location mode and state, the auto-mode flag, the geolocation disable count
 * and a locked position. Mode and state go through their utility converters in both directions,
 * and the properties can be set freely between conversions.
 */
using Com.NordeVo.Calls.Dto;
using SOLDERA.Map.Utils;
using SOLDERA.Map.Location;
using LocationState = SOLDERA.Map.Location.LocationState;
using LocationMode = SOLDERA.Map.Location.LocationMode;

namespace Users
{
    public class UserDataLocation
    {
        public UserDataLocation ()
        {
        }

        public static UserDataLocation FromDto(UserLocationData dto){
            // A null DTO gives null rather than a default instance.
            if (dto == null) {
                return null;
            }
            return new UserDataLocation ()
            {
                LastKnownPosition = TileCoordQr.FromDto (dto.last_known_position),
                LastLocationMode = LocationModeUtility.FromDto (dto.last_known_location_mode),
                LastLocationState = LocationStateUtility.FromDto (dto.last_known_location_state),
                NeedAutoModeOnEnable = dto.need_auto_mode_on_enable,
                GeolocDisabledCount = dto.geoloc_disable_count,
                LockedPosition=TileCoordQr.FromDto(dto.last_locked_postion),
                IsLockedLocation=dto.is_postion_locked
            };
        }
        public UserLocationData ToDto(){
            UserLocationData ret = new UserLocationData();
            // A null LastKnownPosition leaves last_known_position at the new DTO's default value.
            // The locked position below is set to null explicitly instead.
            if (LastKnownPosition != null) {
                ret.last_known_position = LastKnownPosition.ToDto ();
            }
            ret.last_known_location_mode = LocationModeUtility.ToDto (LastLocationMode);
            ret.last_known_location_state = LocationStateUtility.ToDto (LastLocationState);
            ret.need_auto_mode_on_enable = NeedAutoModeOnEnable;
            ret.geoloc_disable_count = GeolocDisabledCount;
            ret.is_postion_locked = IsLockedLocation;
            if (LockedPosition != null) {
                ret.last_locked_postion = LockedPosition.ToDto ();
            }else{
                ret.last_locked_postion = null;
            }
            return ret;
        }

        /// <summary>
        /// LastKnownPosition and LockedPosition may be null; ToDto checks both before converting
        /// them.
        /// </summary>
        public TileCoordQr LastKnownPosition{ get; set; }
        public LocationState LastLocationState{ get; set; }
        public LocationMode LastLocationMode{ get; set; }
        public bool NeedAutoModeOnEnable{ get; set; }
        public int GeolocDisabledCount{ get; set; }
        public TileCoordQr LockedPosition{get;set;}
        public bool IsLockedLocation{get;set;}
    }
}
