/*
 * Player contract with user id and name, a settable faction tag, a blazon id, a geolocation
 * provider, the last connection timestamp and the IsMeZZPlayer flag. It is also poolable and map
 * data.
 */
using System;
using SOLDERA.Map;
using SOLDERA.Map.Location;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Utils;
using Soldera.Utils;
using UnityEngine;

namespace SOLDERA.Player
{
    public interface IZZPlayer : IDisposable, IPoolable, IMapData
    {
        string UserIdZZPlayer { get; }
        string UserNameZZPlayer { get; }
        string FactionTag { get; set; }
        int BlazonId{ get; }


        IGeolocCoordProvider GeolocCoordZZPlayer { get; }
        long LastConnectionTimeStampZZPlayer { get; }
        bool IsMeZZPlayer { get; }

        bool HasFactionVehicule { get; }

        /// <summary>
        /// The current time is passed in as a timestamp rather than obtained through a separate
        /// time source.
        /// </summary>
        bool IsActiveSince(long nowTimestamp);

        bool IsMemberOfFaction(string tag);
    }
}
