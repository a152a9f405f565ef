/*
 * Searches factions by text and a list of sector ids. On a reply with search_factions, it
 * dispatches EVT_FACTION_ON_SERVER_CALL_RESULT with the whole reply in a reused FactionEvent.
 * Error callbacks cancel any retry and dispatch EVT_ERROR.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Coroutine;

namespace Faction
{
	internal class CallHandlerSearchFactions : CallHandlerBase, ICallActionHandler
	{
		private string searchedInput;

		private List<long> sectorIds;

		private FactionEvent _factionEvent = new FactionEvent();

		public CallHandlerSearchFactions(ICallsMaker i_callsMaker, ICoroutiner i_coroutiner)
		{
			init(i_callsMaker, i_coroutiner);
		}

		public void BuildCall(string searchedInput, List<long> i_sectorIds)
		{
			this.searchedInput = searchedInput;
			// The list reference is stored, not copied, so it is the caller's own list object.
			sectorIds = i_sectorIds;
			buildCall();
		}

		protected override void buildCall()
		{
			// There is no outstanding-call guard here. Each search sends a new call and replaces
			// caIn. Replies to earlier searches then fail the action_id match and are ignored, so
			// only the latest search is reported.
			abortRepeatCall();
			caIn = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildSearchFactions(searchedInput, sectorIds), this);
		}

		public override void OnCallActionError(CallActionOut result)
		{
			if (isResultFromCall(result))
			{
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
			if (result.search_factions == null)
			{
				OnCallActionError(result);
				return;
			}
			_factionEvent.ServerCallResult = result;
			DispatchEvent("EVT_FACTION_ON_SERVER_CALL_RESULT", _factionEvent);
		}
	}
}
