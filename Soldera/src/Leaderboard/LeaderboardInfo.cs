/*
 * Holds one snapshot of a leaderboard: top users and neighbor users, converted from server DTOs
 * into LeaderboardUser objects taken from a pool, with Me pointing at the current user's entry.
 * Grade snapshots add a countdown to the cutoff date, world snapshots add the user's territory
 * count, and local snapshots add nothing. Neighbor ranks are recomputed around the current user's
 * rank. ResetAll and Dispose act on the pool that both lists draw from.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Soldera.Utils;

namespace Leaderboard
{
	public class LeaderboardGradeInfo : LeaderboardInfo
	{
		private long _cutoffDate;
		
		public LeaderboardGradeInfo (CAOGetLeaderboardGrade leaderboardGrade, IDateProvider dateProvider) : base(leaderboardGrade.leaderboard.user_id, leaderboardGrade.leaderboard.user_rank, leaderboardGrade.leaderboard.top_users, leaderboardGrade.leaderboard.neighbor_users, dateProvider)
		{
			// userCurrentRank is set only here; other snapshot types leave it at 0.
			userCurrentRank = leaderboardGrade.leaderboard.user_rank;
			_cutoffDate = leaderboardGrade.cut_off_date;
			
			gradeIndex = leaderboardGrade.grade_index;
		}
		
		
		
		public int gradeIndex { get; private set; }
		
		
		public long GetRemainingSeconds ()
		{
			// Both timestamps are in milliseconds, e.g. cutoff 1,000,000 and now 940,000 give 60
			// seconds; the result goes negative once the cutoff has passed.
			return (_cutoffDate - _dateProvider.SafeNowTimestampUTC) / 1000;
		}
		
		public TimeSpan GetRemainingTimeSpan ()
		{
			return DateUtils.GetSecondsToTimeSpan((int)GetRemainingSeconds());
		}
	}
	
	public class LeaderboardWorldInfo : LeaderboardInfo
	{
		public LeaderboardWorldInfo (CAOGetLeaderboardWorld leaderboardWorld, IDateProvider dateProvider) : base(leaderboardWorld.leaderboard.user_id, leaderboardWorld.leaderboard.user_rank, leaderboardWorld.leaderboard.top_users, leaderboardWorld.leaderboard.neighbor_users, dateProvider)
		{
			MyTerritoryCount = leaderboardWorld.leaderboard.user_territories_count;
		}
	}
	
	public class LeaderboardLocalInfo : LeaderboardInfo
	{
		public LeaderboardLocalInfo (string userId, int userRank, List<UserInfo> topUsers, List<UserInfo> neighborUsers, IDateProvider dateProvider) : base(userId, userRank, topUsers, neighborUsers, dateProvider)
		{
		}
	}
	
	public abstract class LeaderboardInfo : IDisposable
	{
		protected IDateProvider _dateProvider;
		private LeaderboardUser _me;
		private ManagedPool<LeaderboardUser> userPool = new ManagedPool<LeaderboardUser>(-1);
		public int userCurrentRank
		{
			get;
			protected set;
		}
		
		public LeaderboardInfo (string userId, int userRank, List<UserInfo> topUsers, List<UserInfo> neighborUsers, IDateProvider dateProvider)
		{
			UserId = userId;
			UserRank = userRank;
			// Top users are converted first, so Me ends up as the neighbor entry when the current
			// user appears in both lists.
			this.topUsers = fromUserInfoList(topUsers);
			this.neighborUsers = fromUserInfoList(neighborUsers);
			if (neighborUsers != null)
				setNeighborRanks();
			_dateProvider = dateProvider;
		}
		
		public string UserId
		{
			get;
			private set;
		}
		
		public int UserRank
		{
			get;
			private set;
		}
		
		public List<LeaderboardUser> topUsers
		{
			get;
			protected set;
		}
		
		public List<LeaderboardUser> neighborUsers
		{
			get;
			protected set;
		}
		
		public int MyTerritoryCount
		{
			get;
			protected set;
		}
		
		public LeaderboardUser Me
		{
			get{return _me;}
		}

		private void setNeighborRanks()
		{
			// If no neighbor is the current user, both values stay 0 and neighbors get ranks 1..n.
			int meIndex = 0;
			int mustBeMeRank = 0;
			for (int i = 0; i < neighborUsers.Count; i++)
			{   
				if(neighborUsers[i].IsMe)
				{
					meIndex = i;
					mustBeMeRank = UserRank;
					break;
				}
			}
			for (int i = 0; i < neighborUsers.Count; i++)
			{
				// Example: UserRank 42, current user at index 2 of 5 neighbors gives ranks 41, 42,
				// 43, 44, 45; the current user receives UserRank + 1.
				neighborUsers[i].SetRank (mustBeMeRank - meIndex + i + 1);
			}
		}
		
		private List<LeaderboardUser> fromUserInfoList(List<UserInfo> userInfoList)
		{
			if (userInfoList == null)
				return null;
			List<LeaderboardUser> ret = new List<LeaderboardUser>();
			for (int i = 0 ; i < userInfoList.Count ; i++)
			{
				// The initial rank is the list position plus one; neighbor ranks are overwritten
				// afterwards by setNeighborRanks.
				LeaderboardUser user = LeaderboardUser.FromDto(userPool.GetItem(),UserId, userInfoList[i] ,i+1);
				ret.Add (user);
				if (user.IsMe)
				{
					_me = user;
				}
			}
			return ret;
		}

		public void ResetAll ()
		{
			_me = null;
			userPool.ResetAll ();
		}

		#region IDisposable implementation

		public void Dispose ()
		{
			_me = null;
			userPool.Dispose ();
		}

		#endregion
	}
	
	public class LeaderboardUser : IDisposable, IPoolable
	{
		public String FactionTag { get; private set; }
		public String FactionName { get; private set; }
		public int BlazonId { get; private set; }
		public bool HasFactionVehicle { get; private set; }
		/// <summary>
		/// An empty or null tag means no faction; recruitable needs a faction vehicle while not
		/// being in a faction.
		/// </summary>
		public bool IsInFaction { get{ return !string.IsNullOrEmpty(FactionTag);} }
		public bool IsRecruitable { get{ return HasFactionVehicle && !IsInFaction;} }
		
		public string UserId
		{
			get;
			private set;
		}
		
		public string UserName
		{
			get;
			private set;
		}
		
		public int UserXpLevel
		{
			get;
			private set;
		}
		
		public int UserRank
		{
			get;
			private set;
		}
		
		public int InfluencePoints
		{
			get;
			private set;
		}
		
		public int TerritoriesCount
		{
			get;
			private set;
		}
		
		public bool IsMe
		{
			get;
			private set;
		}

		public static LeaderboardUser FromDto(LeaderboardUser ret,String currentUserId, UserInfo dto, int rank = 0)
		{
			// Returns null instead of filling anything when the pooled item or the DTO is missing.
			if (ret == null || dto == null)
				return null;
			ret.InfluencePoints = dto.influence_points;
			ret.TerritoriesCount = dto.territories_count;
			ret.UserId = dto.user_id;
			ret.UserName = dto.user_name;
			ret.UserXpLevel = dto.user_xp_level;
			ret.UserRank = rank;
			// A plain string comparison of the DTO user id with the id of the snapshot's owner.
			ret.IsMe = ret.UserId == currentUserId;
			ret.FactionTag = dto.faction_tag;
			ret.FactionName = dto.faction_name;
			ret.BlazonId = dto.blason_id;
			ret.HasFactionVehicle = dto.has_faction_vehicle;
			return ret;
		}

		public void SetRank (int rank)
		{
			UserRank = rank;
		}

		public void Reset ()
		{
			// Restores defaults so a pooled instance carries nothing from its previous user;
			// BlazonId uses -1.
			UserRank = UserXpLevel = TerritoriesCount = InfluencePoints = 0;
			BlazonId = -1;
			FactionName = FactionTag = UserName = UserId = string.Empty;
			HasFactionVehicle = IsMe = false;
		}
		#region IDisposable implementation

		public void Dispose ()
		{
		}

		#endregion
	}
}
