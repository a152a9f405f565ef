/*
 * Fetches the members of the player's faction. On a reply with get_my_faction_members, it
 * dispatches EVT_FACTION_ON_SERVER_CALL_RESULT with the whole reply in a reused FactionEvent.
 * Error callbacks cancel any pending retry and dispatch EVT_ERROR.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Coroutine;

namespace Faction
{
	internal class CallHandlerGetMyFactionMembers : CallHandlerBase, ICallActionHandler
	{
		private FactionEvent _factionEvent = new FactionEvent();

		public CallHandlerGetMyFactionMembers(ICallsMaker i_callsMaker, ICoroutiner i_coroutiner)
		{
			init(i_callsMaker, i_coroutiner);
		}

		public void BuildCall()
		{
			buildCall();
		}

		protected override void buildCall()
		{
			abortRepeatCall();
			// A request made while one is pending is dropped rather than queued.
			if (caIn != null)
			{
				return;
			}
			caIn = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetMyFactionMembers(), this);
		}

		public override void OnCallActionError(CallActionOut result)
		{
			if (isResultFromCall(result))
			{
				// Cancels a pending retry so a failed fetch is not resent automatically.
				abortRepeatCall();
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
			if (result.get_my_faction_members == null)
			{
				OnCallActionError(result);
				return;
			}
			// Listeners take the member list from ServerCallResult.get_my_faction_members.
			_factionEvent.ServerCallResult = result;
			DispatchEvent("EVT_FACTION_ON_SERVER_CALL_RESULT", _factionEvent);
		}
	}
}
