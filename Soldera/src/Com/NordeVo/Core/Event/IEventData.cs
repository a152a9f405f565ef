namespace Com.NordeVo.Core.Event
{
	/// <summary>
	/// Payload of an event. A marker: listeners cast it to the event class they expect.
	/// </summary>
	public interface IEventData
	{
	}
}
