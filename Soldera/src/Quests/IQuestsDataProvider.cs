/*
 * Supplies quest data once IsReady holds. Daily and survival quests come as enumerators for a
 * given level index, and the provider dispatches events.
 */
using System;
using Com.NordeVo.Core.Event;
using System.Collections.Generic;

namespace Quests
{
    public interface IQuestsDataProvider : IDisposable, IEventDispatcher
    {
        bool IsReady { get; }

        IEnumerator<IQuestData> GetDailyQuestsListDataAtRvLevelIndex(int index);
        IEnumerator<IQuestData> GetSurvivalQuestsListDataAtRvLevelIndex(int index);
    }
}
