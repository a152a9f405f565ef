/*
 * Holds a read-only copy of the daily influence values from the server DTO: a count plus start and
 * end date values. FromDto returns null for a null DTO, and nothing converts back.
 */
using Com.NordeVo.Calls.Dto;

namespace Users
{
    public class UserDataInfluence
    {
        private int dailyCount;
        private long dailyEndDate;
        private long dailyStartDate;

        public UserDataInfluence ()
        {
        }

        public static UserDataInfluence FromDto(UserInfluenceData dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new UserDataInfluence()
            {
                dailyCount = dto.daily_ip_count,
                dailyEndDate = dto.daily_ip_end_date,
                dailyStartDate = dto.daily_ip_start_date,
            };
        }

        public int DailyCount
        {
            get{ return this.dailyCount; }
        }

        public long DailyEndDate
        {
            get{ return this.dailyEndDate; }
        }

        public long DailyStartDate
        {
            get{ return this.dailyStartDate; }
        }
    }
}
