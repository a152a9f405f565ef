/*
 * Defines the event names sent when a map sprite is added or removed.
 */
namespace SOLDERA.Map.Sprite
{
	public class MapSpriteEvents
	{
		public static readonly string EVENT_SpriteWasAdded 		= "EVENT_SpriteWasAdded";
		public static readonly string EVENT_SpriteWasRemoved 	= "EVENT_SpriteWasRemoved";
	}
}
