/*
 * Requests the result of one fight, identified by sector and fight ids. On a reply with
 * get_faction_fight_result, it dispatches EVT_FACTION_ON_SERVER_CALL_RESULT. The whole reply goes
 * in the reused FactionEvent's ServerCallResult, and listeners read the payload from there. Error
 * callbacks dispatch EVT_ERROR.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Coroutine;

namespace Faction
{
	internal class CallHandlerGetFactionFightResult : CallHandlerBase, ICallActionHandler
	{
		private long sectorId;

		private long fightId;

		private FactionEvent _factionEvent = new FactionEvent();

		public CallHandlerGetFactionFightResult(ICallsMaker i_callsMaker, ICoroutiner i_coroutiner)
		{
			init(i_callsMaker, i_coroutiner);
		}

		public void BuildCall(FactionEvent factionEvent)
		{
			// The ids are copied out of the event, so buildCall can rebuild the request without
			// it.
			sectorId = factionEvent.SectorId;
			fightId = factionEvent.FightId;
			buildCall();
		}

		protected override void buildCall()
		{
			abortRepeatCall();
			if (caIn != null)
			{
				return;
			}
			// Sent only when no call is outstanding; otherwise the new ids wait unused.
			caIn = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetFactionFightResult(sectorId, fightId), this);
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
			if (result.get_faction_fight_result == null)
			{
				OnCallActionError(result);
				return;
			}
			// The full CallActionOut is passed, not only the fight result field.
			_factionEvent.ServerCallResult = result;
			DispatchEvent("EVT_FACTION_ON_SERVER_CALL_RESULT", _factionEvent);
		}

		public override void Dispose()
		{
			_factionEvent = null;
			base.Dispose();
		}
	}
}
