/*
 * Permission checks for a faction role: flags for editing, answering applications, launching and
 * contributing to fights, inviting and chat. The upgrade, downgrade and exclude checks take either
 * a role or a member.
 */
namespace Faction
{
	public interface IFactionUserRights
	{
		bool CanEditFaction { get; }

		bool CanAnswerApplication { get; }

		bool CanUpgrade(FactionUserRole roleToUpgrade);
		bool CanDowngrade(FactionUserRole roleToDowngrade);
		bool CanExclude(FactionUserRole roleToExclude);

		bool CanUpgrade(IFactionUserDataProvider userToUpgrade);
		bool CanDowngrade(IFactionUserDataProvider userToDowngrade);
		bool CanExclude(IFactionUserDataProvider userToExclude);

		bool CanLaunchFight { get; }

		bool CanInvite { get; }

		bool CanContributeFight { get; }

		bool CanChat { get; }
	}
}
