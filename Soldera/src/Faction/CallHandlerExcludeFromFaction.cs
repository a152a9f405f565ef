/*
 * Asks the server to exclude the member userId from the faction. On a reply with
 * exclude_faction_member, it dispatches EVT_FACTION_DID_EXCLUDE_MEMBER carrying that userId in one
 * reused FactionEvent. Error callbacks dispatch EVT_ERROR.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Coroutine;

namespace Faction
{
	internal class CallHandlerExcludeFromFaction : CallHandlerBase, ICallActionHandler
	{
		private string userId;

		private FactionEvent factionEvt;

		public CallHandlerExcludeFromFaction(ICallsMaker i_callsMaker, ICoroutiner i_coroutiner)
		{
			factionEvt = new FactionEvent();
			init(i_callsMaker, i_coroutiner);
		}

		public void BuildCall(string userId)
		{
			this.userId = userId;
			buildCall();
		}

		protected override void buildCall()
		{
			abortRepeatCall();
			// Only one exclusion is in flight at a time. A request made while one is pending is
			// not sent.
			if (caIn != null)
			{
				return;
			}
			caIn = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildExcludeFromFaction(userId), this);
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
			if (result.exclude_faction_member == null)
			{
				OnCallActionError(result);
				return;
			}
			// The success event reports the userId stored by BuildCall, because the reply payload
			// is not read.
			factionEvt.UserId = userId;
			DispatchEvent("EVT_FACTION_DID_EXCLUDE_MEMBER", factionEvt);
		}

		public override void Dispose()
		{
			base.Dispose();
			// The reused event is dropped after the base has unstacked retries and cleared the
			// call state.
			factionEvt = null;
		}
	}
}
