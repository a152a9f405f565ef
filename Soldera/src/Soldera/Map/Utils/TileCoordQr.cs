using System;
using Com.NordeVo.Calls.Dto;
using UnityEngine;

namespace SOLDERA.Map.Utils
{
    /// <summary>
    /// A territory on the odd-r grid. Lng and Lat follow q and r: a geolocation given is kept while
    /// q and r stay those it was given with, and setting Lng or Lat moves q or r to the territory
    /// holding it.
    /// </summary>
    public class TileCoordQr : CoordQr, ITileCoordQr
    {
        private double _lng;
        private double _lat;
        // the q and r _lng and _lat were given with; NaN (none given) equals no q or r
        private double _lngQ = double.NaN;
        private double _latR = double.NaN;

        public TileCoordQr(long id) : base(0, 0)
        {
            this.id = id;
        }

        public TileCoordQr(double q, double r) : base(q, r)
        {
        }

        /// <summary>
        /// A copy; a null one (a position not known yet) gives the tile 0, 0.
        /// </summary>
        public TileCoordQr(ITileCoordQr qr) : base(qr == null ? 0 : qr.qDouble, qr == null ? 0 : qr.rDouble)
        {
            if (qr != null)
            {
                keep(qr.Lng, qr.Lat);
            }
        }

        public double Lng
        {
            get { return qDouble == _lngQ ? _lng : MapCoordConvert.qToLng(qDouble); }
            set
            {
                qDouble = MapCoordConvert.lngToQ(value);
                _lng = value;
                _lngQ = qDouble;
            }
        }

        public double Lat
        {
            get { return rDouble == _latR ? _lat : MapCoordConvert.rToLat(rDouble); }
            set
            {
                rDouble = MapCoordConvert.latToR(value);
                _lat = value;
                _latR = rDouble;
            }
        }

        /// <summary>
        /// Keeps the geolocation for the current q and r.
        /// </summary>
        private void keep(double lng, double lat)
        {
            _lng = lng;
            _lat = lat;
            _lngQ = qDouble;
            _latR = rDouble;
        }

        /// <summary>
        /// The map tile under this point at the standard zoom level, where one tile is one world unit.
        /// </summary>
        public int osmX
        {
            get { return LngLatToOsm(MapConstants.STANDARD_ZOOM_LEVEL).q; }
        }

        public int osmY
        {
            get { return LngLatToOsm(MapConstants.STANDARD_ZOOM_LEVEL).r; }
        }

        public double[] osm
        {
            get
            {
                TileCoordQr tile = LngLatToOsm(MapConstants.STANDARD_ZOOM_LEVEL);
                return new double[] { tile.q, tile.r };
            }
        }

        public CoordCube cube
        {
            get { return MapCoordConvert.oddrToCube(this); }
        }

        public TileCoordQr LngLatToOsm(int zoom)
        {
            return LngLatConvert.lngLatToOsm(zoom, Lng, Lat);
        }

        public Vector3 oddrToWorld()
        {
            return MapCoordConvert.oddrToWorld(this);
        }

        public GeoCoord ToDto()
        {
            GeoCoord dto = new GeoCoord();
            dto.longitude = Lng;
            dto.latitude = Lat;
            dto.q_double = qDouble;
            dto.r_double = rDouble;
            dto.q = q;
            dto.r = r;
            return dto;
        }

        /// <summary>
        /// Any field of the dto can arrive as 0: the integer pair stands in for a missing double
        /// pair, and a missing lng/lat is worked out from q and r.
        /// </summary>
        public static TileCoordQr FromDto(GeoCoord dto)
        {
            if (dto == null)
            {
                return null;
            }
            TileCoordQr qr = dto.q_double == 0 && dto.r_double == 0 ? new TileCoordQr(dto.q, dto.r) : new TileCoordQr(dto.q_double, dto.r_double);
            if (dto.longitude != 0 || dto.latitude != 0)
            {
                qr.keep(dto.longitude, dto.latitude);
            }
            return qr;
        }

        /// <summary>
        /// The territory holding the point.
        /// </summary>
        public static TileCoordQr CreateFromLngLat(double lng, double lat)
        {
            TileCoordQr qr = MapCoordConvert.lngLatToOddr(lng, lat);
            qr.keep(lng, lat);
            return qr;
        }

        /// <summary>
        /// The point itself, in fractional q and r.
        /// </summary>
        public static TileCoordQr CreateDoubleFromLngLat(double lng, double lat)
        {
            TileCoordQr qr = MapCoordConvert.lngLatToOddrDouble(lng, lat);
            qr.keep(lng, lat);
            return qr;
        }
    }
}
