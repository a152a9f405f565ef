/*
 * Callbacks at the start and end of a PoolUtility preload.
 */
namespace SOLDERA.Utility {
	
	public interface IPoolUtilityListener {
		void OnStartPreload( PoolUtility utility );
		void OnEndPreload( PoolUtility utility );
	}

}
