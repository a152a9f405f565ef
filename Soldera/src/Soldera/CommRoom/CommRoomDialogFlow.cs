using Soldera.CommRoom;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Com.NordeVo.Core;

namespace Soldera.CommRoom
{
	public abstract class CommRoomDialogFlow
	{
		// Comm Room General Utils
		protected CommRoom commRoom;
		protected SceneManager sceneManager;

		// Comm Room Dialog Utils
		protected CommRoomDialogManager dialogManager;

		// Localization
		protected ILocalizer localizer;
		
		// Dialog Plugin Services
		private Plugin __plugin;
		private Plugin _plugin {
			get {
				if(null != __plugin) return __plugin;
				return __plugin = Plugin.Instance;
			}
		}

		// Dialog Plugin Services
		private ILocalizer __localizer;
		private ILocalizer _localizer {
			get {
				if(__localizer != null) return __localizer;
				return __localizer = _plugin.GetGameActor<ILocalizer>();
			}
		}

		public abstract void SetDialog ();

		protected Launch.LaunchEvent _evtLaunchFlow = new Launch.LaunchEvent(Launch.LaunchStep.OPEN_VIEW);
		/// <summary>
		/// The private parameterless constructor means every subclass has to pass a dialog manager
		/// to the public constructor.
		/// </summary>
		private CommRoomDialogFlow () {}
		/// <summary>
		/// The constructor captures the scene singletons and the localizer at the moment the flow
		/// is built.
		/// </summary>
		public CommRoomDialogFlow (CommRoomDialogManager dialogManager)
		{
			commRoom = CommRoom.instance;
			sceneManager = SceneManager.Instance;
			this.dialogManager = dialogManager;
			this.localizer = _localizer;
		}
		protected Plugin plugin {
			get {
				return Plugin.Instance;
			}
		}
		
		/// <summary>
		/// The listeners are added to the manager, which clears all listeners in SetDialogFlow just
		/// before SetDialog runs, so a flow that needs these handlers calls this from its
		/// SetDialog.
		/// </summary>
		protected void setDefaultListeners()
		{
			dialogManager.AddEventListener(
				CommRoomDialogEvent.EVT_COMM_ROOM_DIALOG_CHANGE_CAMERA,
				new EventListenerWithData((eventData) => {
					// Payloads that are not a CommRoomDialogEvent are ignored because of the
					// as-cast.
					CommRoomDialogEvent dialogEvent = eventData as CommRoomDialogEvent;
					if(dialogEvent != null) {
						commRoom.MoveToCamera(dialogEvent.text);
					}
				})
			);

			dialogManager.AddEventListener(
				CommRoomDialogEvent.EVT_COMM_ROOM_DIALOG_CHANGE_SCREEN_TEXTURE,
				new EventListenerWithData((eventData) => {
					CommRoomDialogEvent dialogEvent = eventData as CommRoomDialogEvent;
					if(dialogEvent != null) {
						// None switches the texture at once; any other transition uses the
						// animated switch.
						if(dialogEvent.dialogTransition == DialogTransition.None) {
							commRoom.SetScreenTextureByName(dialogEvent.text);
						} else {
							commRoom.SetScreenTextureTransitionByName(dialogEvent.text);
						}
					}
				})
			);

			dialogManager.AddEventListener(
				CommRoomDialogEvent.EVT_COMM_ROOM_DIALOG_CHANGE_ANIMATED_SCREEN_TEXTURE,
				new EventListenerWithData((eventData) => {
					// This event carries an AnimatedScreenData rather than a CommRoomDialogEvent,
					// because the manager forwards the payload it stored in the entry.
					CommRoomDialogManager.AnimatedScreenData dialogEvent = eventData as CommRoomDialogManager.AnimatedScreenData;
					if(dialogEvent != null) {
						if(dialogEvent.useTransition) {
							commRoom.SetAnimatedScreenTextureTransition(dialogEvent.scene);
						} else {
							commRoom.SetAnimatedScreenTexture(dialogEvent.scene);
						}
					}
				})
			);
			
		}
	}
}
