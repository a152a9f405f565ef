/*
 * Sends an edit-faction call built from a FactionEvent and reports the reply. On success it
 * dispatches EVT_FACTION_FACTION_WAS_EDITED with a FactionEditEvent holding the returned faction.
 * On an error callback it dispatches EVT_ERROR. BuildCall copies the event's fields into private
 * state, so buildCall needs only those fields.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;

namespace Faction
{
	internal class CallHandlerEditFaction : CallHandlerBase, ICallActionHandler
	{
		private string description;

		private RecruitmentType recruitmentType;

		private int blasonId;

		private string tag;

		private string name;

		private string originCode;

		public CallHandlerEditFaction(ICallsMaker i_callsMaker, ICoroutiner i_coroutiner)
		{
			init(i_callsMaker, i_coroutiner);
		}

		public void BuildCall(FactionEvent factionEvent)
		{
			description = factionEvent.Description;
			// The recruitment type is converted to its DTO form once, when the request is stored.
			recruitmentType = FactionRecruitmentTypeUtility.ToDto(factionEvent.RecruitmentType);
			blasonId = factionEvent.BlasonId;
			tag = factionEvent.Tag;
			name = factionEvent.Name;
			originCode = factionEvent.OriginCode;
			buildCall();
		}

		protected override void buildCall()
		{
			abortRepeatCall();
			// While a call is outstanding, a new request is not sent. Its fields are still
			// overwritten, and the call already sent keeps the old values.
			if (caIn != null)
			{
				return;
			}
			caIn = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildEditFaction(description, recruitmentType, blasonId, tag, name, originCode), this);
		}

		public override void OnCallActionError(CallActionOut result)
		{
			if (isResultFromCall(result))
			{
				// Clearing caIn lets the next BuildCall send again.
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
			if (result.edit_faction == null)
			{
				OnCallActionError(result);
				return;
			}
			FactionEditEvent evt = new FactionEditEvent(result);
			DispatchEvent("EVT_FACTION_FACTION_WAS_EDITED", evt);
		}
	}
	public class FactionEditEvent : IEventData
	{
		public Com.NordeVo.Calls.Dto.Faction MyFaction;

		public FactionEditEvent()
		{
		}

		/// <summary>
		/// Reads edit_faction.my_faction, so edit_faction must be non-null. OnCallActionResult
		/// checks this before constructing it.
		/// </summary>
		public FactionEditEvent(CallActionOut callAction)
		{
			MyFaction = callAction.edit_faction.my_faction;
		}
	}
}
