/*
 * Holds one slot of a troop sector configuration: a mutable unit seeded from an optional
 * previously recruited unit, plus lock and unlock-level state. Recruiting, filling, clearing and
 * pricing are passed on to the owning manager. The slot adjusts its own soldier count and
 * dispatches change events. Soldiers above the previously recruited count are treated as temporary
 * additions; only these can be removed one at a time.
 */
namespace Troops
{
	using System;

	using Com.NordeVo.Core.Event;

	using Shop;

	public class TroopSectorConfigSlot : EventDispatcher, ITroopConfigSlot
	{
		private TroopSectorConfigurationManager _manager;

		private int _index;
		private bool _isLocked;
		private int _unlockLvl;
		private TroopUnit _unit;

		/// <summary>
		/// Baseline of soldiers already recruited into this slot; it is null when none was given or
		/// after ResetPreviouslyRecruitedSoldiers.
		/// </summary>
		private ITroopUnit _previouslyRecruited;

		public TroopSectorConfigSlot(TroopSectorConfigurationManager manager, int index, ITroopUnit previouslyRecruited, ITroopLogicProvider logicProvider)
		{
			_manager = manager;
			_index = index;
			_previouslyRecruited = previouslyRecruited;
			// The unit starts empty with level index -1, then copies type, count and level from
			// the baseline when one exists.
			_unit = new TroopUnit(TroopType.NONE, 0, -1, logicProvider);
			if (previouslyRecruited != null)
			{
				_unit.TroopType = previouslyRecruited.TroopType;
				_unit.SoldiersCount = previouslyRecruited.SoldiersCount;
				_unit.TroopLevelIndex = previouslyRecruited.TroopLevelIndex;
			}
		}

		public void ResetPreviouslyRecruitedSoldiers()
		{
			// Skipped while temporary soldiers remain. Example: a baseline of 5 with 5 soldiers
			// leaves 0 after subtraction, so Reset clears the type.
			if (!IsLastAddedTemporary && _previouslyRecruited != null)
			{
				int soldiers = _previouslyRecruited.SoldiersCount;
				_previouslyRecruited = null;
				_unit.SoldiersCount -= soldiers;
				if (_unit.SoldiersCount <= 0)
				{
					Reset();
				}
				DispatchEvent("EVT_TROOP_CONF_SLOT_SOLDIERS_COUNT_CHANGED");
			}
		}

		public void Reset()
		{
			SetTroopType(TroopType.NONE);
		}

		public void SetTroopType(TroopType troopType)
		{
			// Changing type always discards the soldiers; the level comes from the manager's troop
			// for that type, or is -1 when the manager has none.
			_unit.SoldiersCount = 0;
			_unit.TroopType = troopType;
			ITroop troop = _manager.GetTroop(troopType);
			if (troop == null)
			{
				_unit.TroopLevelIndex = -1;
			}
			else
			{
				_unit.TroopLevelIndex = troop.LevelIndex;
			}
		}

		public bool IsCleared()
		{
			return Unit == null || Unit.TroopType == TroopType.NONE || Unit.SoldiersCount < 1;
		}

		public int Index
		{
			get
			{
				return _index;
			}
		}

		public bool Clear()
		{
			return _manager.ClearSlot();
		}

		public bool RemoveOne()
		{
			// Only temporary soldiers can be removed, and the count drops only if the manager
			// reports success.
			if (IsLastAddedTemporary && Unit.SoldiersCount >= 1)
			{
				bool removed = _manager.RemoveOne();
				if (removed)
				{
					_unit.SoldiersCount -= 1;
					_manager.RefreshAverages();
					DispatchEvent("EVT_TROOP_CONF_SLOT_SOLDIERS_COUNT_CHANGED");
				}
				return removed;
			}
			return false;
		}

		public void RecruitOne(ITroopConfigurationListener recruitListener, TroopType troopType = TroopType.NONE)
		{
			_manager.RecruitOne(recruitListener, troopType);
		}

		public bool IsLocked
		{
			get
			{
				return _isLocked;
			}
			set
			{
				if (_isLocked != value)
				{
					_isLocked = value;
					DispatchEvent("EVT_TROOP_CONF_SLOT_LOCK_STATE_CHANGED");
				}
			}
		}

		public int UnlockLevelIndex
		{
			get
			{
				return _unlockLvl;
			}
			set
			{
				_unlockLvl = value;
			}
		}

		public string UnlockLevelName
		{
			get
			{
				// The index is zero-based, so index 2 displays as "3".
				return (UnlockLevelIndex + 1).ToString();
			}
		}

		public bool IsLastAddedTemporary
		{
			get
			{
				// True when the count exceeds the baseline, for example 6 soldiers over a baseline
				// of 4; with no baseline, any positive count qualifies.
				return Unit.SoldiersCount > 0 && (_previouslyRecruited == null || Unit.SoldiersCount > _previouslyRecruited.SoldiersCount);
			}
		}

		public TroopType HasDismissableUnit
		{
			get
			{
				if (_previouslyRecruited == null)
				{
					return TroopType.NONE;
				}
				if (_previouslyRecruited.SoldiersCount < 1)
				{
					return TroopType.NONE;
				}
				return _previouslyRecruited.TroopType;
			}
		}

		public ITroopUnit Unit
		{
			get
			{
				return _unit;
			}
		}

		public TroopUnit MutableUnit
		{
			get
			{
				return _unit;
			}
		}

		public void Fill(TroopType troopType, ITroopConfigurationListener recruitListener)
		{
			_manager.Fill(troopType, recruitListener);
		}

		public bool CanFill(TroopType troopType)
		{
			return _manager.CanFill(troopType);
		}

		public Transaction PriceToFill(TroopType troopType)
		{
			return _manager.PriceToFill(troopType);
		}

		public int MissingSoldiersToFill(TroopType troopType)
		{
			return _manager.MissingSoldiersToFill(troopType);
		}
		
		public override void Dispose()
		{
			// After disposal, methods that pass work on to the manager must not be called.
			_manager = null;
			base.Dispose();
		}
	}
}
