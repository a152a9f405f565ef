/*
 * Controller that invalidates the grade manager's data when it receives a non-null payload. Any
 * payload that is not a GradeEvent makes the cast throw.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;

namespace Leaderboard.Grade
{
	public class CmdGradeSet : BasicController
	{
		IGradeManager _gradeManager;

		public CmdGradeSet(IGradeManager gradeManager)
		{
			_gradeManager = gradeManager;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			if (data == null)
			{
				return;
			}
			GradeEvent evt = (GradeEvent)data;
			if (evt == null)
			{
				return;
			}
			_gradeManager.Invalidate();
		}

		public override void Dispose()
		{
			_gradeManager = null;
			base.Dispose();
		}
	}
}
