/*
 * When handling an event, clears the sent achievement ids of the daily and survival quest lists,
 * then tells the front dispatcher that the user backup changed.
 */
using Com.NordeVo.Core.Event;
using Quests;

namespace Shop
{
	/// <summary>
	/// Forgets the achievements recorded as sent in both quest lists, so they are sent again, and
	/// asks for a backup.
	/// </summary>
	public class CmdAchievementsReset : Com.NordeVo.Core.Controller.BasicController
	{
		private QuestsLogicManager _questsLogicManager;
		private IEventDispatcher _frontDispatcher;
		private string _evtSetUserBackupChanged;

		public CmdAchievementsReset(QuestsLogicManager questsLogicManager, IEventDispatcher frontDispatcher, string setUserBackupChangedEvent) {
			_questsLogicManager = questsLogicManager;
			_frontDispatcher = frontDispatcher;
			_evtSetUserBackupChanged = setUserBackupChangedEvent;
		}

		/// <summary>
		/// eventType and data are ignored, so any event routed here clears both lists.
		/// </summary>
		public override void HandleEvent(string eventType, IEventData data) {
			// A list that is not a QuestsListLogicManager is left as it is, yet the backup event
			// is still dispatched.
			QuestsListLogicManager daily = _questsLogicManager.DailyQuests as QuestsListLogicManager;
			QuestsListLogicManager survival = _questsLogicManager.SurvivalQuests as QuestsListLogicManager;
			if(daily != null) { daily.ClearSentAchievementIds(); }
			if(survival != null) { survival.ClearSentAchievementIds(); }
			_frontDispatcher.DispatchEvent(_evtSetUserBackupChanged);
		}

		public override void Dispose() {
			_questsLogicManager = null;
			_frontDispatcher = null;
			base.Dispose();
		}
	}
}
