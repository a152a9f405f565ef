using System;
using Com.NordeVo.Core.Event;

namespace Chat
{
    /// <summary>
    /// Provider of all territory's sector chat features only.
    /// This provider enables to manage 3 chat channels which are :
    ///     - simple message sending territory's sector
    ///     - direct message sending to a given specific user thank to an instance of a territory
    ///     - message sending to a specific territory sector (it's possible to use some special messages allow only for a faction raider or leader which be allow for all faction's players that belong to the same faction as the user doesn't belong)
    /// </summary>
    public interface ILocalChatProvider : IDisposable, IGlobalChatProvider, IEventDispatcher
    {
		/// <summary>
		/// Only messages whose IsReportable is true should be passed here.
		/// </summary>
		bool ReportChatMessage(long messageId);
		/// <summary>
		/// Names the region of the chat this provider serves.
		/// </summary>
		string RegionName { get; }
    }

}
