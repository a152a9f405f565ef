/*
 * Holds the player's music, sound effects and notification switches plus the notification
 * settings, and converts them to and from UserSettingData.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Notifications;
using UnityEngine;

namespace  Users
{
    public class UserDataSettings
    {
        #region Dto

        /// <summary>
        /// A null dto gives an instance with every switch off and null notification settings.
        /// </summary>
        public static UserDataSettings FromDto(UserSettingData dto)
        {
            var data = new UserDataSettings();

            if (dto != null)
            {
                data.IsMusicOn = dto.music_on;
                data.IsSoundFxOn = dto.sound_fx_on;
                data.IsNotifsOn = dto.notifs_on;
                data.NotificationSettings = NotificationSettingsUserData.FromDto(dto.notification_settings);
            }

            return data;
        }

        /// <summary>
        /// Leaves notification_settings null when NotificationSettings is null, as after FromDto(null).
        /// </summary>
        public UserSettingData ToDto()
        {
            return new UserSettingData()
            {
                music_on = IsMusicOn,
                sound_fx_on = IsSoundFxOn,
                notifs_on = IsNotifsOn,
                notification_settings = NotificationSettings?.ToDto(),
            };
        }

        #endregion


        /// <summary>
        /// Setters are private, so values only come from FromDto.
        /// </summary>
        public bool IsMusicOn { get; private set; }
        public bool IsSoundFxOn { get; private set; }
        public bool IsNotifsOn { get; private set; }
        public NotificationSettingsUserData NotificationSettings { get; private set; }
    }
}
