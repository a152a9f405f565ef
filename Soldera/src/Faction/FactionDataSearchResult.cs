/*
 * FactionDataSearchResult is a flat, pooled snapshot of one faction from a faction search, with no
 * member list. FactionDataSearchResultPool hands out instances and takes them back through a
 * ManagedPool. UpdateWithDto fills an instance from a SearchFactionsResult; when the DTO or its
 * light data is missing, it releases the instance and returns null. Membership is worked out once,
 * at update time, by comparing the faction tag with the caller's tag, and Reset returns every
 * field to its default.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Calls;
using UnityEngine;
using Soldera.Utils;
namespace Faction
{
    public static class FactionDataSearchResultPool
    {
        static ManagedPool<FactionDataSearchResult> _pool = new ManagedPool<FactionDataSearchResult>();

        public static FactionDataSearchResult	GetPooledFaction()
        {
            return _pool.GetItem();
        }

        /// <summary>
        /// Null is ignored; any other instance is handed to the pool's ResetItem.
        /// </summary>
        public static void	ReleasePooledFaction(FactionDataSearchResult faction)
        {
            if (null == faction)
            {
                return;
            }

            _pool.ResetItem(faction);
        }
    }


    public class FactionDataSearchResult : EventDispatcher, IFactionDataSearchResult, IPoolable
    {

        public FactionDataSearchResult()
        {

        }

        /// <summary>
        /// Callers must use the return value, since a missing DTO sends this instance back to the
        /// pool.
        /// </summary>
        public FactionDataSearchResult	UpdateWithDto(SearchFactionsResult	dto, string	myFactionTag) {
			if (null == dto || null == dto.light_data) {
				FactionDataSearchResultPool.ReleasePooledFaction(this);
        return null;
      }

			_factionTag = dto.light_data.faction_tag;
			_blazonId = dto.light_data.blazon_id;
			_factionName = dto.name;
			_maxMembersCount = dto.max_members_count;
			_recruitmentType = FactionRecruitmentTypeUtility.FromDto(dto.recruitment_type);
			_originCode = dto.origin_code;
			_prestigePoints = dto.prestige_points;
			_membersCount = dto.members_count;
			// Example: myFactionTag "ABC" against faction tag "ABC" gives true; a null
			// myFactionTag gives false even when the faction tag is also null.
			_doIBelongToThisFaction = (null != myFactionTag && _factionTag == myFactionTag);
			_doMyTerritoriesMatchThisFaction = dto.matching_territories;

			return this;
		}
    
		#region IFactionDataSearchResult
		//################################################
		// IFactionDataSearchResult
		//################################################
		public int					BlazonId				{ get { return _blazonId; } }
		public string				FactionTag				{ get { return _factionTag; } }
		public int					PrestigePoints			{ get { return _prestigePoints; } }
		public string				OriginCode				{ get { return _originCode; } }
		public int					MembersCount			{ get { return _membersCount; } }
		public FactionRecruitmentType	RecruitmentType			{ get { return _recruitmentType; } }
		public int						MaxMembersCount			{ get { return _maxMembersCount; } }
		public string					FactionName				{ get { return _factionName; } }
		public bool						DoIBelongToThisFaction	{ get { return _doIBelongToThisFaction; } }
		public bool						DoMyTerritoriesMatchThisFaction	{ get { return _doMyTerritoriesMatchThisFaction; } }
		//################################################
		//################################################
		#endregion

		#region IPoolable
		int				_blazonId = 0;
		string			_factionTag;
		string			_factionName;
		int				_maxMembersCount = 0;
		FactionRecruitmentType	_recruitmentType;
		int				_membersCount = 0;
		string			_originCode;
		int				_prestigePoints = 0;
		bool			_doIBelongToThisFaction = false;
		bool			_doMyTerritoriesMatchThisFaction = false;
		/// <summary>
		/// Reset this instance.
		/// </summary>
		public void Reset()
        {
			// Listeners receive EVT_WILL_DISPOSE and are detached only while the instance is not
			// disposed, so Dispose can call Reset before base.Dispose.
			if (!_disposed) {
				DispatchEvent("EVT_WILL_DISPOSE");
				RemoveAllListeners();
			}

			_factionName = null;
			_factionTag = null;
			_maxMembersCount = 0;
			_originCode = null;
			_prestigePoints = 0;
			// Unlike FactionData, which resets its blazon to -1, the blazon here goes back to 0.
			_blazonId = 0;
			_membersCount = 0;
			_doIBelongToThisFaction = false;
			_doMyTerritoriesMatchThisFaction = false;
			_recruitmentType = FactionRecruitmentType.NONE;
		}

		public override void Dispose() {
			Reset();
			base.Dispose();
		}

		#endregion
	}

}
