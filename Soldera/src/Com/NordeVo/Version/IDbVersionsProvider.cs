using System;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Version
{

	/// <summary>
	/// IDbVersionsProvider main interface
	/// </summary>
	public interface IDbVersionsProvider : IDisposable, IEventDispatcher
    {
		/// <summary>
		/// Registers a DB managed object. This object will be notify of any database modification.
		/// </summary>
		/// <param name="awareObj">Aware object.</param>
		bool RegisterDbUpdateAware(IDbUpdateAware awareObj);

		/// <summary>
		/// Unregisters a DB managed object. This object will be no more notify of database modification.
		/// </summary>
		/// <param name="awareObj">Aware object.</param>
		bool UnregisterDbUpdateAware(IDbUpdateAware awareObj);

        /// <summary>
        /// Checks for new app version on store compare to this mobile version.
        /// </summary>
        /// <returns><c>true</c>, if the game version is not up to date, <c>false</c> otherwise.</returns>
        bool IsNewAppVersionAvailableOnStore();

        /// <summary>
        /// Updates the Databases if necessary..
        /// </summary>
		bool UpdateDbs();
	}
}
