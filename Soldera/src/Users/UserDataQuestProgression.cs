/*
 * Holds one quest's id and progress value and converts it to and from the UserQuestProgression
 * dto.
 */
using Com.NordeVo.Calls.Dto;


namespace  Users
{
    public class UserDataQuestProgression
    {
        int _quest_id;
        int _current_progression_value;

        #region Dto

        /// <summary>
        /// A null dto gives null, so lists converted from dtos may hold null entries.
        /// </summary>
        public static UserDataQuestProgression FromDto(UserQuestProgression dto)
        {
            if (dto == null)
                return null;

            return new UserDataQuestProgression()
            {
                _quest_id = dto.quest_id,
                _current_progression_value = dto.current_progression_value,
            };
        }

        /// <summary>
        /// Builds a new dto from the current values on each call.
        /// </summary>
        public UserQuestProgression ToDto()
        {
            return new UserQuestProgression()
            {
                quest_id = QuestId,
                current_progression_value = CurrentProgressionValue,
            };
        }

        #endregion

        
        public int QuestId { get  {   return _quest_id;   } } 
        public int CurrentProgressionValue { get { return _current_progression_value; } } 
    }
}
