using System;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.App
{
	/// <summary>
	/// This interface defines how client can communicate with an app code provider
    /// </summary>
	public interface IAppTokenProvider : IDisposable, IEventDispatcher
    {
		/// <summary>
		/// The overload without a flag does not try to load a missing ID.
		/// </summary>
		string GetInstallID();
		string GetInstallID(bool tryToLoadIfUnknown);
        /// <summary>
        /// The overload without a flag does not try to load a missing token.
        /// </summary>
        string GetToken();
		string GetToken(bool tryToLoadIfUnknown);
    }

}
