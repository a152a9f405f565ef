using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;

namespace Chat
{
    /// <summary>
    /// Provider of universal chat features.
    /// This provider enables to manage 3 chat channels which are :
    ///     - simple message sending to everybody
    ///     - dircet message sending to a given specific user
    ///     - message sending to a specific territory sector (it's possible to use some special messages allow only for a faction raider or leader which be allow for all faction's players that belong to the same faction as the user doesn't belong)
    /// </summary>
	public interface IGlobalChatProvider : IDisposable, IEventDispatcher
    {
        /// <summary>
        /// The bool reports whether the post was accepted for sending, not whether the server has
        /// stored it.
        /// </summary>
        bool PostChatSimpleMessage(string body);
        bool PostChatDirectMessage(string targetUserId, string body);
        bool PostChatSectorMessage(long sectorId, string body);

        /// <summary>
        /// Returns false when no refresh is started.
        /// </summary>
        bool Refresh();
        /// <summary>
        /// IsLoadingData and IsDataLoaded can both be true while a refresh runs after an earlier
        /// load.
        /// </summary>
        bool IsLoadingData { get; }
        bool IsDataLoaded { get; }
        int MessagesCount { get; }
        /// <summary>
        /// The index must stay below MessagesCount.
        /// </summary>
        IChatMessage GetMessageAtIndex(int index);
        IChatMessage GetMessageFromId(long messageId);
        IEnumerator<IChatMessage> GetMessages();

        /// <summary>
        /// Stays true until SetMessagesViewed is called.
        /// </summary>
        bool HasNewMessages { get; }
        void SetMessagesViewed();
        void SetRefreshMode(ChatDataRefreshMode mode);
    }

}
