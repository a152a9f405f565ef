/*
 * Wraps a pooled faction data record together with its country and exposes its fields through
 * null-safe getters, which fall back to -1, 0, null or false while no data is attached.
 * UpdateWithData attaches data and notifies listeners, or returns the wrapper to FactionPool when
 * given null. NextLeader works out a successor by sorting a copy of the member list by role and
 * territory count, and caches the result. Reset, which Dispose also runs, announces disposal,
 * drops all listeners and hands the data back to FactionDataProviderPool.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;

namespace Faction
{
	public class Faction : EventDispatcher, IFaction, Soldera.Utils.IPoolable
	{
		private FactionData _data;
		
		private Country _country;
		/// <summary>
		/// Cached result of NextLeader, and it is cleared whenever the data changes or is released.
		/// </summary>
		private IFactionUserDataProvider _nextLeader;

//		===========================================================================================
		
		public Faction UpdateWithData(FactionData data, Country country)
		{
			// A null record releases this wrapper to the pool and returns null, so callers should
			// not use the instance afterwards.
			if (data == null)
			{
				FactionPool.ReleasePooledFaction(this);
				return null;
			}
			_data = data;

			_country = country;

			// A cached successor was derived from the previous record, so it is cleared here and
			// NextLeader recomputes it on next read.
			_nextLeader = null;

//			dispatch update event
			DispatchEvent("EVT_FACTION_ON_UPDATE");
			
			return this;
		}

//		===========================================================================================

		public FactionData Data
		{
			get { return _data; }
		}
		
//		===========================================================================================

		public int BlazonId
		{
			// BlazonId falls back to -1 rather than 0 when no data is attached.
			get { return (_data == null) ? (-1) : _data.BlazonId; }
		}

		public string FactionTag
		{
			get { return (_data == null) ? null : _data.FactionTag; }
		}

		public int PrestigePoints
		{
			get { return (_data == null) ? 0 : _data.PrestigePoints; }
		}

		public string OriginCode
		{
			get { return (_data == null) ? null : _data.OriginCode; }
		}

		public IEnumerator<IFactionUserDataProvider> GetMembers() { return (_data == null) ? null : _data.GetMembers(); }

		public int MembersCount
		{
			get { return (_data == null) ? 0 : _data.MembersCount; }
		}

		public IFactionUserDataProvider GetMemberAt(int index) { return (_data == null) ? null : _data.GetMemberAt(index); }

		public FactionRecruitmentType RecruitmentType
		{
			// With no data, the result is the enum member whose value is 0.
			get { return (FactionRecruitmentType) ((_data == null) ? 0 : (int) _data.RecruitmentType); }
		}
		
		public int MaxMembersCount
		{
			get { return (_data == null) ? 0 : _data.MaxMembersCount; }
		}

		public int FactionProgression
		{
			get { return (_data == null) ? 0 : _data.FactionProgression; }
		}
		
		public int FactionRank
		{
			get { return (_data == null) ? 0 : _data.FactionRank; }
		}
		
		public string FactionName
		{
			get { return (_data == null) ? null : _data.FactionName; }
		}
		
		public string FactionDesc
		{
			get { return (_data == null) ? null : _data.FactionDesc; }
		}
		
		public IFactionUserDataProvider Me
		{
			get { return (_data == null) ? null : _data.Me; }
		}

		public bool DoIBelongToThisFaction
		{
			get { return (_data == null) ? false : _data.DoIBelongToThisFaction; }
		}

		public bool AmITheLastOne
		{
			get { return (_data == null) ? false : _data.AmITheLastOne; }
		}
		
		public IFactionUserDataProvider GetMember(string userId) { return (_data == null) ? null : _data.GetMember(userId); }

		public bool BelongsToFaction(string userId) { return (_data == null) ? false : _data.BelongsToFaction(userId); }
		
		public bool ContainsMoreThanOneUser
		{
			get { return (_data == null) ? false : _data.ContainsMoreThanOneUser; }
		}
		
		public Country FactionCountry
		{
			get { return _country; }
		}

		public IFactionUserDataProvider NextLeader
		{
			get
			{
				// The cached value lasts until the next UpdateWithData or Reset, so in-place
				// changes to the member list are not reflected.
				if (_nextLeader != null) return _nextLeader;

				var members = (_data == null) ? null : _data.MembersList;
				if (members == null || members.Count < 2) return null;
				
				// Sorting a copy leaves the data's own member order untouched.
				members = new List<FactionUserData>(_data.MembersList);
				members.Sort(_memberRolesSorter);

				// Index 0 holds the top-ranked member, so index 1 is the successor. For example, a
				// leader, a member with 3 territories and a lieutenant with 1 sort as leader,
				// lieutenant, member, and the lieutenant is returned.
				_nextLeader = members[1];

				return _nextLeader;
			}
		}
		
//		===========================================================================================

		public void Reset()
		{
			// Listeners hear both will-dispose events before they are removed, and a disposed
			// instance skips this step.
			if (! _disposed)
			{
				DispatchEvent("EVT_WILL_DISPOSE");
				DispatchEvent("EVT_FACTION_WILL_DISPOSE");
				
				RemoveAllListeners();
			}
			
			_country = null;
			_nextLeader = null;

			if (_data != null)
			{
				// The record goes back to its own pool and the field is nulled, so a second Reset
				// does not release it twice.
				FactionDataProviderPool.ReleasePooledFaction(_data);
				_data = null;
			}
		}
		
//		===========================================================================================

		public override void Dispose()
		{
			// Reset runs before base.Dispose, so the events and the data release happen ahead of
			// the base teardown.
			Reset();
			
			base.Dispose();
		}

//		===========================================================================================

		private int _memberRolesSorter(FactionUserData a, FactionUserData b)
		{
			// Differing roles rank LEADER, then LIEUTENANT, then MEMBER, then RECRUIT. Roles
			// outside these four fall through to the territory comparison.
			if (a.Role != b.Role)
			{
				if (a.Role == FactionUserRole.LEADER) return -1;
				if (b.Role == FactionUserRole.LEADER) return 1;

				if (a.Role == FactionUserRole.LIEUTENANT) return -1;
				if (b.Role == FactionUserRole.LIEUTENANT) return 1;

				if (a.Role == FactionUserRole.MEMBER) return -1;
				if (b.Role == FactionUserRole.MEMBER) return 1;

				if (a.Role == FactionUserRole.RECRUIT) return -1;
				if (b.Role == FactionUserRole.RECRUIT) return 1;
			}

			// More territories sort first, so a member with 5 territories comes before one with 2.
			// Members that compare equal may end up in either order, because List.Sort is not
			// stable.
			if (a.TerritoriesCount > b.TerritoriesCount) return -1;
			if (a.TerritoriesCount < b.TerritoriesCount) return 1;

			return 0;
		}
	}
}
