/*
 * Two call handlers send the player's answer to a faction application or to a faction invitation,
 * and turn the server's reply into an event. BuildCall copies the values it needs from a
 * FactionEvent, then buildCall cancels any pending repeat and queues one call action, unless one
 * is already in flight (caIn not null). OnCallActionResult and OnCallActionError ignore replies
 * that isResultFromCall rejects. They clear caIn so a later call can be built, then dispatch
 * either EVT_ERROR or an "answered" event that carries the player's faction.
 */
using Com.NordeVo.Coroutine;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using UnityEngine;

namespace Faction
{
/// <summary>
/// Call handler answer to faction application.
/// </summary>
internal class CallHandlerAnswerToFactionApplication : CallHandlerBase, ICallActionHandler
{
	public			CallHandlerAnswerToFactionApplication(ICallsMaker	i_callsMaker, ICoroutiner	i_coroutiner) {
		init(i_callsMaker, i_coroutiner);
	}
	
	public			void		BuildCall(FactionEvent factionEvent)
	{
		userId = factionEvent.UserId;
		accept = factionEvent.acceptApplication;
		uuid = factionEvent.chatMessageId;
		buildCall();
	}
	
	protected override void		buildCall() {
		abortRepeatCall();
		// While a call is in flight the request is dropped, not queued. The fields set by
		// BuildCall are overwritten, but the queued call keeps the values it was built with.
		if (null != caIn) {
			return;
		}

		caIn = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildAnswerFactionApplication(userId, accept, uuid), this);
	}
	
	public override void		OnCallActionError(CallActionOut	result) {
		if (isResultFromCall(result)) {
			caIn = null;
			DispatchEvent("EVT_ERROR", getErrorEvent(null == result ? null : result.error));
		}
	}
	public override void		OnCallActionResult(CallActionOut	result) {
		if (!isResultFromCall(result)) {
			return;
		}
		
		abortRepeatCall();
		caIn = null;
		// A reply that passes the call check but lacks this payload is passed to OnCallActionError
		// instead of dispatching the answered event.
		if (null == result.answer_to_faction_application) {
			OnCallActionError(result);
			return;
		}
        // One FactionEditEvent is created lazily and reused for every answer, so a listener that
        // keeps it will see MyFaction overwritten by the next answer.
        if(editEvt == null)
        {
            editEvt = new FactionEditEvent();
        }
   

        editEvt.MyFaction = result.answer_to_faction_application.my_faction;
		DispatchEvent("EVT_FACTION_APPLICATION_WAS_ANSWERED", editEvt);
	}

	private FactionEditEvent editEvt;
	private string userId;
	private bool accept;
	private long uuid;
	/// <summary>
	/// Drops the reused event after the base cleanup; the next answer creates a new one.
	/// </summary>
	public override void Dispose() {
		base.Dispose();
		editEvt = null;
	}
}

/// <summary>
/// Call handler answer to faction invitation.
/// </summary>
internal class CallHandlerAnswerToFactionInvitation : CallHandlerBase, ICallActionHandler
{
	public			CallHandlerAnswerToFactionInvitation(ICallsMaker	i_callsMaker, ICoroutiner	i_coroutiner) {
		init(i_callsMaker, i_coroutiner);
	}
	
	public			void		BuildCall(FactionEvent	factionEvent
		)
	{
		accept = factionEvent.acceptApplication;
		uuid = factionEvent.chatMessageId;
		factionTag = factionEvent.Tag;
		// factionEvent.chatEvent is read without a null check, so it must be set; the invitation
		// sender's id, name and grade are forwarded in the call.
		senderUserId = factionEvent.chatEvent.SenderUserId;
		senderUsername = factionEvent.chatEvent.SenderUsername;
		senderUserGrade = factionEvent.chatEvent.SenderUserGrade;

		buildCall();
	}

	protected override void		buildCall() {
		abortRepeatCall();
		if (null != caIn) {
			return;
		}

		caIn = callsMaker.AddCallAction(
			CallActionsUtility.Instance.BuildAnswerFactionInvitation(accept, factionTag, uuid, senderUserId, senderUsername, senderUserGrade)
			, this);
	}

	public override void		OnCallActionError(CallActionOut	result) {
		if (isResultFromCall(result)) {
			caIn = null;
			DispatchEvent("EVT_ERROR", getErrorEvent((null == result) ? null : result.error));
		}
	}
	public override void		OnCallActionResult(CallActionOut	result) {
		if (!isResultFromCall(result)) {
			return;
		}
		
		abortRepeatCall();
		caIn = null;
		// As in the application handler, a reply without answer_to_faction_invitation goes through
		// the error path.
		if (null == result.answer_to_faction_invitation) {
			OnCallActionError(result);
			return;
		}

        if(editEvt == null)
        {
            editEvt = new FactionEditEvent();
        }

        editEvt.MyFaction = result.answer_to_faction_invitation.my_faction;
		DispatchEvent("EVT_FACTION_INVITATION_WAS_ANSWERED", editEvt);
	}

	private FactionEditEvent editEvt;
	
	private bool accept;
	private long uuid;
	private string factionTag;
	private string senderUserId;
	private string senderUsername;
	private string senderUserGrade;

	public override void Dispose() {
		base.Dispose();
		editEvt = null;
	}
}

}
