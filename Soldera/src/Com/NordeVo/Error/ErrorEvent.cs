/*
 * Event payload that carries one CallError to event listeners.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Error{
	
	public class ErrorEvent : IEventData {
		public CallError Error;
	}
}
