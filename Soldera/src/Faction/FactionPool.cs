/*
 * Keeps one static, shared ManagedPool of Faction objects. GetPooledFaction takes an item from it,
 * and ReleasePooledFaction hands a faction back through ResetItem.
 */
using Soldera.Utils;

namespace Faction
{
	public static class FactionPool
	{
		private static ManagedPool<Faction> _pool = new ManagedPool<Faction>(-1);

		public static Faction GetPooledFaction()
		{
			return _pool.GetItem();
		}

		public static void ReleasePooledFaction(Faction faction)
		{
			// A null faction is ignored rather than passed to the pool.
			if (!(faction == null))
			{
				_pool.ResetItem(faction);
			}
		}
	}
}
