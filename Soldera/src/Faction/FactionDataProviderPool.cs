/*
 * Static pool of FactionData objects shared by all callers: GetPooledFaction takes an item from
 * it, and ReleasePooledFaction hands an item back through ResetItem, ignoring null.
 */
using Soldera.Utils;

namespace Faction
{
	public static class FactionDataProviderPool
	{
		private static ManagedPool<FactionData> _pool = new ManagedPool<FactionData>(-1);

		public static FactionData GetPooledFaction()
		{
			return _pool.GetItem();
		}

		public static void ReleasePooledFaction(FactionData faction)
		{
			if (faction == null) return;
			_pool.ResetItem(faction);
		}
	}
}
