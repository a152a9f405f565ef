/*
 * On any event it handles, copies the time left until the end of the playing day, as reported by
 * the injected IPlayingDayProvider, into the quests logic manager's daily countdown for the next
 * quests list; the event type and payload are ignored.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Influence;
using Quests;

namespace Shop
{
    public class CmdQuestsDailyCountdown : BasicController
    {
        //------------------------------------------ CONSTRUCTOR
        public CmdQuestsDailyCountdown(IQuestsLogicManager questsLogicManager, IPlayingDayProvider influenceProvider)
        {
            _questsLogicManager = questsLogicManager;
            _influenceProvider = influenceProvider;
        }

        //------------------------------------------ INHERITANCE


		//abstract override


		override public void HandleEvent(string eventType, IEventData data)
		{
            // The cast throws InvalidCastException if the manager given to the constructor is not
            // a QuestsLogicManager.
            QuestsLogicManager questsLogicManager = (QuestsLogicManager)_questsLogicManager;
            questsLogicManager.DailyQuestsCountdownNextQuestsList = _influenceProvider.CountdownToDayEnd;
        }
		
		//override

        public override void Dispose()
		{
            _questsLogicManager = null;
            _influenceProvider = null;
			base.Dispose() ;
		}

        //------------------------------------------ ATTRIBUT
        private IPlayingDayProvider _influenceProvider;
        private IQuestsLogicManager _questsLogicManager;
    }
}
