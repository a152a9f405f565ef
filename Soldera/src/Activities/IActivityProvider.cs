using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;

namespace Activities
{
	/// <summary>
	/// This interface represent the Activity Provider which can return the lists of all current activities.
	/// </summary>
	public interface IActivityProvider : IDisposable, IEventDispatcher
	{
		/// <summary>
		/// Gets all the current activities.
		/// </summary>
		IEnumerator<IActivity> AllActivities { get; }
	}
}
