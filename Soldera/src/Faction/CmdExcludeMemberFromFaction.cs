/*
 * Command that excludes a member. It needs an event with a UserId and passes only that id to the
 * exclude handler; otherwise it reports GENERIC through the error callback.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;
using Com.NordeVo.Localization;

namespace Faction{
	public class CmdExcludeMemberFromFaction : CmdFactionGeneric {
		public CmdExcludeMemberFromFaction(IFactionsManager i_factionManager, ICallsMaker callsMaker, ICoroutiner coroutiner, ILocalizer localizer) : base (FactionActionType.EXCLUDE_MEMBER, i_factionManager, localizer, new CallHandlerExcludeFromFaction(callsMaker, coroutiner), true, new string[]{"EVT_FACTION_DID_EXCLUDE_MEMBER"}) {
			
		  }
		
		protected override void ManagedHandleEvent(FactionEvent data) {
			// Checked before any call is built. No Start callback is launched on either path here.
			if (data == null || data.UserId == null){
				launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(ErrorsUtils.GENERIC));
				return;
			}
			((CallHandlerExcludeFromFaction)callHandler).BuildCall(data.UserId);
		}
	}
}
