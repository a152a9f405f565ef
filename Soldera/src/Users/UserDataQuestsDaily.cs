/*
 * Wraps the daily quest dto: its rv level, current day, collected quest ids and running quest
 * progressions, with lookups by quest id and a Clear that resets the data in place.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;


namespace  Users
{
    public class UserDataQuestsDaily
    {
        int _rv_level;
        List<int> _collected_quests_ids;
        List<UserDataQuestProgression> _running_quests;
        long _current_day;

        #region Dto

        /// <summary>
        /// A null dto gives null. The collected ids list is shared with the dto, not copied;
        /// running quests are converted one by one into a new list and stay null when the dto has
        /// none.
        /// </summary>
        public static UserDataQuestsDaily FromDto(UserQuestsDataDaily dto)
        {
            if (dto == null)
                return null;

            var data = new UserDataQuestsDaily();
            data._rv_level = dto.rv_level;
            data._collected_quests_ids = dto.collected_quests_ids;
            data._current_day = dto.current_day;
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
        /// The collected ids list is again shared with the new dto, while running quests get a new
        /// converted list.
        /// </summary>
        public UserQuestsDataDaily ToDto()
        {
            var dto = new UserQuestsDataDaily();
            dto.rv_level = RvLevel;
            dto.collected_quests_ids = CollectedQuestsIds;
            dto.current_day = CurrentDay;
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
        
        public int RvLevel { get { return _rv_level; } }

        public long CurrentDay { get { return _current_day; } }
        public List<int> CollectedQuestsIds { get { return _collected_quests_ids; } }
        /// <summary>
        /// False when no list is held.
        /// </summary>
        public bool IsCollectedQuest(int id)
        {
            if (_collected_quests_ids == null)
            {
                return false;
            }

            return _collected_quests_ids.Contains(id);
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

        /// <summary>
        /// Lists are emptied in place, so a dto sharing the collected ids list sees it emptied too;
        /// null lists stay null.
        /// </summary>
        public void Clear()
        {
            _rv_level = 0;
            _current_day = 0;

            if (_collected_quests_ids != null)
            {
                _collected_quests_ids.Clear();
            }
            if (_running_quests != null)
            {
                _running_quests.Clear();
            }
        }
    }
}
