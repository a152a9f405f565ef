/*
 * Event name strings, dispatched by the input handlers and listened for by other code; each value
 * equals its field name.
 */
namespace SOLDERA.Map.Input
{
	public class MapInputEvents
	{
		public static readonly string EVENT_MapPress			= "EVENT_MapPress"; //First touch
		public static readonly string EVENT_MapRelease			= "EVENT_MapRelease"; //All touch (fingers) up
		public static readonly string EVENT_MapDrag				= "EVENT_MapDrag";
		public static readonly string EVENT_MapTouch			= "EVENT_MapTouch";
		public static readonly string EVENT_MapBeginDrag		= "EVENT_MapBeginDrag";
		public static readonly string EVENT_MapEndDrag			= "EVENT_MapEndDrag";
		public static readonly string EVENT_MapBeginZoom		= "EVENT_MapBeginZoom";
		public static readonly string EVENT_MapEndZoom			= "EVENT_MapEndZoom";
		
		//===== Generic Drop-down Return WorldPos Events =====
		public static readonly string EVENT_MapTouchGeneric		= "EVENT_MapTouchGeneric";
	}
}
