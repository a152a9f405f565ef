/*
 * Launches the game and drives the map through the calls its views make: placing the player,
 * nearby players and distances, scouting, attacking hostile zones, recruiting troops, and
 * building, moving and upgrading buildings. It checks territory states, wallet amounts, purchase
 * results and server log lines. The test class is itself the recruit and fight listener, so those
 * results collect in _recruits and _fights in call order. The helpers build on one another: Place
 * confirms a position and waits for the server's INIT_RV_LOCATION, Select dispatches the selection
 * event and reads back the selected territory, and SendSoldiers chains transport, recruitment,
 * confirmation and acceleration.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Core;
using Fight;
using Shop;
using SOLDERA.Map;
using SOLDERA.Map.Location;
using SOLDERA.Map.Utils;
using SOLDERA.Timer;
using SOLDERA.UI;
using Troops;
using UnityEngine;
using Xunit;
using Dto = Com.NordeVo.Calls.Dto;
using Enemy = Troops.Enemy;
using TroopType = Troops.TroopType;

namespace Soldera.Tests
{
	/// <summary>
	/// The map jobs of the launched game: locating the player, other players on the map, scouting,
	/// attacking a hostile zone and the buildings on territories, driven through the entries the
	/// map views call.
	/// </summary>
	[Collection("EngineRunLoop")]
	public class MapJobsTests : IDisposable, ITroopConfigurationListener, ILaunchFightListener
	{
		/// <summary>
		/// A new game for each test instance, disposed after each fact.
		/// </summary>
		readonly GameRun _game = new GameRun();
		/// <summary>
		/// Fight launch results in arrival order; tests read them by index.
		/// </summary>
		readonly List<LaunchFightResult> _fights = new List<LaunchFightResult>();
		/// <summary>
		/// Recruit results in call order; an index here matches the order of the RecruitOne calls.
		/// </summary>
		readonly List<TroopConfigurationRecruitResult> _recruits = new List<TroopConfigurationRecruitResult>();

		public void Dispose()
		{
			_game.Dispose();
		}

		/// <summary>
		/// No test here checks confirmation results, so the callback does nothing.
		/// </summary>
		public void OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult result, Dto.CallError error = null) { }

		public void OnTroopRecruitResult(ITroopConfigSlot slot, TroopConfigurationRecruitResult result)
		{
			_recruits.Add(result);
		}

		public void OnLaunchFightResult(IFight fight, LaunchFightResult result)
		{
			_fights.Add(result);
		}

		/// <summary>
		/// Fetched anew on each access rather than cached.
		/// </summary>
		MapLogicManager Map { get { return _game.Actor<MapLogicManager>(); } }

		/// <summary>The returning player's saved game, with a hostile zone of these zombies next to its building (100, 41).</summary>
		static Dto.UserBackup WithHostileZone(Dto.TroopType zombieType, int count)
		{
			Dto.UserBackup saved = GameRun.ReturningPlayer();
			Dto.TroopArmy zombies = new Dto.TroopArmy { units = new List<Dto.TroopUnit> { new Dto.TroopUnit { type = zombieType, count = count } } };
			// A ZOMBIES enemy with no timers on tile (101, 41), at difficulty 1.
			saved.territories_data.hostile = new List<Dto.UserTerritoryHostile> { new Dto.UserTerritoryHostile { territory_id = new TileCoordQr(101, 41).id, difficulty = 1, enemy = new Dto.Enemy { type = Dto.EnemyType.ZOMBIES, army = zombies } } };
			return saved;
		}

		/// <summary>The player's placement on the map, as the manual location view confirms it.</summary>
		TileCoordQr Place(TileCoordQr where)
		{
			// The call as the manual location view makes it.
			_game.Actor<LocationManager>().PlacePlayerAtPosition(where);
			// Waits until the server has accepted the RV location, so later map steps see a placed
			// player.
			Assert.True(_game.RunUntil(() => _game.Logged("INIT_RV_LOCATION ok") > 0));
			// Returns the position the manager kept, which tests compare with the one they asked
			// for.
			return _game.Actor<LocationManager>().LastKnownPosition;
		}

		Territory Select(long territoryId)
		{
			// Sent through the front dispatcher as the map view sends it.
			_game.Plugin.FrontDispatcher.DispatchEvent("EVT_MAP_CTRL_SELECT_TERRITORY", new MapEvent { TerritoryID = territoryId });
			// The cast throws if the selection is not a Territory.
			return (Territory)Map.SelectedTerritory;
		}

		/// <summary>Troops sent from the troops screen to the selected hostile zone, brought there at once (an accelerated trip).</summary>
		void SendSoldiers(Territory hostile, int count)
		{
			// Starts the transport toward the hostile zone before any troops are chosen in the
			// configurator.
			Map.SendTransportVehicle(hostile, _game);
			ITroopConfigurationManager configurator = _game.Actor<ITroopLogicManager>().TerritoryConfigurator;
			ITroopConfigSlot slot = configurator.GetSlotWithType(TroopType.SOLDIER);
			// Recruits one soldier per call; each result goes to OnTroopRecruitResult.
			for (int i = 0; i < count; i++) slot.RecruitOne(this, TroopType.SOLDIER);
			configurator.ConfirmConfiguration(this);
			// Confirming the configuration puts the troops on the way.
			Assert.Equal(TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING, hostile.TerritoryStateType);
			// Accelerate ends the trip at once; the run loop then waits for the arrival state.
			Map.Accelerate(hostile, _game);
			Assert.True(_game.RunUntil(() => hostile.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED));
		}

		// Location and HQ placement
		[Fact]
		public void AutoLocateWithoutGpsFallsBackToManualAndThePlacementGetsTheServerTimeZone()
		{
			_game.LaunchReady();
			LocationManager location = _game.Actor<LocationManager>();

			// With no GPS available, the auto-locate request falls back to manual mode.
			_game.Plugin.FrontDispatcher.DispatchEvent("EVT_CTR_LOCATION_AUTO_LOCATE");

			Assert.True(_game.RunUntil(() => location.LocationMode == LocationMode.MANUAL_MODE));
			Assert.Equal(LocationState.IS_DISABLED_NATIVE, location.LocationState);
			Assert.False(location.HasBeenLocatedOnce);

			// Tokyo's tile, built from longitude 139.7 and latitude 35.7.
			TileCoordQr tokyo = TileCoordQr.CreateFromLngLat(139.7, 35.7);
			// Place returns the same tile it was given.
			Assert.Equal(tokyo.id, Place(tokyo).id);
			Assert.True(location.HasBeenLocatedOnce);
			// the stand-in's time zone: the position's longitude in whole hours
			Assert.True(_game.RunUntil(() => _game.Actor<IDateManager>().UTCToLocalOffset == TimeSpan.FromHours(9)));
			Assert.True(_game.Actor<IDateManager>().HasSetInitRvLocation);
		}

		[Fact]
		public void ASecondPlacementTakesTheLongitudeLatitudeAndTimeZoneOfItsPlace()
		{
			_game.LaunchReady();
			// A first placement, in Paris, whose confirmation is not waited for before Tokyo is
			// placed.
			_game.Actor<LocationManager>().PlacePlayerAtPosition(TileCoordQr.CreateFromLngLat(2.35, 48.85));

			TileCoordQr tokyo = Place(TileCoordQr.CreateFromLngLat(139.7, 35.7));

			// Compared to 2 decimal places.
			Assert.Equal(139.7, tokyo.Lng, 2);
			Assert.Equal(35.7, tokyo.Lat, 2);
			// the stand-in's time zone comes from the position the game sends with its calls
			Assert.True(_game.RunUntil(() => _game.Actor<IDateManager>().UTCToLocalOffset == TimeSpan.FromHours(9)));
		}

		[Fact]
		public void AfterAGameReloadALocationRequestIsHandledOnce()
		{
			_game.LaunchReady();
			LocationManager location = _game.Actor<LocationManager>();
			Place(TileCoordQr.CreateFromLngLat(2.35, 48.85));
			// Switches to manual mode before the reload.
			_game.Plugin.FrontDispatcher.DispatchEvent("EVT_CTR_LOCATION_SWITCH_MANUAL");
			int updates = 0;
			// Counts location updates from this point on.
			location.AddEventListener(LocationEvent.EVT_DID_UPDATE_LOCATION, () => updates++);

			_game.Plugin.FrontDispatcher.DispatchEvent("EVT_CTRL_UNLOAD_RELOAD_GAME");
			// The reload is over once the plugin is ready and the CommRoom level has loaded.
			Assert.True(_game.RunUntil(() => _game.Plugin.IsReady && Application.loadedLevelName == "CommRoom"));
			// Reset, so only the request made after the reload is counted.
			updates = 0;
			_game.Plugin.FrontDispatcher.DispatchEvent("EVT_CTR_REQUEST_LOCATION");

			Assert.Equal(LocationMode.MANUAL_MODE, location.LocationMode);
			// Exactly one update for one request: the reload left no handler registered twice.
			Assert.Equal(1, updates);
		}

		// Map browsing: other players
		[Fact]
		public void NearbyPlayerShowsOnTheMapOnceThePlayerIsPlacedAndCanBeSelected()
		{
			_game.LaunchReady();
			// Another device placed about 0.01° from the player's Paris position.
			new OtherDevice(_game.Port, "Bea", new Dto.GeoCoord { longitude = 2.36, latitude = 48.86 });
			new OtherDevice(_game.Port, "Kenji", new Dto.GeoCoord { longitude = 139.69, latitude = 35.69 }); // in Tokyo: not near by
			// No players are loaded before the player is placed.
			Assert.Null(Map.PlayersOnMap);

			TileCoordQr here = Place(TileCoordQr.CreateFromLngLat(2.35, 48.85));

			// Once the player is placed, only the nearby device is listed.
			Assert.True(_game.RunUntil(() => Map.PlayersOnMap != null && Map.PlayersOnMap.Count == 1));
			Assert.Contains("GET_NEAR_BY_USERS ok", _game.Server.Log);
			Assert.Equal("Bea", Map.PlayersOnMap[0].UserNameZZPlayer);
			// The player's own tile is out of the fog of war.
			Assert.False(Map.IsInFogOfWar(here.id));
			_game.Plugin.FrontDispatcher.DispatchEvent("EVT_CTR_SELECT_PLAYER_ON_MAP", new MapEvent { PlayerId = Map.PlayersOnMap[0].UserIdZZPlayer });
			Assert.Same(Map.PlayersOnMap[0], Map.SelectedPlayer);

			// The distances the rows show: to a point (from the player, on a reused event), between
			// a given pair, and to a sector's centre from the player or from a given point.
			GeoCoordinatesEventBase.LatLng bea = new GeoCoordinatesEventBase.LatLng(48.86, 2.36), kenji = new GeoCoordinatesEventBase.LatLng(35.69, 139.69);
			// One event is reused for both points. LatLngs is replaced each time and the distances
			// are written back onto the event.
			GeoCoordinatesToDistanceEvent row = new GeoCoordinatesToDistanceEvent(false);
			foreach (GeoCoordinatesEventBase.LatLng other in new[] { bea, kenji })
			{
				row.LatLngs = new[] { other };
				_game.Plugin.FrontDispatcher.DispatchEvent(GeoCoordinatesToDistanceEvent.EVT_CTR_GEOCOORDINATES_TO_DISTANCE_PROCESS_DATA, row);
				// The distance runs from the placed player to each point.
				Assert.Equal(MapCoordConvert.GetDistance(other.Lat, other.Lng, here.Lat, here.Lng), row.Distances[0]);
			}
			// A pair gives the distance between its own two points, not from the player.
			GeoCoordinatesToDistanceEvent pair = new GeoCoordinatesToDistanceEvent(new[] { new GeoCoordinatesEventBase.LatLngToDistance(bea, kenji) }, false);
			_game.Plugin.FrontDispatcher.DispatchEvent(GeoCoordinatesToDistanceEvent.EVT_CTR_GEOCOORDINATES_TO_DISTANCE_PROCESS_DATA, pair);
			Assert.Equal(MapCoordConvert.GetDistance(bea.Lat, bea.Lng, kenji.Lat, kenji.Lng), pair.Distances[0]);
			// The sector containing Bea's tile, whose central territory is the target.
			SectorCoordQr sector = SectorCoordQr.FromTileCoordQr(TileCoordQr.CreateFromLngLat(bea.Lng, bea.Lat));
			TileCoordQr centre = sector.CentralTerritoryQr;
			foreach (CmdGeoCoordinatesToSectorCenterEvent toCentre in new[] { new CmdGeoCoordinatesToSectorCenterEvent(sector, false), new CmdGeoCoordinatesToSectorCenterEvent(kenji, sector, false) })
			{
				_game.Plugin.FrontDispatcher.DispatchEvent(CmdGeoCoordinatesToSectorCenterEvent.EVT_CTR_GEOCOORDINATES_TO_SECTOR_CENTER_PROCESS_DATA, toCentre);
				// UseUserPosition sets the expected origin: kenji when it is true, the placed
				// position otherwise.
				GeoCoordinatesEventBase.LatLng from = toCentre.UseUserPosition ? kenji : new GeoCoordinatesEventBase.LatLng(here);
				Assert.Equal(MapCoordConvert.GetDistance(from.Lat, from.Lng, centre.Lat, centre.Lng), toCentre.Distance);
			}
		}

		// Scouting
		[Fact]
		public void ScoutSentToATerritoryBringsBackItsEnemyAndReward()
		{
			_game.LaunchReady();
			TileCoordQr here = Place(TileCoordQr.CreateFromLngLat(2.35, 48.85));
			// The tile two steps along q from the placement.
			Territory target = Select(new TileCoordQr(here.q + 2, here.r).id);
			int troopCurrency = _game.Amount(CurrencyType.TROOP_CURRENCY), cc1 = _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1);

			Map.SendScoutVehicle(target, _game);
			// The scout is paid at once, in one purchase.
			Assert.Equal(TransactionResult.SUCCESS, _game.Purchases[0]);
			Assert.Equal(TerritoryStateType.SCOUT_VEHICLE_COMING, target.TerritoryStateType);
			// The scout's price comes from troop currency.
			Assert.True(_game.Amount(CurrencyType.TROOP_CURRENCY) < troopCurrency);
			// Acceleration skips the trip, and the result then comes from the server.
			Map.Accelerate(target, _game);
			Assert.True(_game.RunUntil(() => target.TerritoryStateType == TerritoryStateType.SCOUTED));
			Assert.Contains("GET_SCOUTED_TERRITORY_RESULT ok", _game.Server.Log);
			// The reward is read before the collect, to check the CC1 balance afterward.
			int reward = (int)target.Rewards.GetItem(CurrencyType.CONSTRUCTION_CURRENCY_1).Value;

			Map.CollectScout(target);

			// Collecting reveals the enemy, and the tile becomes a hostile zone.
			Assert.True(_game.RunUntil(() => target.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE));
			Assert.NotNull(target.Enemy);
			Assert.True(target.Enemy.HasArmy);
			Assert.True(reward > 0);
			// The CC1 balance rises by exactly the reward.
			Assert.Equal(cc1 + reward, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));
		}

		[Fact]
		public void ScoutIsRefusedOffScoutableLandAndWhileAwayAndACancelRefundsHalfItsPrice()
		{
			_game.LaunchReady();
			TileCoordQr here = Place(TileCoordQr.CreateFromLngLat(2.35, 48.85));
			int troopCurrency = _game.Amount(CurrencyType.TROOP_CURRENCY);

			// Scouting the player's own building tile is refused with ERROR_NOTHING_TO_PURCHASE.
			Map.SendScoutVehicle(Map.GetOwnedBuildingAtHighestLevel.Territory, _game);
			Territory first = Select(new TileCoordQr(here.q + 2, here.r).id);
			Map.SendScoutVehicle(first, _game);
			// The price is worked out from the drop in troop currency.
			int price = troopCurrency - _game.Amount(CurrencyType.TROOP_CURRENCY);
			Territory second = Select(new TileCoordQr(here.q - 2, here.r).id);
			// A second scout while the first is travelling is refused, with a request to
			// accelerate the first.
			Map.SendScoutVehicle(second, _game);

			Assert.Equal(new[] { TransactionResult.ERROR_NOTHING_TO_PURCHASE, TransactionResult.SUCCESS, TransactionResult.ERROR_NEED_ACCELERATION }, _game.Purchases);
			// ToAccelerate[2] holds the scout in flight.
			Assert.Same(first, _game.ToAccelerate[2]);
			// The refused target stays scoutable.
			Assert.Equal(TerritoryStateType.SCOUTABLE, second.TerritoryStateType);

			Assert.True(Map.Cancel(first));

			Assert.Equal(TerritoryStateType.SCOUTABLE, first.TerritoryStateType);
			// For example, a price of 100 gives back Math.Round(50) = 50, so the balance ends at
			// troopCurrency − 50.
			Assert.Equal(troopCurrency - price + (int)Math.Round(price * 0.5), _game.Amount(CurrencyType.TROOP_CURRENCY)); // building.json scout_refund_coeff
			// A scout cancelled before arrival never asks the server for its result.
			Assert.DoesNotContain(_game.Server.Log, l => l.StartsWith("GET_SCOUTED_TERRITORY_RESULT"));
		}

		[Fact]
		public void ScoutWhoseTripIsNotAcceleratedArrivesAndItsResultIsAsked()
		{
			Dto.UserBackup saved = GameRun.ReturningPlayer();
			// Scout target at (102, 41), sent from (100, 41) with an empty travel price.
			long target = new TileCoordQr(102, 41).id;
			// the saved game's scout, 12 s before the end of its trip (real time)
			saved.territories_data.scouting = new List<Dto.UserTerritoryScouting> { new Dto.UserTerritoryScouting { territory_id = target, travel_duration_sec = 120,
				travel_start_timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 108000, vehicle = new Dto.UserVehicleComing { territory_id_from = new TileCoordQr(100, 41).id, travel_price = new Dto.Wallet() } } };
			_game.LaunchReady(saved);
			Territory territory = (Territory)Map.GetTerritory(target);
			// At launch the saved trip is still under way.
			Assert.Equal(TerritoryStateType.SCOUT_VEHICLE_COMING, territory.TerritoryStateType);

			// Allows up to 15000 frames for the remaining seconds of real time; no acceleration is
			// used.
			Assert.True(_game.Host.RunFrames(15000, () => territory.TerritoryStateType == TerritoryStateType.SCOUTED, 2));
			Assert.Contains("GET_SCOUTED_TERRITORY_RESULT ok", _game.Server.Log);
		}

		// Attacking a territory
		[Fact]
		public void SoldiersSentToAHostileZoneWinItAndLeaveItClean()
		{
			_game.LaunchReady(WithHostileZone(Dto.TroopType.ZOMBIE_TYPE_1, 4));
			// The player is placed at (100, 43), near the zone.
			Place(new TileCoordQr(100, 43));
			Territory hostile = Select(new TileCoordQr(101, 41).id);
			// Five soldiers against four type-1 zombies.
			SendSoldiers(hostile, 5);
			int cc1 = _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1);

			Map.LaunchFight(hostile, this);

			// The fight result comes back from the server.
			Assert.True(_game.RunUntil(() => _fights.Count > 0));
			Assert.Equal(LaunchFightResult.SUCCESS, _fights[0]);
			Assert.Contains("ATTACK_HOSTILE_TERRITORY ok", _game.Server.Log);
			Assert.Equal(TerritoryStateType.HOSTILE_ZONE_ATTACK_RESULTS, hostile.TerritoryStateType);
			Assert.False(hostile.FightingResults.OpponentWins);
			// Collecting a won fight pays out and turns the zone clean.
			Assert.Equal(CollectResultType.SUCCESS, Map.CollectFight(hostile).ResultType);
			Assert.True(_game.RunUntil(() => hostile.TerritoryStateType == TerritoryStateType.CLEAN_ZONE));
			// CC1 rises from the fight's reward.
			Assert.True(_game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1) > cc1);
		}

		[Fact]
		public void FightIsRefusedBeforeTheTroopsArriveAndALostOneLeavesTheZoneHostile()
		{
			// Thirty type-3 zombies, so 30 × 30 = 900 life points.
			_game.LaunchReady(WithHostileZone(Dto.TroopType.ZOMBIE_TYPE_3, 30));
			Place(new TileCoordQr(100, 43));
			Territory hostile = Select(new TileCoordQr(101, 41).id);
			// troop.json: a zombie of type 3 has 30 life points
			Assert.Equal(900, hostile.Enemy.InitialPVCount);

			// With no troops on the zone, the fight is refused at once, and the result is reported
			// before the call returns.
			Map.LaunchFight(hostile, this);
			Assert.Equal(LaunchFightResult.ERROR_MISSING_FIGHTER, _fights[0]);

			// Five soldiers are far too few for 900 life points.
			SendSoldiers(hostile, 5);
			int cc1 = _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1);
			Map.LaunchFight(hostile, this);
			// Waits for the second result.
			Assert.True(_game.RunUntil(() => _fights.Count > 1));

			Assert.Equal(LaunchFightResult.SUCCESS, _fights[1]);
			Assert.True(hostile.FightingResults.OpponentWins);
			// A lost fight leaves the enemy at the life points the fight ended with.
			Assert.Equal(hostile.FightingResults.OpponentLifePointsEnd, ((Enemy)hostile.Enemy).CurrentPVCount);
			// A lost fight has nothing to collect, and the zone stays hostile.
			Assert.Equal(CollectResultType.ERROR_NOTHING_TO_COLLECT, Map.CollectFight(hostile).ResultType);
			Assert.Equal(TerritoryStateType.HOSTILE_ZONE, hostile.TerritoryStateType);
			Assert.True(hostile.Enemy.CurrentPVRate > 0);
			// No CC1 reward.
			Assert.Equal(cc1, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));
		}

		// Troops on a territory
		[Fact]
		public void SoldiersRecruitedOnABuildingStopAtItsCapAndLandInTheArmyTheServerGets()
		{
			_game.LaunchReady();
			// Selecting the player's own building tile, the one whose configurator the recruits
			// use.
			Territory territory = Select(new TileCoordQr(100, 41).id);
			ITroopConfigurationManager configurator = _game.Actor<ITroopLogicManager>().TerritoryConfigurator;
			ITroopConfigSlot slot = configurator.GetSlotWithType(TroopType.SOLDIER);

			// Slot index 1 does not exist at level 1, so this first recruit fails with
			// ERROR_GENERIC.
			configurator.GetSlotWithIndex(1).RecruitOne(this, TroopType.SOLDIER);
			// Six recruits into the soldier slot: five fit and the sixth, result index 6, hits the
			// cap.
			for (int i = 0; i < 6; i++) slot.RecruitOne(this, TroopType.SOLDIER);
			configurator.ConfirmConfiguration(this);

			// building.json: a level 1 building has one troop slot and holds 5 soldiers at most
			Assert.Equal(TroopConfigurationRecruitResult.ERROR_GENERIC, _recruits[0]);
			Assert.Equal(TroopConfigurationRecruitResult.ERROR_TROOPS_MAX_COUNT_REACHED, _recruits[6]);
			// The confirmed army shows up once the server accepts it.
			Assert.True(_game.RunUntil(() => territory.Army.TotalSoldiers == 5));
			// Confirming sent one SET_BUILDING_LEVEL carrying the army.
			Assert.Equal(1, _game.Logged("SET_BUILDING_LEVEL ok"));
			Assert.Equal(5, territory.Army.GetUnit(TroopType.SOLDIER).SoldiersCount);
			// Troop currency after paying for the five recruits.
			Assert.Equal(250, _game.Amount(CurrencyType.TROOP_CURRENCY));
		}

		// Buildings on territories
		/// <summary>The returning player's saved game with a clean zone at (102, 41) and this much CC1, launched.</summary>
		Territory LaunchWithCleanZone(int cc1 = 1000)
		{
			Dto.UserBackup saved = GameRun.ReturningPlayer();
			long clean = new TileCoordQr(102, 41).id;
			// A single cleaned territory at (102, 41).
			saved.territories_data.cleaned = new List<Dto.UserTerritoryCleaned> { new Dto.UserTerritoryCleaned { territory_id = clean } };
			// The CC1 balance is overwritten with the argument; the other currencies keep their
			// backup values.
			saved.shop_data.wallet.items.Find(i => i.type == Dto.CurrencyType.CC1).value = cc1;
			_game.LaunchReady(saved);
			return (Territory)Map.GetTerritory(clean);
		}

		[Fact]
		public void UpgradeShortOfCurrencyIsCancelledInItsPopupThenAMoveOntoACleanZoneIsSetThereOnTheServer()
		{
			// 500 CC1, short of the upgrade's price.
			Territory clean = LaunchWithCleanZone(500);
			IBuildingOwned building = Map.GetOwnedBuildingAtHighestLevel;
			ITerritory from = building.Territory;
			int sc = _game.Amount(CurrencyType.STRONG_CURRENCY);

			// building.json: level 2 costs 800 CC1; the popup offers the missing 300 for fuel and the player presses Cancel
			Map.UpgradeBuildingToNextLevel(building, _game);
			PopupNotEnoughWeakCurrency popup = PopupManager.GetInstance().GetPopup<PopupNotEnoughWeakCurrency>();
			// The label under the CC1 entry shows the shortfall.
			Assert.Equal("300", popup.currencies.Find("CC1").GetComponentInChildren<UILabel>().text);
			// Pressing Cancel; the sender argument is null.
			popup.OnTouchCancel(null);
			Assert.Equal(new[] { TransactionResult.USER_CANCELLED }, _game.Purchases);
			// The move goes to the clean zone's tile and is paid in strong currency.
			Map.MoveBuilding(building, new TileCoordQr(clean.TerritoryId), _game);

			Assert.True(_game.RunUntil(() => _game.Purchases.Count > 1));
			Assert.Equal(TransactionResult.SUCCESS, _game.Purchases[1]);
			Assert.Contains("SET_BUILDING_LEVEL ok", _game.Server.Log);
			// The same building object now stands on the clean zone.
			Assert.Equal(TerritoryStateType.BUILDING_OWNED, clean.TerritoryStateType);
			Assert.Same(building, clean.BuildingOwned);
			// The tile it left becomes a clean zone.
			Assert.Equal(TerritoryStateType.CLEAN_ZONE, from.TerritoryStateType);
			// The move cost 10 strong currency.
			Assert.Equal(sc - 10, _game.Amount(CurrencyType.STRONG_CURRENCY));
		}

		[Fact]
		public void BuildingBuiltOnACleanZoneIsSetOnTheServerAndItsAccelerationEndsIt()
		{
			Territory territory = LaunchWithCleanZone();
			int xp = _game.Actor<Users.IUserLevelManager>().CurrentLevel.RunningXp;

			// Building waits for the server's confirmation before its purchase result arrives.
			Map.BuildBuildingOnTerritory(territory, _game);

			Assert.True(_game.RunUntil(() => _game.Purchases.Count > 0));
			Assert.Equal(TransactionResult.SUCCESS, _game.Purchases[0]);
			Assert.Contains("SET_BUILDING_LEVEL ok", _game.Server.Log);
			Assert.Equal(TerritoryStateType.BUILDING_OWNED, territory.TerritoryStateType);
			BuildingOwned building = (BuildingOwned)territory.BuildingOwned;
			Assert.Equal(0, building.LevelIndex);
			// Allows 2 s between the server's start time and this read.
			Assert.InRange(building.RemainingTimeInSeconds, 58, 60); // building.json: level 1 takes 60 s
			// The build cost 300 CC1 (1000 → 700).
			Assert.Equal(700, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));

			Map.Accelerate(territory, _game);

			// The acceleration is paid as a second purchase.
			Assert.True(_game.RunUntil(() => _game.Purchases.Count > 1));
			Assert.Equal(TransactionResult.SUCCESS, _game.Purchases[1]);
			// The acceleration sends a second SET_BUILDING_LEVEL.
			Assert.Equal(2, _game.Logged("SET_BUILDING_LEVEL ok"));
			Assert.False(building.IsUpgrading);
			Assert.True(_game.Amount(CurrencyType.STRONG_CURRENCY) < 100);
			// Ending the construction grants 20 XP.
			Assert.Equal(xp + 20, _game.Actor<Users.IUserLevelManager>().CurrentLevel.RunningXp);
		}

		[Fact]
		public void CancelledUpgradeGoesBackALevelAndRefundsHalfItsPrice()
		{
			_game.LaunchReady();
			IBuildingOwned building = Map.GetTerritory(new TileCoordQr(100, 41).id).BuildingOwned;

			Map.UpgradeBuildingToNextLevel(building, _game);
			Assert.True(_game.RunUntil(() => _game.Purchases.Count > 0));
			// The level index rises when the upgrade starts, not when it ends.
			Assert.Equal(1, building.LevelIndex);
			Assert.True(building.IsUpgrading);
			// The upgrade cost 800 CC1 (1000 → 200).
			Assert.Equal(200, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));

			// Cancelling goes through the server as a second purchase.
			Assert.True(Map.Cancel(building.Territory, _game));

			Assert.True(_game.RunUntil(() => _game.Purchases.Count > 1));
			Assert.Equal(new[] { TransactionResult.SUCCESS, TransactionResult.SUCCESS }, _game.Purchases);
			Assert.Equal(0, building.LevelIndex);
			Assert.False(building.IsUpgrading);
			// Half of the 800 comes back: 200 + 400 = 600.
			Assert.Equal(600, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1)); // building.json upgrade_refund_coeff 0.5
			Assert.Equal(250, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_2));
			Assert.Equal(2, _game.Logged("SET_BUILDING_LEVEL ok"));
		}

		[Fact]
		public void BuildingTheServerDoesNotConfirmCostsNothing()
		{
			Territory territory = LaunchWithCleanZone();
			// The server is stopped before the build, so the call cannot be confirmed.
			_game.Server.Stop();

			Map.BuildBuildingOnTerritory(territory, _game);

			Assert.True(_game.RunUntil(() => _game.Purchases.Count > 0));
			Assert.Equal(TransactionResult.ERROR_CANT_REACH_SERVER, _game.Purchases[0]);
			// The tile stays clean and no CC1 is taken.
			Assert.Equal(TerritoryStateType.CLEAN_ZONE, territory.TerritoryStateType);
			Assert.Equal(1000, _game.Amount(CurrencyType.CONSTRUCTION_CURRENCY_1));
		}

		[Fact]
		public void MoveOntoUncleanLandAndASecondUpgradeAreRefused()
		{
			Dto.UserBackup saved = GameRun.ReturningPlayer();
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			// A second owned building at (104, 41), upgrading to index 1 for 600 s from now, so a
			// construction is already running.
			saved.territories_data.owned.Add(new Dto.UserTerritoryOwned { territory_id = new TileCoordQr(104, 41).id, level = new Dto.UserDataLevel { index = 1, start_time = now, time_sec = 600 }, troops = new Dto.TroopArmy() });
			_game.LaunchReady(saved);
			// The running upgrade is found from the backup.
			IBuildingOwned upgrading = Map.OwnedBuildingCurrentlyUpgrading;
			IBuildingOwned other = Map.GetTerritory(new TileCoordQr(100, 41).id).BuildingOwned;
			int sc = _game.Amount(CurrencyType.STRONG_CURRENCY);

			// (103, 41) is not a clean zone, so the move is refused as an invalid game action.
			Map.MoveBuilding(other, new TileCoordQr(103, 41), _game);
			// The upgrade waits on the construction already running.
			Map.UpgradeBuildingToNextLevel(other, _game);

			Assert.NotNull(upgrading);
			Assert.Equal(new[] { TransactionResult.ERROR_INVALID_GAME_ACTION, TransactionResult.ERROR_NEED_ACCELERATION }, _game.Purchases);
			// The building to accelerate is the one already upgrading.
			Assert.Same(upgrading, _game.ToAccelerate[1]);
			Assert.Equal(0, other.LevelIndex);
			// Neither refused action spends strong currency or reaches the server.
			Assert.Equal(sc, _game.Amount(CurrencyType.STRONG_CURRENCY));
			Assert.DoesNotContain(_game.Server.Log, l => l.StartsWith("SET_BUILDING_LEVEL"));
		}

		[Fact]
		public void ProductionOfBuildingsHoldingSoldiersIsHarvestedIntoTheCollectVehicle()
		{
			Dto.UserBackup saved = GameRun.ReturningPlayer();
			long twoHoursAgo = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 2 * 3600000L;
			// Two soldiers on the first owned building.
			Dto.UserTerritoryOwned guarded = saved.territories_data.owned[0];
			guarded.troops = new Dto.TroopArmy { units = new List<Dto.TroopUnit> { new Dto.TroopUnit { type = Dto.TroopType.SOLDIER, count = 2 } } };
			// A second building, with no troops.
			Dto.UserTerritoryOwned empty = new Dto.UserTerritoryOwned { territory_id = new TileCoordQr(104, 41).id, level = new Dto.UserDataLevel(), troops = new Dto.TroopArmy() };
			saved.territories_data.owned.Add(empty);
			foreach (Dto.UserTerritoryOwned owned in saved.territories_data.owned)
			{
				// Every owned building gets CC1 production starting two hours ago.
				owned.prod = new List<Dto.UserTerritoryProduction> { new Dto.UserTerritoryProduction { currency_type = Dto.CurrencyType.CC1, start_time = twoHoursAgo } };
			}
			// The HQ vehicle that gathers the buildings' CC1 production.
			saved.hq_data.vehicles.Add(new Dto.UserVehicleData { type = Dto.VehicleType.CC1_BUILDING_COLLECT, grid_coord = new Dto.GridCoord { x = 2 }, level = new Dto.UserDataLevel { viewed = true } });

			// Expected total: 2 h × 30 + 2 h × 2 soldiers × 1 = 60 + 4 = 64.
			_game.LaunchReady(saved);

			// two hours of a level 1 building (30 an hour) and of its 2 soldiers (1 an hour each);
			// the building without soldiers produces nothing
			Assert.Equal(64, _game.Actor<HQ.IHQManager>().GetOwnedVehicle(HQ.VehicleType.CC1_BUILDING_COLLECT).ProductionValueToCollect);
		}

		// Sectors

		[Fact]
		public void PooledCountdownOfASectorRowTakenAgainEndsAndIsLetGoAgain()
		{
			_game.LaunchReady();
			CountdownManager countdowns = _game.Actor<CountdownManager>();
			IDateProvider dates = _game.Actor<IDateProvider>();

			// as a row of the sector list takes the countdown of an attack, and lets it go when loaded again
			Countdown first = countdowns.GetCountdown(dates.SafeNowUTC, dates.SafeNowUTC.AddHours(1), true);
			// The pool's count while the countdown is held.
			int held = countdowns.CountdownCount;
			// Dispose hands the countdown back to the pool without marking it disposed, as the
			// asserts below show, so the next request reuses it.
			first.Dispose();
			Countdown again = countdowns.GetCountdown(dates.SafeNowUTC, dates.SafeNowUTC.AddSeconds(1), true);
			bool ended = false;
			// Listens for the end of the reused one-second countdown.
			again.AddEventListener(Countdown.Event.ENDED, () => ended = true);

			// The same object is handed out again, live, with its new one-second span.
			Assert.Same(first, again);
			Assert.False(again.IsDisposed);
			// It ends on its new end time.
			Assert.True(_game.RunUntil(() => ended));
			again.Dispose();
			// After the second dispose the pool's count drops by one.
			Assert.Equal(held - 1, countdowns.CountdownCount);
		}
	}
}
