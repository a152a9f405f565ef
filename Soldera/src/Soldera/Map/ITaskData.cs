/*
 * Task data: id, type, rewards, duration in seconds, dangerosity index, army, instant and timed
 * flags, and influence points.
 */
using Troops;
using Shop;

namespace SOLDERA.Map
{
	public interface ITaskData
	{
		string TaskId { get; }
		TaskType TaskType { get; }
		Transaction TaskRewards { get; }
		int TaskDurationSeconds { get; }
		int TaskDangerosityIndex { get; }
		ITroopArmy TaskArmy { get; }

		bool IsInstantTask { get; }
		bool IsTimedTask { get; }

		int InfluencePoints { get; }
	}
}
