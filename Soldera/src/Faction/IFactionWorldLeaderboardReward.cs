/*
 * Reward for one leaderboard rank, with separate top-ten and other amounts.
 */
namespace Faction
{
	public interface IFactionWorldLeaderboardReward
	{
		int RankIndex { get; }

		int TopTenRewardSC { get; }

		int OthersRewardSC { get; }
	}
}
