/*
 * Command that answers a faction application. It reports Start through launchCallback and then
 * hands the whole event to an answer-application call handler created for this command.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;
using Com.NordeVo.Localization;

namespace Faction{
	public class CmdAnswerToFactionApplication : CmdFactionGeneric {
		public CmdAnswerToFactionApplication(IFactionsManager i_factionManager, ICallsMaker callsMaker, ICoroutiner coroutiner, ILocalizer localizer) : base (FactionActionType.ANSWER_TO_FACTION_APPLICATION, i_factionManager, localizer, new CallHandlerAnswerToFactionApplication(callsMaker, coroutiner), true, new string[]{"EVT_FACTION_APPLICATION_WAS_ANSWERED"}) {
			
		  }
		
		protected override void ManagedHandleEvent(FactionEvent factionEvent) {
			
			launchCallback(FactionActionCallbackType.Start);
			
			((CallHandlerAnswerToFactionApplication)callHandler).BuildCall(factionEvent);
		}
	}
}
