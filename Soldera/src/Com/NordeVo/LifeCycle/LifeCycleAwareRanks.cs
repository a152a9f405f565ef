/*
 * Rank values returned by ILifeCycleAware.DidBecomActiveCycleRank and WillResignActiveCycleRank,
 * which are used to sort registered lifecycle-aware objects before processing.
 */
namespace Com.NordeVo.LifeCycle
{
	/// <summary>
	/// Enumerates ICycleLifeAware process order ranges.
	/// </summary>
	public static class LifeCycleAwareRanks {
		/// <summary>
		/// Every did-become-active rank is the same 999999, so these ranks set no order among these
		/// managers.
		/// </summary>
		public const int DidBecomeActiveCallsManager 		= 999999;
		public const int DidBecomeActiveUserDataManager 	= 999999;
		public const int DidBecomeActiveTileCacheManager 	= 999999;
		public const int DidBecomeActiveLocationManager 	= 999999;
		public const int DidBecomeActiveInfluenceManager 	= 999999;
		public const int DidBecomeActiveZombieAttackManager = 999999;
		public const int DidBecomeActiveMapLogicManager		= 999999;
		public const int DidBecomeActiveMusicManager		= 999999;

		/// <summary>
		/// Only the resign-active side gives distinct ranks: map logic 500, user data 600 and calls
		/// 700, while the rest share 999999.
		/// </summary>
		public const int WillResignActiveUserDataManager 		= 600;	// Need to save data last.
		public const int WillResignActiveCallsManager 			= 700;	// Calls manager cancel HTTP requests.
		public const int WillResignActiveTileCacheManager 		= 999999;
		public const int WillResignActiveLocationManager 		= 999999;
		public const int WillResignActiveInfluenceManager 		= 999999;
		public const int WillResignActiveZombieAttackManager 	= 999999;
		public const int WillResignActiveMapLogicManager		= 500;
		public const int WillResignActiveMusicManager			= 999999;
	}
}
