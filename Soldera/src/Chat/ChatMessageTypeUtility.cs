/*
 * Converts chat message kinds between the client enum ChatMessageType and the DTO enum
 * MessageType, with one switch per direction. The two mappings differ at their defaults: ToDto
 * sends any unlisted client value to MESSAGE_TYPE_NORMAL, while FromDto sends any unlisted DTO
 * value to NONE. So a DTO value with no case here becomes NONE on the way in and
 * MESSAGE_TYPE_NORMAL on the way back out.
 */
using Com.NordeVo.Calls.Dto;

namespace Chat {
	public static class ChatMessageTypeUtility {
		/// <summary>
		/// Maps a client kind to the value sent to the server; a ChatMessageType member without a
		/// case here is sent as MESSAGE_TYPE_NORMAL.
		/// </summary>
		public static MessageType ToDto(ChatMessageType type) {
			switch (type) {
			// Each case pairs members of the same name, apart from the leaderboard pair noted
			// below.
			case ChatMessageType.ADMIN:
				return MessageType.MESSAGE_TYPE_ADMIN;
			case ChatMessageType.DIRECT:
				return MessageType.MESSAGE_TYPE_DIRECT;
			case ChatMessageType.EXCLUSION:
				return MessageType.MESSAGE_TYPE_EXCLUSION;
			case ChatMessageType.FACTION_WAR_DEFEAT:
				return MessageType.MESSAGE_TYPE_FACTION_WAR_DEFEAT;
			case ChatMessageType.FACTION_WAR_FORFEIT:
				return MessageType.MESSAGE_TYPE_FACTION_WAR_FORFEIT;
			case ChatMessageType.FACTION_WAR_AUTOFORFEIT:
				return MessageType.MESSAGE_TYPE_FACTION_WAR_AUTOFORFEIT;
			case ChatMessageType.FACTION_WAR_REINFORCEMENT:
				return MessageType.MESSAGE_TYPE_FACTION_WAR_REINFORCEMENT;
			case ChatMessageType.FACTION_WAR_VICTORY:
				return MessageType.MESSAGE_TYPE_FACTION_WAR_VICTORY;
			case ChatMessageType.FACTION_WAR_ATTACK_INTERRUPTED:
				return MessageType.MESSAGE_TYPE_FACTION_WAR_ATTACK_INTERRUPTED;
			case ChatMessageType.FACTION_WAR_DEFEND_VICTORY:
				return MessageType.MESSAGE_TYPE_FACTION_WAR_DEFEND_VICTORY;
			case ChatMessageType.FACTION_WAR_DEFEND_DEFEAT:
				return MessageType.MESSAGE_TYPE_FACTION_WAR_DEFEND_DEFEAT;
			case ChatMessageType.PENDING_INVITATION:
				return MessageType.MESSAGE_TYPE_PENDING_INVITATION;
			case ChatMessageType.PLAYER_EXCLUDED:
				return MessageType.MESSAGE_TYPE_PLAYER_EXCLUDED;
			case ChatMessageType.PLAYER_INVITATION_ACCEPTED:
				return MessageType.MESSAGE_TYPE_PLAYER_INVITATION_ACCEPTED;
			case ChatMessageType.PLAYER_INVITATION_REFUSED:
				return MessageType.MESSAGE_TYPE_PLAYER_INVITATION_REFUSED;
			case ChatMessageType.PLAYER_INVITATION_SENT:
				return MessageType.MESSAGE_TYPE_PLAYER_INVITATION_SENT;
			case ChatMessageType.PLAYER_LEADER_QUIT:
				return MessageType.MESSAGE_TYPE_PLAYER_LEADER_QUIT;
			case ChatMessageType.PLAYER_PENDING_REQUEST:
				return MessageType.MESSAGE_TYPE_PLAYER_PENDING_REQUEST;
			case ChatMessageType.PLAYER_QUIT:
				return MessageType.MESSAGE_TYPE_PLAYER_QUIT;
			case ChatMessageType.PLAYER_REQUEST_ACCEPTED:
				return MessageType.MESSAGE_TYPE_PLAYER_REQUEST_ACCEPTED;
			case ChatMessageType.PLAYER_REQUEST_REFUSED:
				return MessageType.MESSAGE_TYPE_PLAYER_REQUEST_REFUSED;
			case ChatMessageType.PLAYER_ROLE_UPGRADE:
				return MessageType.MESSAGE_TYPE_PLAYER_ROLE_UPGRADE;
			case ChatMessageType.PLAYER_ROLE_DOWNGRADE:
				return MessageType.MESSAGE_TYPE_PLAYER_ROLE_DOWNGRADE;
			case ChatMessageType.PLAYER_WELCOMING:
				return MessageType.MESSAGE_TYPE_PLAYER_WELCOMING;
			case ChatMessageType.REQUEST_REFUSED:
				return MessageType.MESSAGE_TYPE_REQUEST_REFUSED;
			case ChatMessageType.REQUEST_SENT:
				return MessageType.MESSAGE_TYPE_REQUEST_SENT;
			case ChatMessageType.SECTOR_FOCUS:
				return MessageType.MESSAGE_TYPE_SECTOR_FOCUS;
			// The client names carry a WORLD_ prefix that the DTO names lack:
			// WORLD_LEADERBOARD_NO_REWARD pairs with MESSAGE_TYPE_LEADERBOARD_NO_REWARD and
			// WORLD_LEADERBOARD_REWARD with MESSAGE_TYPE_LEADERBOARD_REWARD, and FromDto mirrors
			// this.
			case ChatMessageType.WORLD_LEADERBOARD_NO_REWARD:
				return MessageType.MESSAGE_TYPE_LEADERBOARD_NO_REWARD;
			case ChatMessageType.WORLD_LEADERBOARD_REWARD:
				return MessageType.MESSAGE_TYPE_LEADERBOARD_REWARD;
			case ChatMessageType.INFOBUG:
				return MessageType.MESSAGE_TYPE_INFOBUG;
			case ChatMessageType.PLAYER_JOINED:
				return MessageType.MESSAGE_TYPE_PLAYER_JOINED;
			// Each kind is listed in both switches; a kind added to only one of them converts in
			// that direction only.
			case ChatMessageType.EVENT_REWARD:
				return MessageType.MESSAGE_TYPE_EVENT_REWARD;
			// NORMAL has no case of its own and lands here, as does NONE; for example Reset leaves
			// a message at NONE, ToDto of it yields MESSAGE_TYPE_NORMAL, and FromDto reads that
			// back as NORMAL, not NONE.
			default:
				return MessageType.MESSAGE_TYPE_NORMAL;	
			}
		}

		/// <summary>
		/// Maps a server value to the client kind; ChatMessageData.UpdateWithDto calls it for each
		/// incoming message, so a DTO value without a case here reaches the message as NONE.
		/// </summary>
		public static ChatMessageType FromDto(MessageType dto) {
			switch (dto) {
			case MessageType.MESSAGE_TYPE_ADMIN:
				return ChatMessageType.ADMIN;
			case MessageType.MESSAGE_TYPE_DIRECT:
				return ChatMessageType.DIRECT;
			case MessageType.MESSAGE_TYPE_EXCLUSION:
				return ChatMessageType.EXCLUSION;
			case MessageType.MESSAGE_TYPE_FACTION_WAR_DEFEAT:
				return ChatMessageType.FACTION_WAR_DEFEAT;
			case MessageType.MESSAGE_TYPE_FACTION_WAR_FORFEIT:
				return ChatMessageType.FACTION_WAR_FORFEIT;
			case MessageType.MESSAGE_TYPE_FACTION_WAR_AUTOFORFEIT:
				return ChatMessageType.FACTION_WAR_AUTOFORFEIT;
			case MessageType.MESSAGE_TYPE_FACTION_WAR_REINFORCEMENT:
				return ChatMessageType.FACTION_WAR_REINFORCEMENT;
			case MessageType.MESSAGE_TYPE_FACTION_WAR_VICTORY:
				return ChatMessageType.FACTION_WAR_VICTORY;
			case MessageType.MESSAGE_TYPE_FACTION_WAR_ATTACK_INTERRUPTED:
				return ChatMessageType.FACTION_WAR_ATTACK_INTERRUPTED;
			case MessageType.MESSAGE_TYPE_FACTION_WAR_DEFEND_VICTORY:
				return ChatMessageType.FACTION_WAR_DEFEND_VICTORY;
			case MessageType.MESSAGE_TYPE_FACTION_WAR_DEFEND_DEFEAT:
				return ChatMessageType.FACTION_WAR_DEFEND_DEFEAT;
			// NORMAL is listed explicitly only in this direction, since ToDto reaches it through
			// its default.
			case MessageType.MESSAGE_TYPE_NORMAL:
				return ChatMessageType.NORMAL;
			case MessageType.MESSAGE_TYPE_PENDING_INVITATION:
				return ChatMessageType.PENDING_INVITATION;
			case MessageType.MESSAGE_TYPE_PLAYER_EXCLUDED:
				return ChatMessageType.PLAYER_EXCLUDED;
			case MessageType.MESSAGE_TYPE_PLAYER_INVITATION_ACCEPTED:
				return ChatMessageType.PLAYER_INVITATION_ACCEPTED;
			case MessageType.MESSAGE_TYPE_PLAYER_INVITATION_REFUSED:
				return ChatMessageType.PLAYER_INVITATION_REFUSED;
			case MessageType.MESSAGE_TYPE_PLAYER_INVITATION_SENT:
				return ChatMessageType.PLAYER_INVITATION_SENT;
			case MessageType.MESSAGE_TYPE_PLAYER_LEADER_QUIT:
				return ChatMessageType.PLAYER_LEADER_QUIT;
			case MessageType.MESSAGE_TYPE_PLAYER_PENDING_REQUEST:
				return ChatMessageType.PLAYER_PENDING_REQUEST;
			case MessageType.MESSAGE_TYPE_PLAYER_QUIT:
				return ChatMessageType.PLAYER_QUIT;
			case MessageType.MESSAGE_TYPE_PLAYER_REQUEST_ACCEPTED:
				return ChatMessageType.PLAYER_REQUEST_ACCEPTED;
			case MessageType.MESSAGE_TYPE_PLAYER_REQUEST_REFUSED:
				return ChatMessageType.PLAYER_REQUEST_REFUSED;
			case MessageType.MESSAGE_TYPE_PLAYER_ROLE_UPGRADE:
				return ChatMessageType.PLAYER_ROLE_UPGRADE;
			case MessageType.MESSAGE_TYPE_PLAYER_ROLE_DOWNGRADE:
				return ChatMessageType.PLAYER_ROLE_DOWNGRADE;
			case MessageType.MESSAGE_TYPE_PLAYER_WELCOMING:
				return ChatMessageType.PLAYER_WELCOMING;
			case MessageType.MESSAGE_TYPE_REQUEST_REFUSED:
				return ChatMessageType.REQUEST_REFUSED;
			case MessageType.MESSAGE_TYPE_REQUEST_SENT:
				return ChatMessageType.REQUEST_SENT;
			case MessageType.MESSAGE_TYPE_SECTOR_FOCUS:
				return ChatMessageType.SECTOR_FOCUS;
			// Mirror of the leaderboard renaming in ToDto.
			case MessageType.MESSAGE_TYPE_LEADERBOARD_NO_REWARD:
				return ChatMessageType.WORLD_LEADERBOARD_NO_REWARD;
			case MessageType.MESSAGE_TYPE_LEADERBOARD_REWARD:
				return ChatMessageType.WORLD_LEADERBOARD_REWARD;
			case MessageType.MESSAGE_TYPE_INFOBUG:
				return ChatMessageType.INFOBUG;
			case MessageType.MESSAGE_TYPE_PLAYER_JOINED:
				return ChatMessageType.PLAYER_JOINED;
			case MessageType.MESSAGE_TYPE_EVENT_REWARD:
				return ChatMessageType.EVENT_REWARD;
			// Any DTO value without a case becomes NONE, the same kind Reset gives a cleared
			// ChatMessageData, so Type alone cannot tell an unknown kind from a blank message.
			default:
				return ChatMessageType.NONE;
			}
		}
	}//class
}//namespace
