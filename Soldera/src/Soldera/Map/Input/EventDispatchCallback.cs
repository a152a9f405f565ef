/*
 * Callback that takes an event type string; IMapInputProvider.init receives one.
 */
namespace SOLDERA.Map.Input
{
	public delegate void EventDispatchCallback(string eventType);
}
