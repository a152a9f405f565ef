using System;
using Com.NordeVo.Core.Event;

namespace Analytics
{
	/// <summary>
	/// This interface defines how client can communicate with a soldera analytics provider.
	/// This interface is usefull for client only. To be used to log some business events.
	/// For managing an SOLDERA analytics manager, see IAnalyticsSOLDERAManager instead.
	/// </summary>
	public interface IAnalyticsSOLDERAProvider : IDisposable, IEventDispatcher
	{
		/// <summary>
		/// Gets if soldera analytics first session has started (create or connect user attempt)
		/// </summary>
		/// <value>
		/// True if first session has started and user is created/connected
		/// </value>
		bool IsReady {get;}
	}
}
