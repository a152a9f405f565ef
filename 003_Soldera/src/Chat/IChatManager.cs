using System;
using Com.NordeVo.Core.Event;
using Users;

namespace Chat
{
	public interface IChatManager : IDisposable, IGlobalChatProvider, IEventDispatcher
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
}
