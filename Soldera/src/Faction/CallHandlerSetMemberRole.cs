/*
 * Sets the faction role of the member userId. The role is converted to its DTO form when the
 * request is built. A reply with set_faction_member_role dispatches
 * EVT_FACTION_MEMBER_ROLE_WAS_SET with no data. Error callbacks dispatch EVT_ERROR.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Coroutine;

namespace Faction
{
	internal class CallHandlerSetMemberRole : CallHandlerBase, ICallActionHandler
	{
		private string userId;

		/// <summary>
		/// Kept in its non-DTO form and converted in buildCall.
		/// </summary>
		private FactionUserRole role;

		public CallHandlerSetMemberRole(ICallsMaker i_callsMaker, ICoroutiner i_coroutiner)
		{
			init(i_callsMaker, i_coroutiner);
		}

		public void BuildCall(string userId, FactionUserRole role)
		{
			this.userId = userId;
			this.role = role;
			buildCall();
		}

		protected override void buildCall()
		{
			abortRepeatCall();
			if (caIn != null)
			{
				// While a role change is pending, a new request is not sent, though userId and
				// role are overwritten.
				return;
			}
			caIn = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildSetMemberRole(userId, FactionUserRoleUtility.ToDto(role)), this);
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
			if (result.set_faction_member_role == null)
			{
				OnCallActionError(result);
			}
			else
			{
				// No event data is attached, so listeners must already know which member changed.
				DispatchEvent("EVT_FACTION_MEMBER_ROLE_WAS_SET");
			}
		}
	}
}
