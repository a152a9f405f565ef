using System;

using Boss;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using SOLDERA.Timer;
using ZombieAttacks;
using Dto = Com.NordeVo.Calls.Dto;

namespace Troops
{
	/// <summary>
	/// The enemy of a hostile territory: its army, its life points, its attack range and, for nests
	/// and bosses, the timer that ends with a nest attack or a boss escape. Built from the DTO and
	/// saved back to it; Init wires it to the game once the territory is known.
	/// </summary>
	public class Enemy : EventDispatcher, IEnemy
	{
		private EnemyType _type;
		private TroopArmy _army;
		private int _totalTimeSec;
		private int _currentAttackRange;
		private int _initialAttackRange;
		private bool _attackRangeIsDirty;
		private int _bossIndex;
		private long _endTimestampUtc;
		private int _initialPVCount;
		private int _currentPVCount;

		private long _territoryId = -1;
		private IDateProvider _dates;
		private ICountdownProvider _countdownProvider;
		private IEventDispatcher _frontDispatcher;
		private ITroopLogicProvider _troopLogicProvider;
		private IZombieNestManager _zombieNestManager;
		private IZombieBossManager _bossManager;
		private IMapLogicProvider _mapManager;
		private string _evtSetUserBackupChanged;
		private Countdown _countdown;

		private EnemyEvent _evt = new EnemyEvent();

		private Enemy()
		{
		}

		public static Enemy FromDto(Dto.Enemy dto)
		{
			if (dto == null)
			{
				return null;
			}
			Enemy enemy = new Enemy();
			enemy._type = EnnemyTypeUtility.FromDto(dto.type);
			enemy._army = TroopArmy.FromDto(dto.army, null);
			enemy._totalTimeSec = dto.life_time_sec;
			enemy._currentAttackRange = dto.attack_range;
			enemy._initialAttackRange = dto.enemy_initial_attack_range;
			enemy._bossIndex = dto.boss_index;
			enemy._endTimestampUtc = dto.enemy_life_end_timestamp;
			enemy._initialPVCount = dto.enemy_initial_life_points;
			return enemy;
		}

		public Dto.Enemy ToDto()
		{
			Dto.Enemy dto = new Dto.Enemy();
			dto.type = EnnemyTypeUtility.ToDto(_type);
			dto.army = (_army == null) ? null : _army.ToDto(false);
			dto.life_time_sec = _totalTimeSec;
			dto.attack_range = _currentAttackRange;
			dto.enemy_initial_attack_range = _initialAttackRange;
			dto.boss_index = _bossIndex;
			dto.enemy_life_end_timestamp = _endTimestampUtc;
			dto.enemy_initial_life_points = _initialPVCount;
			return dto;
		}

		/// <summary>
		/// Ties the enemy to its territory. The army gets its stats from the troop provider, the life
		/// points start full (army defense, plus the boss's) unless the DTO kept the initial ones, a
		/// boss becomes the current boss, and a timer saved in the backup runs again. An enemy fresh
		/// from scouting has no timer yet: it is started later through StartTimer.
		/// </summary>
		public void Init(IDateProvider dates, ICountdownProvider countdownProvider, IEventDispatcher frontDispatcher, ITroopLogicProvider troopLogicProvider, IZombieNestManager zombieNestManager, long territoryId, IZombieBossManager bossManager, IMapLogicProvider mapManager, string evtSetUserBackupChanged, bool fromScouting = false)
		{
			_dates = dates;
			_countdownProvider = countdownProvider;
			_frontDispatcher = frontDispatcher;
			_zombieNestManager = zombieNestManager;
			_territoryId = territoryId;
			_bossManager = bossManager;
			_mapManager = mapManager;
			_evtSetUserBackupChanged = evtSetUserBackupChanged;
			TroopDataProvider = troopLogicProvider;

			int fullPVCount = (_army == null) ? 0 : _army.TotalAbilities.Defense;
			if (ZombieBoss != null)
			{
				fullPVCount += ZombieBoss.Abilities.Defense;
			}
			_currentPVCount = fullPVCount;
			if (_initialPVCount <= 0 || fromScouting)
			{
				_initialPVCount = fullPVCount;
			}

			if (_type == EnemyType.ZOMBIE_BOSS && _bossManager != null)
			{
				_bossManager.SetCurrentBossIndex(_bossIndex);
				_bossManager.CurrentBossTerritoryId = _territoryId;
			}

			if (!fromScouting && _endTimestampUtc > 0)
			{
				_startCountdown();
			}
		}

		/// <summary>
		/// Starts (or restarts) the enemy timer, ending at the given UTC timestamp in milliseconds.
		/// </summary>
		public void StartTimer(long endTimestampUtc)
		{
			_endTimestampUtc = endTimestampUtc;
			_startCountdown();
			DispatchEvent("EVT_ENEMY_TIMER_BEGAN");
			if (_frontDispatcher != null && _evtSetUserBackupChanged != null)
			{
				_frontDispatcher.DispatchEvent(_evtSetUserBackupChanged);
			}
		}

		public ITroopLogicProvider TroopDataProvider
		{
			set
			{
				_troopLogicProvider = value;
				// The army read from the DTO had no provider; it is read again to get its stats.
				if (_army != null && value != null)
				{
					_army = TroopArmy.FromDto(_army.ToDto(false), value);
				}
			}
		}

		public TroopArmy TroopArmy
		{
			set { _army = value; }
		}

		/// <summary>
		/// Setting another range only marks it dirty: the map broadcasts the change when it can
		/// show it.
		/// </summary>
		public int CurrentAttackRange
		{
			get { return _currentAttackRange; }
			set
			{
				if (_currentAttackRange != value)
				{
					_currentAttackRange = value;
					_attackRangeIsDirty = true;
				}
			}
		}

		public bool AttackRangeIsDirty
		{
			get { return _attackRangeIsDirty; }
			set { _attackRangeIsDirty = value; }
		}

		public int CurrentPVCount
		{
			get { return _currentPVCount; }
			set
			{
				_currentPVCount = value;
				_dispatchPVChanged();
			}
		}

		public int InitialPVCount
		{
			get { return _initialPVCount; }
			set
			{
				_initialPVCount = value;
				_dispatchPVChanged();
			}
		}

		public float CurrentPVRate
		{
			get { return (_initialPVCount <= 0) ? 0f : (float)_currentPVCount / _initialPVCount; }
		}

		public EnemyType EnemyType
		{
			get { return _type; }
		}

		public bool HasArmy
		{
			get { return _army != null; }
		}

		public ITroopArmy Army
		{
			get { return _army; }
		}

		public Countdown EnemyCountdown
		{
			get { return _countdown; }
		}

		public long EnemyEndTimestampUtc
		{
			get { return _endTimestampUtc; }
		}

		public int TotalTimeSec
		{
			get { return _totalTimeSec; }
		}

		public int InitialAttackRange
		{
			get { return _initialAttackRange; }
		}

		public int ZombieBossIndex
		{
			get { return _bossIndex; }
		}

		public IZombieBossData ZombieBoss
		{
			get
			{
				if (_type != EnemyType.ZOMBIE_BOSS || _troopLogicProvider == null)
				{
					return null;
				}
				return _troopLogicProvider.GetBoss(_bossIndex);
			}
		}

		public ITerritory EnemyTerritory
		{
			get { return (_mapManager == null) ? null : _mapManager.GetTerritory(_territoryId); }
		}

		public bool TimerEnded
		{
			get { return _endTimestampUtc > 0 && _dates != null && _dates.SafeNowTimestampUTC >= _endTimestampUtc; }
		}

		public override void Dispose()
		{
			_releaseCountdown();
			_dates = null;
			_countdownProvider = null;
			_frontDispatcher = null;
			_troopLogicProvider = null;
			_zombieNestManager = null;
			_bossManager = null;
			_mapManager = null;
			base.Dispose();
		}

		private void _startCountdown()
		{
			_releaseCountdown();
			if (_countdownProvider == null || _dates == null)
			{
				return;
			}
			_countdown = _countdownProvider.GetCountdown(_dates.SafeNowUTC, DateUtils.DateUTCFromTimestamp(_endTimestampUtc), false);
			_countdown.AddEventListener("EVENT_ENDED", _onTimerEnded);
		}

		private void _releaseCountdown()
		{
			if (_countdown != null)
			{
				_countdown.RemoveEventListener("EVENT_ENDED", _onTimerEnded);
				_countdown.Dispose();
				_countdown = null;
			}
		}

		/// <summary>
		/// A nest's timer ends with its attack, which the nest manager loads at once (or with its
		/// next load, while the map is not built); a boss's timer ends with its escape.
		/// </summary>
		private void _onTimerEnded()
		{
			DispatchEvent("EVT_ENEMY_TIMER_ENDED");
			if (_type == EnemyType.ZOMBIE_NEST && _zombieNestManager != null && _zombieNestManager.IsReadyForLoad)
			{
				_zombieNestManager.SetIsInImminentMode();
			}
			else if (_type == EnemyType.ZOMBIE_BOSS && _bossManager != null)
			{
				_bossManager.CurrentBossTerritoryId = _territoryId;
				_bossManager.SetInRunawayMode();
			}
		}

		private void _dispatchPVChanged()
		{
			_evt.EnemyTerritoryId = _territoryId;
			_evt.PVCount = _currentPVCount;
			_evt.PVInitialCount = _initialPVCount;
			_evt.PVRate = CurrentPVRate;
			DispatchEvent("EVT_ENEMY_PV_CHANGED", _evt);
		}
	}
}
