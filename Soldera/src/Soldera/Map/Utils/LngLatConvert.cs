/*
 * Converts between longitude/latitude, slippy-map tile indices, world positions and hex q/r
 * coordinates. Longitude and latitude go through the Web Mercator tile formulas. lngLatToWorld
 * keeps the fraction at STANDARD_ZOOM_LEVEL, and the tile helpers floor to whole tiles.
 * worldToLngLat undoes lngLatToWorld through tilex2long and tiley2lat. Tile x/y become q/r by
 * scaling with TERRITORIES_CONTAINED_IN_A_TILE_WIDTH_AT_STANDARD_ZOOM_LEVEL, with an extra 2/√3 on
 * rows. CoordCube and LightWeightQr are small value holders used by the hex conversions in
 * MapCoordConvert.
 */
using System;
using UnityEngine;

namespace SOLDERA.Map.Utils
{
    public class LngLatConvert
    {
        /// <summary>
        /// Both indices are floored, so any point inside a tile returns that tile's whole-number
        /// x/y at the given zoom.
        /// </summary>
        public static TileCoordQr lngLatToOsm(int zoom, double lng, double lat)
        {
            return new TileCoordQr(long2tilex(lng, zoom), lat2tiley(lat, zoom));
        }

        /// <summary>
        /// World x/z are fractional tile positions at STANDARD_ZOOM_LEVEL, with z negated so north
        /// points toward +z.
        /// </summary>
        public static Vector3 lngLatToWorld(double lng, double lat)
        {
            return new Vector3((float)long2WorldX(lng), 0, -(float)lat2WorldZ(lat));
        }

        /// <summary>
        /// Negates z back before tiley2lat, undoing the flip in lngLatToWorld; the defaults use
        /// STANDARD_ZOOM_LEVEL, so a round trip returns the input up to float precision.
        /// </summary>
        public static TileCoordQr worldToLngLat(Vector3 worldPos)
        {
            return TileCoordQr.CreateFromLngLat(tilex2long(worldPos.x), tiley2lat(-worldPos.z));
        }

        public static TileCoordQr worldToLngLatDouble(Vector3 worldPos)
        {
            return TileCoordQr.CreateDoubleFromLngLat(tilex2long(worldPos.x), tiley2lat(-worldPos.z));
        }

        /// <summary>
        /// Uses the floored tile index, so every point in one tile yields the same q/r, that of the
        /// tile's north-west corner.
        /// </summary>
        public static TileCoordQr lngLatToQr(int zoom, double lng, double lat)
        {
            return osmToQr(long2tilex(lng, zoom), lat2tiley(lat, zoom));
        }

        public static TileCoordQr osmToQr(double x, double y)
        {
            return new TileCoordQr(osmXtoQ(x), osmYtoR(y));
        }

        public static double osmXtoQ(double x)
        {
            return x * MapConstants.TERRITORIES_CONTAINED_IN_A_TILE_WIDTH_AT_STANDARD_ZOOM_LEVEL;
        }

        /// <summary>
        /// Rows get the extra 2/√3 because pointy hex rows sit √3/2 of a hex width apart; if the
        /// constant were 10, one tile height would span 20/√3, about 11.55 rows.
        /// </summary>
        public static double osmYtoR(double y)
        {
            return y * MapConstants.TERRITORIES_CONTAINED_IN_A_TILE_WIDTH_AT_STANDARD_ZOOM_LEVEL * 2 / Math.Sqrt(3);
        }

        public static double qToOsmX(double qDouble)
        {
            return qDouble / MapConstants.TERRITORIES_CONTAINED_IN_A_TILE_WIDTH_AT_STANDARD_ZOOM_LEVEL;
        }

        /// <summary>
        /// Exact inverse of osmYtoR, so rToOsmY(osmYtoR(y)) returns y up to rounding.
        /// </summary>
        public static double rToOsmY(double rDouble)
        {
            return rDouble * Math.Sqrt(3) / (MapConstants.TERRITORIES_CONTAINED_IN_A_TILE_WIDTH_AT_STANDARD_ZOOM_LEVEL * 2);
        }

        public static Vector3 osmToWorld(double x, double y)
        {
            float worldX = (float)(x * 1);
            float worldZ = (float)(y * 1);
            return new Vector3(worldX, 0, worldZ);
        }

        private static double long2tilex(double lon, int z)
        {
            // Example at z = 1: lon 0 gives (180/360)·2 = 1, the eastern of two columns; lon 180
            // gives 2, one past the last column, as nothing clamps here.
            return Math.Floor((lon + 180.0) / 360.0 * (Math.Pow(2.0, z)));
        }

        private static double lat2tiley(double lat, int z)
        {
            // Lat 0 gives ln(tan 0 + 1/cos 0) = ln 1 = 0, so (1 - 0)/2 · 2^z = 2^(z-1), the middle
            // row; rows grow southward.
            return Math.Floor((1 - Math.Log(Math.Tan(lat * Math.PI / 180.0) + 1 / Math.Cos(lat * Math.PI / 180.0)) / Math.PI) / 2.0 * (Math.Pow(2.0, z)));
        }

        /// <summary>
        /// Same as long2tilex without the floor and fixed at STANDARD_ZOOM_LEVEL, so the position
        /// within the tile survives.
        /// </summary>
        private static double long2WorldX(double lon)
        {
            return ((lon + 180.0) / 360.0) * Math.Pow(2.0, MapConstants.STANDARD_ZOOM_LEVEL);
        }

        private static double lat2WorldZ(double lat)
        {
            return (1 - Math.Log(Math.Tan(lat * Math.PI / 180.0) + 1 / Math.Cos(lat * Math.PI / 180.0)) / Math.PI) / 2.0 * Math.Pow(2.0, MapConstants.STANDARD_ZOOM_LEVEL);
        }

        private static double tilex2long(double x, int z = MapConstants.STANDARD_ZOOM_LEVEL)
        {
            return x / Math.Pow(2.0, z) * 360.0 - 180;
        }

        private static double tiley2lat(double y, int z = MapConstants.STANDARD_ZOOM_LEVEL)
        {
            // n runs from π at y = 0 to -π at y = 2^z, and 0.5·(e^n - e^-n) is sinh(n), so this is
            // atan(sinh(n)), the inverse of lat2tiley; y = 2^(z-1) gives n = 0 and latitude 0.
            double n = Math.PI - 2.0 * Math.PI * y / Math.Pow(2.0, z);
            return 180.0 / Math.PI * Math.Atan(0.5 * (Math.Exp(n) - Math.Exp(-n)));
        }
    }

    /// <summary>
    /// Cube hex coordinate whose x + y + z the MapCoordConvert converters keep at 0; doubles let
    /// fractional positions pass through before rounding.
    /// </summary>
    public struct CoordCube
    {
        public CoordCube(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public double x; public double y; public double z;

        public override string ToString()
        {
            return "TileCoordCube {" + x + ", " + y + ", " + z + "}";
        }

        public static CoordCube operator +(CoordCube a, CoordCube b) { return new CoordCube(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static CoordCube operator -(CoordCube a, CoordCube b) { return new CoordCube(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static CoordCube operator *(CoordCube a, int b) { return new CoordCube(a.x * b, a.y * b, a.z * b); }
        /// <summary>
        /// Dividing by zero returns a unchanged instead of producing infinities.
        /// </summary>
        public static CoordCube operator /(CoordCube a, int b) { if (b == 0) { return a; } return new CoordCube(a.x / b, a.y / b, a.z / b); }
    }

    // Used as an interface neutral exchange format
    public class LightWeightQr : IOddQr
    {
        /// <summary>
        /// Fractional q/r; the implicit conversions below copy both values into a new CoordQr or
        /// TileCoordQr.
        /// </summary>
        public double qDouble;
        public double rDouble;

        public LightWeightQr(double qDouble, double rDouble)
        {
            this.qDouble = qDouble;
            this.rDouble = rDouble;
        }

        public long id
        {
            // Rounds each coordinate to the nearest integer before building the id; Math.Round's
            // default sends halves to the even neighbour, so 1.5 and 2.5 both give 2.
            get { return CoordQr.ToId((int)Math.Round(qDouble), (int)Math.Round(rDouble)); }
        }

        public override string ToString()
        {
            return "LightWeightQr {" + qDouble + ", " + rDouble + "}";
        }

        public static implicit operator LightWeightQr(CoordQr value)
        {
            return new LightWeightQr(value.qDouble, value.rDouble);
        }

        public static implicit operator CoordQr(LightWeightQr value)
        {
            return new CoordQr(value.qDouble, value.rDouble);
        }

        public static implicit operator TileCoordQr(LightWeightQr value)
        {
            return new TileCoordQr(value.qDouble, value.rDouble);
        }
    }
}
