/*
 * Callbacks for a faction server call, each tagged with its FactionActionType: start, error
 * carrying a CallError, or success carrying event data and an event type string.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace Faction
{
	public interface IFactionActionHandler
	{
		void OnFactionActionServerCallStart(FactionActionType actionType);
		void OnFactionActionError(FactionActionType actionType, CallError error);
		void OnFactionActionSuccess(FactionActionType actionType, IEventData data, string successEventType);
	}
}
