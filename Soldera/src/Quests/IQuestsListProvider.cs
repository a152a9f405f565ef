/*
 * Lists available quests by enumerator, by index or by unique id. It also gives their count and
 * the seconds remaining until the next list.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;

namespace Quests
{
	public interface IQuestsListProvider : IDisposable, IEventDispatcher, IQuestsListCompletionProvider
	{		
		IEnumerator<IQuest> GetAvailableQuests();
		int AvailableQuestsCount { get; }
		IQuest GetAvailableQuestAtIndex(int index);
		IQuest GetQuestFromUniqueId(int id);

		int RemainingTimeInSecondsToNextQuestsList { get; }
	}
}
