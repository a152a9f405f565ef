/*
 * Groups a daily and a survival IQuestsListProvider with a count of collectable quests.
 */
using System;
using Com.NordeVo.Core.Event;

namespace Quests
{
    public interface IQuestsProvider : IDisposable, IEventDispatcher, IQuestsListCompletionProvider
    {        
        IQuestsListProvider DailyQuests{ get; }
        IQuestsListProvider SurvivalQuests{ get; }
    }
}
