using System;
using Com.NordeVo.Calls.Dto;

namespace Com.NordeVo.Calls
{
	#region Environment

	/// <summary>
	/// This enum represent the three environments in which a call can be made.
	/// It IS a allowed value for a GRID and all referred.
	/// </summary>
	public enum Environment {
		/// <summary>
		/// Member order fixes the integer values, PROD being 0, so reordering changes stored
		/// values.
		/// </summary>
		PROD,
		TEST,
		DEV
	}

	#endregion

	#region ICallActionsUtility

	/// <summary>
	/// Helpers to build, merge, describe and repair CallActionIn and CallActionOut values.
	/// </summary>
	public interface ICallActionsUtility {

		/// <summary>
		/// Merge "caiFrom" into "caiInto" giving "caiInto" as result.
		/// - add <actionUnitParameters> of "caiFrom" that don't exist into "caiInto" (new intance of <actionUnitParameters>)
		/// - update existing <actionUnitParameters> values of "caiInto" with the ones from "caiFrom"
		/// </summary>
		CallActionIn Merge(CallActionIn caiFrom, CallActionIn caiInto);

		#region builders
		/// <summary>
		/// Builds the call action that will make the game get an access token.
		/// </summary>
		/// <returns>The get token.</returns>
		/// <param name="udid">The udid of the device running the game.</param>
		/// <param name="idfa">Apple's Identifier For Advertising.</param>
		CallActionIn BuildGetToken(string udid, string idfa);
		#endregion

		#region errors
		/// <summary>
		/// Set the various result informations into action.
		/// </summary>
		CallActionOut BuildError(ActionType actionType, string actionId, CallError callError);
		#endregion

		#region utilities
		/// <summary>
		/// Describes the specified cai as a string, for logging.
		/// </summary>
		string CallActionInToString(CallActionIn cai);

		/// <summary>
		/// Describes the specified cai as a string, for logging.
		/// </summary>
		string CallActionOutToString(CallActionOut cao);

		/// <summary>
		/// Simulates the success of a failed CallActionOut. According to the type of error and of the action, this
		/// method can trigger some build up of a CallActionOut inside the failed one.
		/// For ex.: NETWORK + GET_TOKEN will build up complete RESULT(GET_TOKEN)   data envelope
		/// </summary>
		CallActionOut SimulateSuccess(CallActionOut failedActionOut, CallActionIn failedActionIn);

		#endregion
	}
	#endregion

	#region ICallActionHandler

	/// <summary>
	/// CallManager interface.
	/// </summary>
	public interface ICallActionHandler
	{
        /// <summary>
        /// Raised when the call is ended and the result is OK.
        /// </summary>
        /// <param name='result'>
        /// Result CallActionOut the client call was waiting for.
        /// </param>
        void OnCallActionResult(CallActionOut result);

        /// <summary>
        /// Raised probleme encountered while sending call and building CallActionResultOut.
        /// </summary>
        /// <param name='result'>
        /// Result CallActionOut the client call was waiting for.
        /// </param>
        void OnCallActionError(CallActionOut result);
    }

    #endregion

    #region ICallsMaker

    /// <summary>
    /// This interface represent an instance that can make calls in three main ways:
    /// - by specifying a character chain containing the full URL of a request
    /// - by specifying an utility file where its URL is stored in order to call succesive JSON branching requests
    /// - by specifying server configuration and a custom utility file depending on the UDID of the current device
    /// </summary>
    public interface ICallsMaker
    {
        /// <summary>
        /// Returns the queued action, which may be the same object as cai.
        /// </summary>
        CallActionIn AddCallAction(CallActionIn cai);

        /// <summary>
        /// The handler receives OnCallActionResult on success or OnCallActionError on failure, for
        /// this action only.
        /// </summary>
        CallActionIn AddCallAction(CallActionIn cai, ICallActionHandler handler);

        /// <summary>
        /// Adds the given call action to be called in its batch.
        /// The call can be signed if set to true or not if set to false.
        /// Note that a call action without a signature will fail if the action is an action that requires a signature.
        /// </summary>
        /// <param name='cai'>
        /// Calla action to be batched.
        /// </param>
        /// <param name='handler'>
        /// Client's handler to be called when a reply is received.
        /// </param>
        /// <param name='isSigned'>
        /// True is the call must be signed, false if not. Note if the action requiers a signature and this
        /// parameter is set to false, the call will fail.
        /// </param>
        CallActionIn AddCallAction(CallActionIn cai, ICallActionHandler handler, bool isSigned);

        /// <summary>
        /// Request the server to make a batch of the list of CallActionIn specified by the beginAddingCallAction(), addCallAction() and endAddingCallAction.
        /// This call will overcome any launch delay specified by an addition parameter (default one set to one second) when using standard adding method.
        /// Assumed there is no waiting CallServerBatchSender.
        /// </summary>
        void CallNow();

		/// <summary>
		/// Gets the last CallActionIn differing to now according to the provided action type.
		/// Useful to get a last call arguments, or check whether the action has been made.
		/// </summary>
		/// <returns>The call action shortly called.</returns>
		/// <param name="actionType">Action type.</param>
		CallActionIn GetCallActionShortlyCalled(ActionType actionType);

        /// <summary>
        /// Gets the call action utility instance.
        /// </summary>
        ICallActionsUtility CallActionsUtility { get; }

        /// <summary>
        /// Gets current environment.
        /// </summary>
        Environment CurrentEnvironment { get; }
	}
	#endregion
}
