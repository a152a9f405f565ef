/*
 * Fetches the faction world leaderboard, which takes no parameters. Unlike the other faction
 * handlers, its error callback both dispatches EVT_ERROR and schedules another attempt 5 seconds
 * later. A call that keeps failing through that callback is therefore retried until a success
 * reply, abortRepeatCall or Dispose stops it.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;

namespace Faction
{
	internal class CallHandlerGetFactionWorldLeaderboard : CallHandlerBase, ICallActionHandler
	{
		private FactionEvent factionEvt;

		public CallHandlerGetFactionWorldLeaderboard(ICallsMaker i_callsMaker, ICoroutiner i_coroutiner)
		{
			factionEvt = new FactionEvent();
			init(i_callsMaker, i_coroutiner);
		}

		public void BuildCall()
		{
			buildCall();
		}

		protected override void buildCall()
		{
			abortRepeatCall();
			if (caIn != null)
			{
				return;
			}
			caIn = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetFactionWorldLeaderboard(), this);
		}

		public override void OnCallActionError(CallActionOut result)
		{
			if (isResultFromCall(result))
			{
				caIn = null;
				// Unstacking first makes the 5-second wait start again. repeatCallWithFrequency
				// would ignore the request while an old coroutine id is still held.
				abortRepeatCall();
				// Example: an error at time t resends the call at about t+5s, through buildCall
				// from the coroutine.
				repeatCallWithFrequency(5f);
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
			if (result.get_factions_world_leaderboard == null)
			{
				OnCallActionError(result);
				return;
			}
			// The reused FactionEvent carries the whole reply; listeners read
			// get_factions_world_leaderboard from ServerCallResult.
			factionEvt.ServerCallResult = result;
			DispatchEvent("EVT_FACTION_ON_SERVER_CALL_RESULT", factionEvt);
		}

		public override void Dispose()
		{
			base.Dispose();
			factionEvt = null;
		}
	}
}
