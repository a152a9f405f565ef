/*
 * Advances COUNT_SCOUT quests each time a MapEvent arrives. Null or other data types are ignored.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using Quests;

namespace SOLDERA.Map
{
	public class CmdScoutCollected : BasicController
	{
		public CmdScoutCollected(IMapLogicManager  mapManager, IQuestsLogicManager questsManager)
		{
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

	        // The quests manager must be a QuestsLogicManager instance; with any other type the
	        // cast throws InvalidCastException before quests are updated.
	        QuestsLogicManager questsManager = (QuestsLogicManager)_questsManager;
			questsManager.UpdateQuests(QuestType.COUNT_SCOUT);
		}

	    public override void Dispose()
	    {
	        _questsManager = null;
	        base.Dispose();
	    }


	    private IQuestsLogicManager _questsManager;
	}
}
