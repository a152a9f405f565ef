/*
 * Read-only view of one faction: identity, prestige, rank, progression and recruitment, plus its
 * members. Members can be reached by enumerator, by index alongside MembersCount, or by user id.
 * Me and the membership flags place the current user within it.
 */
using System;
using Com.NordeVo.Core.Event;

using System.Collections.Generic;

namespace Faction
{
	public interface IFactionDataProvider : IDisposable, IEventDispatcher
	{
		int BlazonId { get; }

    	string FactionTag {get;}

		int PrestigePoints { get; }

		string OriginCode { get; }

		IEnumerator<IFactionUserDataProvider> GetMembers();

		int MembersCount { get; }

		IFactionUserDataProvider GetMemberAt(int index);

		IFactionUserDataProvider GetMember(string userId);

		FactionRecruitmentType RecruitmentType { get; }

		int MaxMembersCount { get; }

		int FactionProgression { get; }

		int FactionRank { get; }

		string FactionName { get; }

		string FactionDesc { get; }

		IFactionUserDataProvider Me { get; }

		bool DoIBelongToThisFaction { get; }

    	bool AmITheLastOne {get;}

    	bool ContainsMoreThanOneUser {get;}

    	bool BelongsToFaction(string userId);
	}
}
