/*
 * Groups the daily and survival quest data and converts it to and from UserQuestsData by
 * delegating to each part's own FromDto and ToDto.
 */
using Com.NordeVo.Calls.Dto;


namespace  Users
{
    public class UserDataQuests
    {
        UserDataQuestsDaily _quests_daily;
        UserDataQuestsSurvival _quests_survival;

        #region Dto


        /// <summary>
        /// A null dto gives null; a null daily or survival part gives a null member.
        /// </summary>
        public static UserDataQuests FromDto(UserQuestsData dto)
        {
            if (dto == null)
                return null;

            return new UserDataQuests()
            {
                _quests_daily = UserDataQuestsDaily.FromDto(dto.daily),
                _quests_survival = UserDataQuestsSurvival.FromDto(dto.survival),
                
            };
        }

        public UserQuestsData ToDto()
        {
            return new UserQuestsData()
            {
                daily = QuestsDaily.ToDto(),
                survival = QuestsSurvival.ToDto(),
                
            };
        }

        #endregion

        public UserDataQuestsDaily  QuestsDaily     {   get         {   return _quests_daily;       }   }
        public UserDataQuestsSurvival  QuestsSurvival     {   get         {   return _quests_survival;       }   }
        
    }
}
