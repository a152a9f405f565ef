/*
 * Carries the per-install notification on/off setting and converts it to and from its DTO field
 * for field.
 */
namespace Com.NordeVo.Core.Notifications
{
public class UserDataNotificationSetting
{
	public string InstalId;
	public bool IsActive;
	
	public UserDataNotificationSetting ()
	{

	}

	/// <summary>
	/// A null DTO gives null; has_enabled_notifications becomes IsActive, and instal_id becomes
	/// InstalId.
	/// </summary>
	public static UserDataNotificationSetting FromDto( Com.NordeVo.Calls.Dto.UserNotificationSetting i_dto )
	{
		if( i_dto == null )
		{
			return null;
		}
		
		return new UserDataNotificationSetting(){ IsActive = i_dto.has_enabled_notifications, InstalId = i_dto.instal_id };
	}

	/// <summary>
	/// Reverse mapping, copying both fields back.
	/// </summary>
	public Com.NordeVo.Calls.Dto.UserNotificationSetting ToDto(){

		return new Com.NordeVo.Calls.Dto.UserNotificationSetting() { instal_id = InstalId, has_enabled_notifications = IsActive };
	}
}
}
