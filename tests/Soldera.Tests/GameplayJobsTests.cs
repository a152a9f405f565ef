/*
 * Launches the game for a returning player whose saved backup each test may edit. It then drives
 * the gameplay managers taken from the running game through the calls the game itself makes, and
 * checks territory state, wallet amounts, purchase results and server log lines. Each test gets
 * its own GameRun, disposed afterward together with the comm room singleton that some tests
 * install by reflection. Where time must pass, tests either backdate timestamps in the backup
 * against the real clock or run the engine loop until a condition holds. The "EngineRunLoop"
 * collection keeps xUnit from running these tests in parallel with the other members of that
 * collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Analytics;
using Boss;
using HQ;
using Influence;
using Quests;
using Shop;
using SOLDERA.Map;
using SOLDERA.UI;
using Troops;
using UnityEngine;
using Users;
using Xunit;
using ZombieAttacks;
using CurrencyType = Shop.CurrencyType;
using Dto = Com.NordeVo.Calls.Dto;
using Enemy = Troops.Enemy;
using TroopType = Troops.TroopType;
using VehicleType = HQ.VehicleType;

namespace Soldera.Tests
{
	/// <summary>
	/// The gameplay jobs (zombie attacks, the boss, HQ vehicles and their fuel, troops, quests, daily rewards, tasks, XP) in
	/// the launched game, triggered the way the program triggers them.
	/// </summary>
	[Collection("EngineRunLoop")]
	public class GameplayJobsTests : IDisposable
	{
		/// <summary>
		/// One day in milliseconds (24 × 3600 × 1000), the unit of the backup's timestamps; for
		/// example, now − 3 * _DAY puts a timestamp three days back.
		/// </summary>
		private const long _DAY = 86400000L;
		/// <summary>
		/// xUnit builds a new class instance for each fact, so every test starts with its own
		/// GameRun and shares no game state with the others.
		/// </summary>
		private readonly GameRun _game = new GameRun();
		/// <summary>
		/// Reflection handle on CommRoom's static "instance" property, so a test can install a
		/// scene object as the singleton and Dispose can clear it again.
		/// </summary>
		private static readonly PropertyInfo _commRoom = typeof(Soldera.CommRoom.CommRoom).GetProperty("instance");

		/// <summary>
		/// Runs after every test: it disposes the game, then nulls the static CommRoom instance so
		/// a room set by _playerOnTheMap does not survive into the next test.
		/// </summary>
		public void Dispose()
		{
			// The game is disposed before the singleton is cleared.
			_game.Dispose();
			// The property is static, so the target argument is null; the second null is the value
			// written.
			_commRoom.SetValue(null, null);
		}

		/// <summary>The returning player, changed by edit, launched up to the first view.</summary>
		private void _launch(Action<Dto.UserBackup> edit = null)
		{
			// A fresh returning-player backup is built on each call, so edits made by one test
			// never reach another.
			Dto.UserBackup saved = GameRun.ReturningPlayer();
			// The edit runs before the launch, so the game loads the changed backup.
			if (edit != null) edit(saved);
			// Once this returns, the actors fetched by the test are loaded from this backup.
			_game.LaunchReady(saved);
		}

		private static void _soldiersOnTheTerritory(Dto.UserBackup saved, int count)
		{
			// Replaces the first owned territory's whole army with one soldier unit of the given
			// count, dropping any troops the backup had there.
			saved.territories_data.owned[0].troops = new Dto.TroopArmy { units = new List<Dto.TroopUnit> { new Dto.TroopUnit { type = Dto.TroopType.SOLDIER, count = count } } };
		}

		/// <summary>
		/// The comm room scene object (the scene is an engine asset, absent here; inactive, so its
		/// Awake does not look for the scene's children), with the player gone on to the map.
		/// </summary>
		private static void _playerOnTheMap()
		{
			// The object is named as the scene's root.
			GameObject scene = new GameObject("CommRoom");
			scene.SetActive(false);
			Soldera.CommRoom.CommRoom room = scene.AddComponent<Soldera.CommRoom.CommRoom>();
			// Installs the new component as the static singleton; Dispose clears it again.
			_commRoom.SetValue(null, room);
			// The private flag is written by reflection. If the field is renamed, GetField returns
			// null and SetValue throws.
			typeof(Soldera.CommRoom.CommRoom).GetField("_inCommRoom", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(room, false);
		}

		[Fact]
		public void NightAttackReportAppliedLosesTheUndefendedTerritory()
		{
			// A last-known night attack three days ago leaves attacks due at launch, so a report
			// is waiting before anything else runs.
			long lastKnown = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 3 * _DAY;
			_launch(saved => saved.last_known_night_attack_timestamp = lastKnown);
			ZombieAttackManager attacks = _game.Actor<ZombieAttackManager>();
			MapLogicManager map = _game.Actor<MapLogicManager>();
			// The id is taken before Apply, because the territory leaves OwnedTerritories once it
			// is lost.
			long territoryId = map.OwnedTerritories[0].TerritoryId;
			// The report exists straight after the launch, before the player reaches the map.
			Assert.True(attacks.HasReportToProcess);
			_playerOnTheMap();
			// Counts the saves logged so far, so the RunUntil below can wait for exactly one more,
			// made after Apply.
			int saves = _game.Logged("SET_BACKUP ok");

			// as CmdLaunchOpenView applies it
			Assert.True(attacks.Report.Apply());

			// With no defenders on the only owned territory, applying the report moves it from
			// owned to lost.
			Assert.Empty(map.OwnedTerritories);
			Assert.Equal(territoryId, Assert.Single(map.LostTerritories).TerritoryId);
			// After Apply nothing is left to process, but the applied report is kept as unseen.
			Assert.False(attacks.HasReportToProcess);
			Assert.True(attacks.HasUnseenAppliedReport);
			// Applying the report leads to a new backup save on the server.
			Assert.True(_game.RunUntil(() => _game.Logged("SET_BACKUP ok") > saves));
			// The provider's last known attack date moves past the three-day-old value written
			// into the backup.
			Assert.True(DateUtils.GetTimestampUTC(attacks.NightAttackProvider.LastKnownAttackDateUtc) > lastKnown);
		}

		[Fact]
		public void DefendersWhoBeatTheNightAttackKeepTheTerritoryWithTheSurvivorsOfTheReport()
		{
			_launch(saved =>
			{
				saved.last_known_night_attack_timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 3 * _DAY;
				// Ten defenders on the territory.
				_soldiersOnTheTerritory(saved, 10);
			});
			ZombieAttackManager attacks = _game.Actor<ZombieAttackManager>();
			ITerritory territory = _game.Actor<MapLogicManager>().OwnedTerritories[0];
			// The survivors are read from the report's merged armies, keyed by territory id,
			// before Apply changes the territory.
			int survivors = attacks.Report.Merged.Armies[territory.TerritoryId].TotalSoldiers;
			// Between 1 and 9 means the defenders won but lost at least one soldier; the exact
			// count comes from the fight.
			Assert.InRange(survivors, 1, 9);
			_playerOnTheMap();

			attacks.Report.Apply();

			// Assert.Same: the same territory object stays owned; it is not replaced.
			Assert.Same(territory, Assert.Single(_game.Actor<MapLogicManager>().OwnedTerritories));
			Assert.Empty(_game.Actor<MapLogicManager>().LostTerritories);
			// Apply sets the territory's soldier count to the report's survivor count.
			Assert.Equal(survivors, territory.Army.GetUnit(TroopType.SOLDIER).SoldiersCount);
		}

		[Fact]
		public void NestWhoseTimerEndedAttacksAndIsClearedWhenItsReportIsApplied()
		{
			// Nest tile at (102, 41).
			long nestId = new SOLDERA.Map.Utils.TileCoordQr(102, 41).id;
			Dto.TroopArmy zombies = new Dto.TroopArmy { units = new List<Dto.TroopUnit> { new Dto.TroopUnit { type = Dto.TroopType.ZOMBIE_TYPE_1, count = 4 } } };
			_launch(saved =>
			{
				_soldiersOnTheTerritory(saved, 10);
				// The nest's life ended a minute ago (60000 ms) out of a six-hour life_time_sec,
				// so its timer has already run out at launch.
				saved.territories_data.hostile = new List<Dto.UserTerritoryHostile> { new Dto.UserTerritoryHostile { territory_id = nestId, difficulty = 1,
					enemy = new Dto.Enemy { type = Dto.EnemyType.ZOMBIE_NEST, army = zombies, attack_range = 1, enemy_initial_attack_range = 1, life_time_sec = 6 * 3600,
						enemy_life_end_timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 60000 } } };
			});
			ZombieAttackManager attacks = _game.Actor<ZombieAttackManager>();
			// The nest is looked up by its tile id in the launched map.
			ITerritory nest = _game.Actor<MapLogicManager>().GetTerritory(nestId);
			Assert.Equal(EnemyType.ZOMBIE_NEST, nest.Enemy.EnemyType);
			Assert.True(attacks.HasReportToProcess);
			// The report holds exactly one nest attack and no night wave.
			Assert.Equal(1, attacks.Report.NestAttacksCount);
			Assert.Equal(0, attacks.Report.WaveAttacksCount);
			_playerOnTheMap();

			attacks.Report.Apply();

			// Applying clears the nest: its enemy is removed and the tile goes back to scoutable,
			// while the ten defenders keep the player's territory.
			Assert.Equal(TerritoryStateType.SCOUTABLE, nest.TerritoryStateType);
			Assert.Null(nest.Enemy);
			Assert.Single(_game.Actor<MapLogicManager>().OwnedTerritories);
		}

		[Fact]
		public void NightAndNestAttacksOfOneReportAreEachCountedOnceAlsoInTheAppliedReport()
		{
			long nestId = new SOLDERA.Map.Utils.TileCoordQr(102, 41).id;
			Dto.TroopArmy zombies = new Dto.TroopArmy { units = new List<Dto.TroopUnit> { new Dto.TroopUnit { type = Dto.TroopType.ZOMBIE_TYPE_1, count = 4 } } };
			_launch(saved =>
			{
				// A backdated night attack and an ended nest together give one report with two
				// attacks.
				saved.last_known_night_attack_timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 3 * _DAY;
				_soldiersOnTheTerritory(saved, 10);
				saved.territories_data.hostile = new List<Dto.UserTerritoryHostile> { new Dto.UserTerritoryHostile { territory_id = nestId, difficulty = 1,
					enemy = new Dto.Enemy { type = Dto.EnemyType.ZOMBIE_NEST, army = zombies, attack_range = 1, enemy_initial_attack_range = 1, life_time_sec = 6 * 3600,
						enemy_life_end_timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 60000 } } };
			});
			ZombieAttackManager attacks = _game.Actor<ZombieAttackManager>();
			// Both attacks are not necessarily in the report right after launch, so the loop runs
			// until the total reaches 2.
			Assert.True(_game.RunUntil(() => attacks.Report != null && attacks.Report.TotalAttacksCount == 2));
			// The merged loss count, compared below with the sum over single attacks and with the
			// applied report.
			int lost = attacks.Report.Merged.LostTroops;
			List<IZombieAttack> each = new List<IZombieAttack>();
			// Attacks is an IEnumerator rather than an enumerable, so it is drained by hand with
			// MoveNext.
			for (IEnumerator<IZombieAttack> it = attacks.Report.Attacks; it.MoveNext();) each.Add(it.Current);
			// The merged losses equal the sum of each attack's losses, so the merge counts no
			// attack twice.
			Assert.Equal(each.Sum(a => a.LostTroops), lost);
			_playerOnTheMap();

			attacks.Report.Apply();

			// The applied report keeps the same merged total after Apply.
			Assert.Equal(lost, attacks.LastAppliedReport.Merged.LostTroops);
		}

		[Fact]
		public void TwoNestsEndingTogetherTakeTwoUndefendedTerritoriesAndTheAppliedReportKeepsBoth()
		{
			// Two nest tiles side by side, at (102, 41) and (103, 41).
			long first = new SOLDERA.Map.Utils.TileCoordQr(102, 41).id, second = new SOLDERA.Map.Utils.TileCoordQr(103, 41).id;
			Dto.TroopArmy zombies = new Dto.TroopArmy { units = new List<Dto.TroopUnit> { new Dto.TroopUnit { type = Dto.TroopType.ZOMBIE_TYPE_1, count = 4 } } };
			_launch(saved =>
			{
				// Adds a second owned territory at (104, 41) with an empty army, so each nest has
				// an undefended territory to take.
				saved.territories_data.owned.Add(new Dto.UserTerritoryOwned { territory_id = new SOLDERA.Map.Utils.TileCoordQr(104, 41).id, level = new Dto.UserDataLevel(), troops = new Dto.TroopArmy() });
				saved.territories_data.hostile = new[] { first, second }.Select(id => new Dto.UserTerritoryHostile { territory_id = id, difficulty = 1,
					enemy = new Dto.Enemy { type = Dto.EnemyType.ZOMBIE_NEST, army = zombies, attack_range = 1, enemy_initial_attack_range = 1, life_time_sec = 6 * 3600,
						enemy_life_end_timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 60000 } }).ToList();
			});
			ZombieAttackManager attacks = _game.Actor<ZombieAttackManager>();
			// Waits until both nests, which ended at the same moment, appear as nest attacks in
			// one report.
			Assert.True(_game.RunUntil(() => attacks.Report != null && attacks.Report.NestAttacksCount == 2));
			// Each nest takes one territory before anything is applied.
			Assert.Equal(2, attacks.Report.Merged.LostTerritories.Count);
			_playerOnTheMap();

			attacks.Report.Apply();

			// Both territories move to lost on Apply.
			Assert.Equal(2, _game.Actor<MapLogicManager>().LostTerritories.Count);
			Assert.Equal(2, attacks.LastAppliedReport.Merged.LostTerritories.Count);
			// The applied report keeps both defeated buildings as well as both lost territories,
			// one for each nest.
			Assert.Equal(2, attacks.LastAppliedReport.Merged.DefeatedBuildings.Count);
		}

		[Fact]
		public void TwoNestsWithoutTimersGetEachItsTimedEntryWhenTheirTimersBegin()
		{
			long first = new SOLDERA.Map.Utils.TileCoordQr(102, 41).id, second = new SOLDERA.Map.Utils.TileCoordQr(103, 41).id;
			Dto.TroopArmy zombies = new Dto.TroopArmy { units = new List<Dto.TroopUnit> { new Dto.TroopUnit { type = Dto.TroopType.ZOMBIE_TYPE_1, count = 4 } } };
			// These nests have no enemy_life_end_timestamp, so no nest timer runs at launch.
			_launch(saved => saved.territories_data.hostile = new[] { first, second }.Select(id => new Dto.UserTerritoryHostile { territory_id = id, difficulty = 1,
				enemy = new Dto.Enemy { type = Dto.EnemyType.ZOMBIE_NEST, army = zombies, attack_range = 1, enemy_initial_attack_range = 1, life_time_sec = 6 * 3600 } }).ToList());
			MapLogicManager map = _game.Actor<MapLogicManager>();
			// One hour from now, in milliseconds; the three StartTimer calls below use it, the
			// third repeating the first nest's call.
			long end = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 3600000;

			((Enemy)map.GetTerritory(first).Enemy).StartTimer(end);
			((Enemy)map.GetTerritory(second).Enemy).StartTimer(end);
			((Enemy)map.GetTerritory(first).Enemy).StartTimer(end);

			List<Activities.IActivity> entries = new List<Activities.IActivity>();
			// AllActivities is an enumerator, so it is copied into a list by hand.
			for (IEnumerator<Activities.IActivity> it = _game.Actor<Activities.IActivityProvider>().AllActivities; it.MoveNext();) entries.Add(it.Current);
			// Exactly two NEST_LOCATED entries with a countdown: one for each nest, and none added
			// by the repeated start.
			Assert.Equal(2, entries.Count(a => a.ActivityType == Activities.ActivityType.NEST_LOCATED && a.ActivityCountdown != null));
		}

		[Fact]
		public void BossWhoseTimerEndsRunsAway()
		{
			// Boss lair at (102, 41); its life ends one hour from now, so it starts in normal
			// mode.
			long lair = new SOLDERA.Map.Utils.TileCoordQr(102, 41).id;
			_launch(saved => saved.territories_data.hostile = new List<Dto.UserTerritoryHostile> { new Dto.UserTerritoryHostile { territory_id = lair, difficulty = 1,
				enemy = new Dto.Enemy { type = Dto.EnemyType.ZOMBIE_BOSS, boss_index = 0, life_time_sec = 3600, enemy_life_end_timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 3600000 } } });
			ZombieBossManager bosses = _game.Actor<ZombieBossManager>();
			// The boss manager finds the boss on the lair's tile.
			Assert.Equal(lair, bosses.CurrentBossTerritoryId);
			Assert.False(bosses.IsInRunwayMode);

			// as the console's bosstime sets it: the timer ends a second from now
			((Enemy)bosses.CurrentBoss).StartTimer(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 1000);

			// Once the one-second timer ends, IsInRunwayMode turns true within the run loop.
			Assert.True(_game.RunUntil(() => bosses.IsInRunwayMode));
			// The boss is still on its lair tile in that mode.
			Assert.Equal(lair, bosses.CurrentBossTerritoryId);
		}

		[Fact]
		public void HeaderDestroyedByASceneChangeNoLongerCountsDownTheNightAttack()
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			// A CC1 producer last collected an hour ago (3600000 ms), so it has production to
			// collect at launch.
			_launch(saved => saved.hq_data.vehicles.Add(new Dto.UserVehicleData { type = Dto.VehicleType.CC1_PROD, grid_coord = new Dto.GridCoord { x = 2 }, level = new Dto.UserDataLevel { viewed = true }, collect_time = now - 3600000L }));
			IZombieNightProvider nights = _game.Actor<ZombieAttackManager>().NightAttackProvider;
			IVehicleOwned cc1 = _game.Actor<IHQManager>().GetOwnedVehicles(VehicleType.CC1_PROD)[0];
			// Waits until there is production to collect and a night attack countdown exists.
			Assert.True(_game.RunUntil(() => cc1.ProductionValueToCollect > 0 && nights.ZombieNightAttackCountdown != null));
			// the collected production flies to the header, which shows the countdown to the night attack
			_game.Actor<IHQManager>().CollectVehicleProduction(cc1);
			// Looks up the header's attack-countdown label by its path in the hierarchy; if any
			// node along the path is renamed, the lookup fails.
			UILabel time = UnityEngine.Object.FindObjectOfType<SOLDERA.Header.HeaderUI>().transform.FindChild("Container/CollapsePanelUI/Right/Container/AttackWithin/Time").GetComponent<UILabel>();
			// The label fills in once the header shows the countdown.
			Assert.True(_game.RunUntil(() => !string.IsNullOrEmpty(time.text)));

			// as the intro opens the comm room: a level load destroys the header
			SceneManager.GetInstance().LoadScene(SceneType.SceneTypeCommRoom);
			// The level has left the intro, so the load has happened and the header is destroyed.
			Assert.True(_game.RunUntil(() => Application.loadedLevelName != "introOpening"));
			// The label's text at the moment the header went away.
			string shown = time.text;

			// RunUntil returns false when the text never changes within its wait, which shows the
			// countdown no longer writes to the destroyed label.
			Assert.False(_game.RunUntil(() => time.text != shown));
		}

		[Fact]
		public void VehicleUpgradeIsPaidAndItsAccelerationGivesTheLevelAndItsXp()
		{
			_launch();
			IHQManager hq = _game.Actor<IHQManager>();
			IVehicleOwned center = hq.GetOwnedVehicle(VehicleType.TROOPS_RECRUITMENT);
			// Counts the saves logged so far, so the end of the test can wait for a new one.
			int saves = _game.Logged("SET_BACKUP ok");

			// _game is passed to the upgrade, and its Purchases list collects each
			// TransactionResult in call order.
			hq.UpgradeVehicleToNextLevel(center, _game);

			Assert.Equal(new[] { TransactionResult.SUCCESS }, _game.Purchases);
			Assert.True(center.IsUnderConstruction);
			// After the upgrade's price is paid, 200 of each construction currency is left.
			Assert.Equal(200, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));
			Assert.Equal(200, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_2));

			// The acceleration is paid as a second purchase.
			hq.AccelerateConstruction(center, _game);

			Assert.Equal(new[] { TransactionResult.SUCCESS, TransactionResult.SUCCESS }, _game.Purchases);
			Assert.False(center.IsUnderConstruction);
			// Acceleration ends the construction at once, at level index 1.
			Assert.Equal(1, center.LevelIndex);
			// The acceleration took its price in strong currency, leaving 95.
			Assert.Equal(95, _game.Amount(CurrencyType.STRONG_CURRENCY));
			// Ending the construction grants 20 XP.
			Assert.Equal(20, _game.Actor<IUserLevelManager>().CurrentLevel.RunningXp);
			Assert.True(_game.RunUntil(() => _game.Logged("SET_BACKUP ok") > saves));
		}

		[Fact]
		public void AccelerationShortOfStrongCurrencyIsRefusedAndTheMissingFuelIsOffered()
		{
			// The backup's strong currency (SC) balance is set to 2, below the acceleration's
			// price.
			_launch(saved => saved.shop_data.wallet.items.Find(i => i.type == Dto.CurrencyType.SC).value = 2);
			IHQManager hq = _game.Actor<IHQManager>();
			IVehicleOwned center = hq.GetOwnedVehicle(VehicleType.TROOPS_RECRUITMENT);
			UserDataAnalytics analytics = _game.Actor<AnalyticsSOLDERAManager>().UserDataAnalytics;
			hq.UpgradeVehicleToNextLevel(center, _game);

			// the acceleration costs 5 fuel
			hq.AccelerateConstruction(center, _game);

			// The acceleration ends as USER_CANCELLED. Nothing is spent and the construction keeps
			// running.
			Assert.Equal(new[] { TransactionResult.SUCCESS, TransactionResult.USER_CANCELLED }, _game.Purchases);
			Assert.True(center.IsUnderConstruction);
			Assert.Equal(2, _game.Amount(CurrencyType.STRONG_CURRENCY));
			// The shortfall opens the not-enough-strong-currency popup.
			Assert.NotNull(PopupManager.GetInstance().GetPopup<PopupNotEnoughStrongCurrency>());
			Dto.AnalyticsEvent missing = analytics.Events.Single(e => e.type == Dto.AnalyticsEventType.MissingSC);
			// The MissingSC analytics event carries the shortfall: 5 fuel needed − 2 owned = 3.
			Assert.Equal(3, missing.event_parameters.Single(p => p.name == "SC").value_int);
		}

		[Fact]
		public void UpgradesWaitUntilTheRunningConstructionIsAccelerated()
		{
			_launch();
			IHQManager hq = _game.Actor<IHQManager>();
			ITroopLogicManager troops = _game.Actor<ITroopLogicManager>();
			IVehicleOwned center = hq.GetOwnedVehicle(VehicleType.TROOPS_RECRUITMENT);
			// Starts one construction, so the next two upgrades find a construction already
			// running.
			hq.UpgradeVehicleToNextLevel(center, _game);

			hq.UpgradeVehicleToNextLevel(hq.GetOwnedVehicle(VehicleType.SCOUT), _game);
			// A troop upgrade waits on the same running vehicle construction as a second vehicle
			// upgrade does.
			troops.UpgradeTroopToNextLevel(troops.GetTroop(TroopType.SOLDIER), _game);

			Assert.Equal(new[] { TransactionResult.SUCCESS, TransactionResult.ERROR_NEED_ACCELERATION, TransactionResult.ERROR_NEED_ACCELERATION }, _game.Purchases);
			// ToAccelerate is indexed like Purchases. Each refused call records the vehicle whose
			// construction must be accelerated first, here the recruitment centre.
			Assert.Same(center, _game.ToAccelerate[1]);
			Assert.Same(center, _game.ToAccelerate[2]);
			// Only the first upgrade was paid; the refused ones leave both CC1 and troop currency
			// as they were.
			Assert.Equal(200, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));
			Assert.Equal(300, _game.Amount(CurrencyType.TROOP_CURRENCY));
			Assert.Equal(0, troops.GetTroop(TroopType.SOLDIER).LevelIndex);
		}

		[Fact]
		public void RvUpgradeIsAppliedOnceTheServerConfirmsItsLevel()
		{
			_launch();
			IHQManager hq = _game.Actor<IHQManager>();
			IVehicleOwned rv = hq.GetOwnedVehicle(VehicleType.RV);

			// The RV upgrade waits for the server: right after the call there is no purchase
			// result and the wallet is untouched.
			hq.UpgradeVehicleToNextLevel(rv, _game);

			Assert.Empty(_game.Purchases);
			Assert.Equal(1000, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));
			// The result arrives only after the server answers.
			Assert.True(_game.RunUntil(() => _game.Purchases.Count > 0));
			Assert.Equal(new[] { TransactionResult.SUCCESS }, _game.Purchases);
			Assert.Contains("SET_RV_LEVEL ok", _game.Server.Log);
			// The level is set once SET_RV_LEVEL succeeds, and the construction then runs.
			Assert.Equal(1, rv.LevelIndex);
			Assert.True(rv.IsUnderConstruction);
			// The price comes off only after the confirmation: 1000 − 500 CC1.
			Assert.Equal(500, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));
			Assert.Equal(200, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_2));
		}

		[Fact]
		public void TroopLevelBoughtIsSetOnTheServerAndPaidFromTheTroopCurrency()
		{
			_launch();
			ITroopLogicManager troops = _game.Actor<ITroopLogicManager>();
			ITroop soldier = troops.GetTroop(TroopType.SOLDIER);

			troops.UpgradeTroopToNextLevel(soldier, _game);

			// The troop upgrade also completes through the server, so the test waits for its
			// purchase result.
			Assert.True(_game.RunUntil(() => _game.Purchases.Count > 0));
			Assert.Equal(new[] { TransactionResult.SUCCESS }, _game.Purchases);
			Assert.Contains("SET_TROOP_LEVEL ok", _game.Server.Log);
			Assert.Equal(1, soldier.LevelIndex);
			Assert.True(soldier.IsUnderConstruction);
			Assert.True(troops.HasTroopCurrentlyUpgrading);
			// The troop level was paid from troop currency, leaving 100.
			Assert.Equal(100, _game.Amount(CurrencyType.TROOP_CURRENCY));
		}

		[Fact]
		public void TroopUpgradeEndingRaisesTheArmiesOnTheTerritoriesToItsLevel()
		{
			// the soldiers' level 2 was bought 585 s ago and takes 600 s (it ends on the real clock)
			_launch(saved =>
			{
				// Level index 1 started 585000 ms (585 s) ago and lasts 600 s, so 15 s of real
				// time remain at launch.
				saved.troop_data.troops[0].level = new Dto.UserDataLevel { index = 1, start_time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 585000, time_sec = 600, viewed = true };
				// Five soldiers on the territory, at troop level index 0 before the upgrade ends.
				_soldiersOnTheTerritory(saved, 5);
			});
			ITroopLogicManager troops = _game.Actor<ITroopLogicManager>();
			ITerritory territory = _game.Actor<MapLogicManager>().OwnedTerritories[0];
			Assert.True(troops.HasTroopCurrentlyUpgrading);
			Assert.Equal(0, territory.Army.GetUnit(TroopType.SOLDIER).TroopLevelIndex);

			// Allows up to 15000 frames for the remaining 15 s to pass on the real clock; no
			// acceleration is used.
			Assert.True(_game.Host.RunFrames(15000, () => !troops.HasTroopCurrentlyUpgrading, 2));

			// When the upgrade ends, the army on the territory takes the troop's new level index
			// and keeps its 5 soldiers.
			Assert.Equal(1, territory.Army.GetUnit(TroopType.SOLDIER).TroopLevelIndex);
			Assert.Equal(5, territory.Army.GetUnit(TroopType.SOLDIER).SoldiersCount);
			// The finished upgrade grants 10 XP.
			Assert.Equal(10, _game.Actor<IUserLevelManager>().CurrentLevel.RunningXp);
		}

		[Fact]
		public void TroopUpgradeEndedWhileAwayIsToBeViewedOnce()
		{
			// the soldiers' level 2 was bought an hour ago and took 600 s
			_launch(saved => saved.troop_data.troops[0].level = new Dto.UserDataLevel { index = 1, start_time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 3600000, time_sec = 600, viewed = true });
			ITroopLogicManager troops = _game.Actor<ITroopLogicManager>();
			ITroop soldier = troops.GetTroop(TroopType.SOLDIER);
			// The upgrade that ended while the player was away is not running, but is waiting to
			// be viewed.
			Assert.False(troops.HasTroopCurrentlyUpgrading);
			Assert.True(troops.HasTroopsToBeViewed);

			// Viewing it once clears the flag.
			Assert.True(troops.SetTroopViewed(soldier));

			Assert.False(troops.HasTroopsToBeViewed);
		}

		[Fact]
		public void DailyRewardIsCollectedOnceIntoTheWallet()
		{
			_launch();
			IPlayingDayProvider days = _game.Actor<IPlayingDayProvider>();
			IPlayingDay day = days.EndedDay;
			// Collect refuses a day that has not been marked WillBeCollected.
			Assert.False(day.Collect());

			// as PopupDailyRewards marks it, then its collect button
			day.WillBeCollected = true;
			Assert.True(day.Collect());

			// The reward lands in CC1 once.
			Assert.Equal(1140, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));
			Assert.False(days.HasCollectableFinishedDayToProcess);
			// A second Collect returns false and leaves the balance unchanged.
			Assert.False(day.Collect());
			Assert.Equal(1140, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));
		}

		[Fact]
		public void DayEndingWhileTheRewardIsShownIsRewardedOnceThatRewardIsCollected()
		{
			// today, 7 points, ends in 5 s; yesterday, 4 points, to reward
			long end = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 5000;
			// Two influence records: today runs until end (5 s from now) and began a day earlier;
			// yesterday ended exactly where today began.
			_launch(saved => saved.dr_data = new List<Dto.UserInfluenceData> {
				new Dto.UserInfluenceData { daily_ip_count = 7, daily_ip_start_date = end - _DAY, daily_ip_end_date = end },
				new Dto.UserInfluenceData { daily_ip_count = 4, daily_ip_start_date = end - 2 * _DAY, daily_ip_end_date = end - _DAY } });
			IPlayingDayProvider days = _game.Actor<IPlayingDayProvider>();
			IPlayingDay yesterday = days.EndedDay;
			IPlayingDay today = days.RunningDay;
			Assert.Equal(4, yesterday.InfluencePoints);
			// Yesterday is marked as shown, but is not collected until today has ended.
			yesterday.WillBeCollected = true;

			// About 5 s of real time pass while yesterday's reward is still uncollected.
			Assert.True(_game.RunUntil(() => today.IsEnded));
			// Collecting yesterday after that lets the day that has just ended (7 points) become
			// the ended day.
			Assert.True(yesterday.Collect());

			Assert.Equal(7, days.EndedDay.InfluencePoints);
			// A new running day follows, and the freshly ended day becomes collectable.
			Assert.True(days.RunningDay.IsRunning);
			Assert.True(_game.RunUntil(() => days.HasCollectableFinishedDayToProcess));
		}

		[Fact]
		public void ProductionLeftForHoursIsCappedAtTheProducersMaxStockAndCollectedOnce()
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			_launch(saved =>
			{
				// The CC1 producer was last collected 3 h ago and the TC producer 10 h ago, at a
				// second grid cell.
				saved.hq_data.vehicles.Add(new Dto.UserVehicleData { type = Dto.VehicleType.CC1_PROD, grid_coord = new Dto.GridCoord { x = 2 }, level = new Dto.UserDataLevel { viewed = true }, collect_time = now - 3 * 3600000L });
				saved.hq_data.vehicles.Add(new Dto.UserVehicleData { type = Dto.VehicleType.TC_PROD, grid_coord = new Dto.GridCoord { x = 2, y = 1 }, level = new Dto.UserDataLevel { viewed = true }, collect_time = now - 10 * 3600000L });
			});
			IHQManager hq = _game.Actor<IHQManager>();
			IVehicleOwned cc1 = hq.GetOwnedVehicles(VehicleType.CC1_PROD)[0];
			IVehicleOwned tc = hq.GetOwnedVehicles(VehicleType.TC_PROD)[0];
			// Production shows once the producers have updated after launch.
			Assert.True(_game.RunUntil(() => cc1.ProductionValueToCollect > 0 && tc.ProductionValueToCollect > 0));

			// 3 h at 60 an hour; 10 h at 20 an hour is capped at the level's max stock of 150
			Assert.Equal(180, cc1.ProductionValueToCollect);
			// 10 h × 20 = 200, held to the level's stock of 150.
			Assert.Equal(150, tc.ProductionValueToCollect);
			int before = _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1);
			// Collecting moves the whole 180 into the CC1 balance.
			CollectResult collected = hq.CollectVehicleProduction(cc1);
			Assert.Equal(CollectResultType.SUCCESS, collected.ResultType);
			Assert.Equal(180, collected.CollectedAmount);
			Assert.Equal(before + 180, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));
			// A second collect finds nothing and the balance stays the same.
			Assert.Equal(CollectResultType.ERROR_NOTHING_TO_COLLECT, hq.CollectVehicleProduction(cc1).ResultType);
			Assert.Equal(before + 180, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));
		}

		[Fact]
		public void BuildingAVehicleCompletesItsDailyQuestWhoseRewardIsCollected()
		{
			_launch();
			IHQManager hq = _game.Actor<IHQManager>();
			IQuestsListProvider daily = _game.Actor<IQuestsProvider>().DailyQuests;
			// In the launched data, index 1 of the daily list is the vehicle-build quest.
			IQuest quest = daily.GetAvailableQuestAtIndex(1);
			Assert.Equal(QuestType.COUNT_VEHICLE_TYPE_BUILD, quest.QuestType);
			Assert.False(quest.IsCollectable);

			// Buying a CC1 producer counts as the vehicle build the quest asks for.
			hq.BuyVehicle(hq.GetVechicleForSale(VehicleType.CC1_PROD), _game);

			Assert.Equal(new[] { TransactionResult.SUCCESS }, _game.Purchases);
			// The purchase cost 100 CC1 (1000 → 900).
			Assert.Equal(900, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));
			Assert.True(quest.IsCollectable);
			Assert.True(quest.Collect());
			// The quest's reward is paid in troop currency.
			Assert.Equal(400, _game.Amount(CurrencyType.TROOP_CURRENCY));
			// The collected quest leaves the two available daily slots.
			Assert.DoesNotContain(quest, new List<IQuest> { daily.GetAvailableQuestAtIndex(0), daily.GetAvailableQuestAtIndex(1) });
			// Its id is then recorded as collected in the daily list.
			Assert.True(((IQuestsListLogicManager)daily).IsCollectedQuestId(quest.QuestId));
		}

		[Fact]
		public void GradeQuestFollowsThePlayersGrade()
		{
			// the server holds a newer quests DB: its first survival quest is to reach grade 3, division 2
			string served = Path.Combine(_game.Work, "served");
			// Every shared data file is copied into a separate folder for the new server, so
			// GameRun.Data itself is never edited.
			Directory.CreateDirectory(served);
			foreach (string f in Directory.GetFiles(GameRun.Data))
			{
				File.Copy(f, Path.Combine(served, Path.GetFileName(f)));
			}
			string quests = Path.Combine(served, "quests.json");
			// By plain text replacement, raises the quests file version to 2 and turns the
			// territory-size quest into an upgrade-grade quest (target 7, grade index 2, division
			// index 1). If the file's spacing differs from these strings, the Replace calls change
			// nothing.
			File.WriteAllText(quests, File.ReadAllText(quests).Replace("\"version\": 1", "\"version\": 2")
				.Replace("\"TERRITORY_SIZE\"", "\"UPGRADE_GRADE\"").Replace("\"quest_param_territory_size\": {\"target\": 3}", "\"quest_param_upgrade_grade\": {\"target\": 7, \"grade_index\": 2, \"division_index\": 1}"));
			// A new server is started on the game's port and serves the edited folder.
			_game.Server = new GameServer.Server();
			_game.Server.Start(_game.Port, served);
			// Launch rather than LaunchReady; the next line waits explicitly until the plugin is
			// ready and a scene past the first one has loaded.
			_game.Launch(GameRun.ReturningPlayer());
			Assert.True(_game.RunUntil(() => _game.Plugin.IsReady && Application.loadedLevelName != Player.Host.FirstScene));
			IQuest quest = _game.Actor<IQuestsProvider>().SurvivalQuests.GetAvailableQuestAtIndex(0);
			Assert.Equal(QuestType.UPGRADE_GRADE, quest.QuestType);

			// the launch told the quests the player's grade: the first division of the first grade
			Assert.Equal(0, _game.Actor<Leaderboard.Grade.IGradeProvider>().GetCurrentUserGradeData().GlobalIndex);
			// At global grade index 0 the quest shows no progress toward its target and cannot be
			// collected.
			Assert.Equal(0, quest.CurrentProgressionValue);
			Assert.False(quest.IsCollectable);
		}

		[Fact]
		public void TasksOfABuildingComeFromTheServerAndAWonAttackTaskPaysAndLeavesTheSurvivors()
		{
			// Ten soldiers on the player's territory, to fight the attack task.
			_launch(saved => _soldiersOnTheTerritory(saved, 10));
			ITerritory territory = _game.Actor<MapLogicManager>().OwnedTerritories[0];
			// Filled inside the RunUntil predicate below.
			List<ITask> tasks = null;

			// read by BuildingTasksUI: the first read asks the server for the list
			Assert.True(_game.RunUntil(() => (tasks = territory.AvailableTasks) != null));
			// The task list comes from a GET_NEW_TASKS call to the server.
			Assert.Contains("GET_NEW_TASKS ok", _game.Server.Log);
			Assert.Equal(3, tasks.Count);
			// Picks the instant task with dangerosity 1. Find returns null if there is none, and
			// Run would then throw.
			ITask attack = tasks.Find(t => t.IsInstantTask && t.TaskDangerosityIndex == 1);
			IPlayingDayManager days = _game.Actor<IPlayingDayManager>();
			// Influence before the task, to check that the task adds exactly its own points.
			int influence = days.RunningDailyInfluencePoints;
			attack.Run(_game);
			// The attack's outcome comes back from the server, so the loop waits until the task
			// can be collected.
			Assert.True(_game.RunUntil(() => attack.IsCollectable));
			Assert.True(attack.Collect());

			Assert.Contains("ATTACK_ZOMBIE_TASK ok", _game.Server.Log);
			// Collecting pays the task's CC1 reward.
			Assert.Equal(1080, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));
			Assert.Equal(influence + attack.InfluencePoints, days.RunningDailyInfluencePoints);
			// Some of the 10 soldiers fell, but at least one survived on the territory.
			Assert.InRange(territory.Army.GetUnit(TroopType.SOLDIER).SoldiersCount, 1, 9);
			// The collected task leaves the building's task list.
			Assert.DoesNotContain(attack, territory.AvailableTasks);
		}

		[Fact]
		public void XpOverTwoLevelsSendsOneLevelUpWithTheLevelReached()
		{
			_launch();
			IUserLevelManager levels = _game.Actor<IUserLevelManager>();

			// level 1 takes 100 points, level 2 250
			_game.Plugin.FrontDispatcher.DispatchEvent("EVT_CTR_ADD_LEVEL_XP", new UserLevelEvent { AddedXp = 400 });

			// 400 XP crosses two levels: 400 − 100 − 250 = 50 running XP at level index 2.
			Assert.Equal(2, levels.CurrentLevel.LevelIndex);
			Assert.Equal(50, levels.CurrentLevel.RunningXp);
			Assert.Equal(500, levels.CurrentLevel.TotalXp);
			Assert.True(_game.RunUntil(() => _game.Logged("SET_XP_LEVEL ok") > 0));
			// A single SET_XP_LEVEL call for both levels crossed, carrying the level reached.
			Assert.Single(Array.FindAll(_game.Server.Log, l => l.StartsWith("SET_XP_LEVEL")));
		}
	}
}
