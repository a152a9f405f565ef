/*
 * Combines the list and completion providers with collected quest ids, read as an enumerator or
 * checked one id at a time.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;

namespace Quests
{
	public interface IQuestsListLogicManager : IDisposable, IEventDispatcher, IQuestsListCompletionProvider, IQuestsListProvider
	{		
		IEnumerator<int> GetCollectedQuestsIds();
		bool IsCollectedQuestId(int id);
	}
}
