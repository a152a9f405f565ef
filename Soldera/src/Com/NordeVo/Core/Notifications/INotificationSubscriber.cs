namespace Com.NordeVo.Core.Notifications
{
	/// <summary>
	/// Platform's notification can send token to the gaming server in order to send directly a notification.
	/// All notifications have not the same purpose : is it a notifier messages (to recall a player to come back for instance), or a remote communication tool (like the can available message in the old forum management).
	/// As such, configure notification recall and register at the right moment.
	/// Check out bests practices for a player's stay, because occult too much notifications could make him mad at the app.
	/// They're very powerfull weapon (first communication contact sumultaneously of an app restart). They have to be considerate enough not to disestablish app's trust and players motivativation.
	/// </summary>
	public interface INotificationSubscriber
	{
		/// <summary>
		/// Reguires access to notification types thank to OS's dialog box displaying.
		/// </summary>
		/// <param name="notifTypes">Notif types.</param>
		void RegisterForNotificationTypes(NotificationType notifTypes);

		/// <summary>
		/// Gets the device token.
		/// </summary>
		/// <value>The device token.</value>
		string DeviceToken { get; }

	}
}
