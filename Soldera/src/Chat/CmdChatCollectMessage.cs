/*
 * Handles a request to collect a chat message: it pays the message's reward once through the
 * transaction provider and then marks the message collected in the chat manager.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
namespace Chat {
	public class CmdChatCollectMessage : BasicController {
		private IChatManager _chatManager;
		private Shop.ITransactionProvider _transactionProvider;

		public CmdChatCollectMessage(IChatManager chatManager, Shop.ITransactionProvider transactionProvider) {
			_chatManager = chatManager;
			_transactionProvider = transactionProvider;
		}

		public override void HandleEvent(string eventType, IEventData data) {
			// Anything that is not a ChatEvent carrying a Message is ignored without notice.
			if (data == null || !(data is ChatEvent) || ((ChatEvent)data).Message == null) {
				return;
			}
			
			IChatMessage message = ((ChatEvent)data).Message;
			if (!message.IsCollectable) {
				return;
			}

			if (_chatManager.IsMessageCollected(message)) {
				// Collected in another faction: no second reward, but it is marked collected for this
				// one too, so it leaves the list.
				_chatManager.SetMessageCollected(message);
				return;
			}

			Shop.Transaction transaction = message.Reward;
			// A null or zero reward is skipped, but the message is still marked collected below;
			// the reward is executed before marking, and the returned remainder is not used.
			if (transaction != null && !transaction.IsZero()) {
				_transactionProvider.ExecuteTransactionAndGetRemainder(transaction, true, false);
			}
			_chatManager.SetMessageCollected(message);
		}

		override public void Dispose() {
			_chatManager = null;
			_transactionProvider = null;
			base.Dispose();
		}
	}
}
