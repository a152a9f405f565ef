/*
 * Fetches the country and region leaderboards around the user's position and exposes one of them
 * at a time. The request uses the territory containing the last known location, or -1 when that is
 * unknown. A successful answer replaces whichever of the two leaderboards it contains, switches
 * the current view back to Country and stores both area names. Setting CurrentType swaps the base
 * Leaderboard between the two, and the ranking getters read from it.
 */
using System.Collections.Generic;
using SOLDERA.Map;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Com.NordeVo.Utility;
using Com.NordeVo.Dates;
using UnityEngine;

namespace Leaderboard.LocalLeaderboard
{
	/// <summary>
	/// Event names passed to the base class as the refresh success and error events.
	/// </summary>
	internal class LocalLeaderboardEvent : IEventData
	{
		public const string EVT_LOCAL_LEADERBOARD_DATA_REFRESHED						= "EVT_LOCAL_LEADERBOARD_DATA_REFRESHED";
		public const string EVT_LOCAL_LEADERBOARD_DATA_REFRESH_ERROR					= "EVT_LOCAL_LEADERBOARD_DATA_REFRESH_ERROR";
	}

	public class LocalLeaderboardManager : GenericLeaderboardManager, ILocalLeaderboardManager, ILocalLeaderboardProvider
	{
		public enum LeaderboardType
		{
			Country,
			Region
		}

		LeaderboardType										_currentType;
		public LeaderboardType CurrentType
		{
			get
			{
				return _currentType;
			}
			// Assigns whichever leaderboard is stored, even a null one that has not loaded yet,
			// and then the ranking getters return null.
			set
			{
				_currentType = value;
				if(LeaderboardType.Country == _currentType)
				{
					Leaderboard = CountryLeaderboard;
				}
				else
				{
					Leaderboard = RegionLeaderboard;
				}
			}
		}

		public long RegionTerritoryId
		{
			get
			{
				// Returns -1 when there is no known position or no territory is found at it.
				if (_locationProvider.LastKnownPosition != null)
				{
					ITerritory territory = _territoriesProvider.GetTerritory(_locationProvider.LastKnownPosition);
					if (territory != null)
					{
						return territory.TerritoryId;
					}
				}
				return -1;
			}
		}

		public string CurrentName
		{
			get
			{
				return LeaderboardType.Country == CurrentType ? CountryName : RegionName; 
			}
		}
		public string CountryName
		{
			get; private set;
		}
		public string RegionName
		{
			get; private set;
		}

		public LeaderboardInfo CountryLeaderboard;
		public LeaderboardInfo RegionLeaderboard;
	
		protected override void init()
		{
			this.successEvent				= LocalLeaderboardEvent.EVT_LOCAL_LEADERBOARD_DATA_REFRESHED;
			this.errorEvent					= LocalLeaderboardEvent.EVT_LOCAL_LEADERBOARD_DATA_REFRESH_ERROR;
			this.callActionGetter			= internalGetter;
			// Reports ready at once, because no provider data is needed before the first request.
			LeaderboardIsReady();
		}

		/// <summary>
		/// Called through callActionGetter on each request, so the region follows the latest known
		/// position.
		/// </summary>
		Com.NordeVo.Calls.Dto.CallActionIn internalGetter()
		{
			return CallActionsUtility.Instance.BuildGetLeaderboardLocal(RegionTerritoryId);
		}

		protected override bool IsValidAnswer (CallActionOut result)
		{
			return (result.get_leaderboard_local != null);
		}

		protected override void CallActionError (CallActionOut result)
		{
			Debug.Log("LocalLeaderboardManager ERROR");
		}
		
		protected override void CallActionSuccess(CallActionOut result)
		{
			// A part missing from the answer leaves the previous leaderboard for that area in
			// place.
			if (result.get_leaderboard_local.leaderboard_country != null)
			{
				CountryLeaderboard = new LeaderboardLocalInfo(
					result.get_leaderboard_local.leaderboard_country.user_id,
					result.get_leaderboard_local.leaderboard_country.user_rank,
					result.get_leaderboard_local.leaderboard_country.top_users,
					result.get_leaderboard_local.leaderboard_country.neighbor_users,
					dateProvider);
			}
				

			if (result.get_leaderboard_local.leaderboard_region != null)
			{
				RegionLeaderboard = new LeaderboardLocalInfo(
					result.get_leaderboard_local.leaderboard_region.user_id,
					result.get_leaderboard_local.leaderboard_region.user_rank,
					result.get_leaderboard_local.leaderboard_region.top_users,
					result.get_leaderboard_local.leaderboard_region.neighbor_users,
					dateProvider);
			}

			// Each successful refresh resets the view to Country, even if Region was selected
			// before.
			CurrentType = LeaderboardType.Country;

			CountryName = result.get_leaderboard_local.name_country;
			RegionName = result.get_leaderboard_local.name_region;
		}

		public List<LeaderboardUser> GetTopRanking()
		{
			if (Leaderboard == null)
				return null;
			else
				return Leaderboard.topUsers;
		}
		public List<LeaderboardUser> GetNeighborRanking()
		{
			if (Leaderboard == null)
				return null;
			else
				return Leaderboard.neighborUsers;
		}

		/// <summary>
		/// These explicit interface members forward to the base class implementations.
		/// </summary>
		void ILocalLeaderboardManager.Invalidate()
		{
			Invalidate();
		}

		void ILocalLeaderboardProvider.RefreshData()
		{
			RefreshData();
		}

		bool ILocalLeaderboardProvider.IsInvalid
		{
			get
			{
				return IsInvalid;
			}
		}
	}
}
