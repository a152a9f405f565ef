/*
 * Holds one slot's troop unit and splits its soldiers into a baseline, taken from the territory's
 * existing army, and the soldiers recruited during the current edit. Each action that spends or
 * refunds currency is forwarded to the TroopConfigurationManager. The manager checks readiness and
 * the cap, then changes counts here directly or through MutableUnit. Events tell views when the
 * soldier count or the lock state changes.
 */
namespace Troops
{
	using Com.NordeVo.Core.Event;

	using Shop;

	/// <summary>
	/// One slot in a territory's troop lineup, the territory twin of TroopSectorConfigSlot. Soldiers
	/// already on the territory are tracked apart from those added since, and only the added ones
	/// can be removed one by one.
	/// </summary>
	public class TroopConfigSlot : EventDispatcher, ITroopConfigSlot
	{
		private TroopConfigurationManager _manager;

		private bool _isLocked;
		private int _unlockLvl;
		private TroopUnit _unit;

		private ITroopUnit _previouslyRecruited;

		/// <summary>
		/// The unit starts as a copy of the previously recruited unit, so its count already
		/// includes the baseline soldiers that IsLastAddedTemporary compares against.
		/// </summary>
		public TroopConfigSlot(TroopConfigurationManager manager, ITroopUnit previouslyRecruited, ITroopLogicProvider logicProvider)
		{
			_manager = manager;
			_previouslyRecruited = previouslyRecruited;
			_unit = new TroopUnit(TroopType.NONE, 0, -1, logicProvider);
			if (previouslyRecruited != null)
			{
				_unit.TroopType = previouslyRecruited.TroopType;
				_unit.SoldiersCount = previouslyRecruited.SoldiersCount;
				_unit.TroopLevelIndex = previouslyRecruited.TroopLevelIndex;
			}
		}

		/// <summary>
		/// Runs only when the slot holds no recruits from this edit. Example: a baseline of 3 with
		/// a count of 3 drops to 0, so the slot is reset to TroopType.NONE.
		/// </summary>
		public void ResetPreviouslyRecruitedSoldiers()
		{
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

		/// <summary>
		/// Always zeroes the count, and takes the level index from the manager's troop of that
		/// type, or -1 when there is none.
		/// </summary>
		public void SetTroopType(TroopType troopType)
		{
			_unit.SoldiersCount = 0;
			_unit.TroopType = troopType;
			ITroop troop = _manager.GetTroop(troopType);
			_unit.TroopLevelIndex = (troop == null) ? -1 : troop.LevelIndex;
		}

		public bool IsCleared()
		{
			return Unit.TroopType == TroopType.NONE || Unit.SoldiersCount < 1;
		}

		public bool Clear()
		{
			return _manager.ClearSlot(this);
		}

		public bool RemoveOne()
		{
			if (IsLastAddedTemporary && Unit.SoldiersCount >= 1)
			{
				// The manager refunds first. The count drops by one only when that refund returns
				// true.
				bool removed = _manager.RemoveOne(this);
				if (removed)
				{
					_unit.SoldiersCount -= 1;
					_manager.RefreshTotals();
					DispatchEvent("EVT_TROOP_CONF_SLOT_SOLDIERS_COUNT_CHANGED");
				}
				return removed;
			}
			return false;
		}

		public void RecruitOne(ITroopConfigurationListener recruitListener, TroopType troopType = TroopType.NONE)
		{
			_manager.RecruitOne(this, recruitListener, troopType);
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
				// Level indexes are zero-based, so index 0 shows as "1".
				return (UnlockLevelIndex + 1).ToString();
			}
		}

		public bool IsLastAddedTemporary
		{
			get
			{
				// Example: a baseline of 3 and a count of 5 gives true, and a count of 3 gives
				// false. With no baseline, any positive count gives true.
				return Unit.SoldiersCount > 0 && (_previouslyRecruited == null || Unit.SoldiersCount > _previouslyRecruited.SoldiersCount);
			}
		}

		public TroopType HasDismissableUnit
		{
			get
			{
				// Gives the type of the baseline soldiers that ClearSlot can dismiss, or NONE when
				// there are none.
				if (_previouslyRecruited == null || _previouslyRecruited.SoldiersCount < 1)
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

		/// <summary>
		/// Same instance as Unit, exposed writable so the manager can apply bought soldiers.
		/// </summary>
		public TroopUnit MutableUnit
		{
			get
			{
				return _unit;
			}
		}

		public void Fill(TroopType troopType, ITroopConfigurationListener recruitListener)
		{
			_manager.Fill(this, troopType, recruitListener);
		}

		public bool CanFill(TroopType troopType)
		{
			return MissingSoldiersToFill(troopType) > 0;
		}

		public Transaction PriceToFill(TroopType troopType)
		{
			return _manager.PriceToFill(this, troopType);
		}

		public int MissingSoldiersToFill(TroopType troopType)
		{
			return _manager.MissingSoldiersToFill(this, troopType);
		}

		public override void Dispose()
		{
			// Drops the manager reference so later calls through this slot reach no manager.
			_manager = null;
			base.Dispose();
		}
	}
}
