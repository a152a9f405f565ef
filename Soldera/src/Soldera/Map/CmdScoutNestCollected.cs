/*
 * On a MapEvent, advances COUNT_SCOUT_NEST quests and then announces the nest scouting through the
 * map manager. Null or other data types are ignored.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using Quests;

namespace SOLDERA.Map
{
	public class CmdScoutNestCollected : BasicController
	{
		public CmdScoutNestCollected(IMapLogicManager  mapManager, IQuestsLogicManager questsManager)
		{
			_mapManager = mapManager;
			_questsManager = questsManager;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			if (data == null)
			{
				return;
			}

			if (!(data is MapEvent))
			{
				return;
			}

			QuestsLogicManager questsManager = (QuestsLogicManager)_questsManager;
			questsManager.UpdateQuests(QuestType.COUNT_SCOUT_NEST);

			// This runs after the quest update, so listeners on the map manager see quest counts
			// that are already up to date.
			_mapManager.DispatchEvent("EVT_ENEMY_DID_SCOUT_NEST");
		}

	    public override void Dispose()
	    {
	        _questsManager = null;
	        base.Dispose();
	    }


	    private IQuestsLogicManager _questsManager;
	    private IMapLogicManager _mapManager;
	}
}
