using System;
using Com.NordeVo.Calls.Dto;
using UnityEngine;

namespace SOLDERA.Map.Utils
{
    /// <summary>
    /// A territory on the odd-r grid. Lng and Lat are kept as given (a geolocation) and otherwise
    /// follow from q and r.
    /// </summary>
    public class TileCoordQr : CoordQr, ITileCoordQr
    {
        private double _lng = double.NaN;
        private double _lat = double.NaN;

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
                _lng = qr.Lng;
                _lat = qr.Lat;
            }
        }

        public double Lng
        {
            get { return double.IsNaN(_lng) ? MapCoordConvert.qToLng(qDouble) : _lng; }
            set { _lng = value; }
        }

        public double Lat
        {
            get { return double.IsNaN(_lat) ? MapCoordConvert.rToLat(rDouble) : _lat; }
            set { _lat = value; }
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
                qr.Lng = dto.longitude;
                qr.Lat = dto.latitude;
            }
            return qr;
        }

        /// <summary>
        /// The territory holding the point.
        /// </summary>
        public static TileCoordQr CreateFromLngLat(double lng, double lat)
        {
            TileCoordQr qr = MapCoordConvert.lngLatToOddr(lng, lat);
            qr.Lng = lng;
            qr.Lat = lat;
            return qr;
        }

        /// <summary>
        /// The point itself, in fractional q and r.
        /// </summary>
        public static TileCoordQr CreateDoubleFromLngLat(double lng, double lat)
        {
            TileCoordQr qr = MapCoordConvert.lngLatToOddrDouble(lng, lat);
            qr.Lng = lng;
            qr.Lat = lat;
            return qr;
        }
    }
}
