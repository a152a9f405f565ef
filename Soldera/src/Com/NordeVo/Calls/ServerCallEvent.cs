/*
 * Wraps the CallActionOut of a server call for the error and success events. Error merges the
 * server error with the matching ErrorsUtils definition. ActionType falls back to a default when
 * there is no result.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Error;

namespace Com.NordeVo.Calls
{
	public class ServerCallEvent : IEventData
	{
		/** Appelé lorsqu'une action avec CallQuery a échouée*/
		public const string EVT_CMD_ON_SERVER_CALL_ACTION_ERROR = "EVT_CMD_ON_SERVER_CALL_ACTION_ERROR";
		/** Appelé lors d'un succès d'une action avec CallQuery */
		public const string EVT_CMD_ON_SERVER_CALL_ACTION_SUCCESS = "EVT_CMD_ON_SERVER_CALL_ACTION_SUCCESS";


		public CallActionOut CallActionOut;

        /// <summary>
        /// Prefers the ErrorsUtils definition when one matches. The server's forbidden_word and its
        /// non-empty message are copied onto whichever object is returned.
        /// </summary>
        public CallError Error
        {
            get
            {
                if (null == CallActionOut) { return null; }
                if (null == CallActionOut.error) { return null; }
                var retval = CallActionOut.error;
                var local_err = ErrorsUtils.GetError(CallActionOut.error);
                if (null != local_err) 
				{ 
					retval = local_err; 
				}
				retval.forbidden_word = CallActionOut.error.forbidden_word;
                if (!string.IsNullOrEmpty(CallActionOut.error.message)) { retval.message = CallActionOut.error.message; }
                return retval;
            }
        }

		public ActionType ActionType
		{
			get
			{
				// Reports LOAD_USER_DATA when there is no call result.
				if(null == CallActionOut) { return ActionType.LOAD_USER_DATA; }
				return CallActionOut.action_type;
			}
		}
	}
}
