/*
 * Carries the payload of chat notifications: an error, one message, sender fields, and optional
 * lists of removed and added messages, while the string constants name the event types that use
 * it. Which fields are filled depends on the event type, so unused ones stay null.
 */
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace Chat {
	public class ChatEvent : IEventData {
		public const string EVT_CTR_CHAT_COLLECT_MESSAGE = "EVT_CTR_CHAT_COLLECT_MESSAGE";
		public const string EVT_CTR_CHAT_REFRESH = "EVT_CTR_CHAT_REFRESH";
		public const string EVT_CHAT_UPDATED = "EVT_CHAT_UPDATED";
		public const string EVT_CHAT_RESET = "EVT_CHAT_RESET";
		public const string EVT_CHAT_WILL_UPDATE = "EVT_CHAT_WILL_UPDATE";
		public const string EVT_CHAT_ON_ERROR_GET = "EVT_CHAT_ON_ERROR_GET";
		public const string EVT_CHAT_ON_ERROR_POST = "EVT_CHAT_ON_ERROR_POST";
		public const string EVT_CHAT_ON_ERROR_REPORT = "EVT_CHAT_ON_ERROR_REPORT";
		public const string EVT_CHAT_WILL_DISPOSE = "EVT_CHAT_WILL_DISPOSE";
		public const string EVT_CHAT_POSTED = "EVT_CHAT_POSTED";
		public const string EVT_CHAT_REPORTED = "EVT_CHAT_REPORTED";
		public const string EVT_CHAT_REGION_CHANGED = "EVT_CHAT_REGION_CHANGED";
		public const string EVT_CHAT_HAS_NEW_MESSAGES_CHANGED = "EVT_CHAT_HAS_NEW_MESSAGES_CHANGED";

		public CallError Error;
		/// <summary>
		/// Both lists are set only through the write-only properties below and are stored by
		/// reference, so later changes the caller makes to a list show up here.
		/// </summary>
		private List<IChatMessage> _removedMessages = null;
		private List<IChatMessage> _addedMessages = null;
		public IChatMessage Message = null;
		public string SenderUserId = null;
		public string SenderUsername = null;
		public string SenderUserGrade = null;

		/// <summary>
		/// Iterator to get removed ChatMessageData
		/// </summary>
		public IEnumerator<IChatMessage> GetRemovedMessages() {
			// A missing list yields a null enumerator rather than an empty one, so callers must
			// check for null or test RemovedMessagesCount first.
			if (_removedMessages == null) {
				return null;
			}
			return _removedMessages.GetEnumerator();
		}

		public List<IChatMessage> RemovedMessages {
			set {
				_removedMessages = value;
			}
		}

		public int RemovedMessagesCount {
			get {
				return _removedMessages == null ? 0 : _removedMessages.Count;
			}
		}

		/// <summary>
		/// Iterator to get added ChatMessageData
		/// </summary>
		public IEnumerator<IChatMessage> GetAddedMessages() {
			// Same rule as GetRemovedMessages: returns null when no list was set.
			if (_addedMessages == null) {
				return null;
			}
			return _addedMessages.GetEnumerator();
		}

		public List<IChatMessage> AddedMessages {
			set {
				_addedMessages = value;
			}
		}

		public int AddedMessagesCount {
			get {
				return _addedMessages == null ? 0 : _addedMessages.Count;
			}
		}
	}//class
}//namespace
