using System;
using System.Collections.Generic;
using System.Reflection;
using Boss;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Com.NordeVo.Version;
using Fight;
using SOLDERA.Timer;
using Troops;
using Xunit;
using Dto = Com.NordeVo.Calls.Dto;
using Enemy = Troops.Enemy;

namespace Soldera.Tests
{
	/// <summary>Interface fake: named members answer from Impl, others go to Target when it has them, else default.</summary>
	public class Fake : DispatchProxy
	{
		Dictionary<string, Func<object[], object>> _impl;
		object _target;

		public static T Of<T>(Dictionary<string, Func<object[], object>> impl, object target = null)
		{
			T proxy = Create<T, Fake>();
			((Fake)(object)proxy)._impl = impl;
			((Fake)(object)proxy)._target = target;
			return proxy;
		}

		protected override object Invoke(MethodInfo method, object[] args)
		{
			string name = method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name;
			Func<object[], object> answer;
			if (_impl.TryGetValue(name, out answer)) return answer(args);
			if (_target != null && method.DeclaringType.IsInstanceOfType(_target)) return method.Invoke(_target, args);
			return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
		}
	}

	[Collection("EngineRunLoop")]
	public class GameplayTests
	{
		static Dto.Troop TroopDto(Dto.TroopType type, int defense)
		{
			Dto.FighterDef fighter = new Dto.FighterDef { abilities = new Dto.Abilities { attack = 8, defense = defense, speed = 2 } };
			return new Dto.Troop { type = type, levels = new List<Dto.TroopLevel> { new Dto.TroopLevel { desc = new Dto.Description(), fighter = fighter } } };
		}

		/// <summary>The troop data as the game loads it from its TroopDb: soldiers of defense 10, zombies of defense 10.</summary>
		static ITroopLogicManager TroopLogic()
		{
			Dto.TroopDb db = new Dto.TroopDb { troops = new List<Dto.Troop> { TroopDto(Dto.TroopType.SOLDIER, 10) }, zombies = new List<Dto.Troop> { TroopDto(Dto.TroopType.ZOMBIE_TYPE_1, 10) }, bosses = new List<Dto.ZombieBoss>() };
			TroopDataManager data = new TroopDataManager();
			data.InitGameActor(Fake.Of<IDbProvider>(new Dictionary<string, Func<object[], object>> { { "IsDbLoaded", a => true }, { "GetDb", a => db } }),
				Fake.Of<ILocalizer>(new Dictionary<string, Func<object[], object>> { { "IsReady", a => true } }));
			return Fake.Of<ITroopLogicManager>(new Dictionary<string, Func<object[], object>>(), data);
		}

		static Dto.FighterState State(Dto.TroopType type, int count, int defense)
		{
			return new Dto.FighterState { id = new Dto.FighterId { fighter_type = Dto.FighterType.TROOP, troop_type = type }, count = count, abilities = new Dto.Abilities { attack = 8 * count, defense = defense, speed = 2 } };
		}

		static Dto.FightTurn Turn(bool opponentAttacks, Dto.TroopType attacked, int remainingCount, int remainingDefense)
		{
			Dto.TroopType attacker = opponentAttacks ? Dto.TroopType.ZOMBIE_TYPE_1 : Dto.TroopType.SOLDIER;
			return new Dto.FightTurn { opponent_attacks = opponentAttacks, attacker = new Dto.FighterId { fighter_type = Dto.FighterType.TROOP, troop_type = attacker },
				attacked_results = new List<Dto.FightTurnResults> { new Dto.FightTurnResults { fighter = new Dto.FighterId { fighter_type = Dto.FighterType.TROOP, troop_type = attacked }, remaining_count = remainingCount, remaining_defense = remainingDefense, sustained_damages = 10 } } };
		}

		[Fact]
		public void FightOverASmallArmyLeavesTheEnemyWithTheLifeItsTurnsImply()
		{
			Dto.Fight dto = new Dto.Fight { opponent_wins = false, territory_id = 9,
				me_start = new List<Dto.FighterState> { State(Dto.TroopType.SOLDIER, 5, 50) }, opp_start = new List<Dto.FighterState> { State(Dto.TroopType.ZOMBIE_TYPE_1, 4, 40) },
				turns = new List<Dto.FightTurn> { Turn(false, Dto.TroopType.ZOMBIE_TYPE_1, 2, 20), Turn(true, Dto.TroopType.SOLDIER, 4, 40), Turn(false, Dto.TroopType.ZOMBIE_TYPE_1, 0, 0) },
				me_end = new List<Dto.FighterState> { State(Dto.TroopType.SOLDIER, 4, 40) }, opp_end = new List<Dto.FighterState>() };

			FightLogic fight = new FightLogic(FightResult.FromDto(dto));
			IEnumerator<IFighterState> meLosses = fight.MeLosses, oppLosses = fight.OpponentLosses;

			Assert.False(fight.OpponentWins);
			Assert.Equal(3, fight.FightTurnsCount);
			Assert.Equal(40, fight.OpponentLifePointsStart);
			Assert.Equal(0, fight.OpponentLifePointsEnd);
			Assert.True(meLosses.MoveNext() && oppLosses.MoveNext());
			Assert.Equal(1, meLosses.Current.FightersCount);
			Assert.Equal(10, meLosses.Current.Abilities.Defense);
			Assert.Equal(4, oppLosses.Current.FightersCount);
			Assert.Equal(40, oppLosses.Current.Abilities.Defense);

			// The enemy of the territory: 4 zombies whose life points come from the troop data.
			Enemy enemy = Enemy.FromDto(new Dto.Enemy { type = Dto.EnemyType.ZOMBIES, army = new Dto.TroopArmy { units = new List<Dto.TroopUnit> { new Dto.TroopUnit { type = Dto.TroopType.ZOMBIE_TYPE_1, count = 4 } } } });
			enemy.Init(null, null, null, TroopLogic(), null, 9, null, null, null, true);
			EnemyEvent changed = null;
			enemy.AddEventListener("EVT_ENEMY_PV_CHANGED", (EventListenerWithData)(d => changed = (EnemyEvent)d));
			Assert.Equal(fight.OpponentLifePointsStart, enemy.InitialPVCount);
			Assert.Equal(1f, enemy.CurrentPVRate);

			enemy.CurrentPVCount = fight.OpponentLifePointsEnd;

			Assert.Equal(0f, enemy.CurrentPVRate);
			Assert.Equal(0, changed.PVCount);
			Assert.Equal(40, changed.PVInitialCount);
			Assert.Equal(9, changed.EnemyTerritoryId);
		}

		[Fact]
		public void BossWhoseTimerEndsRunsAway()
		{
			DateTime now = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			IDateProvider dates = Fake.Of<IDateProvider>(new Dictionary<string, Func<object[], object>> { { "SafeNowUTC", a => now }, { "SafeNowTimestampUTC", a => DateUtils.GetTimestampUTC(now) } });
			Countdown countdown = null;
			ICountdownProvider countdowns = Fake.Of<ICountdownProvider>(new Dictionary<string, Func<object[], object>> { { "GetCountdown", a => countdown = new Countdown() } });
			List<string> boss = new List<string>();
			IZombieBossManager bosses = Fake.Of<IZombieBossManager>(new Dictionary<string, Func<object[], object>> {
				{ "SetInRunawayMode", a => { boss.Add("runaway"); return null; } }, { "set_CurrentBossTerritoryId", a => { boss.Add("territory " + a[0]); return null; } } });
			Enemy enemy = Enemy.FromDto(new Dto.Enemy { type = Dto.EnemyType.ZOMBIE_BOSS, boss_index = 3, life_time_sec = 3600 });
			enemy.Init(dates, countdowns, null, null, null, 77, bosses, null, null, true);
			enemy.StartTimer(DateUtils.GetTimestampUTC(now.AddSeconds(3600)));
			Assert.DoesNotContain("runaway", boss);

			countdown.DispatchEvent(Countdown.Event.ENDED);

			Assert.Equal(new[] { "territory 77", "territory 77", "runaway" }, boss);
		}
	}
}
