/*
 * Converts between world positions, hex coordinates and longitude/latitude for a map of pointy-top
 * hex territories, and measures great-circle distances in kilometres. Placement runs odd-r q/r to
 * cube to axial to world. Picking runs world to axial to cube, rounds in cube space, and converts
 * back to odd-r. radius sizes a hex so that
 * TERRITORIES_CONTAINED_IN_A_TILE_WIDTH_AT_STANDARD_ZOOM_LEVEL hexes span one world unit.
 * Horizontal positions wrap at TERRITORIES_COUNT_X columns, while rows are clamped. The OddQ class
 * adds a pixel space where territories meet larger flat-top sectors in odd-q coordinates, and
 * DEV_ImmutableLib repeats the world/odd-r chain on its own structs.
 */
using System;
using UnityEngine;

namespace SOLDERA.Map.Utils
{
    public static class MapCoordConvert
    {
        public const double MILE_TO_KILOMETER = 1.609344;
        public const double KILOMETER_TO_MILE = 0.621371192237334;
        private const double PiDividedBy180 = Math.PI / 180.0;
        private const double _180DividedByPi = 180.0 / Math.PI;

        /// <summary>
        /// Spherical law of cosines on a sphere of radius FinalFactor km. Inputs are in degrees.
        /// Rounding can push the cosine just above 1 for identical or very close points, so it is
        /// clamped to the range -1..1 before Math.Acos.
        /// </summary>
        public static double GetDistance(double srcLat, double srcLng, double destLat, double destLng)
        {
            // Only the longitude difference enters the formula, and cosine is even, so swapping
            // source and destination gives the same distance.
            double lat1 = srcLat * PiDividedBy180;
            double lat2 = destLat * PiDividedBy180;
            double deltaLng = (srcLng - destLng) * PiDividedBy180;

            // Example: (0, 0) to (0, 90) gives x = cos 90° = 0, acos 0 = π/2, about 10007 km;
            // identical points give x = 1 and 0 km.
            double x = Math.Sin(lat1) * Math.Sin(lat2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Cos(deltaLng);
            x = Math.Acos(Math.Max(-1.0, Math.Min(1.0, x)));
            // x is the angular distance (in radians) between the two points.
            // Multiplying by the earth's radius (6370.693485653058 km) you get the distance in kilometers.
            return x * FinalFactor;// distance in km
        }

        private const double FinalFactor = 6370.693485653058;

        public const double TERRITORY_TO_SECTOR = 39.0;


        private static readonly double oneThird = 1.0 / 3.0;
        private static readonly double twoThirds = 2.0 / 3.0;
        private static readonly double sqrt3 = Math.Sqrt(3.0);
        private static readonly double threeHalves = 3.0 / 2.0;
        /// <summary>
        /// radius = 1/(T·√3), where T is
        /// TERRITORIES_CONTAINED_IN_A_TILE_WIDTH_AT_STANDARD_ZOOM_LEVEL; a pointy hex is √3·radius
        /// wide, so one hex is 1/T world units and T of them fill one world unit, the tile width at
        /// STANDARD_ZOOM_LEVEL in LngLatConvert.lngLatToWorld.
        /// </summary>
        public static readonly double radius = 0.5 / (MapConstants.TERRITORIES_CONTAINED_IN_A_TILE_WIDTH_AT_STANDARD_ZOOM_LEVEL * sqrt3 * 0.5);
        public static readonly float height = (float)(radius * 2.0);
        /// <summary>
        /// Works out to √3·radius, the same 1/T hex width, stored as float.
        /// </summary>
        public static readonly float width = (float)(sqrt3 * 0.5 * height);


        /// <summary>
        /// Takes the shorter way around the horizontal seam: if the q gap exceeds half of
        /// TERRITORIES_COUNT_X, the smaller q moves one full turn right. With N columns, from.q = N
        /// - 1 and to.q = 0 become N - 1 and N, a one-column step instead of N - 1 columns back.
        /// </summary>
        public static Vector3 getWorldVector(CoordQr from, CoordQr to)
        {
            if (Mathf.Abs(from.q - to.q) > MapConstants.TERRITORIES_COUNT_X >> 1)
            {
                if (from.q > to.q)
                {
                    to.q += MapConstants.TERRITORIES_COUNT_X;
                }
                else
                {
                    from.q += MapConstants.TERRITORIES_COUNT_X;
                }
            }

            return oddrToWorld(to) - oddrToWorld(from);
        }

        /// <summary>
        /// Same seam rule in world x, with a 131072-unit period and a threshold of half that,
        /// 65536.
        /// </summary>
        public static Vector3 getWorldVector(this Vector3 from, Vector3 to)
        {
            if (Mathf.Abs(from.x - to.x) > 65536f)
            {
                if (from.x > to.x)
                {
                    to.x += 131072f;
                }
                else
                {
                    from.x += 131072f;
                }
            }

            return to - from;
        }

        /// <summary>
        /// Indexed by the HexagonNeighbourPointy or HexagonNeighbourFlat value cast to int, so
        /// those values must stay within 0..5; each entry sums to 0, which keeps a cube coordinate
        /// valid after adding one.
        /// </summary>
        private static readonly CoordCube[] cubeNeighbourDirections = new CoordCube[6] {
        new CoordCube(1, -1, 0), new CoordCube(1, 0, -1), new CoordCube(0, 1, -1),
        new CoordCube(-1, 1, 0), new CoordCube(-1, 0, 1), new CoordCube(0, -1, 1)
    };

        /// <summary>
        /// Measures the seam-aware world vector, then scales x by 2 and the negated z by 4/√3 into
        /// a fractional q/r delta.
        /// </summary>
        public static TileCoordQr getQrVector(CoordQr from, CoordQr to)
        {
            Vector3 worldVector = getWorldVector(from, to);
            return new TileCoordQr((worldVector.x * 2.0), (-worldVector.z * 4.0 / sqrt3));
        }

        public static int wrapQ(int q)
        {
            const int territoriesXInTerritory = MapConstants.TERRITORIES_COUNT_X;
            // Adding N first lets q from -N to -1 wrap to the far side; C# % keeps the dividend's
            // sign, so q below -N stays negative. Example: q = -1 gives N - 1, q = N gives 0.
            int wrappedQ = (q + territoriesXInTerritory) % territoriesXInTerritory;
            return wrappedQ;
        }

        public static int wrapR(int r)
        {
            const int maxRInTierritory = 262143;
            // Unlike q, r does not wrap: out-of-range rows stick to the nearest edge row.
            int wrappedR = Mathf.Clamp(r, 0, maxRInTierritory);
            return wrappedR;
        }

        /// <summary>
        /// Same wrap as the int version but the fraction is kept, e.g. q = -0.25 becomes N - 0.25.
        /// </summary>
        public static double wrapQ(double q)
        {
            const int territoriesXInTerritory = MapConstants.TERRITORIES_COUNT_X;
            double wrappedQ = (q + territoriesXInTerritory) % territoriesXInTerritory;
            return wrappedQ;
        }

        public static double wrapR(double r)
        {
            const int maxRInTierritory = 262143;
            double wrappedR = Mathf.Clamp((float)r, 0, maxRInTierritory);
            return wrappedR;
        }

        public static TileCoordQr wrapTileCoordQr(TileCoordQr coords)
        {
            coords.qDouble = wrapQ(coords.qDouble);
            coords.rDouble = wrapR(coords.rDouble);
            return coords;
        }

        public static TileCoordQr getQrOffsetFromOsm(double[] osm)
        {
            return LngLatConvert.osmToQr(-osm[0], -osm[1]);
        }

        /// <summary>
        /// Negates only x, where getQrOffsetFromOsm negates both components.
        /// </summary>
        public static Vector3 getWorldOffset(double[] osm)
        {
            return LngLatConvert.osmToWorld(-osm[0], osm[1]);
        }

        /// <summary>
        /// Double-precision counterpart of Vector3 used inside the conversions so intermediate
        /// steps keep precision; the conversions are explicit because they narrow to float or widen
        /// from it.
        /// </summary>
        public struct DoubleVector3
        {
            public DoubleVector3(Vector3 position) : this((double)position.x, (double)position.y, (double)position.z) { }
            public DoubleVector3(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
            public double x; public double y; public double z;

            public override string ToString()
            {
                return "DoubleVector3(" + x + ", " + y + ", " + z + ")";
            }

            public static explicit operator Vector3(DoubleVector3 value) { return new Vector3((float)value.x, (float)value.y, (float)value.z); }
            public static explicit operator DoubleVector3(Vector3 value) { return new DoubleVector3((double)value.x, (double)value.y, (double)value.z); }

            public static DoubleVector3 operator +(DoubleVector3 a, DoubleVector3 b) { return new DoubleVector3(a.x + b.x, a.y + b.y, a.z + b.z); }
            public static DoubleVector3 operator -(DoubleVector3 a, DoubleVector3 b) { return new DoubleVector3(a.x - b.x, a.y - b.y, a.z - b.z); }

            public static DoubleVector3 operator *(DoubleVector3 a, double b) { return new DoubleVector3(a.x * b, a.y * b, a.z * b); }
            public static DoubleVector3 operator /(DoubleVector3 a, double b) { return new DoubleVector3(a.x / b, a.y / b, a.z / b); }
        }

        /// <summary>
        /// Example: odd-r (1, 1) becomes cube (1, -2, 1) and axial (1, 1), so x = radius·√3·1.5 and
        /// z = -radius·1.5; row 1 sits half a hex right of row 0, and rows grow toward -z.
        /// </summary>
        public static DoubleVector3 oddrToWorldDouble(ICoordQr qr)
        {
            LightWeightQr qrLightWeight = new LightWeightQr(qr.qDouble, qr.rDouble);
            CoordCube cube = oddrToCube(qrLightWeight);
            qrLightWeight = cubeToAxial(cube);
            return axialToWorld(qrLightWeight);
        }

        public static Vector3 oddrToWorld(ICoordQr qr)
        {
            return (Vector3)oddrToWorldDouble(qr);
        }

        /// <summary>
        /// Works in cube space, where a neighbour is a plain vector add, then converts back to
        /// odd-r; scale steps that many hexes along the chosen direction.
        /// </summary>
        public static TileCoordQr getNeighbour(TileCoordQr coord, HexagonNeighbourPointy neighbourId, int scale = 1)
        {
            return getNeighbour(coord.cube, neighbourId, scale);
        }

        public static TileCoordQr getNeighbour(CoordCube coord, HexagonNeighbourPointy neighbourId, int scale = 1)
        {
            return cubeToOddrMutable(getNeighbourCubePointy(coord, neighbourId, scale));
        }

        public static CoordCube getNeighbourCubePointy(CoordCube coord, HexagonNeighbourPointy neighbourId, int scale = 1)
        {
            CoordCube neighbourCoord = cubeNeighbourDirections[((int)neighbourId)];
            neighbourCoord *= scale;
            coord += neighbourCoord;
            return coord;
        }

        /// <summary>
        /// Uses the same direction table as the pointy version, indexed by the flat enum's value.
        /// </summary>
        public static CoordCube getNeighbourCubeFlat(CoordCube coord, HexagonNeighbourFlat neighbourId, int scale = 1)
        {
            CoordCube neighbourCoord = cubeNeighbourDirections[((int)neighbourId)];
            neighbourCoord *= scale;
            coord += neighbourCoord;
            return coord;
        }

        public static TileCoordQr worldToOddr(Vector3 position)
        {
            return worldDoubleToOddr((DoubleVector3)position);
        }

        /// <summary>
        /// Rounding happens in cube space because rounding q and r separately can pick a hex that
        /// does not contain the point; cubeRounded keeps x + y + z at 0.
        /// </summary>
        public static TileCoordQr worldDoubleToOddr(DoubleVector3 position)
        {
            CoordQr axialCoordQr = worldToAxial(position);
            CoordCube cubeCoordrDouble = axialToCube(axialCoordQr);
            CoordCube cubeRoundedCoordDouble = cubeRounded(cubeCoordrDouble);
            return cubeToOddr(cubeRoundedCoordDouble);
        }

        public static TileCoordQr worldDoubleToOddrUnrounded(Vector3 position)
        {
            return worldDoubleToOddrDoubleUnrounded((DoubleVector3)position);
        }

        /// <summary>
        /// No rounding, so the result is fractional; cubeToOddr still takes row parity from the
        /// truncated z.
        /// </summary>
        public static TileCoordQr worldDoubleToOddrDoubleUnrounded(DoubleVector3 position)
        {
            CoordQr axialCoordQr = worldToAxial(position);
            CoordCube cubeCoordrDouble = axialToCube(axialCoordQr);
            TileCoordQr roundedCoordDouble = cubeToOddr(cubeCoordrDouble);
            return roundedCoordDouble;
        }

        /// <summary>
        /// Cube distance is half the sum of the axis gaps. Example: odd-r (0, 0) to (1, 1) gives
        /// cubes (0, 0, 0) and (1, -2, 1), a sum of 4, distance 2.
        /// </summary>
        public static int qrDistance(TileCoordQr from, TileCoordQr to)
        {
            CoordCube cubeFrom = oddrToCube(from);
            CoordCube cubeTo = oddrToCube(to);
            return cubeDistance(cubeFrom, cubeTo);
        }

        public static TileCoordQr oddrToLngLat(TileCoordQr qr)
        {
            // The result carries longitude in its q slot and latitude in its r slot.
            return new TileCoordQr(qToLng(qr.qDouble), rToLat(qr.rDouble));
        }

        public static double qToLng(double qDouble)//formula from projections as it will generate a near perfect square
        {
            // Parity comes from the truncated q: odd columns shift half a column east before
            // scaling, so q = 0 gives -180 while q = 1 gives (1.5/N)·360 - 180.
            if ((((int)qDouble) & 1) == 0)
                return ((qDouble / Convert.ToDouble(MapConstants.TERRITORIES_COUNT_X))) * 360.0 - 180.0;
            else
                return (((qDouble + 0.5) / Convert.ToDouble(MapConstants.TERRITORIES_COUNT_X))) * 360.0 - 180.0;
        }

        public static double rToLat(double rDouble)//formula from projections as it will generate a near perfect square
        {
            // Inverse Web Mercator over TERRITORIES_COUNT_Y rows: r = 0 gives n = π, about 85.05°
            // north, and r at half the row count gives n = 0 and latitude 0.
            double n = Math.PI - ((2.0 * Math.PI * rDouble) / (Convert.ToDouble(MapConstants.TERRITORIES_COUNT_Y)));
            return _180DividedByPi * Math.Atan(Math.Sinh(n));
        }

        public static TileCoordQr lngLatToOddr(double lng, double lat)//formula from projections as it will generate a near perfect square
        {
            // lngToQ and latToR already floor and clamp, so Convert.ToInt32 sees whole numbers and
            // rounds nothing.
            return new TileCoordQr(
                Convert.ToInt32(lngToQ(lng)),
                Convert.ToInt32(latToR(lat))
                );
        }

        public static TileCoordQr lngLatToOddrDouble(double lng, double lat)//formula from projections as it will generate a near perfect square
        {
            return new TileCoordQr(
                lngToQ(lng),
                latToR(lat)
                );
        }

        public static double lngToQ(double lng)
        {
            // Floored, then clamped into 0..N-1, so lng = 180 lands in the last column instead of
            // N.
            double qDouble = Math.Floor((lng + 180d) / 360d * MapConstants.TERRITORIES_COUNT_X);
            qDouble = Math.Max(0, Math.Min(qDouble, MapConstants.TERRITORIES_COUNT_X - 1));
            return qDouble;
        }

        public static double latToR(double lat)
        {
            // Near the poles the Mercator value leaves the grid, and the clamp pins it to row 0 or
            // the last row.
            double rDouble = Math.Floor((1 - Math.Log(Math.Tan(PiDividedBy180 * lat) + 1 / Math.Cos(PiDividedBy180 * lat)) / Math.PI) / 2 * Convert.ToDouble(MapConstants.TERRITORIES_COUNT_Y));
            rDouble = Math.Max(0, Math.Min(rDouble, MapConstants.TERRITORIES_COUNT_Y - 1));
            return rDouble;
        }

        public static double lngToQDouble(double lng)
        {
            // Keeps the fraction, but the clamp still caps at N - 1, so a longitude inside the
            // last column's span returns exactly N - 1.
            double qDouble = (lng + 180d) / 360d * MapConstants.TERRITORIES_COUNT_X;
            qDouble = Math.Max(0, Math.Min(qDouble, MapConstants.TERRITORIES_COUNT_X - 1));
            return qDouble;
        }

        public static double latToRDouble(double lat)
        {
            double rDouble = (1 - Math.Log(Math.Tan(PiDividedBy180 * lat) + 1 / Math.Cos(PiDividedBy180 * lat)) / Math.PI) / 2 * Convert.ToDouble(MapConstants.TERRITORIES_COUNT_Y);
            rDouble = Math.Max(0, Math.Min(rDouble, MapConstants.TERRITORIES_COUNT_Y - 1));
            return rDouble;
        }

        /// <summary>
        /// Inverse of axialToWorld: z is flipped back first, then the pointy-top formulas give
        /// fractional q and r in hex units.
        /// </summary>
        private static CoordQr worldToAxial(DoubleVector3 position)
        {
            position.z = -position.z;
            double q = (((oneThird * sqrt3 * position.x) - (oneThird * position.z)) / radius);
            double r = (twoThirds * position.z) / radius;
            return new TileCoordQr(q, r);
        }

        private static DoubleVector3 axialToWorld(LightWeightQr qr)
        {
            double x = radius * sqrt3 * (qr.qDouble + (qr.rDouble / 2.0));
            double z = radius * threeHalves * qr.rDouble;
            return new DoubleVector3(x, 0, -z);
        }

        public static CoordCube oddrToCube(LightWeightQr qr)
        {
            // q minus half of r, less one on odd rows. Parity uses the int-truncated r; in two's
            // complement -1 & 1 is 1, so negative odd rows still count as odd.
            double x = qr.qDouble - (qr.rDouble - (((int)qr.rDouble) & 1)) / 2;
            double z = qr.rDouble;
            double y = -x - z;
            return new CoordCube(x, y, z);
        }

        /// <summary>
        /// Column-wise counterpart of oddrToCube for odd-q layouts.
        /// </summary>
        public static CoordCube oddqToCube(LightWeightQr qr)
        {
            double x = qr.qDouble;
            double z = qr.rDouble - (qr.qDouble - (((int)qr.qDouble) & 1)) / 2;
            double y = -x - z;
            return new CoordCube(x, y, z);
        }

        /// <summary>
        /// Reverse of oddrToCube; cubeToOddrMutable applies the same formula but returns a
        /// TileCoordQr.
        /// </summary>
        public static LightWeightQr cubeToOddr(CoordCube cube)
        {
            double q = cube.x + (cube.z - (((int)cube.z) & 1)) / 2;
            double r = cube.z;
            return new LightWeightQr(q, r);
        }

        public static TileCoordQr cubeToOddrMutable(CoordCube cube)
        {
            double q = cube.x + (cube.z - (((int)cube.z) & 1)) / 2;
            double r = cube.z;
            return new TileCoordQr(q, r);
        }

        /// <summary>
        /// Rounds each axis, then rebuilds the axis with the largest rounding error from the other
        /// two so the sum stays 0. Example: (0.4, 0.4, -0.8) rounds to (0, 0, -1) with errors 0.4,
        /// 0.4, 0.2; x's error is not strictly largest, y's beats z's, so y becomes 1, giving (0,
        /// 1, -1).
        /// </summary>
        public static CoordCube cubeRounded(CoordCube cube)
        {
            double rx = Math.Round(cube.x);
            double ry = Math.Round(cube.y);
            double rz = Math.Round(cube.z);
            double xDiff = Math.Abs(rx - cube.x);
            double yDiff = Math.Abs(ry - cube.y);
            double zDiff = Math.Abs(rz - cube.z);

            if (xDiff > yDiff && xDiff > zDiff) rx = -ry - rz;
            else if (yDiff > zDiff) ry = -rx - rz;
            else rz = -rx - ry;

            return new CoordCube(rx, ry, rz);
        }

        private static int cubeDistance(CoordCube from, CoordCube to)
        {
            // The cast applies to the summed doubles before the integer division by 2, so a
            // fractional sum is truncated first.
            return (int)(Math.Abs(from.x - to.x) + Math.Abs(from.y - to.y) + Math.Abs(from.z - to.z)) / 2;
        }

        /// <summary>
        /// Axial q and r become cube x and z; y is derived so the sum is 0.
        /// </summary>
        private static CoordCube axialToCube(CoordQr qr)
        {
            double x = qr.qDouble;
            double z = qr.rDouble;
            double y = -x - z;
            return new CoordCube(x, y, z);
        }

        private static LightWeightQr cubeToAxial(CoordCube cube)
        {
            return new LightWeightQr(cube.x, cube.z);
        }


        /// <summary>
        /// Repeats the outer world/odd-r formulas step for step on plain structs whose 2D x and y
        /// hold q and r.
        /// </summary>
        public class DEV_ImmutableLib
        {
            public struct ImmutableDoubleVector3
            {
                public ImmutableDoubleVector3(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
                public double x; public double y; public double z;

                public override string ToString()
                {
                    return "V3: " + x + ", " + y + ", " + z;
                }
            }

            public struct ImmutableDoubleVector2
            {
                public ImmutableDoubleVector2(double x, double y) { this.x = x; this.y = y; }
                public double x; public double y;

                public override string ToString()
                {
                    return "V2: " + x + ", " + y;
                }
            }

            public static ImmutableDoubleVector2 worldDoubleToOddr(ImmutableDoubleVector3 position)
            {
                ImmutableDoubleVector2 axialCoordQr = worldToAxial(position);
                ImmutableDoubleVector3 cubeCoordrDouble = axialToCube(axialCoordQr);
                ImmutableDoubleVector3 cubeRoundedCoordDouble = cubeRounded(cubeCoordrDouble);
                return cubeToOddr(cubeRoundedCoordDouble);
            }

            public static ImmutableDoubleVector3 oddrToWorldDouble(ImmutableDoubleVector2 qr)
            {
                ImmutableDoubleVector2 qrLightWeight = new ImmutableDoubleVector2(qr.x, qr.y);
                ImmutableDoubleVector3 cube = oddrToCube(qrLightWeight);
                qrLightWeight = cubeToAxial(cube);
                return axialToWorld(qrLightWeight);
            }

            private static ImmutableDoubleVector2 cubeToOddr(ImmutableDoubleVector3 cube)
            {
                return new ImmutableDoubleVector2(cube.x + (cube.z - (((int)cube.z) & 1)) / 2, cube.z);
            }

            public static ImmutableDoubleVector3 oddrToCube(ImmutableDoubleVector2 qr)
            {
                double x = qr.x - (qr.y - (((int)qr.y) & 1)) / 2;
                double z = qr.y;
                double y = -x - z;
                return new ImmutableDoubleVector3(x, y, z);
            }

            private static ImmutableDoubleVector3 cubeRounded(ImmutableDoubleVector3 cube)
            {
                double rx = Math.Round(cube.x);
                double ry = Math.Round(cube.y);
                double rz = Math.Round(cube.z);
                double xDiff = Math.Abs(rx - cube.x);
                double yDiff = Math.Abs(ry - cube.y);
                double zDiff = Math.Abs(rz - cube.z);

                if (xDiff > yDiff && xDiff > zDiff) rx = -ry - rz;
                else if (yDiff > zDiff) ry = -rx - rz;
                else rz = -rx - ry;

                return new ImmutableDoubleVector3(rx, ry, rz);
            }

            private static ImmutableDoubleVector2 worldToAxial(ImmutableDoubleVector3 position)
            {
                position.z = -position.z;
                double q = (((oneThird * sqrt3 * position.x) - (oneThird * position.z)) / radius);
                double r = (twoThirds * position.z) / radius;
                return new ImmutableDoubleVector2(q, r);
            }

            private static ImmutableDoubleVector3 axialToWorld(ImmutableDoubleVector2 qr)
            {
                return new ImmutableDoubleVector3(radius * sqrt3 * (qr.x + (qr.y / 2.0)), 0, -radius * threeHalves * qr.y);
            }

            private static ImmutableDoubleVector3 axialToCube(ImmutableDoubleVector2 qr)
            {
                return new ImmutableDoubleVector3(qr.x, -qr.x - qr.y, qr.y);
            }

            private static ImmutableDoubleVector2 cubeToAxial(ImmutableDoubleVector3 cube)
            {
                return new ImmutableDoubleVector2(cube.x, cube.z);
            }
        }

        /// <summary>
        /// Pixel space for territory and sector maths: a territory hex has radius 100 and width
        /// 100·√3, and a sector's size is 39 half territory widths.
        /// </summary>
        private static readonly double TERRITORY_PIXEL_SIZE = 100; // 1 == radius of the territory.
        private static readonly double TERRITORY_PIXEL_WIDTH = sqrt3 * TERRITORY_PIXEL_SIZE;
        private static readonly double SECTOR_PIXEL_SIZE = 39.0 * (TERRITORY_PIXEL_WIDTH / 2.0); // 1 == radius of the territory. 39 hexes.

        /// <summary>
        /// One world unit holds T territory widths, so multiplying by T·TERRITORY_PIXEL_WIDTH turns
        /// world units into pixels; PIXEL_TO_WORLD undoes it.
        /// </summary>
        private static readonly double WORLD_TO_PIXEL = MapConstants.TERRITORIES_CONTAINED_IN_A_TILE_WIDTH_AT_STANDARD_ZOOM_LEVEL * TERRITORY_PIXEL_WIDTH;
        private static readonly double PIXEL_TO_WORLD = 1.0 / WORLD_TO_PIXEL;

        /// <summary>
        /// Territories are pointy-top odd-r hexes and sectors are flat-top odd-q hexes in the
        /// shared pixel space. Converting between them passes through the source hex's pixel centre
        /// and rounds in the target grid.
        /// </summary>
        public class OddQ
        {
            private static DoubleVector3 territoryToPixel(TileCoordQr territory)
            {
                // Offsets by half a width and one radius so hex (0, 0)'s bounding box starts at
                // the pixel origin; odd rows shift half a width right. Parity uses the integer r,
                // while q stays fractional.
                double x = TERRITORY_PIXEL_SIZE * sqrt3 * (territory.qDouble + 0.5 * (territory.r & 1)) + TERRITORY_PIXEL_WIDTH / 2.0;
                double z = TERRITORY_PIXEL_SIZE * threeHalves * territory.r + TERRITORY_PIXEL_SIZE;
                return new DoubleVector3(x, 0, z);
            }

            private static TileCoordQr pixelToTerritory(DoubleVector3 pixel)
            {
                // Removes the offset added in territoryToPixel before applying the inverse pointy
                // formulas.
                DoubleVector3 offsetPixel = new DoubleVector3(pixel.x - TERRITORY_PIXEL_WIDTH / 2.0, 0, pixel.z - TERRITORY_PIXEL_SIZE);

                double qDouble = (offsetPixel.x * sqrt3 / 3.0 - offsetPixel.z / 3.0) / TERRITORY_PIXEL_SIZE;
                double rDouble = (offsetPixel.z * twoThirds) / TERRITORY_PIXEL_SIZE;

                return cubeToOddr(cubeRounded(axialToCube(new CoordQr(qDouble, rDouble))));
            }

            private static DoubleVector3 sectorToPixel(ICoordQr qr)
            {
                double x = SECTOR_PIXEL_SIZE * threeHalves * qr.qDouble;
                // Flat-top layout: columns sit 1.5 sizes apart, and odd columns shift half a row
                // height (√3·size/2) along z.
                double z = SECTOR_PIXEL_SIZE * sqrt3 * (qr.rDouble + 0.5 * (qr.q & 1));
                return new DoubleVector3(x, 0, z);
            }

            private static TileCoordQr pixelToSector(DoubleVector3 pixel)
            {
                double qDouble = (pixel.x * twoThirds) / SECTOR_PIXEL_SIZE;
                // Inverse flat-top formulas; the result is rounded in cube space and converted to
                // odd-q.
                double rDouble = (-pixel.x / 3.0 + sqrt3 / 3.0 * pixel.z) / SECTOR_PIXEL_SIZE;

                return cubeToOddq(cubeRounded(axialToCube(new CoordQr(qDouble, rDouble))));
            }


            public static LightWeightQr cubeToOddq(CoordCube cube)
            {
                double q = cube.x;
                // r gains half of x, less one on odd columns, with parity taken from the truncated
                // x.
                double r = cube.z + (cube.x - (((int)cube.x) & 1)) / 2;
                return new LightWeightQr(q, r);
            }

            public static CoordCube oddqToCube(CoordQr qr)
            {
                double x = qr.qDouble;
                double z = qr.rDouble - (qr.qDouble - (((int)qr.qDouble) & 1)) / 2;
                double y = -x - z;
                return new CoordCube(x, y, z);
            }

            public static LightWeightQr worldDoubleToSectorOddq(Vector3 position)
            {
                return worldDoubleToSectorOddq((DoubleVector3)position);
            }

            public static LightWeightQr worldDoubleToSectorOddq(DoubleVector3 position)
            {
                // Scales world units into pixels, then flips z, since pixel z grows where world z
                // falls.
                position *= WORLD_TO_PIXEL;
                position.z = -position.z;
                return pixelToSector(position);
            }

            public static DoubleVector3 sectorOddqToWorldDouble(double q, double r)
            {
                return sectorOddqToWorldDouble(new CoordQr(q, r));
            }

            public static DoubleVector3 sectorOddqToWorldDouble(ICoordQr qr)
            {
                DoubleVector3 result = sectorToPixel(qr);
                // Reverse order of worldDoubleToSectorOddq: flip z back, then scale to world
                // units.
                result.z = -result.z;
                return result * PIXEL_TO_WORLD;
            }

            /// <summary>
            /// Finds the sector holding the territory's pixel centre.
            /// </summary>
            public static LightWeightQr oddrToSectorOddq(TileCoordQr qr)
            {
                return pixelToSector(territoryToPixel(qr));
            }

            /// <summary>
            /// Returns the territory that contains the sector's centre pixel.
            /// </summary>
            public static LightWeightQr SectorOddqToOddr(TileCoordQr sectorQr)
            {
                return pixelToTerritory(sectorToPixel(sectorQr));
            }

            /// <summary>
            /// Logs round trips for territory (2, 2) through pixel and world space, plus the sizing
            /// constants, for checking by eye in the Unity console.
            /// </summary>
            public static void DEV_Test()
            {
                TileCoordQr territory = new TileCoordQr(2.0, 2.0);

                Debug.Log(territory);
                Debug.Log(territoryToPixel(territory));
                Debug.Log(pixelToTerritory(territoryToPixel(territory)));
                Debug.Log("-------------------------");

                Debug.Log(territory);
                Debug.Log(sectorToPixel(territory));
                Debug.Log(pixelToSector(sectorToPixel(territory)));
                Debug.Log("-------------------------");


                Debug.Log(territory);
                Debug.Log(sectorOddqToWorldDouble(territory));
                Debug.Log(worldDoubleToSectorOddq(sectorOddqToWorldDouble(territory)));
                Debug.Log("-------------------------");

                Debug.Log("-------------------------");
                Debug.Log("radius: " + radius);
                Debug.Log("TERRITORY_PIXEL_SIZE: " + TERRITORY_PIXEL_SIZE);
                Debug.Log("TERRITORY_PIXEL_WIDTH: " + TERRITORY_PIXEL_WIDTH);
                Debug.Log("SECTOR_PIXEL_SIZE: " + SECTOR_PIXEL_SIZE);
                Debug.Log("TERRITORY_PIXEL_WIDTH / radius: " + TERRITORY_PIXEL_WIDTH / radius);
                Debug.Log("*** TERRITORY_PIXEL_WIDTH / TERRITORIES_CONTAINED_IN_A_TILE_WIDTH_AT_STANDARD_ZOOM_LEVEL: " + TERRITORY_PIXEL_WIDTH * (MapConstants.TERRITORIES_CONTAINED_IN_A_TILE_WIDTH_AT_STANDARD_ZOOM_LEVEL));
                Debug.Log("MapConstants.TERRITORIES_CONTAINED_IN_A_TILE_WIDTH_AT_STANDARD_ZOOM_LEVEL: " + MapConstants.TERRITORIES_CONTAINED_IN_A_TILE_WIDTH_AT_STANDARD_ZOOM_LEVEL);

            }

            /// <summary>
            /// Same as territoryToPixel without the bounding-box offset.
            /// </summary>
            private static DoubleVector3 DEV_territoryToPixelNoOffset(TileCoordQr territory)
            {
                double x = TERRITORY_PIXEL_SIZE * sqrt3 * (territory.qDouble + 0.5 * (territory.r & 1));
                double z = TERRITORY_PIXEL_SIZE * threeHalves * territory.r;
                return new DoubleVector3(x, 0, z);
            }
        }
    }
}
