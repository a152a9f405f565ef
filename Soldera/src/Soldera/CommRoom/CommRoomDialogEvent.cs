/*
 * Event payload for comm room view changes. The text holds a camera name or a texture name, and
 * the transition selects an instant or an animated texture change. The static names are the event
 * types the manager dispatches and CommRoomDialogFlow listens for.
 */
using Com.NordeVo.Core.Event;

namespace Soldera.CommRoom
{
	public class CommRoomDialogEvent : IEventData
	{
		public static readonly string EVT_COMM_ROOM_DIALOG_CHANGE_CAMERA 						  = "EVT_COMM_ROOM_DIALOG_CHANGE_CAMERA";
		public static readonly string EVT_COMM_ROOM_DIALOG_CHANGE_SCREEN_TEXTURE 				  = "EVT_COMM_ROOM_DIALOG_CHANGE_SCREEN_TEXTURE";
		public static readonly string EVT_COMM_ROOM_DIALOG_CHANGE_ANIMATED_SCREEN_TEXTURE 		  = "EVT_COMM_ROOM_DIALOG_CHANGE_ANIMATED_SCREEN_TEXTURE";


		public string text { get; private set; }
		public DialogTransition dialogTransition { get; private set; }

		public CommRoomDialogEvent (string text, DialogTransition transition = DialogTransition.None)
		{
			this.text = text;
			this.dialogTransition = transition;
		}
	}
}
