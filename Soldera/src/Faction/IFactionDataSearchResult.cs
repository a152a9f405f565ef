/*
 * One faction as a search hit: list fields with only a member count rather than the members, plus
 * whether the user belongs to it or matches it by territories.
 */
using Com.NordeVo.Core.Event;
using System;

namespace Faction
{
	public interface IFactionDataSearchResult : IDisposable, IEventDispatcher
	{

		int BlazonId { get; }

		string FactionTag { get; }

    	int PrestigePoints { get; }

		string OriginCode { get; }

		int MembersCount { get; }

		FactionRecruitmentType RecruitmentType { get; }

		int MaxMembersCount { get; }

		string FactionName { get; }

		bool DoIBelongToThisFaction { get; }

		bool DoMyTerritoriesMatchThisFaction { get; }
	}
}
