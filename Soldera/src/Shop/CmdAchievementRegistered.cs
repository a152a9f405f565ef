/*
 * Handles a controller event carrying an AchievementsEvent. The event's identifier is added to the
 * sent ids of both the daily and the survival quest lists, and then the front dispatcher is told
 * that the user backup changed.
 */
using Achievements;
using Com.NordeVo.Core.Event;
using Quests;

namespace Shop
{
	/// <summary>
	/// Records an achievement Play has registered as sent in both quest lists, so it is not sent
	/// again, and asks for a backup.
	/// </summary>
	public class CmdAchievementRegistered : Com.NordeVo.Core.Controller.BasicController
	{
		private QuestsLogicManager _questsLogicManager;
		private IEventDispatcher _frontDispatcher;
		private string _evtSetUserBackupChanged;

		public CmdAchievementRegistered(AchievementsManager achievementsManager, QuestsLogicManager questsLogicManager, IEventDispatcher frontDispatcher, string setUserBackupChangedEvent) {
			_questsLogicManager = questsLogicManager;
			_frontDispatcher = frontDispatcher;
			_evtSetUserBackupChanged = setUserBackupChangedEvent;
		}

		public override void HandleEvent(string eventType, IEventData data) {
			AchievementsEvent achievementsEvent = data as AchievementsEvent;
			// Any other payload, or one with no identifier, is ignored, and no backup is asked
			// for.
			if(achievementsEvent == null || achievementsEvent.Identifier == null) { return; }
			// A list that is not a QuestsListLogicManager is skipped, but the backup event is
			// still dispatched even if neither list took the id.
			QuestsListLogicManager daily = _questsLogicManager.DailyQuests as QuestsListLogicManager;
			QuestsListLogicManager survival = _questsLogicManager.SurvivalQuests as QuestsListLogicManager;
			if(daily != null) { daily.AddSentAchievementId(achievementsEvent.Identifier); }
			if(survival != null) { survival.AddSentAchievementId(achievementsEvent.Identifier); }
			_frontDispatcher.DispatchEvent(_evtSetUserBackupChanged);
		}

		public override void Dispose() {
			_questsLogicManager = null;
			_frontDispatcher = null;
			base.Dispose();
		}
	}
}
