/*
 * Read-only definition of a quest: id, type, description, rewards as a Transaction, rank,
 * prerequisite ids, typed parameters and two achievement ids.
 */
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Asset;
using Com.NordeVo.Utility;
using Shop;

namespace Quests
{
 	public interface IQuestData
    {
        int QuestId{ get; }
        QuestType QuestType{ get; }

        Description QuestDescription{ get; }
        Transaction QuestRewards{ get; }
        int QuestRank{ get; }

        /// <summary>
        /// This is an IEnumerator, not a collection, so callers must call MoveNext before reading
        /// Current. IsPrerequisite answers for a single id without walking the enumerator.
        /// </summary>
        IEnumerator<int> GetPrerequisiteQuestIds();
        bool IsPrerequisite(int questId);

        IQuestParam QuestParam{ get; }


        string QuestAchievementIdGC{ get; }
        string QuestAchievementIdGPGS{ get; }
    }
}
