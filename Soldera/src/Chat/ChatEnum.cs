namespace Chat
{
	/// <summary>
	/// This enum defines all possible values of chat messages types.
	/// It IS allowed to use values of the GRID.
	/// </summary>
	public enum ChatMessageType {

        //######################################################### Server side or common types

        NONE                        = 0,    // Not specified
        /// <summary>
        /// Values 0 to 26 are shared with the server and must keep their numbers.
        /// </summary>
        NORMAL                      = 1,    // Normal message post in a channel by a normal player (could belong to a faction).
        DIRECT                      = 2,    // Direct message to another player, only visible by receiver player.
        PLAYER_INVITATION_SENT      = 3,    // A faction leader or raider has sent an invitation to another player.
        PLAYER_INVITATION_REFUSED   = 4,    // A player who has been invited or not has refused to join this faction.
        PLAYER_INVITATION_ACCEPTED  = 5,    // A player who has been invited or not has accepted to join this faction.
        /// <summary>
        /// A join request from the player's own side, as opposed to the invitation values 3 to 5.
        /// </summary>
        PLAYER_PENDING_REQUEST      = 6,    // A player who has requested to join a faction.
        PLAYER_REQUEST_REFUSED      = 7,    // A faction member (leader or raider) who has refused a join request.
        PLAYER_REQUEST_ACCEPTED     = 8,    // A faction member (leader or raider) who has accepted a join request.
        PLAYER_LEADER_QUIT          = 9,    // The faction leader has quit the faction.
        PLAYER_QUIT                 = 10,   // The player who has quit a faction.
        PLAYER_EXCLUDED             = 11,   // The exclusion of a player from a faction by the faction's leader.
        PLAYER_WELCOMING            = 12,   // When a new player join a faction.
        PLAYER_ROLE_UPGRADE         = 13,   // When a player role grade is increased to Raider.
        PLAYER_ROLE_DOWNGRADE       = 14,   // When a player role grade is decreased to basic player.
        /// <summary>
        /// Differs from PLAYER_REQUEST_ACCEPTED in being the joined player's own view of the same
        /// acceptance.
        /// </summary>
        PLAYER_JOINED               = 15,   // When a player come into a faction because he has been accepted by the faction over his request.
        FACTION_WAR_REINFORCEMENT   = 16,   // A little reinforcement that holders receive when having faction related activities (see defending/attacking)
        FACTION_WAR_VICTORY         = 17,   // A territory's siege has been won.
        FACTION_WAR_DEFEAT          = 18,   // A territory's siege has been lost.
        FACTION_WAR_FORFEIT         = 19,   // A territory' activity has been withdrawned by its own player.
        /// <summary>
        /// The withdrawal here is automatic, while FACTION_WAR_FORFEIT is one the player makes.
        /// </summary>
        FACTION_WAR_AUTOFORFEIT     = 20,   // A territory's activity has been withdrawned automatically when the player types attack another sector district.
        FACTION_WAR_ATTACK_INTERRUPTED = 21,// A troop activity's reaches its final step.
        FACTION_WAR_DEFEND_VICTORY  = 22,   // A faction doesn't lose the control of a terrtiory (could be cause by various reason like Player's leader changes a strategy)
        FACTION_WAR_DEFEND_DEFEAT   = 23,   // A faction lose the control of a territory (could be cause by various reason like Player's leader changes a strategy)
        /// <summary>
        /// Sent as a direct message to the player who focused the district.
        /// </summary>
        SECTOR_FOCUS                = 24,   // A player which focus a district gives his faction a bonus and have a direct message that explain that.
        /// <summary>
        /// The leaderboard pair tells whether this week's reward was given or withheld.
        /// </summary>
        WORLD_LEADERBOARD_REWARD     = 25,   // A player has receive a reward
        WORLD_LEADERBOARD_NO_REWARD  = 26,   // No reward for this user this week

        //######################################################### Specific client side facebook types

        // Used only on client side and not handled by server side API, such as :
        PENDING_INVITATION                  = 27,   // Someone has invited you a faction.
        /// <summary>
        /// Values 27 to 30 exist only on the client; the server API never sends them, so they must
        /// not be posted.
        /// </summary>
        REQUEST_SENT                        = 28,   // Request to join a faction sended.
        REQUEST_REFUSED                     = 29,   // Someone refused your request to join a faction.
        EXCLUSION                           = 30,   // You have been excluded from a faction.


        //######################################################### Specific client side nordevo types

		INFOBUG					= 31,	// nordevo-uniquement
		/// <summary>
		/// Values 31 to 33 are client-only as well and follow the value 30 block without a gap.
		/// </summary>
		ADMIN					= 32,	// nordevo-uniquement

		/// <summary>
		/// The last value; new client types would take numbers above it.
		/// </summary>
		EVENT_REWARD			= 33,  // nordevo-uniquement

		/// <summary>
		/// The last type a player writes: NORMAL and DIRECT are the user messages.
		/// </summary>
		CHAT_EMOJIS				= DIRECT
    }

    /// <summary>
    /// This enum define which data the use of the chat is interested in and how frequently it must be refreshed.
    /// </summary>
	public enum ChatDataRefreshMode
    {

        /// <summary>
        /// FAST refreshes more often than NORMAL and is meant for a chat view that is being
        /// watched.
        /// </summary>
        NORMAL,
        FAST

    }
}
