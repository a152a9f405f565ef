/*
 * Command that edits an existing faction, passing the whole event to the edit handler after
 * reporting Start.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Error;
using Com.NordeVo.Localization;

namespace Faction{
  public class CmdFactionEditFaction : CmdFactionGeneric {
	  public CmdFactionEditFaction(IFactionsManager i_factionManager, ICallsMaker callsMaker, ICoroutiner coroutiner, ILocalizer localizer) : base (FactionActionType.EDIT_FACTION, i_factionManager, localizer, new CallHandlerEditFaction(callsMaker, coroutiner), true, new string[]{"EVT_FACTION_FACTION_WAS_EDITED"}) {
		  
		}
	  
	  protected override void ManagedHandleEvent(FactionEvent factionEvent) {
		  // A Tag is required here, the reverse of the create check, and both commands use the
		  // same edit handler type.
		  if (string.IsNullOrEmpty(factionEvent.Tag)) {
			  launchCallback(FactionActionCallbackType.Error, null, null, ErrorsUtils.GetError(ErrorsUtils.GENERIC));
			  return;
		  }
		  
		  launchCallback(FactionActionCallbackType.Start);
		  
		  ((CallHandlerEditFaction)callHandler).BuildCall(factionEvent);
	  }
  }
}
