/*
 * World leaderboard version of the generic manager. init sets the world refresh event names and
 * call builder, then reports ready at once, without waiting for data. An answer is valid when it
 * has a get_leaderboard_world section. The getters return null, or -1 for territories, until a
 * snapshot exists. The explicit interface members forward to the base methods.
 */
using System.Collections.Generic;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using SOLDERA.Map;
using SOLDERA.Map.Location;
using UnityEngine;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;

namespace Leaderboard.WorldLeaderboard
{
	public class WorldLeaderboardManager : GenericLeaderboardManager, IWorldLeaderboardManager, IWorldLeaderboardProvider
	{
		public const int ErrorTerritoryCount = -1;
		
		protected override void init()
		{
			successEvent = WorldLeaderboardEvent.EVT_WORLD_LEADERBOARD_DATA_REFRESHED;
			errorEvent = WorldLeaderboardEvent.EVT_WORLD_LEADERBOARD_DATA_REFRESH_ERROR;

			callActionGetter = CallActionsUtility.Instance.BuildGetLeaderboardWorld;
			LeaderboardIsReady();
		}


		protected override bool IsValidAnswer (CallActionOut result)
		{
			return result.get_leaderboard_world != null;
		}

		protected override void CallActionError (CallActionOut result)
		{
		}

		protected override void CallActionSuccess (CallActionOut result)
		{
			// If the section has no leaderboard, the previous snapshot is kept.
			if (result.get_leaderboard_world.leaderboard!=null)
			{
				Leaderboard = new LeaderboardWorldInfo (result.get_leaderboard_world, dateProvider);
			}
		}

		public List<LeaderboardUser> GetTopRanking ()
		{
			if (Leaderboard == null)
			{
				return null;
			}
			return Leaderboard.topUsers;
		}
		
		public List<LeaderboardUser> GetNeighborRanking ()
		{
			if (Leaderboard == null)
			{
				return null;
			}
			return Leaderboard.neighborUsers;
		}

		public LeaderboardUser Me
		{
			get{ return (Leaderboard == null) ? null : Leaderboard.Me;}
		}

		public int MyTerritoryCount {
			get {
				// -1 is the same value as ErrorTerritoryCount.
				return (Leaderboard == null) ? -1 : Leaderboard.MyTerritoryCount;
			}
		}

		void IWorldLeaderboardManager.Invalidate ()
		{
			Invalidate();
		}
		
		void IWorldLeaderboardProvider.RefreshData ()
		{
			RefreshData ();
		}
		
		bool IWorldLeaderboardProvider.IsInvalid
		{
			get{ return IsInvalid;}
		}
		
	}
}
