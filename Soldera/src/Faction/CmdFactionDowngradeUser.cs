/*
 * Command that demotes a lieutenant to plain member through the set-role handler, reporting Start
 * before the call.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;
using Com.NordeVo.Localization;

namespace Faction{
	public class CmdFactionDowngradeUser : CmdFactionGeneric {
		public CmdFactionDowngradeUser(IFactionsManager i_factionManager, ICallsMaker callsMaker, ICoroutiner coroutiner, ILocalizer localizer) : base (FactionActionType.DOWNGRADE_FACTION_USER, i_factionManager, localizer, new CallHandlerSetMemberRole(callsMaker, coroutiner), true, new string[]{"EVT_FACTION_MEMBER_ROLE_WAS_SET"}) {
			
		  }
		
		protected override void ManagedHandleEvent(FactionEvent factionEvent) {
			// Only a LIEUTENANT can be downgraded. A missing user or any other role, including
			// MEMBER, gives GENERIC without starting a call.
			if (factionEvent.FactionUser == null || factionEvent.FactionUser.Role != FactionUserRole.LIEUTENANT) {
				launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(ErrorsUtils.GENERIC));
				return;
			}
			
			launchCallback(FactionActionCallbackType.Start);
			
			((CallHandlerSetMemberRole)callHandler).BuildCall(factionEvent.FactionUser.UserId, FactionUserRole.MEMBER);
		}
	}
}
