/*
 * Converts a server territories DTO into one list of wrapper objects per territory state, plus a
 * list of lost territory ids. The states are owned, scouting, cleaned, hostile, attack result,
 * troops arrived, troops coming, loading and scouted. Every list is created even when the DTO or
 * one of its fields is null, so the getters never return null, though an element can be null when
 * its DTO entry was null. While converting the states that carry an enemy, it also records a
 * zombie boss index. The getters hand out the live lists.
 */
using Com.NordeVo.Calls.Dto;
using Fight;
using SOLDERA.Map;
using Shop;
using System.Collections.Generic;
using Troops;
using EnemyType = Troops.EnemyType;

namespace Users
{
	public class UserDataTerritories
	{
		private List<UserDataTerritoryOwned> _owned;
		private List<UserDataTerritoryScouting> _scouting;
		private List<UserDataTerritoryCleaned> _cleaned;
		private List<UserDataTerritoryHostile> _hostile;
		private List<UserDataTerritoryHostileAttackResult> _hostileAttackResult;
		private List<UserDataTerritoryHostileTroopsArrived> _hostileTroopsArrived;
		private List<UserDataTerritoryHostileTroopsComing> _hostileTroopsComing;
		private List<UserDataTerritoryLoading> _loading;
		private List<UserDataTerritoryScouted> _scouted;
		private List<long> _lost;

        /// <summary>
        /// -1 means no boss was seen. It changes only when a ZOMBIE_BOSS enemy with an index above
        /// -1 turns up during FromDto.
        /// </summary>
        private int _bossIndex = -1;

		/// <summary>
		/// A null dto is accepted and yields all lists empty and a boss index of -1.
		/// </summary>
		public static UserDataTerritories FromDto(UserTerritoriesData dto)
		{
			UserDataTerritories udTerritories = new UserDataTerritories();
			int nSize = 0;
			int lIndex = 0;

			udTerritories._owned = new List<UserDataTerritoryOwned>();
			// The same pattern repeats for each state: a null dto or a null field gives a size of
			// 0, which gives an empty list.
			nSize = (dto == null || dto.owned == null) ? 0 : dto.owned.Count;
			for (lIndex = 0; lIndex < nSize; ++lIndex)
			{
				// UserDataTerritoryOwned.FromDto reads its argument's fields directly, so each
				// entry of dto.owned must be non-null.
				udTerritories._owned.Add(UserDataTerritoryOwned.FromDto(dto.owned[lIndex]));
			}
			udTerritories._scouting = new List<UserDataTerritoryScouting>();
			nSize = (dto == null || dto.scouting == null) ? 0 : dto.scouting.Count;
			for (lIndex = 0; lIndex < nSize; ++lIndex)
			{
				udTerritories._scouting.Add(UserDataTerritoryScouting.FromDto(dto.scouting[lIndex]));
			}
			udTerritories._cleaned = new List<UserDataTerritoryCleaned>();
			nSize = (dto == null || dto.cleaned == null) ? 0 : dto.cleaned.Count;
			for (lIndex = 0; lIndex < nSize; ++lIndex)
			{
				udTerritories._cleaned.Add(UserDataTerritoryCleaned.FromDto(dto.cleaned[lIndex]));
			}
			udTerritories._hostile = new List<UserDataTerritoryHostile>();
			nSize = (dto == null || dto.hostile == null) ? 0 : dto.hostile.Count;
			for (lIndex = 0; lIndex < nSize; ++lIndex)
			{
                UserDataTerritoryHostile eData = UserDataTerritoryHostile.FromDto(dto.hostile[lIndex]);
				udTerritories._hostile.Add(eData);

                // Each match overwrites the previous one, so the last boss found wins. Scan order
                // is hostile, attack result, troops arrived, troops coming, then scouted. For
                // example, a hostile boss with index 2 and a scouted one with index 5 leave 5.
                if(eData != null && eData.Enemy != null && eData.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS && eData.Enemy.ZombieBossIndex > -1)
                {
                    udTerritories._bossIndex = eData.Enemy.ZombieBossIndex;
                }
            }
			udTerritories._hostileAttackResult = new List<UserDataTerritoryHostileAttackResult>();
			nSize = (dto == null || dto.hostile_attack_result == null) ? 0 : dto.hostile_attack_result.Count;
			for (lIndex = 0; lIndex < nSize; ++lIndex)
			{
                UserDataTerritoryHostileAttackResult eData = UserDataTerritoryHostileAttackResult.FromDto(dto.hostile_attack_result[lIndex]);
                udTerritories._hostileAttackResult.Add(eData);
				
                if (eData != null && eData.Enemy != null && eData.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS && eData.Enemy.ZombieBossIndex > -1)
                {
                    udTerritories._bossIndex = eData.Enemy.ZombieBossIndex;
                }
			}
			udTerritories._hostileTroopsArrived = new List<UserDataTerritoryHostileTroopsArrived>();
			nSize = (dto == null || dto.hostile_troops_arrived == null) ? 0 : dto.hostile_troops_arrived.Count;
			for (lIndex = 0; lIndex < nSize; ++lIndex)
			{
                UserDataTerritoryHostileTroopsArrived eData = UserDataTerritoryHostileTroopsArrived.FromDto(dto.hostile_troops_arrived[lIndex]);
                udTerritories._hostileTroopsArrived.Add(eData);

                if (eData != null && eData.Enemy != null && eData.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS && eData.Enemy.ZombieBossIndex > -1)
                {
                    udTerritories._bossIndex = eData.Enemy.ZombieBossIndex;
                }
			}
			udTerritories._hostileTroopsComing = new List<UserDataTerritoryHostileTroopsComing>();
			nSize = (dto == null || dto.hostile_troops_coming == null) ? 0 : dto.hostile_troops_coming.Count;
			for (lIndex = 0; lIndex < nSize; ++lIndex)
			{
                UserDataTerritoryHostileTroopsComing eData = UserDataTerritoryHostileTroopsComing.FromDto(dto.hostile_troops_coming[lIndex]);
				udTerritories._hostileTroopsComing.Add(eData);

                if (eData != null && eData.Enemy != null && eData.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS && eData.Enemy.ZombieBossIndex > -1)
                {
                    udTerritories._bossIndex = eData.Enemy.ZombieBossIndex;
                }
			}
			udTerritories._loading = new List<UserDataTerritoryLoading>();
			nSize = (dto == null || dto.loading == null) ? 0 : dto.loading.Count;
			for (lIndex = 0; lIndex < nSize; ++lIndex)
			{
				udTerritories._loading.Add(UserDataTerritoryLoading.FromDto(dto.loading[lIndex]));
			}
			// Lost ids are copied into a new list rather than sharing the DTO's list.
			udTerritories._lost = new List<long>();
			nSize = (dto == null || dto.lost_territories_ids == null) ? 0 : dto.lost_territories_ids.Count;
			for (lIndex = 0; lIndex < nSize; ++lIndex)
			{
				udTerritories._lost.Add(dto.lost_territories_ids[lIndex]);
			}

            // Scouting, cleaned, owned and loading entries are not checked for a boss. Scouted
            // entries are checked, through their NextStateHostile.
            udTerritories._scouted = new List<UserDataTerritoryScouted>();
            nSize = (dto == null || dto.scouted == null) ? 0 : dto.scouted.Count;
            for (lIndex = 0; lIndex < nSize; ++lIndex)
            {
                UserDataTerritoryScouted sData = UserDataTerritoryScouted.FromDto(dto.scouted[lIndex]);
                udTerritories._scouted.Add(sData);

                // A scouted territory exposes its enemy only through its pending hostile state,
                // hence the extra null check on NextStateHostile.
                if (sData != null && sData.NextStateHostile != null && sData.NextStateHostile.Enemy != null && sData.NextStateHostile.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS && sData.NextStateHostile.Enemy.ZombieBossIndex > -1)
                {
                    udTerritories._bossIndex = sData.NextStateHostile.Enemy.ZombieBossIndex;
                }
            }
			return udTerritories;
		}

        /// <summary>
        /// Returns -1 when no territory in the DTO held a zombie boss with a valid index.
        /// </summary>
        public int    BossIndexIfPresentOnSomeTerritory { get { return _bossIndex; } }

        public List<UserDataTerritoryOwned> Owned
		{
			get
			{
				return _owned;
			}
		}

		public List<UserDataTerritoryScouting> Scouting
		{
			get
			{
				return _scouting;
			}
		}

		public List<UserDataTerritoryCleaned> Cleaned
		{
			get
			{
				return _cleaned;
			}
		}

		public List<UserDataTerritoryHostile> Hostile
		{
			get
			{
				return _hostile;
			}
		}

		public List<UserDataTerritoryHostileAttackResult> HostileAttackResult
		{
			get
			{
				return _hostileAttackResult;
			}
		}

		public List<UserDataTerritoryHostileTroopsArrived> HostileTroopsArrived
		{
			get
			{
				return _hostileTroopsArrived;
			}
		}

		public List<UserDataTerritoryHostileTroopsComing> HostileTroopsComing
		{
			get
			{
				return _hostileTroopsComing;
			}
		}

		public List<UserDataTerritoryLoading> Loading
		{
			get
			{
				return _loading;
			}
		}

		public List<UserDataTerritoryScouted> Scouted
		{
			get
			{
				return _scouted;
			}
		}

		public List<long> Lost
		{
			get
			{
				return _lost;
			}
		}
	}
}
