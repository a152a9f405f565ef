using UnityEngine;

using Soldera.Utils;

/// <summary>
/// Provides an ephemeral storage for userData.
/// </summary>
public static class NearByUsersDataProviderPool
{
	#region Member(s)
	/// <summary>
	/// The -1 passed to ManagedPool is kept as it stands.
	/// </summary>
	private static ManagedPool<NearByPlayer> _pool = new ManagedPool<NearByPlayer>(-1);
	#endregion // Member(s)

	#region Method(s)
	/// <summary>
	/// Returns a pooled usr data holder.
	/// </summary>
	/// <returns>The pooled NearByPlayer instance.</returns>
	public static NearByPlayer GetPooledNearByUsersProvider()
	{
		return _pool.GetItem();
	}

	/// <summary>
	/// Resets and recycles a provider for later use.
	/// </summary>
	/// <param name="provider">The provider to release to the pool.</param>
	public static void ReleasePooledNearByUsersProvider(NearByPlayer provider)
	{
		// Null is ignored so callers may release without checking.
		if (provider == null)
			return;

		// The provider must not be used after release, because the pool can hand it out again.
		_pool.ResetItem(provider);
	}
	#endregion // Method(s)
}
