/*
 * Holds the territory ids and influence of buildings lost in zombie fights, plus a lost-troops
 * count, by wrapping a TerritoryRange. Merge folds another report's entries into the wrapped range
 * and adds its troop count. After Dispose the range is gone, so IdsAndInfluence returns null and
 * the counts return 0.
 */
using System.Collections.Generic;
using SOLDERA.Map;

namespace ZombieAttacks
{
	internal class DefeatedBuildingsReport : ITerritoryRange, IDefeatedBuildingsReport
	{
        private TerritoryRange range = null;
        private int lostTroopsCount;

        public DefeatedBuildingsReport(Dictionary<long, int> i_idsAndInfluence, int i_lostTroopsCount)
        {
            lostTroopsCount = i_lostTroopsCount;
            range = new TerritoryRange(i_idsAndInfluence);
        }

        public void Merge(IDefeatedBuildingsReport i_toMerge)
        {
            if (i_toMerge == null) return;

            // The other report's dictionary is wrapped in a new TerritoryRange so that
            // TerritoryRange.Merge can combine it; this report passes true as the flag, while the
            // lost-territories report passes false.
            range.Merge(new TerritoryRange(i_toMerge.IdsAndInfluence), true);

            lostTroopsCount += i_toMerge.LostTroopsCount;
        }

        public int LostTroopsCount
        {
            get { return lostTroopsCount; }
        }

        public Dictionary<long, int> IdsAndInfluence
        {
            get
            {
                if (range != null)
                {
                    return range.IdsAndInfluence;
                }
                return null;
            }
        }

        public int Count
        {
            get
            {
                if (range != null)
                {
                    return range.Count;
                }
                return 0;
            }
        }

        public void Dispose()
        {
            if (range != null)
            {
                range.Dispose();
                range = null;
            }
        }

        public int InfluenceCount
        {
            get
            {
                if (range != null)
                {
                    return range.InfluenceCount;
                }
                return 0;
            }
        }
    }
}
