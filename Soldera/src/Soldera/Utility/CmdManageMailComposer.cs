/*
 * Handles the mail-show controller event by opening the Android email composer through
 * EtceteraAndroid, with a support address and subject built from the install ID. MailComposerEvent
 * carries the event type and a flag that switches the mail to a rate-the-app request.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Version;
using Prime31;
using UnityEngine;

namespace SOLDERA.Utility
{
	public class CmdManageMailComposer : BasicController 
	{
		private CallsManager callsManager;

		public CmdManageMailComposer (CallsManager i_callsManager)
		{
			this.callsManager = i_callsManager;
		}
		
		public override void HandleEvent(string eventType, IEventData data) 		
		{
			if (MailComposerEvent.EVT_CTR_MAIL_SHOW == eventType) 
			{
				bool isRateThisAppMail = false;		

				if (data != null) 
				{
					// Non-null data must be a MailComposerEvent, because the direct cast throws
					// for any other IEventData.
					MailComposerEvent mailEvt = (MailComposerEvent)data;
					isRateThisAppMail = mailEvt.isRateThisAppMail;					
				}

				//set up email envelope
				string installId = this.callsManager.TokenProvider.GetInstallID(); 
				
				// Without an install ID, no mail is composed and the event is dropped.
				if (installId == null) {
					return;
				}

				string toAddress = "support.zz+" + installId + "@helpdesk.example";
				string subject = "[SOLDERA][Zombie Zone][" + installId + "] Support";
				string body = string.Empty;

				//change to rate this app
				if (isRateThisAppMail)
				{
					// Rate mode replaces the subject and adds a prompt body; otherwise the body
					// stays empty.
					subject = "[SOLDERA][Zombie Zone][" + installId + "] Rate App";
					body = "Help us to improve Zombie Zone. Tell us what you think:\n";					
				}		

				//show native mail composer
				EtceteraAndroid.showEmailComposer(toAddress, subject, body, false);
			}
		}
		
		public override void Dispose ()
		{
			callsManager = null;
			
			base.Dispose ();
		}
	}

	public class MailComposerEvent : IEventData
	{
		//event types
		//
		public const string EVT_CTR_MAIL_SHOW = "EVT_CTR_MAIL_SHOW";

		public bool isRateThisAppMail;
	}
}
