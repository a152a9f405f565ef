/*
 * Keeps lost territory ids with their influence as a TerritoryRange, and merges other such reports
 * through the base Merge with its flag set to false; a null report is ignored.
 */
using System.Collections.Generic;
using SOLDERA.Map;

namespace ZombieAttacks
{
    internal class LostTerritoriesReport : TerritoryRange, ILostTerritoriesReport
    {
        public LostTerritoriesReport(Dictionary<long, int> i_idsAndInfluence) : base(i_idsAndInfluence)
        {
        }

        public void Merge(ILostTerritoriesReport i_toMerge)
        {
            if (i_toMerge == null) return;
            Merge(i_toMerge, false);
        }

        override public void Dispose()
        {
            base.Dispose();
        }
    }
}
