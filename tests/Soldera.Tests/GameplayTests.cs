using System;
using System.Collections.Generic;
using System.Reflection;
using Boss;
using Com.NordeVo.Calls;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using Com.NordeVo.Version;
using Fight;
using Shop;
using SOLDERA.Map;
using SOLDERA.Map.Utils;
using SOLDERA.Timer;
using Troops;
using Xunit;
using Dto = Com.NordeVo.Calls.Dto;
using Enemy = Troops.Enemy;
using Territory = SOLDERA.Map.Territory;
using Troop = Troops.Troop;
using TroopType = Troops.TroopType;
using Wallet = Shop.Wallet;
using WalletItem = Shop.WalletItem;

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
	public class GameplayTests : ITroopConfigurationListener
	{
		readonly List<TroopConfigurationRecruitResult> _recruits = new List<TroopConfigurationRecruitResult>();
		public void OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult result, Dto.CallError error = null) { }
		public void OnTroopRecruitResult(ITroopConfigSlot slot, TroopConfigurationRecruitResult result) { _recruits.Add(result); }

		static Dto.Troop TroopDto(Dto.TroopType type, int defense)
		{
			Dto.FighterDef fighter = new Dto.FighterDef { abilities = new Dto.Abilities { attack = 8, defense = defense, speed = 2 } };
			return new Dto.Troop { type = type, levels = new List<Dto.TroopLevel> { new Dto.TroopLevel { desc = new Dto.Description(), fighter = fighter } } };
		}

		/// <summary>The troop data as the game loads it from its TroopDb: soldiers of defense 10, zombies of defense 10.</summary>
		static ITroopLogicManager TroopLogic(List<Troop> troops)
		{
			Dto.TroopDb db = new Dto.TroopDb { troops = new List<Dto.Troop> { TroopDto(Dto.TroopType.SOLDIER, 10) }, zombies = new List<Dto.Troop> { TroopDto(Dto.TroopType.ZOMBIE_TYPE_1, 10) }, bosses = new List<Dto.ZombieBoss>() };
			TroopDataManager data = new TroopDataManager();
			data.InitGameActor(Fake.Of<IDbProvider>(new Dictionary<string, Func<object[], object>> { { "IsDbLoaded", a => true }, { "GetDb", a => db } }),
				Fake.Of<ILocalizer>(new Dictionary<string, Func<object[], object>> { { "IsReady", a => true } }));
			ITroopData soldier = data.GetTroopData(TroopType.SOLDIER);
			troops.Add(new Troop(soldier, new Troops.TroopLevel(soldier.Levels[0]), null, null, null));
			return Fake.Of<ITroopLogicManager>(new Dictionary<string, Func<object[], object>> { { "GetTroop", a => troops.Find(t => t.TroopType == (TroopType)a[0]) } }, data);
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
			enemy.Init(null, null, null, TroopLogic(new List<Troop>()), null, 9, null, null, null, true);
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

		/// <summary>
		/// A territory holding a level 1 building (3 soldiers at most, slots open at levels 0, 0 and 2),
		/// selected on the map, with the front commands bound as CmdCoreRegisterControllers binds them.
		/// </summary>
		TroopConfigurationManager Configurator(List<Dto.CallActionIn> calls, out Territory territory)
		{
			EventDispatcher front = new EventDispatcher();
			FrontController controller = new FrontController(front);
			List<Troop> troops = new List<Troop>();
			ITroopLogicManager troopLogic = TroopLogic(troops);
			Wallet wallet = new Wallet();
			foreach (Shop.CurrencyType type in new[] { Shop.CurrencyType.STRONG_CURRENCY, Shop.CurrencyType.TROOP_CURRENCY })
			{
				wallet.AddItem(new WalletItem(null, null) { Currency = Shop.Currency.FromDto(new Dto.Currency { type = CurrencyTypeUtility.ToDto(type), desc = new Dto.Description() }) });
			}
			IWalletProvider walletProvider = Fake.Of<IWalletProvider>(new Dictionary<string, Func<object[], object>> { { "IsReady", a => true }, { "Wallet", a => wallet } });
			ITransactionProvider transactions = Fake.Of<ITransactionProvider>(new Dictionary<string, Func<object[], object>> {
				{ "StartInGamePurchase", a => { ((IPurchaseListener)a[1]).OnPurchaseResult((IPurchasable)a[0], TransactionResult.SUCCESS, null); return true; } } });
			IBuildingsDataProvider buildingsData = Fake.Of<IBuildingsDataProvider>(new Dictionary<string, Func<object[], object>> { { "IsReady", a => true },
				{ "GetRequiredLevelToUnlockSlotAtIndex", a => (int)a[0] < 2 ? 0 : (int)a[0] == 2 ? 2 : int.MaxValue } });
			ICallsMaker callsMaker = Fake.Of<ICallsMaker>(new Dictionary<string, Func<object[], object>> { { "AddCallAction", a => { calls.Add((Dto.CallActionIn)a[0]); return a[0]; } } });

			Territory selected = territory = new Territory(front, null, null, new TileCoordQr(1234, 5678), "EVT_USER_CMD_SET_BACKUP_CHANGED");
			IMapLogicManager map = Fake.Of<IMapLogicManager>(new Dictionary<string, Func<object[], object>> { { "SelectedTerritory", a => selected } });
			controller.AddController("EVT_TASKS_CTRL_BUILD_TASKS_PROVIDER", new CmdTasksCreateProvider(front, transactions, callsMaker, troopLogic, null, null, map));
			controller.AddController("EVT_TROOP_CTRL_APPLY_TERRITORY_CONFIG", new CmdTroopApplyConfig(troopLogic, map, null, transactions, null, front, null));
			controller.AddController("EVT_TROOP_CTR_SET_ARMY_ON_TERRITORY", new CmdTroopSetArmyOnTerritory(callsMaker, map, front));

			TerritoryState state = TerritoryState.GetTerritoryState(TerritoryStateType.BUILDING_OWNED);
			IBuildingLevelData level = Fake.Of<IBuildingLevelData>(new Dictionary<string, Func<object[], object>> { { "LevelIndex", a => 1 }, { "TroopsMaxCount", a => 3 } });
			state.BuildingOwned = new BuildingOwned(new SOLDERA.Map.BuildingLevel(level), null, null, front);
			territory.State = state;
			return new TroopConfigurationManager(troopLogic, troops, map, walletProvider, transactions, buildingsData, null, front, null);
		}

		[Fact]
		public void TerritoryConfigurationLandsInTheArmyTheServerCallCarries()
		{
			List<Dto.CallActionIn> calls = new List<Dto.CallActionIn>();
			Territory territory;
			TroopConfigurationManager configurator = Configurator(calls, out territory);
			ITroopConfigSlot slot = configurator.GetSlotWithType(TroopType.SOLDIER);

			for (int i = 0; i < 3; i++) slot.RecruitOne(this, TroopType.SOLDIER);
			configurator.ConfirmConfiguration(this);

			Assert.Equal(new[] { TroopConfigurationRecruitResult.SUCCESS, TroopConfigurationRecruitResult.SUCCESS, TroopConfigurationRecruitResult.SUCCESS }, _recruits);
			Dto.UserTroopArmy sent = Assert.Single(Assert.Single(calls).set_building_level.troops);
			Assert.Equal(Dto.ActionType.SET_BUILDING_LEVEL, calls[0].action_type);
			Assert.Equal(territory.TerritoryId, sent.territory_id);
			Dto.TroopUnit unit = Assert.Single(sent.troop_army.units);
			Assert.Equal(Dto.TroopType.SOLDIER, unit.type);
			Assert.Equal(3, unit.count);
		}

		[Fact]
		public void RecruitsStopAtTheTroopsCapAndAtALockedSlot()
		{
			Territory territory;
			TroopConfigurationManager configurator = Configurator(new List<Dto.CallActionIn>(), out territory);
			ITroopConfigSlot locked = configurator.GetSlotWithIndex(2);

			locked.RecruitOne(this, TroopType.SOLDIER);
			Assert.Equal(TroopConfigurationRecruitResult.ERROR_GENERIC, _recruits[0]);
			Assert.Equal(0, locked.Unit.SoldiersCount);

			ITroopConfigSlot slot = configurator.GetSlotWithType(TroopType.SOLDIER);
			for (int i = 0; i < 4; i++) slot.RecruitOne(this, TroopType.SOLDIER);
			Assert.Equal(TroopConfigurationRecruitResult.ERROR_TROOPS_MAX_COUNT_REACHED, _recruits[4]);
			Assert.Equal(3, slot.Unit.SoldiersCount);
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
