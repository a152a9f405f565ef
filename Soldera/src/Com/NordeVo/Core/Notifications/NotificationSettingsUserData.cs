using System.Collections.Generic;

using Com.NordeVo.Calls.Dto;

namespace Com.NordeVo.Core.Notifications
{
	/// <summary>
	/// Holds the User's very notification settings.
	/// </summary>
	public class NotificationSettingsUserData
	{
		#region Member(s)
		/// <summary>
		/// Internal dictionary of UserDataNotificationSetting(s) User's very notification settings actually are.
		/// </summary>
		private Dictionary<string, UserDataNotificationSetting> settingsByInstalId = new Dictionary<string, UserDataNotificationSetting>();
		#endregion // Member(s)

		#region Method(s)
		/// <summary>
		/// Setup this UserNotificationSetting from a <see cref="UserNotificationSetting"/>.
		/// </summary>
		/// <param name="i_dto">The UserNotificationSetting to import from.</param>
		/// <returns>A setup UserDataNotificationSetting.</returns>
		public static NotificationSettingsUserData FromDto(List<UserNotificationSetting> i_dto)
		{
			// A null or empty list yields null rather than an empty holder, so callers must
			// null-check the result.
			if (i_dto == null || i_dto.Count == 0)
				return null;

			var userData = new NotificationSettingsUserData();
			// The field initializer already creates the dictionary; this guard and the Clear below
			// only matter if that initializer is removed.
			if (userData.settingsByInstalId == null)
				userData.settingsByInstalId = new Dictionary<string, UserDataNotificationSetting>();

			userData.settingsByInstalId.Clear();
			var count = i_dto.Count;
			for (int i = 0; i < count; ++i)
			{
				// Duplicate installation ids keep the first entry in list order; later ones are
				// dropped silently.
				if (userData.settingsByInstalId.ContainsKey(i_dto[i].instal_id))
					continue;

				// A null instal_id would make Add throw, since Dictionary keys may not be null.
				userData.settingsByInstalId.Add(i_dto[i].instal_id, UserDataNotificationSetting.FromDto(i_dto[i]));
			}

			return userData;
		}

		/// <summary>
		/// Export this as a <see cref="UserNotificationSetting"/>.
		/// </summary>
		/// <returns>The exported <see cref="UserNotificationSetting"/>.</returns>
		public List<UserNotificationSetting> ToDto()
		{
			// Order follows dictionary enumeration, which is not guaranteed to match the order of
			// the imported list.
			var o_dto = new List<UserNotificationSetting>();
			foreach (var kvp in settingsByInstalId)
			{
				o_dto.Add(kvp.Value.ToDto());
			}

			return o_dto;
		}

		/// <summary>
		/// Update the setting that matches the given instalation Id.
		/// </summary>
		/// <param name="i_instalId">The Notification instalation Id.</param>
		/// <param name="i_isActive">Whether or not to update the setting to 'Active'.</param>
		public void UpdateSetting(string i_instalId, bool i_isActive)
		{
			// Null or empty ids are ignored, so no setting is ever stored under an empty key.
			if (string.IsNullOrEmpty(i_instalId))
				return;

			UserDataNotificationSetting setting = null;
			if (!settingsByInstalId.TryGetValue(i_instalId, out setting))
			{
				// An unknown id creates a new entry, so this method both updates and inserts.
				setting = new UserDataNotificationSetting();
				settingsByInstalId.Add(i_instalId, setting);
			}

			// InstalId is written every time so a newly created setting carries its key.
			setting.InstalId = i_instalId;
			setting.IsActive = i_isActive;
		}

		/// <summary>
		/// Returns whether or not the setting that matches the
		/// given intalation Id, is active or not.
		/// </summary>
		/// <param name="i_instalId">The Notification instalation Id.</param>
		/// <returns>Whether or not the setting that matches the given instalation Id is 'Active'.</returns>
		public bool IsActive(string i_instalId)
		{
			// Unknown, null and empty ids all read as inactive; a missing setting is never treated
			// as opted in.
			if (string.IsNullOrEmpty(i_instalId))
				return false;

			UserDataNotificationSetting setting = null;
			if (!settingsByInstalId.TryGetValue(i_instalId, out setting))
				return false;

			return setting.IsActive;
		}
		#endregion // Method(s)
	}
}
