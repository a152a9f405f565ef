/*
 * Async command that only forwards fixed constructor arguments to its base class.
 */
using Com.NordeVo.Core.Controller;

namespace Leaderboard.Grade
{
	public class CmdGradeSynchronize : BasicCommandAsync
	{
		IGradeManager gradeManager;

		public CmdGradeSynchronize(IGradeManager i_gradeManager) : base(3, 1d)
		{
		}
	}
}
