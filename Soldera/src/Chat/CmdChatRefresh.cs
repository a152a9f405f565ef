/*
 * Forwards every event it receives to the chat manager's Refresh, ignoring the event type and
 * data.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;

namespace Chat {
	public class CmdChatRefresh : BasicController {
		private IChatManager _chatManager;

		public CmdChatRefresh(IChatManager chatManager) {
			_chatManager = chatManager;
		}

		public override void HandleEvent(string eventType, IEventData data) {
			_chatManager.Refresh();
		}

		/// <summary>
		/// After this, HandleEvent would dereference a null manager, so the command must not be
		/// used again.
		/// </summary>
		override public void Dispose() {
			_chatManager = null;
			base.Dispose();
		}
	}//class
}//namespace
