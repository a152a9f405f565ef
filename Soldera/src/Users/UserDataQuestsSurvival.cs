/*
 * Wraps the survival quest dto: collected quest ids, the gc and gpgs sent achievement id lists and
 * running quest progressions, with lookups by id. The id lists are shared with the dto in both
 * directions; running quests are converted to new lists.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;


namespace  Users
{
    public class UserDataQuestsSurvival
    {
        List<int> _collected_quests_ids;
        List<string> _sent_achievement_ids_gc;
        List<string> _sent_achievement_ids_gpgs;
        List<UserDataQuestProgression> _running_quests;
        #region Dto

        /// <summary>
        /// A null dto gives null; running quests become a new converted list, null when the dto has
        /// none.
        /// </summary>
        public static UserDataQuestsSurvival FromDto(UserQuestsDataSurvival dto)
        {
            if (dto == null)
                return null;

            var data = new UserDataQuestsSurvival();
            data._collected_quests_ids = dto.collected_quests_ids;
            data._sent_achievement_ids_gc = dto.sent_achievement_ids_gc;
            data._sent_achievement_ids_gpgs = dto.sent_achievement_ids_gpgs;
            if (dto.running_quests != null)
            {
                data._running_quests = new List<UserDataQuestProgression>();
                for (int i = 0; i < dto.running_quests.Count; ++i)
                {
                    data._running_quests.Add(UserDataQuestProgression.FromDto(dto.running_quests[i]));
                }
            }
            return data;
        }

        /// <summary>
        /// The id lists are assigned, not copied, so the dto and this object hold the same lists.
        /// </summary>
        public UserQuestsDataSurvival ToDto()
        {
            var dto = new UserQuestsDataSurvival();
            dto.collected_quests_ids = CollectedQuestsIds;
            dto.sent_achievement_ids_gc = SentAchievementIdsGC;
            dto.sent_achievement_ids_gpgs = SentAchievementIdsGPGS;
            if (RunningQuests != null)
            {
                dto.running_quests = new List<UserQuestProgression>();
                for (int i = 0; i < RunningQuests.Count; ++i)
                {
                    dto.running_quests.Add(RunningQuests[i].ToDto());
                }
            }
            return dto;
        }

        #endregion

        public List<int> CollectedQuestsIds { get { return _collected_quests_ids; } }
        /// <summary>
        /// False when no list is held.
        /// </summary>
        public bool IsCollectedQuest(int id)
        {
            if(_collected_quests_ids == null)
            {
                return false;
            }

            return _collected_quests_ids.Contains(id);
        }

        /// <summary>
        /// Returns the gpgs list.
        /// </summary>
        public List<string> SentAchievementIds { get { return SentAchievementIdsGPGS; } }
        public List<string> SentAchievementIdsGC { get { return _sent_achievement_ids_gc; } }
        public List<string> SentAchievementIdsGPGS { get { return _sent_achievement_ids_gpgs; } }
        /// <summary>
        /// Looks only in the gc list; false when that list is null.
        /// </summary>
        public bool IsSentAchievementId(string id)
        {
            if (SentAchievementIdsGC != null && SentAchievementIdsGC.Contains(id) == true)
                return true;

            return false;
        }
        public List<UserDataQuestProgression> RunningQuests { get { return _running_quests; } }


        /// <summary>
        /// Linear search returning the first running quest with the id, or null.
        /// </summary>
        public UserDataQuestProgression GetRunningQuest(int id)
        {
            if (_running_quests == null)
            {
                return null;
            }

            for (int i = 0; i < _running_quests.Count; ++i)
            {
                var qd = _running_quests[i];
                if (qd.QuestId == id)
                {
                    return qd;
                }
            }

            return null;
        }
    }
}
