/*
 * Controller that reads the current user's grade from the grade manager and passes it to the
 * quests logic as an UPGRADE_GRADE update. It does nothing when no grade is returned.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Quests;

namespace Leaderboard.Grade
{
	public class CmdGradeChanged : BasicController
	{
		IGradeManager _gradeManager;
		IQuestsProvider _questsManager;

		public CmdGradeChanged(IGradeManager gradeManager, IQuestsProvider questsManager)
		{
			_gradeManager = gradeManager;
			_questsManager = questsManager;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			IGrade grade = ((IGradeProvider)_gradeManager).GetCurrentUserGradeData();
			if (grade == null)
			{
				return;
			}
			// Both casts throw if the injected objects are not a grade provider and a
			// QuestsLogicManager.
			QuestsLogicManager questsLogicManager = (QuestsLogicManager)_questsManager;
			questsLogicManager.UpdateQuests(QuestType.UPGRADE_GRADE, grade);
		}

		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
