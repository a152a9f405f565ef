/*
 * Holds the server-provided config for one notification kind: priority, sleep window, postpone
 * hour, sound, repeat count and text. FromDto builds it, and LocalizeText later resolves the
 * display text.
 */
using System;

using Com.NordeVo.Utility;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;

using Com.NordeVo.Core.Event;

using SOLDERA.Map;
using Com.NordeVo.Localization;

namespace Com.NordeVo.Core.Notifications
{
	public class NotificationData
	{
		public NotificationData()
		{

		}

		/// <summary>
		/// A null DTO gives null. TextKey is the mapped purpose id's name, and LocalizedText stays
		/// null until LocalizeText runs.
		/// </summary>
		public static NotificationData FromDto( Com.NordeVo.Calls.Dto.NotificationData i_dto )
		{
			if( i_dto == null ) 
			{
				return null;
			}
			
			NotificationData newData = new NotificationData();
			
			// Unknown DTO ids map to NotificationId.NONE.
			newData.PurposeId = NotificationIdUtility.FromDto( i_dto.id );
			newData.Priority = i_dto.priority;
			newData.PostponeStartTime = i_dto.postpone_start_hour;
			newData.PostponeEndTime = i_dto.postpone_end_hour;
			newData.PostponeHour = i_dto.postpone_hour;
			newData.SoundId = i_dto.audio_asset;
			newData.RepeatCount = i_dto.repeat_count;
 			newData.TextKey = newData.PurposeId.ToString();
			newData.Action = new NotificationAction_Base();
			
			return newData;
		}

		public NotificationId PurposeId{ get; private set; }
		public int Priority { get; private set; }
		public int PostponeStartTime{ get; private set; }
		public int PostponeEndTime{ get; private set; }
		public int PostponeHour{ get; private set; }
		/// <summary>
		/// Zero or a negative PostponeHour makes the notification non-postponable, so
		/// createNotification drops fire times that fall in the sleep window.
		/// </summary>
		public bool IsPostponable { get { return PostponeHour > 0; } }
		public string SoundId{ get; private set; }
		public int RepeatCount{ get; private set; }

		// Content
		public string TextKey{ get; private set; }
		public string LocalizedText{ get; private set; }
		public NotificationAction_Base Action{ get; private set; }

		/// <summary>
		/// Does nothing when the localizer is null or TextKey is empty, leaving LocalizedText
		/// unchanged.
		/// </summary>
		public void LocalizeText( ILocalizer i_localizer )
		{
			if( i_localizer == null || string.IsNullOrEmpty( TextKey ) )
			{
				return;
			}

			LocalizedText = i_localizer.GetLocalizedText( TextKey );
		}			
	}
}
