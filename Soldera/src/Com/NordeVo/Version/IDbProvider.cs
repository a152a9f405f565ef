using System;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Version
{

    /// <summary>
    /// This interface defines how client can communicate with a DB providers
    /// </summary>
	public interface IDbProvider : IDisposable, IEventDispatcher
    {
		/// <summary>
		/// Gets the db object cast to type param U
		/// </summary>
		/// <typeparam name="U">The type of data.</typeparam>
		U GetDb<U>();

		/// <summary>
		/// Releases the db data.
		/// </summary>
		void ReleaseDb();

        
        /// <summary>
        /// Gets a value indicating whether this instance is ready (Is DB loaded).
        /// </summary>
        /// <value><c>true</c> if this instance is ready; otherwise, <c>false</c>.</value>
		bool IsDbLoaded { get; }
    }

}
