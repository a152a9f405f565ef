/*
 * Sends an invitation to join the player's faction to the user userId. On a reply with
 * faction_send_player_invitation, it dispatches EVT_FACTION_DID_SEND_INVITATION_TO_PLAYER with
 * that userId in one reused FactionEvent. Error callbacks dispatch EVT_ERROR.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;

namespace Faction
{
	internal class CallHandlerInvitePlayerToMyFaction : CallHandlerBase, ICallActionHandler
	{
		private string userId;

		private FactionEvent factionEvt;

		public CallHandlerInvitePlayerToMyFaction(ICallsMaker i_callsMaker, ICoroutiner i_coroutiner)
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
			// Only one invitation is in flight at a time; a second request made while one is
			// pending is not sent.
			if (caIn != null)
			{
				return;
			}
			caIn = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildInvitePlayerToMyFaction(userId), this);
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
			if (result.faction_send_player_invitation == null)
			{
				OnCallActionError(result);
				return;
			}
			// The userId comes from BuildCall, because the reply payload carries no user data that
			// is read here.
			factionEvt.UserId = userId;
			DispatchEvent("EVT_FACTION_DID_SEND_INVITATION_TO_PLAYER", factionEvt);
		}
	}
}
