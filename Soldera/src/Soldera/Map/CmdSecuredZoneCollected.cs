/*
 * Advances COUNT_SECURED_ZONE quests for every event received. Unlike the scout controllers, the
 * data is not checked, so null or any type still counts.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using Quests;

namespace SOLDERA.Map
{
	public class CmdSecuredZoneCollected : BasicController
	{
		public CmdSecuredZoneCollected(IMapLogicManager mapManager, IQuestsLogicManager questsManager)
		{
			_questsManager = questsManager;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
	        // The interface is cast to the concrete manager class; a different implementing type
	        // makes this throw InvalidCastException.
	        QuestsLogicManager questsManager = (QuestsLogicManager)_questsManager;
			questsManager.UpdateQuests(QuestType.COUNT_SECURED_ZONE);
		}

	    public override void Dispose()
	    {
	        _questsManager = null;
	        base.Dispose();
	    }


	    private IQuestsLogicManager _questsManager;
	}
}
