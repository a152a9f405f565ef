/*
 * Represents one local notification: InitNotification copies a NotificationData and a fire date,
 * then builds a UID. The UID and the action's target scene are mirrored into a UserInfo
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Com.NordeVo.Core.Notifications
{
    public class Notification_Base : INotification
	{
		protected int priority;
		protected int startPostponeHour;
		protected int endPostponeHour;
		protected string uid;
		protected NotificationId purposeId;
        protected DateTime fireDate;
		protected NotificationAction_Base action;
		protected string alertBody;
		protected string soundId;

		private Dictionary<string, string> userInfo = new Dictionary<string, string>();

		public Notification_Base ()
		{
			
		}

		/// <summary>
		/// Must run before the getters are meaningful. The fire date is taken as given, and the
		/// alert body starts as the config's LocalizedText.
		/// </summary>
		virtual public void InitNotification( NotificationData data, DateTime fireDate )
		{
			// Utils
			this.purposeId = data.PurposeId;
			this.priority = data.Priority;
			this.fireDate = fireDate;
			this.startPostponeHour = data.PostponeStartTime;
			this.endPostponeHour = data.PostponeEndTime;

			// Content
			this.soundId = data.SoundId;
			this.alertBody = data.LocalizedText;

			GenerateUID();
		}

		// Get Properties
		public string UID{ get { return uid; } }
		public NotificationId PurposeId{ get { return purposeId; } }
		public DateTime FireDate{ get { return fireDate; } }
		public bool HasAction{ get { return action!=null; } }
		/// <summary>
		/// The setter casts, so the value must be a NotificationAction_Base or null; any other
		/// INotificationAction type throws InvalidCastException. It first drops the old scene key,
		/// then adds one for the new action.
		/// </summary>
		public INotificationAction Action
		{
			get{ return action; }
			set{ 
				this.clearActionUserInfo();
				action = (NotificationAction_Base)value;
				this.addActionUserInfo( action );
			}
		}
		public string AlertBody
		{
			get{ return alertBody; }
			set{ this.alertBody = value; }
		}
		public string SoundId{ get { return soundId; } }
		public int Priority{ get { return priority; } }
		/// <summary>
		/// Exposes the same dictionary through the non-generic interface, so writes through it
		/// change this notification's data.
		/// </summary>
		public IDictionary UserInfo{ get { return (IDictionary) userInfo; } }

        virtual protected void clearActionUserInfo()
		{
			if( userInfo.ContainsKey( NotificationUserDataKeys.KEY_SCENE_TO_OPEN ) )
			{
				userInfo.Remove( NotificationUserDataKeys.KEY_SCENE_TO_OPEN );
			}
		}

        protected void addActionUserInfo(INotificationAction i_action)
		{
			if( i_action == null )
			{
				return;
			}

			// An action with SceneTypeNone adds no scene key, so after the setter's clear the key
			// stays absent.
			if( i_action.SceneToOpen != SceneType.SceneTypeNone )
			{
				if( userInfo.ContainsKey( NotificationUserDataKeys.KEY_SCENE_TO_OPEN ) )
				{
					userInfo[ NotificationUserDataKeys.KEY_SCENE_TO_OPEN ] = i_action.SceneToOpen.ToString();
				}
				else
				{
					userInfo.Add( NotificationUserDataKeys.KEY_SCENE_TO_OPEN, i_action.SceneToOpen.ToString() );
				}
			}
		}
	
		/// <summary>
		/// The UID is the purpose id name, an underscore, then fireDate.ToString(), which follows
		/// the current culture's format. The same purpose at the same fire date gives the same UID.
		/// </summary>
		virtual protected void GenerateUID()
		{
			uid = purposeId.ToString();
			uid += "_";
			uid += fireDate.ToString();

			if( userInfo.ContainsKey( NotificationUserDataKeys.KEY_UID ) )
			{
				userInfo[ NotificationUserDataKeys.KEY_UID ] = uid;
			}
			else
			{
				userInfo.Add( NotificationUserDataKeys.KEY_UID, uid );
			}
		}
	}
}
