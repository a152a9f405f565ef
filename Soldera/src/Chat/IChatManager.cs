using System;
using Com.NordeVo.Core.Event;
using Users;

namespace Chat
{
	public interface IChatManager : IDisposable, IChatProvider, IGlobalChatProvider, IEventDispatcher
	{
		/// <summary>
		/// Holds the record of collected messages.
		/// </summary>
		UserDataChatCollectedMessages CollectedMessages { get; }

		/// <summary>
		/// Marks a message's reward as taken, so it should no longer report IsCollectable.
		/// </summary>
		void SetMessageCollected(IChatMessage message);

		bool IsMessageCollected(IChatMessage message);
	}

	/// <summary>
	/// The global chat (ChatManager) as the views ask for it; the local chat is ILocalChatProvider.
	/// </summary>
	public interface IChatProvider : IGlobalChatProvider
	{
	}
}
