/*
 * Event type names for the quest feature, each string equal to its constant's name; QuestEvent, an
 * IEventData, holds the list, countdown, progression and completion names, and
 * QuestEventToController inherits them and adds names aimed at controllers, such as starting the
 * daily countdown and setting up quest assets.
 */
using Com.NordeVo.Core.Event;

namespace Quests
{
	public class QuestEvent : IEventData
	{
		public const string EVT_QUESTS_LIST_COUNTDOWN_ENDED = "EVT_QUESTS_LIST_COUNTDOWN_ENDED";
        public const string EVT_QUESTS_LIST_COUNTDOWN_TICK = "EVT_QUESTS_LIST_COUNTDOWN_TICK";
        public const string EVT_QUESTS_LIST_CHANGED = "EVT_QUESTS_LIST_CHANGED";
        public const string EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED = "EVT_QUESTS_LIST_COLLECTABLE_COUNT_CHANGED";
		public const string EVT_QUEST_PROGRESSION_CHANGED = "EVT_QUEST_PROGRESSION_CHANGED";
        public const string EVT_QUEST_COMPLETED = "EVT_QUEST_COMPLETED";

		public QuestEvent()
			: base()
		{
		}
	}

	
	public class QuestEventToController : QuestEvent
	{
		public const string EVT_QUESTS_CTRL_LOREM_IPSUM = "EVT_QUESTS_CTRL_LOREM_IPSUM";
        public const string EVT_QUESTS_DAILY_COUNTDOWN_STARTED = "EVT_QUESTS_DAILY_COUNTDOWN_STARTED";
        public const string EVT_QUESTS_INITIALIZE_ASSETS = "EVT_QUESTS_INITIALIZE_ASSETS";

		public QuestEventToController()
			: base()
		{
		}
	}
}
