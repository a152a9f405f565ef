/*
 * Applies to the faction identified by factionTag. A reply that includes my_faction means the
 * player joined, and EVT_FACTION_PLAYER_HAS_JOINED is dispatched with that faction. A reply
 * without it means the application was recorded, and EVT_FACTION_PLAYER_HAS_APPLIED is dispatched
 * with FactionDto null. The caller's isOpen flag is not sent; it only checks the reply, because an
 * open faction must return my_faction. Both events share one reused FactionEvent whose Tag is the
 * faction applied to.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;
using UnityEngine;

namespace Faction
{
	internal class CallHandlerSendCandidatureToFaction : CallHandlerBase, ICallActionHandler
	{
		private string factionTag;

		private bool isOpen;

		private FactionEvent factionEvt;

		public CallHandlerSendCandidatureToFaction(ICallsMaker i_callsMaker, ICoroutiner i_coroutiner)
		{
			factionEvt = new FactionEvent();
			init(i_callsMaker, i_coroutiner);
		}

		public void BuildCall(string i_factionId, bool i_isOpen)
		{
			// A null id is ignored: nothing is stored, sent or dispatched.
			if (i_factionId != null)
			{
				factionTag = i_factionId;
				isOpen = i_isOpen;
				buildCall();
			}
		}

		protected override void buildCall()
		{
			abortRepeatCall();
			if (caIn != null)
			{
				return;
			}
			// Only the tag goes to the server; isOpen stays local for checking the reply.
			caIn = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildSendFactionCandidature(factionTag), this);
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
			// The tag is captured and the field cleared before any check, so each accepted reply
			// clears it, including error paths.
			string faction_tag = factionTag;
			factionTag = null;
			if (result.player_send_faction_candidature == null)
			{
				OnCallActionError(result);
				return;
			}
			// For an open faction, a reply without my_faction is treated as an error.
			if (isOpen && result.player_send_faction_candidature.my_faction == null)
			{
				Debug.LogError("JOIN FACTION ERROR : this faction is open but server sends result with no faction. This should NEVER happen");
				OnCallActionError(result);
				return;
			}
			// Tag is set on both branches, so listeners always know which faction was involved.
			factionEvt.Tag = faction_tag;
			if (result.player_send_faction_candidature.my_faction == null)
			{
				factionEvt.FactionDto = null;
				DispatchEvent("EVT_FACTION_PLAYER_HAS_APPLIED", factionEvt);
			}
			else
			{
				factionEvt.FactionDto = result.player_send_faction_candidature.my_faction;
				DispatchEvent("EVT_FACTION_PLAYER_HAS_JOINED", factionEvt);
			}
		}

		public override void Dispose()
		{
			factionEvt = null;
			base.Dispose();
		}
	}
}
