/*
 * Sector leader reward modifiers. Scout duration, troop sending duration, scout reward and fight
 * reward each get a double coefficient and an integer percentage to display.
 */
namespace Faction
{
	public interface IFactionSectorLeaderReward
	{
		double ScoutDurationCoeff { get; }

		double SendTroopsDurationCoeff { get; }

		double ScoutRewardCoeff { get; }

		double FightRewardCoeff { get; }

		int ScoutDurationPercentageToDisplay { get; }

		int SendTroopsDurationPercentageToDisplay { get; }

		int ScoutRewardPercentageToDisplay { get; }

		int FightRewardPercentageToDisplay { get; }

	}
}
