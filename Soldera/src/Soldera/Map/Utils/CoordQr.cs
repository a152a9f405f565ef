using System;
using UnityEngine;

namespace SOLDERA.Map.Utils
{
    /// <summary>
    /// A q/r pair on the hex grids: odd-r for territories, odd-q for sectors, or axial in the
    /// middle of a conversion.
    /// </summary>
    public class CoordQr : ICoordQr
    {
        public CoordQr(double q, double r)
        {
            qDouble = q;
            rDouble = r;
        }

        public double qDouble { get; set; }
        public double rDouble { get; set; }

        public int q
        {
            get { return (int)Math.Round(qDouble); }
            set { qDouble = value; }
        }

        public int r
        {
            get { return (int)Math.Round(rDouble); }
            set { rDouble = value; }
        }

        /// <summary>
        /// Row-major key r * TERRITORIES_COUNT_X + q, q wrapped round the date line. Territories and
        /// sectors share it; setting it decodes q and r back.
        /// </summary>
        public long id
        {
            get { return ToId(q, r); }
            set
            {
                qDouble = value % MapConstants.TERRITORIES_COUNT_X;
                rDouble = value / MapConstants.TERRITORIES_COUNT_X;
            }
        }

        public virtual Vector3 position
        {
            get { return MapCoordConvert.oddrToWorld(this); }
        }

        public void round()
        {
            qDouble = q;
            rDouble = r;
        }

        internal static long ToId(int q, int r)
        {
            return (long)r * MapConstants.TERRITORIES_COUNT_X + MapCoordConvert.wrapQ(q);
        }

        public override string ToString()
        {
            return GetType().Name + " {" + qDouble + ", " + rDouble + "}";
        }
    }
}
