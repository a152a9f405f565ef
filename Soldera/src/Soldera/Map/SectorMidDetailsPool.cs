/*
 * Wraps one shared static pool of SectorMidDetails objects. Callers borrow an instance, return it
 * through ReleasePooledObject, which ignores null, and can read the pool's total and in-use
 * counts.
 */
using Com.NordeVo.Core.Event;
using Faction;
using Soldera.Utils;
using SOLDERA.Map.Utils;
using Com.NordeVo.Calls.Dto;
using Fight;

namespace SOLDERA.Map
{
	public static class SectorMidDetailsPool
	{
		private static ManagedPool<SectorMidDetails> sectorMidDetailsPool = new ManagedPool<SectorMidDetails>(-1);
		
		public static SectorMidDetails GetPooledSectorMidDetails()
		{
			return sectorMidDetailsPool.GetItem();
		}
		
		public static void ReleasePooledObject(SectorMidDetails i_details)
		{
			if (i_details == null)
			{
				return;
			}
			sectorMidDetailsPool.ResetItem(i_details);
		}
		
		public static int GetTotalCount()
		{
			return sectorMidDetailsPool.TotalCount;
		}
		
		public static int GetUsedCount()
		{
			return sectorMidDetailsPool.UsedCount;
		}
	}
}
