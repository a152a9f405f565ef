using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core.Notifications
{
	/// <summary>
	/// Notifications can have a specific setup in a configuration file. The missing values will be completed xith the default one.
	/// </summary>
	public interface INotificationConfigProvider
	{
		/// <summary>
		/// Gets the notification data.
		/// </summary>
		/// <returns>The data.</returns>
		/// <param name="i_id">Notification identifier.</param>
		NotificationData GetData(NotificationId i_id);

		/// <summary>
		/// Gets the min victories count for register.
		/// </summary>
		/// <value>The mind victories count for register.</value>
		int MinVictoriesCountForRegister{ get; }
	}
}
