/*
 * FactionData holds one faction for the client, filled either from a light DTO (tag and blazon
 * only) or from a full Faction DTO with members. Instances come from FactionDataProviderPool. An
 * UpdateWithDto given missing input releases this instance back to the pool and returns null, so
 * callers must use the returned reference. Members are pooled FactionUserData objects kept in
 * three views: a concrete list, an interface list and a dictionary by user id. These are rebuilt
 * together on each member update and released on reset. The member flagged as the local player is
 * kept in _me, which drives the membership queries.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls.Dto;
using SOLDERA.Map.Location;
using SOLDERA.Player;
using SOLDERA.Map;
using Soldera.Utils;
using Com.NordeVo;

namespace Faction
{

	public class FactionData : EventDispatcher, IFactionDataProvider, IPoolable
	{
		public FactionData()
		{

		}

		/// <summary>
		/// A null DTO returns null before anything is taken from the pool.
		/// </summary>
		public static FactionData	FromDto(FactionLightData	i_dto) {
			if (null == i_dto) {
				return null;
			}

			FactionData data = FactionDataProviderPool.GetPooledFaction();
			return data.UpdateWithDto(i_dto);
		}

		/// <summary>
		/// Only tag and blazon are written; every other field keeps what this instance held before.
		/// </summary>
		public FactionData	UpdateWithDto(FactionLightData	i_dto) {
			if (null == i_dto) {
				FactionDataProviderPool.ReleasePooledFaction(this);
				return null;
			}

			_factionTag = i_dto.faction_tag;
			_blazonId = i_dto.blazon_id;

			return this;
		}

		/// <summary>
		/// Rebuilds the members only and leaves the faction's own fields untouched; a null list
		/// gives an empty member set and _me becomes null.
		/// </summary>
		public void	UpdateMemberLists(List<UserInfo>	dto, string	meUserId, IFactionsConfigProvider	configProvider) {
			int size = (null == dto) ? 0 : dto.Count;

			// Old members go back to their pool before the lists are cleared, so the loop below
			// may receive those same objects again from GetPooledFactionUserProvider.
			if (null != _aMembers) {
				for (int i = _aMembers.Count, j = 0; j < i; ++j) {
					FactionUserDataProviderPool.ReleasePooledFactionUserProvider(_aMembers[j]);
				}
			}

			if (null == _aMembers) {
				_aMembers = new List<FactionUserData>();
			}
			_aMembers.Clear();

			if (null == _iMembers) {
				_iMembers = new List<IFactionUserDataProvider>();
			}
			_iMembers.Clear();

			if (null == _dMembers) {
				_dMembers = new Dictionary<string, FactionUserData>();
			}
			_dMembers.Clear();

			_me = null;

			for (int i = 0; i < size; ++i) {
				FactionUserData	data = FactionUserDataProviderPool.GetPooledFactionUserProvider();
				UserInfo inf = dto[i];
				// isMe needs a non-null meUserId, so a member with a null user_id never matches a
				// null id. Example: meUserId "A" with members A and B sets _me to A's entry.
				FactionUserData res = data.UpdateWithDto(inf, (inf.user_id == meUserId) && (null != meUserId), configProvider);
				// A member whose update failed was already released by
				// FactionUserData.UpdateWithDto, so it is left out of all three views.
				if (null != res) {
					_aMembers.Add(res);
					_iMembers.Add(res);
					if (null != res.UserId) {
						// Dictionary.Add throws ArgumentException on a duplicate key, so two
						// members with the same user id stop the rebuild partway. Members with a
						// null id stay in the lists but cannot be found by GetMember.
						_dMembers.Add(res.UserId, res);
					}
					if (res.IsMe) {
						_me = res;
					}
				}
			}
			_sortMembers();
		}

		public FactionData	UpdateWithDto(Com.NordeVo.Calls.Dto.Faction	dto, string	meUserId, IFactionsConfigProvider	configProvider) {
			// The config provider is required because each member looks up its rights through it.
			if (null == dto || null == dto.light_data || null == configProvider) {
				FactionDataProviderPool.ReleasePooledFaction(this);
				return null;
			}

			_factionTag = dto.light_data.faction_tag;
			_blazonId = dto.light_data.blazon_id;
			_factionName = dto.name;
			_factionDesc = dto.description;
			_factionRank = dto.rank_index;
			_factionRankProgression = dto.rank_progression;
			_maxMembersCount = dto.max_members_count;
			_recruitmentType = FactionRecruitmentTypeUtility.FromDto(dto.recruitment_type);
			_originCode = dto.origin_code;
			_prestigePoints = dto.prestige_points;

			if (null != _aMembers) {
				for (int i = _aMembers.Count, j = 0; j < i; ++j) {
					FactionUserDataProviderPool.ReleasePooledFactionUserProvider(_aMembers[j]);
				}
			}
			// The member rebuild below follows the same steps as UpdateMemberLists.
			int size = (null == dto.members) ? 0 : dto.members.Count;

			if (null == _aMembers) {
				_aMembers = new List<FactionUserData>();
			}
			_aMembers.Clear();

			if (null == _iMembers) {
				_iMembers = new List<IFactionUserDataProvider>();
			}
			_iMembers.Clear();

			if (null == _dMembers) {
				_dMembers = new Dictionary<string, FactionUserData>();
			}
			_dMembers.Clear();

			_me = null;

			for (int i = 0; i < size; ++i) {
				FactionUserData data = FactionUserDataProviderPool.GetPooledFactionUserProvider();
				UserInfo inf = dto.members[i];
				// As in UpdateMemberLists, a member whose update failed and was released is skipped.
				FactionUserData res = data.UpdateWithDto(inf, (inf.user_id == meUserId) && (null != meUserId), configProvider);
				if (null != res) {
					_aMembers.Add(res);
					_iMembers.Add(res);
					if (null != res.UserId) {
						_dMembers.Add(res.UserId, res);
					}
					if (res.IsMe) {
						_me = res;
					}
				}
			}
			_sortMembers();

			return this;
		}

		//################################################
		// IFactionDataProvider
		//################################################
		public int					BlazonId						{ get { return _blazonId; } }
		public string				FactionTag						{ get { return _factionTag; } }
		public int					PrestigePoints					{ get { return _prestigePoints; } }
		public string				OriginCode						{ get { return _originCode; } }

		public List<FactionUserData>	MembersList		{ get { return _aMembers; } }

		/// <summary>
		/// Returns null, not an empty enumerator, before any member update has created the lists.
		/// </summary>
		public IEnumerator<IFactionUserDataProvider>	GetMembers()
		{
			if (null == _iMembers)
			{
				return null;
			}
			return _iMembers.GetEnumerator();
		}

		public int								MembersCount		{ get { return (_iMembers == null) ? 0 : _iMembers.Count; } }
		public IFactionUserDataProvider			GetMemberAt(int index)
		{
			if (_iMembers == null) {
				return null;
			}
			// An out-of-range index gives null instead of throwing.
			if (index < 0 || index >= _iMembers.Count) {
				return null;
			}
			return _iMembers[index];
		}
		public FactionRecruitmentType	RecruitmentType			{ get { return _recruitmentType; } }
		public int						MaxMembersCount			{ get { return _maxMembersCount; } }
		public int						FactionProgression		{ get { return _factionRankProgression; } }
		public int						FactionRank				{ get { return _factionRank; } }
		public string					FactionName				{ get { return _factionName; } }
		public string					FactionDesc				{ get { return _factionDesc; } }
		public IFactionUserDataProvider	Me						{ get { return _me; } }
		public bool						DoIBelongToThisFaction	{ get { return (null != Me); } }
		/// <summary>
		/// True when the local player is a member and the member count is at most one, i.e. the
		/// player is the only one left.
		/// </summary>
		public bool						AmITheLastOne			{ get { return DoIBelongToThisFaction && (false == ContainsMoreThanOneUser); } }
		public bool						ContainsMoreThanOneUser	{ get { return MembersCount > 1; } }
		public bool						BelongsToFaction( string	userId ) {
			return (null != GetMember(userId));
		}
		public IFactionUserDataProvider	GetMember(string	userId) {
			// A null userId, or no member update yet, gives null.
			if (null == userId || null == _dMembers) {
				return null;
			}

			FactionUserData data = null;
			if (false == _dMembers.TryGetValue(userId, out data)) {
				return null;
			}

			return data;
		}

		//################################################
		//################################################

		#region IPoolable

		int								_blazonId;
		string							_factionTag;
		string							_factionName;
		string							_factionDesc;
		int								_factionRank = 0;
		int								_factionRankProgression = 0;
		int								_maxMembersCount = 0;
		FactionRecruitmentType			_recruitmentType;
		List<FactionUserData>			_aMembers;
		Dictionary<string, FactionUserData>		_dMembers;
		List<IFactionUserDataProvider>	_iMembers;
		string							_originCode;
		int								_prestigePoints = 0;
		FactionUserData 				_me;
		/// <summary>
		/// Reset this instance.
		/// </summary>
		public void Reset() {
			// Listeners receive EVT_WILL_DISPOSE and are detached only while the instance is not
			// disposed, so a Reset after disposal dispatches nothing.
			if (!_disposed) {
				DispatchEvent("EVT_WILL_DISPOSE");
				RemoveAllListeners();
			}

			_me = null;
			// The three collections are always created together, so checking _aMembers also covers
			// _iMembers and _dMembers.
			if (null != _aMembers) {
				for (int i = _aMembers.Count, j = 0; j < i; ++j) {
					FactionUserDataProviderPool.ReleasePooledFactionUserProvider(_aMembers[j]);
				}
				_aMembers.Clear();
				_iMembers.Clear();
				_dMembers.Clear();
			}
			_factionName = null;
			_factionTag = null;
			_factionDesc = null;
			_factionRank = 0;
			_factionRankProgression = 0;
			_maxMembersCount = 0;
			_originCode = null;
			_prestigePoints = 0;
			// The blazon resets to -1, not 0, while the other numbers go back to 0.
			_blazonId = -1;
			_recruitmentType = FactionRecruitmentType.NONE;
		}

		/// <summary>
		/// Reset runs first, so listeners are notified and members are released before the
		/// collections are dropped.
		/// </summary>
		public override void Dispose() {
			Reset();
			_aMembers = null;
			_iMembers = null;
			_dMembers = null;
			base.Dispose();
		}
		#endregion

		void		_sortMembers() {
		}
	}
}
