/*
 * Read side of the faction system: load state, lookup by tag and the user's own faction,
 * countries, and draft factions for creation or editing. It also offers search results and the
 * world leaderboard. Through the interfaces it extends, it carries the user's faction status and
 * the faction config.
 */
using Com.NordeVo.Core.Event;
using System;
using System.Collections.Generic;

namespace Faction
{
	public interface IFactionsProvider : IDisposable, IEventDispatcher, IUserInFactionStatusProvider, IFactionsConfigProvider
	{
		//==================================
		// FACTIONS DATA PROVIDER

		bool AreFactionsLoaded { get; }
		bool IsLoadingFactions { get; }

		IFaction GetFaction(string factionTag);
		IFaction MyFaction { get; }

		//=============================
		// COUNTRIES PROVIDER

		IEnumerator<Country> GetAllCountries();
		Country GetCountry(string i_countryCode);

		//===================
		// FACTION 

		bool IsReady { get; }

		//===================
		// EDITION

		IEditableFaction InitFactionToCreate();
		IEditableFaction InitFactionToEdit();

		//===================
		// SEARCH

		IEnumerator<IFactionSearchResult> GetSearchResults();
		/// <summary>
		/// Index access pairs with SearchResultsCount; the string overload looks a hit up by
		/// faction tag.
		/// </summary>
		int SearchResultsCount { get; }
		IFactionSearchResult GetSearchResult(int index);
		IFactionSearchResult GetSearchResult(string factionTag);

		// ===================
		// LEADERBOARD

		IEnumerator<SOLDERA.Map.IFactionOnSector> GetFactionWorldLeaderboard();
		int ElapedTimeSinceLastLeaderboardRefresh { get; }
	}
}
