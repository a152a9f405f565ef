/*
 * Ignores the event type and data. On any event it syncs the HQ inventory with the current level
 * index and advances UPGRADE_PLAYER quests with the current level.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;

namespace Users {
	public class CmdUserLevelUp: BasicController {
		private IUserLevelManager _userLevelManager;
		private HQ.IHQInventoryManager _hqInventoryManager;
		private Quests.IQuestsLogicManager _questsManager;

		public CmdUserLevelUp(IUserLevelManager userLevelManager, HQ.IHQInventoryManager hqInventoryManager, Quests.IQuestsLogicManager questsManager) {
			
			_userLevelManager = userLevelManager;
			_hqInventoryManager = hqInventoryManager;
			_questsManager = questsManager;
		}
		
		
		public override void HandleEvent (string eventType, IEventData data) {
			// CurrentLevel must already be built when this runs.
			_hqInventoryManager.SetUserLevelIndex (_userLevelManager.CurrentLevel.LevelIndex);
			
			// The cast requires the injected quests manager to be a QuestsLogicManager; otherwise
			// it throws InvalidCastException.
			var logic = (Quests.QuestsLogicManager)_questsManager;
			logic.UpdateQuests (Quests.QuestType.UPGRADE_PLAYER, _userLevelManager.CurrentLevel);
		}
		
		public override void Dispose ()
		{
			_userLevelManager = null;
			_hqInventoryManager = null;
			
			base.Dispose ();
		}
	}
}
