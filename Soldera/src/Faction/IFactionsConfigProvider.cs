/*
 * Faction settings grouped by screen: chat refresh timing and message cap, name and description
 * length bounds, and member inactivity threshold. It also covers sector refresh periods, rights
 * per role, blazon edit price, the leaderboard access threshold with rank rewards, and the sector
 * leader reward.
 */
using Com.NordeVo.Core.Event;
using System;
using System.Collections.Generic;

namespace Faction
{
	public interface IFactionsConfigProvider : IDisposable, IEventDispatcher
	{
		//=======================
		// POPUP / CHAT 

		float ChatRefreshRateSecondsNormal { get; }
		/// <summary>
		/// Chat refresh rates are float seconds, while the other timings here are whole-second
		/// ints.
		/// </summary>
		float ChatRefreshRateSecondsFast { get; }
		int ChatMaxNormalMessagesCount { get; }

		//=======================
		// INTERFACE FEEDBACK
		int FactionNameMinCharacter { get; }
		int FactionNameMaxCharacter { get; }

		int FactionDescMinCharacter { get; }
		int FactionDescMaxCharacter { get; }

		//======================
		// USER ROLES - ACTIVITY
		int FactionMembersSecondsBeforeInactivity { get; }

		//======================
		// SECTORS
		int SectorsOfMyFactionRefreshRateSecs { get; }
		int SectorsOnMapRefreshRateErrorSecs { get; }
		int SectorsOfMyFactionRefreshRateErrorSecs { get; }

		//===========================
		// CROSS PLAYER RIGHTS RULES
		IFactionUserRights GetFactionUserRights(FactionUserRole userRole);

		//========================
		// FACTION EDITION
		Shop.Transaction FactionBlazonEditionPrice { get; }

		//========================
		// FACTION_LEADERBOARD

		int FactionMinTerritoriesToAccessLeaderboard { get; }
		/// <summary>
		/// A forward-only reward sequence; call MoveNext before reading the first Current.
		/// </summary>
		IEnumerator<IFactionWorldLeaderboardReward> GetFactionWorldLeaderboardRewards();

		//========================
		// FACTION_REWARD
		IFactionSectorLeaderReward FactionSectorLeaderReward { get; }
	}
}
