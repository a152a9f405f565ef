/*
 * Handles add-points events. It adds positive amounts from a PlayingDayEvent to the running day's
 * total, then reports that total to the daily influence-point quest.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Quests;

namespace Influence
{
	public class CmdInfluenceAddPoints : BasicController
	{
		private IPlayingDayManager _influenceManager;
		private IQuestsLogicManager _questsManager;
		
		public CmdInfluenceAddPoints(IPlayingDayManager influenceManager, IQuestsLogicManager questsManager)
		{
			_influenceManager = influenceManager;
			_questsManager = questsManager;
		}
		public override void HandleEvent(string eventType, IEventData data)
		{
			if(null == data){ return; }
			if(!(data is PlayingDayEvent)){ return; }
			PlayingDayEvent infEvent = (PlayingDayEvent)data;
			int pointsToAdd = infEvent.InfluencePoints;
			
			//Update of points
			if(pointsToAdd > 0){
				_influenceManager.RunningDailyInfluencePoints += pointsToAdd;
			}

			// The cast requires the injected quests manager to be a QuestsLogicManager; any other
			// implementation throws InvalidCastException.
			QuestsLogicManager quests = (QuestsLogicManager)_questsManager;
			quests.UpdateQuests(QuestType.COUNT_IP_DAILY, _influenceManager.RunningDailyInfluencePoints);

		}
		public override void Dispose ()
		{
			_influenceManager = null;
			base.Dispose ();
		}
	}
}
