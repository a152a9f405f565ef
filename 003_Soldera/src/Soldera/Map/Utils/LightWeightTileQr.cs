using System;

namespace SOLDERA.Map.Utils
{
    /// <summary>
    /// The q/r result of a grid conversion, before it is turned into a TileCoordQr.
    /// </summary>
    public class LightWeightTileQr : IOddQr
    {
        private double qDouble;
        private double rDouble;

        public LightWeightTileQr(double q, double r)
        {
            qDouble = q;
            rDouble = r;
        }

        public long id
        {
            get { return CoordQr.ToId((int)Math.Round(qDouble), (int)Math.Round(rDouble)); }
        }

        public static implicit operator TileCoordQr(LightWeightTileQr value)
        {
            return new TileCoordQr(value.qDouble, value.rDouble);
        }

        public static implicit operator LightWeightTileQr(TileCoordQr value)
        {
            return new LightWeightTileQr(value.qDouble, value.rDouble);
        }
    }
}
