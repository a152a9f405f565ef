/*
 * An achievements manager type that adds no members to IAchievementsProvider.
 */
namespace Achievements
{
	public interface IAchievementsManager : IAchievementsProvider
	{
	}
}
