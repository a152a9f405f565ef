/*
 * Leaves the player's faction. The request carries a flag that asks for the faction to be
 * destroyed as well. A reply with quit_faction dispatches EVT_FACTION_DID_QUIT_MY_FACTION with no
 * data. Error callbacks dispatch EVT_ERROR.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;

namespace Faction
{
	internal class CallHandlerQuitFaction : CallHandlerBase, ICallActionHandler
	{
		/// <summary>
		/// Stored so that buildCall can rebuild the same request from the field alone.
		/// </summary>
		private bool needDestroyFaction;

		public CallHandlerQuitFaction(ICallsMaker i_callsMaker, ICoroutiner i_coroutiner)
		{
			init(i_callsMaker, i_coroutiner);
		}

		public void BuildCall(bool i_destroyFaction)
		{
			needDestroyFaction = i_destroyFaction;
			buildCall();
		}

		protected override void buildCall()
		{
			abortRepeatCall();
			if (caIn != null)
			{
				// A quit request made while one is pending is not sent, and its flag value is not
				// used by the call already in flight.
				return;
			}
			caIn = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildQuitFaction(needDestroyFaction), this);
		}

		public override void OnCallActionError(CallActionOut result)
		{
			if (isResultFromCall(result))
			{
				caIn = null;
				DispatchEvent("EVT_ERROR", getErrorEvent((result == null) ? null : result.error));
			}
		}

		public override void OnCallActionResult(CallActionOut result)
		{
			if (!isResultFromCall(result))
			{
				return;
			}
			abortRepeatCall();
			caIn = null;
			if (result.quit_faction == null)
			{
				OnCallActionError(result);
			}
			else
			{
				// No event data is attached; listeners learn only that the quit succeeded.
				DispatchEvent("EVT_FACTION_DID_QUIT_MY_FACTION");
			}
		}
	}
}
