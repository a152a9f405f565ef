using System;
using System.Collections.Generic;

namespace Com.NordeVo.Version
{
	/// <summary>
    /// This interface describe Object that receive notification when DB updated
    /// </summary>
	public interface IDbUpdateAware
	{
        /// <summary>
        /// Lists the DB type keys this object handles. GetLocalDbVersion and UpdateDb are called
        /// only with these keys.
        /// </summary>
        List<string> ManagedDbTypes { get; }

        /// <summary>
        /// Gets the actual local version of the managed type. This indicate which DB are taking in charge by the object
        /// </summary>
        /// <returns>The local db version.</returns>
        /// <param name="dbType">Db type.</param>
		int GetLocalDbVersion(string dbType);

        /// <summary>
        /// Update the version of the managed type. This method is called when injecting local db in memory, 
        /// it trigger the behaviour of the object depending the new version of the DB
        /// </summary>
        /// <param name="dbType">Db type.</param>
        /// <param name="version">Version.</param>
        /// <param name="data">Data.</param>
		void UpdateDb(string dbType, int version, Object data);
	}
}
