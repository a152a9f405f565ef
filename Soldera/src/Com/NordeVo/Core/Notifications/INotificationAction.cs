using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core.Notifications
{
	/// <summary>
	/// To fill the alert format for platform's action for a notification, typed by a unique identifier, and a scene destination identifier.
	/// </summary>
	public interface INotificationAction
	{
		/// <summary>
		/// Gets the action identifier.
		/// </summary>
		/// <value>The action identifier.</value>
		string ActionId { get; }
		/// <summary>
		/// Gets the action title.
		/// </summary>
		/// <value>The action title.</value>
		string ActionTitle { get; }
		/// <summary>
		/// Gets the scene to open.
		/// </summary>
		/// <value>The scene to open.</value>
		SceneType SceneToOpen { get; }
	}
}
