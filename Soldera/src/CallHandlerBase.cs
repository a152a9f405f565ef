/*
 * Base for handlers that send one server call action through callsMaker, keep it in caIn and
 * accept a reply only if its action_id matches. Subclasses build the request in buildCall and
 * react in OnCallActionResult and OnCallActionError. A retry is scheduled by
 * repeatCallWithFrequency, which stacks one coroutine that waits waitInterval seconds and then
 * calls buildCall. init must run first, since it supplies callsMaker and coroutiner.
 */
using System.Collections;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;
using UnityEngine;

public abstract class CallHandlerBase : EventDispatcher, ICallActionHandler
{
	protected ICallsMaker callsMaker;
	protected CallActionIn caIn;
	protected ICoroutiner coroutiner;
	/// <summary>
	/// Id of the stacked wait-and-repeat coroutine, or null when none is pending; it keeps at most
	/// one retry queued.
	/// </summary>
	private string waitAndRepeatCallId;

	/// <summary>
	/// One instance is reused, so each error overwrites the Error of the previous one.
	/// </summary>
	private ErrorEvent evtError = new ErrorEvent();

	protected float waitInterval = 10f;

	public abstract void OnCallActionError(CallActionOut result);

	public abstract void OnCallActionResult(CallActionOut result);

	protected abstract void buildCall();

	protected void init(ICallsMaker i_callsMaker, ICoroutiner i_coroutiner)
	{
		callsMaker = i_callsMaker;
		coroutiner = i_coroutiner;
	}

	protected void repeatCallWithFrequency(float i_interval)
	{
		waitInterval = i_interval;
		// If a retry is already pending, no second one is stacked and only waitInterval changes.
		if (waitAndRepeatCallId == null)
		{
			waitAndRepeatCallId = coroutiner.StackCoroutine(waitAndRepeatCall(), CoroutineChannel.DEFAULT);
		}
	}

	protected void abortRepeatCall()
	{
		if (waitAndRepeatCallId != null)
		{
			coroutiner.UnstackCoroutine(waitAndRepeatCallId);
			waitAndRepeatCallId = null;
		}
	}

	private IEnumerator waitAndRepeatCall()
	{
		yield return new WaitForSeconds(waitInterval);
		// Cleared before buildCall, because subclasses call abortRepeatCall there; without this
		// they would unstack this coroutine as it runs, and a new retry could not be scheduled.
		waitAndRepeatCallId = null;
		buildCall();
	}

	protected bool isResultFromCall(CallActionOut i_result)
	{
		// With no call outstanding (caIn null), no reply is accepted.
		return caIn != null && i_result.action_id == caIn.action_id;
	}

	protected ErrorEvent getErrorEvent(CallError error = null)
	{
		// No error gives a null event, so EVT_ERROR is dispatched with no data.
		if (error == null)
		{
			return null;
		}
		evtError.Error = error;
		Debug.Log(error.code + " " + error.message);
		return evtError;
	}

	public override void Dispose()
	{
		base.Dispose();
		// Any pending retry is unstacked before the references it relies on are cleared.
		abortRepeatCall();
		evtError = null;
		coroutiner = null;
		callsMaker = null;
		caIn = null;
	}
}
