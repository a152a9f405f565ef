/*
 * Defines the names of the intro events and the script of the opening intro. SetDialog queues the
 * whole intro on the intro dialog manager in one pass, in four pages separated by SetContinue: two
 * host lines over animated screens, a wordless globe sequence with a timed label that advances by
 * itself, and a final host line before the finish. Along the way it sets cameras, screen textures,
 * sound events and callbacks, and some callbacks send analytics events. One analytics event object
 * is shared by all of those callbacks, and each callback replaces its data just before dispatching
 * it.
 */
using SOLDERA.Sound;
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;

namespace Soldera.CommRoom
{
	public class IntroDialogEvent
	{
		/// <summary>
		/// A compile-time constant, while the sound event names are static readonly fields.
		/// </summary>
		public const string EVT_INTRO_DIALOG_GOTO_MAP = "EVT_INTRO_DIALOG_GOTO_MAP";
		public static readonly string EVT_INTRO_DIALOG_SOUND_01 = "EVT_INTRO_DIALOG_SOUND_01";
		public static readonly string EVT_INTRO_DIALOG_SOUND_02 = "EVT_INTRO_DIALOG_SOUND_02";
		public static readonly string EVT_INTRO_DIALOG_SOUND_03 = "EVT_INTRO_DIALOG_SOUND_03";
		public static readonly string EVT_INTRO_DIALOG_SOUND_04 = "EVT_INTRO_DIALOG_SOUND_04";
	}

	internal class CommRoomIntroDialogFlow : CommRoomDialogFlow
	{
		private CommRoomIntroDialogManager introDialogManager;

		public CommRoomIntroDialogFlow(CommRoomIntroDialogManager dialogManager) : base(dialogManager)
		{
			introDialogManager = dialogManager;
		}

		/// <summary>
		/// The steps are queued in the order they appear here, and the intro manager ignores host
		/// and close entries once the dialog has started, so this method must run before the dialog
		/// starts.
		/// </summary>
		public override void SetDialog()
		{
			setDefaultListeners();

			// The volume is set to MEDIUM here and again in the final callback.
			SoundFxManager.Instance.SetVolume(SoundVolume.MEDIUM); //@FEATURE : SET INTRO VALID SOUND VOLUME

			dialogManager.AddEventListener(IntroDialogEvent.EVT_INTRO_DIALOG_SOUND_02, () => {  });
			dialogManager.AddEventListener(IntroDialogEvent.EVT_INTRO_DIALOG_SOUND_03, () => {  

			});
			// The fourth sound event plays the level-up sound; SetEvent below attaches it to the
			// last page.
			dialogManager.AddEventListener(IntroDialogEvent.EVT_INTRO_DIALOG_SOUND_04, () => { SoundFxManager.Instance.PlaySound(SoundIds.ANIM_LEVEL_UP); });	

			//@ANALYTICS
			var evtAnalytics = new Analytics.AnalyticsEvent();
			evtAnalytics.SenderType = Analytics.AnalyticsSenderType.Unity;

			introDialogManager.SetCamera("Intro01");
			introDialogManager.SetAnimatedScreenTexture(IntroAnimatedTexture.Scene.Intro01);
			introDialogManager.SetEvent(IntroDialogEvent.EVT_INTRO_DIALOG_SOUND_01);
			introDialogManager.SetCallback(delegate {
				//@ANALYTICS : EVENT WHEN FIRST ACTION (and first page in dialog)
				Analytics.AnalyticsEventData data = Analytics.AnalyticsEventData.Create(Com.NordeVo.Calls.Dto.AnalyticsClientTutoLinEventType.INTRO_START.ToString());
				evtAnalytics.EventData = data;
				Plugin.Instance.FrontDispatcher.DispatchEvent("LOG_EVENT", evtAnalytics);
			});

			introDialogManager.SetHostDialog(localizer.GetLocalizedText("COMM_ROOM_INTRO_DIALOG_01", "Zombies are everywhere..."), DialogTransition.Appear);
			introDialogManager.SetContinue();

			introDialogManager.SetHostDialog(localizer.GetLocalizedText("COMM_ROOM_INTRO_DIALOG_02", "Zombies are everywhere. You must fight them, extend your territory..."), DialogTransition.Appear);
			introDialogManager.SetAnimatedScreenTexture(IntroAnimatedTexture.Scene.Intro02);
			introDialogManager.SetCallback(delegate {
				//@ANALYTICS : EVENT WHEN MID TUTO (second page in first section where zombie are hunting humans)
				Analytics.AnalyticsEventData data = Analytics.AnalyticsEventData.Create(Com.NordeVo.Calls.Dto.AnalyticsClientTutoLinEventType.INTRO_MID.ToString());
				evtAnalytics.EventData = data;
				Plugin.Instance.FrontDispatcher.DispatchEvent("LOG_EVENT", evtAnalytics);
			});
			introDialogManager.SetEvent(IntroDialogEvent.EVT_INTRO_DIALOG_SOUND_02);
			introDialogManager.SetContinue();
			
			// Dismisses the host bubble before the globe page, which has no host text.
			introDialogManager.CloseDialog("Host");
			introDialogManager.SetCamera("Intro03");
			introDialogManager.SetEvent(IntroDialogEvent.EVT_INTRO_DIALOG_SOUND_03);
			introDialogManager.SetAnimatedScreenTexture(IntroAnimatedTexture.Scene.Globe);
			introDialogManager.SetCallback(delegate {
				//@ANALYTICS : EVENT WHEN END OF INTRO (third page in first section where zombie are global)
				Analytics.AnalyticsEventData data = Analytics.AnalyticsEventData.Create(Com.NordeVo.Calls.Dto.AnalyticsClientTutoLinEventType.INTRO_END.ToString());
				evtAnalytics.EventData = data;
				Plugin.Instance.FrontDispatcher.DispatchEvent("LOG_EVENT", evtAnalytics);
			});
			// The second argument, 0.5, is passed along with the texture name.
			introDialogManager.SetScreenTextureTransition("Intro04", 0.5f);

			// The three timed callbacks have second arguments 1.5, 4.5 and 5 in that order: show
			// the label, hide it, then call Continue, so this page moves on without the player
			// pressing continue.
			introDialogManager.SetCallback(delegate { introDialogManager.ShowIntro03_Label(true, localizer.GetLocalizedText("COMM_ROOM_INTRO_DIALOG_03_TEMP", "ARE YOU READY TO PLAY IN THE REAL WORLD?")); }, 1.5f);
			introDialogManager.SetCallback(delegate { introDialogManager.ShowIntro03_Label(false); }, 4.5f);
			introDialogManager.SetCallback(introDialogManager.Continue, 5f);
			introDialogManager.SetContinue();

			introDialogManager.SetHostDialog(localizer.GetLocalizedText("COMM_ROOM_INTRO_DIALOG_04", "We won't leave you helpless though. Here is our present to you. Are you ready to rock?"), DialogTransition.Appear);
			introDialogManager.SetEvent(IntroDialogEvent.EVT_INTRO_DIALOG_SOUND_04);
			introDialogManager.SetCallback(delegate {
				//@ANALYTICS : EVENT WHEN LAST ACTION (last page in dialog)
				Analytics.AnalyticsEventData data = Analytics.AnalyticsEventData.Create(Com.NordeVo.Calls.Dto.AnalyticsClientTutoLinEventType.INTRO_END_GIFT.ToString());
				evtAnalytics.EventData = data;
				Plugin.Instance.FrontDispatcher.DispatchEvent("LOG_EVENT", evtAnalytics);
			});
			// The object loaded here is released by DestroyIntroRV in the callback queued after
			// the final continue.
			introDialogManager.SetCallback(commRoom.LoadIntroRV);
			// Relabels the continue control for the final page only.
			introDialogManager.ChangeContinueLabel("FINISH");
			introDialogManager.SetContinue();
			// Queued after the last SetContinue, so it runs only once the player confirms the
			// final page.
			introDialogManager.SetCallback(delegate {
				Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_TUTO_CTRL_ON_INTRO_STEPS_COMPLETE");
				SoundFxManager.Instance.SetVolume(SoundVolume.MEDIUM); //@FEATURE : RESET SOUND VOLUME AFTER INTRO DIALOG
				commRoom.DestroyIntroRV();
			});
		}
	}


}
