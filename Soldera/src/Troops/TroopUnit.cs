/*
 * Represents a stack of soldiers of one troop type at one level index, and derives totals for
 * influence, recruit price, production and fighting abilities from an ITroopLogicProvider's
 * per-level data. A level index of -1 means unset, and UpdateData or UseGlobalLevel can fill it
 * from the provider's current level for that troop type. TroopUnitPool lends and takes back
 * instances through a ManagedPool. Reset, also reached through Dispose, returns the fields to the
 * state of a new parameterless instance.
 */
using System;
using Fight;
using Shop;
using Troops;
using UnityEngine;
using Soldera.Utils;
using System.Linq;

namespace Troops
{
	public static class TroopUnitPool
	{
        private static ManagedPool<TroopUnit> troopUnitPool = new ManagedPool<TroopUnit>(-1);

		public static TroopUnit GetPooledTroopUnit()
		{
            return TroopUnitPool.troopUnitPool.GetItem();
		}

		public static void ReleasePooledObject(TroopUnit i_unit)
		{
			// Releasing null is ignored rather than passed to the pool.
			if (i_unit == null)
			{
				return;
			}
            TroopUnitPool.troopUnitPool.ResetItem(i_unit);
		}

		public static int GetTotalCount()
		{
			return TroopUnitPool.troopUnitPool.TotalCount;
		}

		public static int GetUsedCount()
		{
			return TroopUnitPool.troopUnitPool.UsedCount;
		}
	}

    public class TroopUnit : IDisposable, IPoolable, ITroopUnit
	{
		private TroopType _type;
		private int _count;
		/// <summary>
		/// -1 means no explicit level; the totals below then read level 0.
		/// </summary>
		private int _level = -1;
		private ITroopLogicProvider _logicProvider;

		private bool _useGlobalLevel;
		public bool IsUsingGlobalLevel { get { return _useGlobalLevel; } }

		public TroopType TroopType { 
			get { return _type; }
			set { _type = value; }
		}
		public int SoldiersCount {
			get { return _count; }
			set { _count = value; }
		}
		public int TroopLevelIndex {
			get { return _level; }
			set { _level = value; }
		}
		/// <summary>
		/// Returns -1 when the provider, troop data or level data is missing. The index is clamped
		/// to the available levels, so -1 reads level 0 and 7 with five levels reads 4; 10 points
		/// per soldier times 3 soldiers gives 30.
		/// </summary>
		public int TotalInfluencePoints {
			get {
				if(_logicProvider == null)
					return -1;

				int levelInd = Math.Max(TroopLevelIndex, 0);
				ITroopData data = _logicProvider.GetTroopData(TroopType);
				if(data == null)
					return -1;

				levelInd = Math.Min(data.Levels.Count-1, levelInd);
				ITroopLevelData levelData = data.Levels[levelInd];
				if(levelData == null)
					return -1;

				return levelData.InfluencePoints * SoldiersCount;
			}
		}
		public Transaction TotalPrice {
			get {
				if(_logicProvider == null)
					return null;

				int levelInd = Math.Max(TroopLevelIndex, 0);
				ITroopData data = _logicProvider.GetTroopData(TroopType);
				if(data == null)
					return null;

				levelInd = Math.Min(data.Levels.Count-1, levelInd);
				ITroopLevelData levelData = data.Levels[levelInd];
				if(levelData == null)
					return null;

				// A missing recruit price yields a clone of Transaction.ZERO rather than null, so
				// null here only signals missing provider or data.
				if(levelData.RecruitPrice == null)
					return Transaction.ZERO.Clone();

				return levelData.RecruitPrice.Multiply(SoldiersCount);
			}
		}
		public Transaction TotalProduction {
			get {
				if(_logicProvider == null)
					return null;

				int levelInd = Math.Max(TroopLevelIndex, 0);
				ITroopData data = _logicProvider.GetTroopData(TroopType);
				if(data == null)
					return null;

				levelInd = Math.Min(data.Levels.Count-1, levelInd);
				ITroopLevelData levelData = data.Levels[levelInd];
				if(levelData == null)
					return null;

				if(levelData.Production == null)
					return Transaction.ZERO.Clone();

				return levelData.Production.Multiply(SoldiersCount);
			}
		}
		/// <summary>
		/// Per-soldier abilities from TroopAbilities scaled by the soldier count; null when those
		/// abilities are unavailable.
		/// </summary>
		public FightingAbilities TotalAbilities {
			get {
				FightingAbilities ability = TroopAbilities;
				if(ability == null)
					return null;
				return ability.Multiply(SoldiersCount);
			}
		}
		public FightingAbilities TroopAbilities {
			get {
				if(_logicProvider == null)
					return null;

				int levelInd = Math.Max(TroopLevelIndex, 0);
				ITroopData data = _logicProvider.GetTroopData(TroopType);
				if(data == null)
					return null;

				levelInd = Math.Min(data.Levels.Count-1, levelInd);
				ITroopLevelData levelData = data.Levels[levelInd];
				if(levelData == null)
					return null;

				return levelData.Abilities;
			}
		}

		public TroopUnit()
		{

		}

        public TroopUnit(TroopType type, int count, int lvl = -1, ITroopLogicProvider logicProvider = null)
		{
			UpdateData(type, count, lvl, logicProvider);
		}

        public void UpdateData(TroopType type, int count, int lvl = -1, ITroopLogicProvider logicProvider = null)
		{
			_type = type;
			_count = count;
			_level = lvl;

			_logicProvider = logicProvider;

			// An explicit level (0 or more) or the lack of a provider keeps the given values;
			// otherwise the provider's current level is adopted.
			if(_level > -1 || logicProvider == null)
				return;

            UseGlobalLevel(logicProvider);
		}

		public void UseGlobalLevel(ITroopLogicProvider logicProvider, bool useIfProvider=true, bool setMinusOneIfDontUse=true)
		{
			// Global-level mode needs both the flag and a provider; a null provider also leaves
			// the stored provider unchanged.
			_useGlobalLevel = useIfProvider && logicProvider != null;

			if(logicProvider != null)
				_logicProvider = logicProvider;
			
			// The level is cleared before the lookup, so a failed lookup leaves it at -1 when this
			// flag is set.
			if(setMinusOneIfDontUse)
				_level = -1;
			
			if(!_useGlobalLevel)
				return;

			ITroop iTroop = (ITroop)logicProvider.GetTroop(_type);
			if(iTroop == null)
			{
				// A missing troop is logged as an error except for TroopType.NONE, which has no
				// troop to find.
				if(_type != TroopType.NONE)
					Debug.LogError("Tries to set level for " + _type + " but fails!");
				return;
			}
			
			// The active level is preferred over the base level, as in the slot widget.
			_level = (int)((iTroop.ActiveLevel!=null)?iTroop.ActiveLevel.LevelIndex:iTroop.LevelIndex);
		}

		public Com.NordeVo.Calls.Dto.TroopUnit ToDto(bool forceZeroLevel)
		{
			Com.NordeVo.Calls.Dto.TroopUnit dto = new Com.NordeVo.Calls.Dto.TroopUnit();
			dto.type = TroopTypeUtility.ToDto(TroopType);
			dto.count = SoldiersCount;
			// An unset level is sent as 0, and forceZeroLevel sends 0 whatever the stored level.
			dto.level = TroopLevelIndex < 0 ? 0 : TroopLevelIndex;
			if(forceZeroLevel)
				dto.level = 0;

			return dto;
		}

		public void Reset ()
		{
			_type = TroopType.NONE;
			_count = 0;
			_level = -1;
			_logicProvider = null;
			_useGlobalLevel = false;
		}

		public void Dispose()
		{
			Reset ();
		}
	}
}
