/*
 * Keeps a sector's q and r and hands every conversion to MapCoordConvert.OddQ: to cube, to world,
 * to its central territory, and from a territory back to a sector. Sectors reuse the territory id
 * encoding.
 */
using System;
using UnityEngine;

namespace SOLDERA.Map.Utils
{
    /// <summary>
    /// A sector on the flat-top odd-q grid laid over the territories.
    /// </summary>
    public class SectorCoordQr : CoordQr, ISectorCoordQr
    {
        public SectorCoordQr(long id) : base(0, 0)
        {
            // Setting id decodes q and r from the row-major key.
            this.id = id;
        }

        public SectorCoordQr(double q, double r) : base(q, r)
        {
        }

        public CoordCube cube
        {
            get { return MapCoordConvert.OddQ.oddqToCube(this); }
        }

        public override Vector3 position
        {
            get { return (Vector3)MapCoordConvert.OddQ.sectorOddqToWorldDouble(this); }
        }

        public long CentralTerritoryId
        {
            get { return CentralTerritoryQr.id; }
        }

        public TileCoordQr CentralTerritoryQr
        {
            // The sector's fractional q and r are passed in a TileCoordQr for the converter.
            get { return MapCoordConvert.OddQ.SectorOddqToOddr(new TileCoordQr(qDouble, rDouble)); }
        }

        public static SectorCoordQr FromTileCoordQr(TileCoordQr qr)
        {
            // The result is rebuilt through its id, which rounds q and r and wraps q.
            return new SectorCoordQr(MapCoordConvert.OddQ.oddrToSectorOddq(qr).id);
        }
    }
}
