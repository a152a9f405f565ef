/*
 * Holds one notification action's id and title, attaches itself to a given notification, and picks
 * the scene to open from the second underscore-separated token of the id.
 */
namespace Com.NordeVo.Core.Notifications
{
	/**
	 * Child class for the Notification logic that handles the create of 
	 *	an Action.
	 */
	public class NotificationAction_Base : INotificationAction
	{
		protected string actionId;
		protected string actionTitle;

		private SceneType sceneToOpen;

		/**
		 * Constructor of default notification action.
		 */
		public NotificationAction_Base () {}

		public string ActionId {
			get {
				return actionId;
			}
		}

		public string ActionTitle {
			get {
				return actionTitle;
			}
		}


		public SceneType SceneToOpen {
			get {
				return sceneToOpen;
			}
		}

		/// <summary>
		/// The id and title are set before buildActionInfo runs because it parses actionId.
		/// </summary>
		public void InitAction (Notification_Base i_notification, string i_actionId, string i_actionTitle)
		{
			actionId = i_actionId;
			actionTitle = i_actionTitle;
			i_notification.Action = this;
			buildActionInfo ();
		}

		private void buildActionInfo() {
			// An id such as A_MAP_B splits into A, MAP, B, so tabs[1] is MAP and the map scene is
			// chosen; a token other than HQ, MAP or COMMROOM leaves sceneToOpen unchanged.
			string[] tabs = actionId.Split(new string[]{"_"}, System.StringSplitOptions.None);
			if(tabs[1] == "HQ" ) {
				sceneToOpen = SceneType.SceneTypeHQ;
			}
			else if ( tabs[1] == "MAP" ) {
				sceneToOpen = SceneType.SceneTypeMap;
			}  
            else if ( tabs[1] == "COMMROOM")
            {
                sceneToOpen = SceneType.SceneTypeCommRoom;
            }
        }
    }
}
