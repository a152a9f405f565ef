/*
 * Game-wide settings with a readiness flag: feature switches, legal and store URLs, countries,
 * analytics call pacing and cache size, and post-task text keys. It also holds the leaderboard id,
 * tile and call servers, map and event refresh periods, inactivity thresholds, chat limits and the
 * leaderboard access override.
 */
using Com.NordeVo.Core.Event;
using System;
using System.Collections.Generic;

namespace GameSettings
{
	public interface IGameSettingsProvider : IDisposable, IEventDispatcher
	{
		bool IsReady { get; }

		bool IsConsoleOn { get; }

		/// <summary>
		/// Held as a TimeSpan, not a DateTime, so it carries no calendar date.
		/// </summary>
		TimeSpan DailyInfluenceEndTime { get; }

		string EulaUrl { get; }

		string StoreUrl { get; }

		IEnumerator<Country> GetCountries();

		bool IsInventorySynchronizationOn { get; }

		bool IsSOLDERAAnalyticsSystemOn { get; }
		//client functions
		int MinDelaySecondsBetweenTwoCallsAnalyltics { get; }
		int MaxDelaySecondsBetweenTwoCallsAnalyltics { get; }
		int DelaySecondsToRetryAnalyticsCalls { get; }
		int MaxCachedAnalyticsEventsCount { get; }

		// Read Post Task
		int RTAVictoryMinFirstTime { get; }
		int RTAVictoryMinOnLater { get; }
		string RTABasicTextKey { get; }
		/// <summary>
		/// A method, unlike RTABasicTextKey, so successive calls may give different keys.
		/// </summary>
		string GetRTARandomTextKey();

		//RANKING
		string GetLeaderboardId { get; }

		// Tiles
		int TilesVersion { get; }
		string TilesMainServer { get; }
		string TilesGeneratorServer { get; }

		//EVENTS
		string EventsWebViewUrl { get; }

		//CALLS
		bool IsCallSigningOn { get; }
		string ServerCallsUrl { get; }

		//MAP
		int PlayersOnMapRefreshRateSeconds { get; }
		int FactionPlayersOnMapRefreshRateSeconds { get; }

		int PlayersOnMapRefreshOnErrorRateSeconds { get; }
		int FactionPlayersOnMapRefreshOnErrorRateSeconds { get; }

		int PlayersOnMapRefreshMinimalDistance { get; }

		/// <summary>
		/// A threshold of the same name also sits on IFactionsConfigProvider.
		/// </summary>
		int FactionMembersSecondsBeforeInactivity { get; }
		int PlayersOnMapSecondsBeforeInactivity { get; }

		//Events
		int DelaySecondsBetweenTwoCallsGetEvents { get; }
		int DelaySecondsBetweenTwoCallsGetEventsWhenError { get; }

		//CHAT
		int ChatBanishmentDurationHours { get; }

		bool DontShowEventButtonWithoutEvent { get; }

		int ForcedMinTerritoriesToAccessLeaderboardOnSector { get; }

		int LocalChatMaxNormalMessagesCount { get; }
	}
}
