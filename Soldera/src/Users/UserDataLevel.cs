/*
 * Mirrors a level record (index, start time, duration in seconds, viewed flag) and converts it
 * field for field to and from the DTO type of the same name.
 */
using System;
using Com.NordeVo.Calls.Dto;

namespace Users
{
    public class UserDataLevel
    {
        public long StartTime;
        public int TimeInSeconds;
        public int Index;
        public bool Viewed;

        public UserDataLevel ()
        {
        }
        
        /// <summary>
        /// The DTO type shares this class's name, so it is written fully qualified. dto is read
        /// unchecked and must be non-null.
        /// </summary>
        public static UserDataLevel FromDto(Com.NordeVo.Calls.Dto.UserDataLevel dto)
        {
            return new UserDataLevel ()
            {
                Index = dto.index,
                StartTime = dto.start_time,
                Viewed = dto.viewed,
                TimeInSeconds = dto.time_sec
            };
        }
        
        public Com.NordeVo.Calls.Dto.UserDataLevel ToDto()
        {
            return new Com.NordeVo.Calls.Dto.UserDataLevel()
            {
                index = Index,
                start_time = StartTime,
                time_sec = TimeInSeconds,
                viewed = Viewed
            };
        }
    }
}
