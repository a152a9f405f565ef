using Com.NordeVo.Core.Event;

namespace Achievements
{
	/// <summary>
	/// Event payload naming one achievement; the senders reuse one instance.
	/// </summary>
	public class AchievementsEvent : IEventData
	{
		public string Identifier;
	}
}
