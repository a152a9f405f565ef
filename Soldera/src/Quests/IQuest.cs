/*
 * Contract for a live quest. It adds collection, int progress counts with a float ratio, a lock
 * check, a localized title and an asset to the quest data it inherits. It also dispatches events
 * and is disposable.
 */
using System;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Asset;

namespace Quests
{
    public interface IQuest : IDisposable, IEventDispatcher, IQuestData
    {
        bool IsCollectable { get; }
        bool Collect();

        int CurrentProgressionValue { get; }
        int ValueToReach { get; }
        float CurrentProgressionRatio { get; }
        bool IsLocked();

        string LocalizedTitle { get; }

        AssetDefinition Asset { get; }

        string QuestAchievementId { get; }
    }    
}
