/*
 * Command that creates a faction after checking the event locally. It then reports Start and sends
 * the event through the edit handler, the same handler type the edit command uses.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;
using Com.NordeVo.Localization;

namespace Faction{
  public class CmdFactionCreateFaction : CmdFactionGeneric {
	  public CmdFactionCreateFaction(IFactionsManager i_factionManager, ICallsMaker callsMaker, ICoroutiner coroutiner, ILocalizer localizer) : base (FactionActionType.CREATE_FACTION, i_factionManager, localizer, new CallHandlerEditFaction(callsMaker, coroutiner), true, new string[]{"EVT_FACTION_FACTION_WAS_EDITED"}) {
		  
		}
	  
	  protected override void ManagedHandleEvent(FactionEvent factionEvent) {
		  // Creation expects no Tag, so a non-empty Tag is rejected with GENERIC.
		  if (!string.IsNullOrEmpty(factionEvent.Tag)) {
			  launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(ErrorsUtils.GENERIC));
			  return;
		  }
		  
		  // Names of 2 to 15 characters pass. A 1-character name is also reported with the
		  // DESCRIPTION_TOO_LONG code.
		  if (factionEvent.Name.Length < 2 || factionEvent.Name.Length > 15) {
			  launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(ErrorsUtils.DESCRIPTION_TOO_LONG));
			  return;
		  }
		  
		  launchCallback(FactionActionCallbackType.Start);
		  
		  ((CallHandlerEditFaction)callHandler).BuildCall(factionEvent);
	  }
  }
}
