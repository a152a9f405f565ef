/*
 * Keeps a lazily built table from integer error codes to CallError objects whose message is a
 * fixed key string. The first GetError(int) call fills the table. Later calls look up a code and
 * return the registered object, or null when the code has no entry. GetError(CallError) swaps an
 * incoming error for the registered one with the same code, and Equals tests a possibly null error
 * against a code.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;

namespace Com.NordeVo.Error {
	
public static class ErrorsUtils {
	
	/// <summary>
	/// These codes are both the table keys and the values compared against CallError.code. Each
	/// must stay distinct, because a repeated code keeps only its first registration.
	/// </summary>
	public const int CONNECTION_GENERIC = 2001;
	public const int CONNECTION_TIMEOUT = 2002;
	public const int DEVICE_SYNC = 204;
	public const int ZNA_RUNNING = 666;
    public const int INVALID_USERNAME = 403;
	public const int TOO_MANY_REQUESTS = 422;
	public const int ALREADY_APPLIED_TO_FACTION = 423;
	public const int FACTION_RECRUITEMENT_CLOSED = 424;
	public const int FACTION_FULL = 425;
	public const int FACTION_DOES_NOT_EXIST = 426;
	public const int PLAYER_ALREADY_IN_FACTION = 428;
	public const int FORBIDDEN_WORD = 434;
	public const int DESCRIPTION_TOO_LONG = 435;
	public const int NON_AUTHORIZED_CHARS = 436;
	public const int FACTION_SENT_TOO_MANY_INVITATIONS = 437;
	public const int FACTION_ALREADY_INVITED_PLAYER = 438;
	public const int FACTION_SEARCH_BY_NAME_TOO_SHORT = 439;
	public const int FACTION_SEARCH_BY_TAG_TOO_SHORT = 440;
	public const int LOCAL_CHAT_BLOCKED_USER = 450;
	public const int ATTACKED_FACTION_NOT_ELIGIBLE_FOR_WAR = 442;
	public const int PLAYERS_FACTION_NOT_ELIGIBLE_FOR_WAR = 443;
	public const int PLAYER_NOT_IN_A_FACTION = 441;
	public const int UNAUTHORIZED_ACTION_FOR_PLAYER_ROLE = 433;
	
	public const int GENERIC = 9001;
	public const int NEW_VERSION_ON_STORE = 9002;
	public const int NOT_IN_FACTION = 9003;
	
	/// <summary>
	/// Entries are shared: every caller asking for a code gets the same CallError object, so
	/// changing its fields changes them for all later callers.
	/// </summary>
	private static Dictionary<int, CallError> _dErrors = new Dictionary<int, CallError>();
	private static bool _isInit = false;
	/// <summary>
	/// Fills the table once. The flag is set only after every registration, and _registerError
	/// skips duplicates anyway, so a second run would add nothing.
	/// </summary>
	private static void _init() {
		if (_isInit) {
			return;
		}
		
		_registerError(CONNECTION_GENERIC, "ERROR_CONNECTION_GENERIC");
		_registerError(CONNECTION_TIMEOUT, "ERROR_CONNECTION_TIMEOUT");
		_registerError(DEVICE_SYNC, "ERROR_DEVICE_SYNC");
		_registerError(ZNA_RUNNING, "ERROR_ZNA_RUNNING");
		_registerError(INVALID_USERNAME, "ERROR_INVALID_USERNAME");
		_registerError(TOO_MANY_REQUESTS, "ERROR_TOO_MANY_REQUESTS");
		_registerError(ALREADY_APPLIED_TO_FACTION, "ERROR_ALREADY_APPLIED_TO_FACTION");
		_registerError(FACTION_RECRUITEMENT_CLOSED, "ERROR_FACTION_RECRUITEMENT_CLOSED");
		_registerError(FACTION_FULL, "ERROR_FACTION_FULL");
		_registerError(FACTION_DOES_NOT_EXIST, "ERROR_FACTION_DOES_NOT_EXIST");
		_registerError(PLAYER_ALREADY_IN_FACTION, "ERROR_PLAYER_ALREADY_IN_FACTION");
		_registerError(FORBIDDEN_WORD, "ERROR_FORBIDDEN_WORD");
		_registerError(DESCRIPTION_TOO_LONG, "DESCRIPTION_TOO_LONG");
		_registerError(NON_AUTHORIZED_CHARS, "NON_AUTHORIZED_CHARS");
		
		_registerError(GENERIC, "ERROR_GENERIC");
		_registerError(NEW_VERSION_ON_STORE, "ERROR_NEW_VERSION_ON_STORE");
		_registerError(NOT_IN_FACTION, "ERROR_NOT_IN_FACTION");
		_registerError(FACTION_SENT_TOO_MANY_INVITATIONS, "FACTION_SENT_TOO_MANY_INVITATIONS");
		_registerError(FACTION_ALREADY_INVITED_PLAYER, "FACTION_ALREADY_INVITED_PLAYER");
		
		_registerError(FACTION_SEARCH_BY_NAME_TOO_SHORT, "ERROR_FACTION_SEARCH_BY_NAME_TOO_SHORT");
		_registerError(FACTION_SEARCH_BY_TAG_TOO_SHORT, "ERROR_FACTION_SEARCH_BY_TAG_TOO_SHORT");
		
		_registerError(ATTACKED_FACTION_NOT_ELIGIBLE_FOR_WAR, "ATTACKED_FACTION_NOT_ELIGIBLE_FOR_WAR");
		_registerError(PLAYERS_FACTION_NOT_ELIGIBLE_FOR_WAR, "PLAYERS_FACTION_NOT_ELIGIBLE_FOR_WAR");
		
		_registerError(PLAYER_NOT_IN_A_FACTION, "PLAYER_NOT_IN_A_FACTION");
		_registerError(UNAUTHORIZED_ACTION_FOR_PLAYER_ROLE, "UNAUTHORIZED_ACTION_FOR_PLAYER_ROLE");
		
		// The message key here does not follow the constant's name, so look it up by this string
		// rather than by LOCAL_CHAT_BLOCKED_USER.
		_registerError(LOCAL_CHAT_BLOCKED_USER, "CLIENT_CALL_FEEDBACK_ERR_PUT_LOCAL_CHAT_MESSAGE");
		
		_isInit = true;
	}
	
	/// <summary>
	/// Initialises the table on demand, so callers need no setup step. An unregistered code such as
	/// 0 yields null, not the generic error.
	/// </summary>
	public static CallError GetError(int errorCode) {
		if (!_isInit) {
			_init();
		}
		
		CallError retVal = null;
		if (!_dErrors.TryGetValue(errorCode, out retVal)) {
			return null;
		}
		return retVal;
	}
	
	/// <summary>
	/// Only the code is used. The returned object carries the registered key message, not the
	/// message of the error passed in, and a null or unknown error gives null.
	/// </summary>
	public static CallError GetError(CallError error) {
		if (error == null) {
			return null;
		}
		return GetError(error.code);
	}
	
	/// <summary>
	/// Null-tolerant code check: a null error never equals any code, including 0.
	/// </summary>
	public static bool Equals(CallError error, int errorCode) {
		if (error == null) {
			return false;
		}
		return error.code == errorCode;
	}
	
	/// <summary>
	/// A code that is already present keeps its first message, and the later call is ignored.
	/// </summary>
	private static void _registerError(int errorCode, string defaultMessage) {
		
		if (_dErrors.ContainsKey(errorCode)) {
			return;
		}
		
		CallError err = new CallError();
		err.code = errorCode;
		err.message = defaultMessage;
		
		_dErrors.Add(errorCode, err);
	}
}
}
