using System;
using System.Linq;

using UnityEngine;

using SOLDERA.Map;

namespace SOLDERA.Map.Utils
{
    /// <summary>
    /// M06 : further separating map utils from gui manager includes declaring the coordinate objects interfaces
    /// </summary>
    public interface ICoordQr
    {
        /// <summary>
        /// Fractional axial coordinates; round() snaps them to the integer q and r.
        /// </summary>
        double qDouble{ get; }
        double rDouble{ get; }
        int q { get; }
        int r { get; }
        /// <summary>
        /// 64-bit id, wide enough to hold a key built from both axes.
        /// </summary>
        Int64 id { get; }
        Vector3 position { get; }
        void round();
    }

    public interface ISectorCoordQr : ICoordQr
    {
        /// <summary>
        /// A sector is addressed through its central territory tile.
        /// </summary>
        Int64 CentralTerritoryId { get; }
        TileCoordQr CentralTerritoryQr { get; }
    }

    /// <summary>
    /// A grid position known only by its id.
    /// </summary>
    public interface IOddQr
    {
        Int64 id { get; }
    }

    public interface ITileCoordQr : ICoordQr
    {
        double Lng { get; }
        double Lat { get; }

        int osmX { get; }

        int osmY { get; }

        /// <summary>
        /// OSM tile coordinates as doubles, next to the integer osmX and osmY.
        /// </summary>
        double[] osm { get; }
    }



    #region Enums

    // flat > main dir between top corners
    public enum HexagonNeighbourFlat
    {
        /// <summary>
        /// Values run 0 to 5 counter-clockwise, so (i + 3) % 6 gives the opposite side, e.g.
        /// SOUTH_EAST 0 faces NORTH_WEST 3.
        /// </summary>
        SOUTH_EAST = 0,
        NORTH_EAST = 1,
        NORTH = 2,
        NORTH_WEST = 3,
        SOUTH_WEST = 4,
        SOUTH = 5
    }

    // pointy > main dir is from 2 right corners
    public enum HexagonNeighbourPointy
    {
        /// <summary>
        /// Values 0 to 5 counter-clockwise, so (i + 3) % 6 gives the opposite, e.g. EAST 0 faces
        /// WEST 3.
        /// </summary>
        EAST = 0,
        NORTH_EAST = 1,
        NORTH_WEST = 2,
        WEST = 3,
        SOUTH_WEST = 4,
        SOUTH_EAST = 5
    }

    #endregion

    #region Cache

    /// <summary>
    /// Marks a cached value that has to be recomputed before it is read.
    /// </summary>
    public interface ICachedValue
    {
        bool isDirty{ get; set; }
    }

    #endregion
}
