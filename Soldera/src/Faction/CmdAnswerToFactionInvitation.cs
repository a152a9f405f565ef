/*
 * Command that answers a faction invitation. It reports Start through launchCallback and then
 * hands the whole event to an answer-invitation call handler created for this command.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;
using Com.NordeVo.Localization;

namespace Faction{
	public class CmdAnswerToFactionInvitation : CmdFactionGeneric {
		public CmdAnswerToFactionInvitation(IFactionsManager i_factionManager, ICallsMaker callsMaker, ICoroutiner coroutiner, ILocalizer localizer) : base (FactionActionType.ANSWER_TO_FACTION_INVITATION, i_factionManager, localizer, new CallHandlerAnswerToFactionInvitation(callsMaker, coroutiner), true, new string[]{"EVT_FACTION_INVITATION_WAS_ANSWERED"}) {
			
		  }
		
		protected override void ManagedHandleEvent(FactionEvent factionEvent) {
			
			launchCallback(FactionActionCallbackType.Start);
			
			((CallHandlerAnswerToFactionInvitation)callHandler).BuildCall(factionEvent);
		}
	}
}
