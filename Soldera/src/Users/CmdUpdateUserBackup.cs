/*
 * Builds a complete save snapshot of the player's state whenever a user-data event arrives.
 * HandleEvent creates a fresh UserBackup, attaches it to the event, and first dispatches a
 * building-harvest event. It then runs a fixed sequence of helpers, each reading one injected
 * manager and filling one section of the snapshot: XP, influence, shop, HQ, troops, map
 * territories, quests, hints, location and settings. Scalar fields, defeated bosses, chat, faction
 * fights, tutorial, analytics, visibility, rate-this-app and cheat data follow. Most helpers reuse
 * a section if it exists and clear its lists, otherwise create it; sections whose source is null
 * are set to null.
 */
#region USINGS
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Notifications;
using Com.NordeVo.Calls.Dto;
using Shop;
using HQ;
using Troops;
using ZombieAttacks;
using Quests;
using SOLDERA.Tutorial;
using Com.NordeVo.Core;
using System.Collections.Generic;
using Leaderboard.Grade;
using System;
using SOLDERA.Map;
using Fight;
using UnityEngine;
using SOLDERA.Map.Location;
using SOLDERA.Sound;
using Chat;
using Boss;
using Influence;
using Territory = SOLDERA.Map.Territory;
using Wallet = Com.NordeVo.Calls.Dto.Wallet;
using WalletItem = Com.NordeVo.Calls.Dto.WalletItem;
using VehicleType = HQ.VehicleType;
using TroopArmy = Troops.TroopArmy;
using Troop = Troops.Troop;
using TroopType = Troops.TroopType;
using TroopUnit = Troops.TroopUnit;
#endregion

namespace Users {
	/// <summary>
	/// A controller that writes the snapshot into the UserDataEvent it receives. It does not store
	/// it, so the caller reads the result from the event after HandleEvent returns.
	/// </summary>
	public class CmdUpdateUserBackup : BasicController {
#region MANAGERS
		private IShopManager _shopManager;
		private IHQInventoryManager _hqManager;
		private ITroopLogicManager _troopsManager;
		private IMapLogicManager _mapManager;
		private IZombieBossManager _bossManager;
		private IUserLevelManager _xpManager;
		private IPlayingDayManager _influenceManager;
		/// <summary>
		/// Used only to fire the harvest event before any state is read.
		/// </summary>
		private IEventDispatcher _frontDispatcher;
		private IGradeManager _gradeManager;
		private IDateManager _dateManager;	
		private IZombieAttackAggregator _zombieAttackProvider;
		private IQuestsProvider _questsProvider;
		private IContextualHintManager _contextualHints;
		private ILocationManager _locationManager;
		private IUserLogicManager _userLogicManager;
		private IMusicManager _musicManager;
		private ISoundFxManager _soundFxManager;
		private INotificationScheduler _notifs;
		private IChatManager _chatManager;
		private ISectorManager _sectorManager;
		private ITutorialManager _tutorialManager;
		private Analytics.IAnalyticsSOLDERAManager _analyticsManager;
		private IMapLogicProvider _mapLogicProvider;
		/// <summary>
		/// Holds the previously loaded backup. When its UserBackup is null, the cheat and
		/// rate-this-app sections are written as null.
		/// </summary>
		private IUserBackupProvider _backupProvider;
#endregion

#region CTOR
		/// <summary>
		/// Stores every dependency as given, with no null checks. The hqProvider argument becomes
		/// _hqManager. Most of these are dereferenced without checks in HandleEvent, so they must
		/// be non-null by the time an event is handled.
		/// </summary>
		public CmdUpdateUserBackup(IShopManager shopManager,
			IHQInventoryManager hqProvider,
			ITroopLogicManager troopsManager,
			IMapLogicManager mapManager,
			IUserLevelManager xpManager,
			IPlayingDayManager influenceManager,
			IEventDispatcher frontDispatcher,
			IDateManager dateManager,
			IGradeManager gradeManager,
			IZombieBossManager bossManager,
			IZombieAttackAggregator zombieAttackProvider,
			IQuestsProvider questsProvider,
			IContextualHintManager contextualHints,
			ILocationManager locationManager,
			IUserLogicManager userLogicManager,
			IMusicManager musicManager,
			ISoundFxManager soundFxManager,
			INotificationScheduler notifs,
			IChatManager chatManager,
			ISectorManager sectorManager,
			ITutorialManager tutorialManager,
			Analytics.IAnalyticsSOLDERAManager analyticsManager,
			IMapLogicProvider mapLogicProvider,
			IUserBackupProvider backupProvider) {
			_shopManager = shopManager;
			_hqManager = hqProvider;
			_troopsManager = troopsManager;
			_mapManager = mapManager;
			_xpManager = xpManager;
			_influenceManager = influenceManager;
			_frontDispatcher = frontDispatcher;
			_gradeManager = gradeManager;
			_bossManager = bossManager;
			_dateManager = dateManager;
			_zombieAttackProvider = zombieAttackProvider;
			_questsProvider = questsProvider;
			_contextualHints = contextualHints;
			_locationManager = locationManager;
			_userLogicManager = userLogicManager;
			_musicManager = musicManager;
			_soundFxManager = soundFxManager;
			_notifs = notifs;
			_chatManager = chatManager;
			_sectorManager = sectorManager;
			_tutorialManager = tutorialManager;
			_analyticsManager = analyticsManager;
			_mapLogicProvider = mapLogicProvider;
			_backupProvider = backupProvider;
		}
#endregion
		
#region PROPERTIES
		/// <summary>
		/// Lazily caches Plugin.Instance. If the instance is still null, it is looked up again on
		/// the next access instead of caching null, and callers must test the result.
		/// </summary>
		private Plugin _plugin {
			get {
				if(null == __plugin) {
					__plugin = Plugin.Instance;
				}
				return __plugin;
			}
		}
#endregion
		
#region INTERFACE: IController
		/// <summary>
		/// Drops the manager references before the base cleanup. After this, HandleEvent would fail
		/// with a NullReferenceException at the first dispatch, so events must not reach a disposed
		/// controller.
		/// </summary>
		public override void Dispose() {
			_backupProvider = null;
			_shopManager = null;
			_hqManager = null;
			_troopsManager = null;
			_mapManager = null;
			_xpManager = null;
			_influenceManager = null;
			_frontDispatcher = null;
			_gradeManager = null;
			_zombieAttackProvider = null;
			_questsProvider = null;
			_userLogicManager = null;
			_musicManager = null;
			_soundFxManager = null;
			_notifs = null;
			_chatManager = null;
			_sectorManager = null;
			_tutorialManager = null;
			_analyticsManager = null;
			_mapLogicProvider = null;
			base.Dispose();
		}
#endregion

#region IMPLEMENTATION: BasicController
		public override void HandleEvent(string eventType, IEventData data) {
			// Any other event data, including null, is ignored entirely, and the base handler is
			// not called for it.
			if(null == data || !(data is UserDataEvent)) {
				return;
			}
			base.HandleEvent(eventType, data);
			// A brand-new UserBackup is built on every event. In this flow the helpers'
			// create-if-null branches therefore always run, and their Clear branches only matter
			// if a helper is handed an already-filled object.
			UserBackup bup = ((UserDataEvent)data).ProtoUserBackup = new UserBackup();
			// Fired before any section is read, so that production harvested by listeners that run
			// synchronously is reflected in the shop and HQ values below.
			_frontDispatcher.DispatchEvent("EVT_BUILDING_CTRL_HARVEST_BUILDINGS_NOW");
			_updateXpLevelData(bup);
			_updateInfluenceData(bup);
			_updateShopData(bup);
			_updateHqData(bup);
			_updateTroopsData(bup);
			_updateTerritoriesData(bup);
			_updateQuestsData(bup);
			_updateContextualHintsData(bup);
			_updateLocationData(bup);
			_updateSettingsData(bup);
			// When no plugin instance exists, sessions_count keeps its default value.
			if(null != _plugin) {
				bup.sessions_count = _plugin.SessionsCount;
			}
			bup.last_grade_seen = _gradeManager.LastGradeSeen;
			bup.last_known_night_attack_timestamp = DateUtils.GetTimestampUTC(_zombieAttackProvider.NightAttackProvider.LastKnownAttackDateUtc);
			bup.has_init_rv_location = _dateManager.HasSetInitRvLocation;
			// Only the whole-hours part of the offset is stored. For example, +05:30 gives 5 and
			// -03:30 gives -3.
			bup.jet_lag = _dateManager.UTCToLocalOffset.Hours;
			bup.victory_count = _mapManager.FightVictoriesCount;
			bup.notifications_register_count = _notifs.RegisterCount;
			// The list is created only when at least one index is returned, so it stays null when
			// no boss has been defeated. Duplicates are dropped: indices 2, 5, 2 yield [2, 5].
			IEnumerator<int> enumerator = _bossManager.DefeatedBossIndices;
			int idx = 0;
			while(enumerator.MoveNext()) {
				idx = enumerator.Current;
				if(null == bup.defeated_boss_indices) {
					bup.defeated_boss_indices = new List<int>();
				}
				if(!bup.defeated_boss_indices.Contains(idx)) {
					bup.defeated_boss_indices.Add(idx);
				}
			}
			bup.username = _userLogicManager.UserName;
			// Chat, faction fights, tutorial and analytics all use the same rule: a null source
			// gives a null section, otherwise its ToDto result.
			_updateChatData(bup);
			bup.should_sync_inventory = _userLogicManager.ShouldSynchronizeInventory;
			_updateFactionFights(bup);
			_updateTutorial(bup);
			_updateAnalytics(bup);
			_updateShowMeToOthersPlayers(bup);
			_updateRateThisApp(bup);
			_updateCheatData(bup);
			bup.user_email = _userLogicManager.UserEmail;
			bup.user_email_sent = _userLogicManager.UserEmailWasSentToServer;
		}
#endregion
		
#region HELPERS
		/// <summary>
		/// The cheat section depends on a backup having been loaded. Without one, the section is
		/// nulled even if the user manager holds cheat records.
		/// </summary>
		private void _updateCheatData(UserBackup bup) {
			if(_backupProvider.UserBackup == null) {
				Debug.Log("null val cheat data");
				bup.cheat_data = null;
				return;
			}
			if(null == bup.cheat_data) {
				bup.cheat_data = new List<CheatData>();
			}
			Dictionary<CheaterType, long> dict = _userLogicManager.CheaterDataList;
			// Each dictionary entry becomes one CheatData, with the enum name as text and the
			// last-cheat timestamp as the value. The Contains test relies on CheatData's equality
			// for these newly created objects.
			foreach(KeyValuePair<CheaterType, long> pair in dict) {
				CheatData data = new CheatData();
				data.cheat_type = pair.Key.ToString();
				data.timestamp_last_cheat = pair.Value;
				if(!bup.cheat_data.Contains(data)) {
					bup.cheat_data.Add(data);
				}
			}
		}
		private void _updateChatData(UserBackup bup) {			
			if(null == _chatManager.CollectedMessages) {
				bup.chat_collected_messages = null;
				return;
			}
			bup.chat_collected_messages = _chatManager.CollectedMessages.ToDto();
		}
		
		private void _updateFactionFights(UserBackup bup) {
			if(null == _sectorManager.UserDataFactionFights) {
				bup.faction_fights = null;
				return;
			}
			bup.faction_fights = _sectorManager.UserDataFactionFights.ToDto();
		}
		
		private void _updateTutorial(UserBackup bup) {
			if(null == _tutorialManager.UserDataTutorial) {
				bup.tutorial = null;
				return;
			}
			bup.tutorial = _tutorialManager.UserDataTutorial.ToDto();
		}
		
		private void _updateAnalytics(UserBackup bup) {			
			if(null == _analyticsManager.UserDataAnalytics) {
				bup.analytics = null;
				return;
			}
			bup.analytics = _analyticsManager.UserDataAnalytics.ToDto();
		}
		
		/// <summary>
		/// When no map provider is present, the player defaults to hidden. Otherwise the stored
		/// flag is the inverse of ShowToOthersPlayers.
		/// </summary>
		private void _updateShowMeToOthersPlayers(UserBackup bup) {
			if(_mapLogicProvider == null) {
				bup.hide_me_from_other_players = true;
				return;
			}
			bup.hide_me_from_other_players = !_mapLogicProvider.ShowToOthersPlayers;
		}
		
		/// <summary>
		/// Both the serialized data and the appearance count come from the loaded backup. On the
		/// null path only the data is cleared, and rate_this_app_appear_count keeps its default.
		/// </summary>
		private void _updateRateThisApp(UserBackup bup) {			
			if(_backupProvider.UserBackup == null || _backupProvider.UserBackup.RateThisApp == null) {
				Debug.Log("null val rta");
				bup.rate_this_app_data = null;
				return;
			}
			bup.rate_this_app_data = _backupProvider.UserBackup.RateThisApp.ToDto();
			bup.rate_this_app_appear_count = _backupProvider.UserBackup.RateThisApp.RateThisAppCount;
		}
		
		/// <summary>
		/// Music and sound flags are stored as "on", the inverse of the managers' off modes.
		/// notifs_on is always written as true, whatever the scheduler's state, while the detailed
		/// notification settings come from the scheduler's user data.
		/// </summary>
		private void _updateSettingsData(UserBackup bup) {
			if(null == bup.settings_data) {
				bup.settings_data = new UserSettingData();
			}
			bup.settings_data.music_on = !_musicManager.IsInOffMode;
			bup.settings_data.sound_fx_on = !_soundFxManager.IsInOffMode;
			bup.settings_data.notifs_on = true;
			bup.settings_data.notification_settings = _notifs.UserData.ToDto();
		}
		
		/// <summary>
		/// Copies the current level's index, running XP and total XP. CurrentLevel is assumed
		/// non-null.
		/// </summary>
		private void _updateXpLevelData(UserBackup bup) {
			if(null == bup.xp_data) {
				bup.xp_data = new UserXpData();
			}
			bup.xp_data.index = _xpManager.CurrentLevel.LevelIndex;
			bup.xp_data.xp_count = _xpManager.CurrentLevel.RunningXp;
			bup.xp_data.xp_total = _xpManager.CurrentLevel.TotalXp;
		}
		
		/// <summary>
		/// The list is emptied first, so a locked influence manager yields an empty list. Otherwise
		/// it holds up to two entries, the running day first and then the ended day, each with
		/// points and UTC start and end timestamps.
		/// </summary>
		private void _updateInfluenceData(UserBackup bup) {
			if(null == bup.dr_data) {
				bup.dr_data = new List<UserInfluenceData>();
			} else {
				bup.dr_data.Clear();
			}
			if(_influenceManager.IsLocked) {
				return;
			}
			UserInfluenceData data = null;
			IPlayingDay day = _influenceManager.RunningDay;
			if(null != day) {
				data = new UserInfluenceData();
				data.daily_ip_count = day.InfluencePoints;
				data.daily_ip_end_date = DateUtils.GetTimestampUTC(day.EndDayDate);
				data.daily_ip_start_date = DateUtils.GetTimestampUTC(day.StartDayDate);
				bup.dr_data.Add(data);
			}
			day = _influenceManager.EndedDay;
			if(null != day) {
				data = new UserInfluenceData();
				data.daily_ip_count = day.InfluencePoints;
				data.daily_ip_end_date = DateUtils.GetTimestampUTC(day.EndDayDate);
				data.daily_ip_start_date = DateUtils.GetTimestampUTC(day.StartDayDate);
				bup.dr_data.Add(data);
			}
		}
		
		/// <summary>
		/// Wallet and receipts are filled first, then the starter-pack flags and timestamps are
		/// copied directly from the shop manager.
		/// </summary>
		private void _updateShopData(UserBackup bup) {
			if(null == bup.shop_data) {
				bup.shop_data = new UserShopData();
			}
			_updateShopDataWallet(bup.shop_data);
			_updateShopDataReceipts(bup.shop_data);
			bup.shop_data.did_buy_starter_pack = _shopManager.HasBoughtStartedPack;
			bup.shop_data.starter_pack_end_timestamp_utc = _shopManager.StarterPackEndTimestampUtc;
			bup.shop_data.starter_pack_pass_end_timestamp_utc = _shopManager.StarterPackPassEndTimestampUtc;
			bup.shop_data.last_starterpack_view_apparition = _shopManager.LastStarterPackViewApparition;
		}
		
		/// <summary>
		/// Copies wallet items by position, reusing an existing DTO slot where one exists and
		/// appending otherwise. For example, 3 wallet items and 1 existing slot: slot 0 is
		/// overwritten and two are added. Slots beyond the wallet's count are left as they are.
		/// </summary>
		private void _updateShopDataWallet(UserShopData shopData) {
			if(null == shopData.wallet) {
				shopData.wallet = new Wallet();
			}
			if(null == shopData.wallet.items) {
				shopData.wallet.items = new List<WalletItem>();
			}
			int cpt = 0, amount = 0;
			List<IWalletItem> items = _shopManager.Wallet.Items;
			amount = items.Count;
			WalletItem tmpItemData;
			IWalletItem item;
			for(cpt = 0; cpt < amount; cpt++) {
				item = items[cpt];
				// True when no slot exists yet at index cpt.
				if(shopData.wallet.items.Count < (cpt + 1)) {
					shopData.wallet.items.Add(tmpItemData = new WalletItem());
				} else {
					tmpItemData = shopData.wallet.items[cpt];
				}
				tmpItemData.type = CurrencyTypeUtility.ToDto(item.CurrencyType);
				tmpItemData.value = item.Amount;
			}
		}
		
		/// <summary>
		/// Rebuilt from scratch on every call. Each in-app receipt the shop manager still holds is
		/// stored as pending validation together with its product. A null receipt collection leaves
		/// the list empty.
		/// </summary>
		private void _updateShopDataReceipts(UserShopData shopData) {
			if(null == shopData.shop_receipts_to_verify) {
				shopData.shop_receipts_to_verify = new List<IapShopReceipt>();
			}
			List<IapShopReceipt> receiptsToVerify = shopData.shop_receipts_to_verify;
			receiptsToVerify.Clear();
			ICollection<InAppShopReceipt> inappReceipts = _shopManager.InAppShopReceipts;
			if(null != inappReceipts) {
				foreach(InAppShopReceipt inApp in inappReceipts) {
					IapReceipt iap = new IapReceipt();
					iap.sku = inApp.Receipt.Sku;
					iap.title  = inApp.Receipt.Title;
					iap.description = inApp.Receipt.Description;
					iap.price = inApp.Receipt.Price;
					iap.order_id = inApp.Receipt.OrderId;
					iap.signature = inApp.Receipt.Signature;
					iap.token = inApp.Receipt.Token;
					iap.earnings = inApp.Receipt.Earnings.ToDto();
					iap.currency_code = inApp.Receipt.CurrencyCode;
					// Every saved receipt is marked as pending, whatever state it had in the shop
					// manager.
					iap.status = IapStatus.VALIDATION_PENDING;
					iap.payload = inApp.Receipt.Payload;
					iap.data = inApp.Receipt.Data;
					ShopProduct shopProduct = Shop.InAppPurchasableData.ToDto(inApp.Product);
					
					IapShopReceipt unvalideReceipt = new IapShopReceipt();
					unvalideReceipt.receipt = iap;
					unvalideReceipt.product = shopProduct;
					receiptsToVerify.Add(unvalideReceipt);
				}
			}
		}

		/// <summary>
		/// Writes one entry per owned vehicle, in the manager's order.
		/// </summary>
		private void _updateHqData(UserBackup bup) {
			if(null == bup.hq_data) {
				bup.hq_data = new UserHqData();
			}
			if(null == bup.hq_data.vehicles) {
				bup.hq_data.vehicles = new List<UserVehicleData>();
			} else {
				bup.hq_data.vehicles.Clear();
			}
			UserVehicleData vehicleData;
			List<VehicleOwned> ownedVehicles = _hqManager.AllMutableOwnedVehicles;
			int vehicleAmount = ownedVehicles.Count;
			VehicleOwned vehicle;
			for(int vehicleCpt = 0; vehicleCpt < vehicleAmount; vehicleCpt++) {
				vehicle = ownedVehicles[vehicleCpt];
				// The entry is added before the NONE check, so NONE vehicles still occupy an empty
				// slot. This keeps list positions aligned with the owned-vehicle list.
				bup.hq_data.vehicles.Add(vehicleData = new UserVehicleData());
				if(vehicle.Type == VehicleType.NONE) {
					continue;
				}
				vehicleData.type = VehicleTypeUtility.ToDto(vehicle.Type);
				vehicleData.grid_coord = new GridCoord();
				// Grid column maps to x and row maps to y.
				vehicleData.grid_coord.x = vehicle.GridCoord.column;
				vehicleData.grid_coord.y = vehicle.GridCoord.row;
				vehicleData.level = new Com.NordeVo.Calls.Dto.UserDataLevel();
				vehicleData.level.index = vehicle.LevelIndex;
				vehicleData.level.viewed = vehicle.IsViewed;
				// The start time is 0 unless the vehicle is under construction. The duration is 0
				// both when idle and when the construction duration is zero or negative.
				vehicleData.level.start_time = vehicle.IsUnderConstruction ? DateUtils.GetTimestampUTC(vehicle.Countdown.GetStartDateTime()) : 0;
				vehicleData.level.time_sec = (vehicle.IsUnderConstruction && vehicle.CurrentLevelConstructionDurationInSeconds > 0) ? vehicle.CurrentLevelConstructionDurationInSeconds : 0;
				vehicleData.collect_time = vehicle.LastCollectTimestamp;
				vehicleData.remains_after_collect = vehicle.ProdRemainingAfterLastCollect;
				// Troops are serialized only when the vehicle carries an army. Otherwise the field
				// keeps its default.
				if(vehicle.Army != null) {
					vehicleData.troops = ((TroopArmy)(vehicle.Army)).ToDto(true);
				}
			}
		}
		
		/// <summary>
		/// Mirrors the HQ vehicle logic for troops. Each troop adds an entry, NONE types stay empty
		/// placeholders, and construction times are zeroed when not constructing.
		/// </summary>
		private void _updateTroopsData(UserBackup bup) {
			if(null == bup.troop_data) {
				bup.troop_data = new UserTroopsData();
			}
			if(null == bup.troop_data.troops) {
				bup.troop_data.troops = new List<UserTroopData>();
			} else {
				bup.troop_data.troops.Clear();
			}
			UserTroopData troopData;
			IEnumerator<Troop> troopLoop = _troopsManager.AllMutableTroops;
			Troop troop;
			while(troopLoop.MoveNext()) {
				troop = troopLoop.Current;
				bup.troop_data.troops.Add(troopData = new UserTroopData());
				if(troop.Type == TroopType.NONE) {
					continue;
				}
				troopData.type = TroopTypeUtility.ToDto(troop.Type);
				troopData.level = new Com.NordeVo.Calls.Dto.UserDataLevel();
				troopData.level.index = troop.LevelIndex;
				troopData.level.viewed = troop.IsViewed;
				troopData.level.start_time = troop.IsUnderConstruction ? DateUtils.GetTimestampUTC(troop.Countdown.GetStartDateTime()) : 0;
				troopData.level.time_sec = (troop.IsUnderConstruction && troop.CurrentLevelConstructionDurationInSeconds > 0) ? troop.CurrentLevelConstructionDurationInSeconds : 0;
			}
		}
		
		/// <summary>
		/// All ten territory lists are emptied or created first. Then each remarkable territory is
		/// routed by its state type into exactly one list, or into none.
		/// </summary>
		private void _updateTerritoriesData(UserBackup bup) {	
			if(null == bup.territories_data) {
				bup.territories_data = new UserTerritoriesData();
			}
			if(null == bup.territories_data.owned) {
				bup.territories_data.owned = new List<UserTerritoryOwned>();
			} else {
				bup.territories_data.owned.Clear();
			}
			if(null == bup.territories_data.scouting) {
				bup.territories_data.scouting = new List<UserTerritoryScouting>();
			} else {
				bup.territories_data.scouting.Clear();
			}
			if(null == bup.territories_data.cleaned) {
				bup.territories_data.cleaned = new List<UserTerritoryCleaned>();
			} else {
				bup.territories_data.cleaned.Clear();
			}
			if(null == bup.territories_data.hostile) {
				bup.territories_data.hostile = new List<UserTerritoryHostile>();
			} else {
				bup.territories_data.hostile.Clear();
			}
			if(null == bup.territories_data.hostile_attack_result) {
				bup.territories_data.hostile_attack_result = new List<UserTerritoryHostileAttackResult>();
			} else {
				bup.territories_data.hostile_attack_result.Clear();
			}
			if(null == bup.territories_data.hostile_troops_arrived) {
				bup.territories_data.hostile_troops_arrived = new List<UserTerritoryHostileTroopsArrived>();
			} else {
				bup.territories_data.hostile_troops_arrived.Clear();
			}
			if(null == bup.territories_data.hostile_troops_coming) {
				bup.territories_data.hostile_troops_coming = new List<UserTerritoryHostileTroopsComing>();
			} else {
				bup.territories_data.hostile_troops_coming.Clear();
			}
			if(null == bup.territories_data.loading) {
				bup.territories_data.loading = new List<UserTerritoryLoading>();
			} else {
				bup.territories_data.loading.Clear();
			}
			if(null == bup.territories_data.lost_territories_ids) {
				bup.territories_data.lost_territories_ids = new List<long>();
			} else {
				bup.territories_data.lost_territories_ids.Clear();
			}
			if(null == bup.territories_data.scouted) {
				bup.territories_data.scouted = new List<UserTerritoryScouted>();
			} else {
				bup.territories_data.scouted.Clear();
			}
			UserDataTerritoryOwned territoryOwnedData;
			BuildingOwned building;
			UserDataTerritoryScouting territoryScoutingData;
			MutableVehicleComing vehicleComing;
			UserDataTerritoryCleaned territoryCleanedData;
			UserDataTerritoryHostile territoryHostileData;
			UserDataTerritoryHostileAttackResult territoryHostileAttackResultData;
			UserDataTerritoryHostileTroopsArrived territoryHostileTroopsArrivedData;
			UserDataTerritoryHostileTroopsComing territoryHostileTroopsComingData;
			UserDataTerritoryLoading territoryLoadingData;
			UserDataTerritoryScouted territoryScoutedData;
			IEnumerator<Territory> territoryLoop = _mapManager.RemarquableTerritoriesMutable;
			Territory territory;
			TerritoryState territoryState;
			while(territoryLoop.MoveNext()) {
				territory = territoryLoop.Current;
				territoryState = territory.State;
				switch(territoryState.TerritoryStateType) {
				// Owned buildings use IsUpgrading, not IsUnderConstruction, to decide their timer
				// fields. Viewed is always stored as true.
				case TerritoryStateType.BUILDING_OWNED:						
					building = ((BuildingOwned)(territory.BuildingOwned));
					territoryOwnedData = new UserDataTerritoryOwned();
					territoryOwnedData.InfluencePointsBase = territory.BaseInfluencePoints;
					territoryOwnedData.Level = new UserDataLevel();
					territoryOwnedData.Level.Index = building.LevelIndex;
					territoryOwnedData.Level.StartTime = (building.IsUpgrading) ? DateUtils.GetTimestampUTC(building.Countdown.GetStartDateTime()) : 0;
					territoryOwnedData.Level.TimeInSeconds = (building.IsUpgrading && building.CurrentLevelConstructionDurationInSeconds > 0) ? building.CurrentLevelConstructionDurationInSeconds : 0;
					territoryOwnedData.Level.Viewed = true;
					territoryOwnedData.Prod = territory.____prodStatus;
					territoryOwnedData.Tasks = territory.____tasksProvider.GetBackup();
					territoryOwnedData.TerritoryId = territory.TerritoryId;
					// The army cast assumes the state's army is a TroopArmy. A different
					// implementation would throw InvalidCastException here.
					territoryOwnedData.Troops = (TroopArmy)(territoryState.Army);
					bup.territories_data.owned.Add(territoryOwnedData.ToDto());
					break;
				case TerritoryStateType.CLEAN_ZONE:
					territoryCleanedData = new UserDataTerritoryCleaned();
					territoryCleanedData.TerritoryId = territory.TerritoryId;
					territoryCleanedData.InfluencePointsBase = territory.BaseInfluencePoints;
					bup.territories_data.cleaned.Add(territoryCleanedData.ToDto());
					break;
				case TerritoryStateType.HOSTILE_ZONE:
					territoryHostileData = new UserDataTerritoryHostile();
					_fillHostileUserData(territoryHostileData, territory, territoryState);
					bup.territories_data.hostile.Add(territoryHostileData.ToDto());
					break;
				// Saves the finished fight, the enemy and both the item and influence-point
				// rewards, so the result can still be shown after reload.
				case TerritoryStateType.HOSTILE_ZONE_ATTACK_RESULTS:
					territoryHostileAttackResultData = new UserDataTerritoryHostileAttackResult();
					territoryHostileAttackResultData.TerritoryId = territory.TerritoryId;
					territoryHostileAttackResultData.Enemy = (Troops.Enemy) (territoryState.Enemy);
					territoryHostileAttackResultData.Fight = ((FightLogic)(territoryState.FightingResults));
					territoryHostileAttackResultData.Reward = territoryState.Rewards;
					territoryHostileAttackResultData.RewardInfluencePoints = territoryState.RewardsInfluencePoints;
					bup.territories_data.hostile_attack_result.Add(territoryHostileAttackResultData.ToDto());
					break;
				case TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED:
					TroopArmy tmpArmy = (TroopArmy)(territoryState.Army);
					if(tmpArmy == null) {
						//solidiers placeholder for waves
						tmpArmy = new TroopArmy(new TroopUnit[] {});
						TroopUnit supportSolider = new TroopUnit();
						supportSolider.TroopType = TroopType.SOLDIER;
						supportSolider.SoldiersCount = 1;
						supportSolider.TroopLevelIndex = -1; //soldier doesn't have any level placeholder
						tmpArmy.AddUnit(supportSolider);
					}
					territoryHostileTroopsArrivedData = new UserDataTerritoryHostileTroopsArrived();
					territoryHostileTroopsArrivedData.Army = tmpArmy;
					territoryHostileTroopsArrivedData.Enemy = (Troops.Enemy) (territoryState.Enemy);
					territoryHostileTroopsArrivedData.TerritoryId = territory.TerritoryId;
					territoryHostileTroopsArrivedData.Difficulty = territory.Difficulty;
					bup.territories_data.hostile_troops_arrived.Add(territoryHostileTroopsArrivedData.ToDto());
					break;
				case TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING:
					vehicleComing = territoryState.MutableVehicleComing;
					territoryHostileTroopsComingData = new UserDataTerritoryHostileTroopsComing();
					territoryHostileTroopsComingData.Enemy = (Troops.Enemy) (territoryState.Enemy);
					territoryHostileTroopsComingData.TerritoryId = territory.TerritoryId;
					// Convert.ToInt32 rounds the total seconds to the nearest integer, with halves
					// going to even. For example, 90.6 s is stored as 91.
					territoryHostileTroopsComingData.TravelDurationSeconds = Convert.ToInt32(vehicleComing.MutableVehicle.TravelCountdown.GetTimeSpan().TotalSeconds);
					territoryHostileTroopsComingData.TravelStartTime = DateUtils.GetTimestampUTC(vehicleComing.MutableVehicle.TravelCountdown.GetStartDateTime());
					territoryHostileTroopsComingData.VehicleComing = new UserDataVehicleComing();
					territoryHostileTroopsComingData.VehicleComing.TerritoryIdFrom = vehicleComing.CoordFrom.id;
					territoryHostileTroopsComingData.VehicleComing.TravelPrice = vehicleComing.TravelPrice;
					territoryHostileTroopsComingData.Difficulty = territory.Difficulty;
					bup.territories_data.hostile_troops_coming.Add(territoryHostileTroopsComingData.ToDto());
					break;
				// Saves which state the territory moves to once loading ends, plus whether the
				// server should re-check it.
				case TerritoryStateType.LOADING:
					territoryLoadingData = new UserDataTerritoryLoading();
					territoryLoadingData.NextTerritoryStateType = territoryState.NextStateType;
					territoryLoadingData.TerritoryId = territory.TerritoryId;
					territoryLoadingData.ServerShouldCheckTerritoryState = territory.ServerShouldCheckState;
					bup.territories_data.loading.Add(territoryLoadingData.ToDto());
					break;
				case TerritoryStateType.SCOUT_VEHICLE_COMING:
					vehicleComing = territoryState.MutableVehicleComing;
					territoryScoutingData = new UserDataTerritoryScouting();
					// The scouting entry is keyed by the travelling vehicle's destination id, not
					// by territory.TerritoryId, and the origin id comes from CoordFrom.
					territoryScoutingData.TerritoryId = vehicleComing.CoordTo.id;
					territoryScoutingData.TravelDurationSeconds = Convert.ToInt32(vehicleComing.MutableVehicle.TravelCountdown.GetTimeSpan().TotalSeconds);
					territoryScoutingData.TravelStartTime = DateUtils.GetTimestampUTC(vehicleComing.MutableVehicle.TravelCountdown.GetStartDateTime());
					territoryScoutingData.VehicleComing = new UserDataVehicleComing();
					territoryScoutingData.VehicleComing.TerritoryIdFrom = vehicleComing.CoordFrom.id;
					territoryScoutingData.VehicleComing.TravelPrice = vehicleComing.TravelPrice;
					bup.territories_data.scouting.Add(territoryScoutingData.ToDto());
					break;
				// Scoutable territories are saved only when lost, and then only as a bare id in
				// lost_territories_ids.
				case TerritoryStateType.SCOUTABLE:
					if(!territory.IsLost) {
						break;
					}
					bup.territories_data.lost_territories_ids.Add((long)territory.TerritoryId);
					break;
				case TerritoryStateType.SCOUTED:
					territoryScoutedData = new UserDataTerritoryScouted();
					territoryScoutedData.Reward = territoryState.Rewards;
					territoryScoutedData.Difficulty = territory.Difficulty;
					territoryScoutedData.TerritoryId = territory.TerritoryId;
					// The hostile state that follows scouting is built from NextState, so the
					// enemy and difficulty shown after scouting survive a reload.
					_fillHostileUserData((territoryScoutedData.NextStateHostile = new UserDataTerritoryHostile()), territory, territoryState.NextState);
					bup.territories_data.scouted.Add(territoryScoutedData.ToDto());
					break;
				// Territories in any other state are not written to the backup.
				default: break;
				}
			}
		}
		
		/// <summary>
		/// A new location section is built each time. LockedPosition repeats the last known
		/// position when the location is locked, and is null otherwise.
		/// </summary>
		private void _updateLocationData(UserBackup bup) {
			UserDataLocation locationData = new UserDataLocation();
			locationData.LastKnownPosition = _locationManager.LastKnownPosition;
			locationData.LastLocationMode = _locationManager.LocationMode;
			locationData.LastLocationState = _locationManager.LocationState;
			locationData.NeedAutoModeOnEnable = _locationManager.NeedToSwitchToAutoModeOnEnable;
			locationData.GeolocDisabledCount = _locationManager.GeolocDisabledInGameCount;
			if(_locationManager.IsLockedLocation) {
				locationData.LockedPosition = _locationManager.LastKnownPosition;
			} else {
				locationData.LockedPosition = null;
			}
			locationData.IsLockedLocation = _locationManager.IsLockedLocation;
			bup.location_data = locationData.ToDto();
		}
		
		/// <summary>
		/// Copies every hint key with its seen flag. Add would throw if the enumerator ever yielded
		/// the same key twice.
		/// </summary>
		private void _updateContextualHintsData(UserBackup bup) {
			UserDataContextualHints contextualHints = new UserDataContextualHints();
			IEnumerator<KeyValuePair<string, bool>> iterator = _contextualHints.AllHasSeen;
			while(iterator.MoveNext()) {
				contextualHints.HasSeenFlags.Add(iterator.Current.Key, iterator.Current.Value);
			}
			bup.contextual_hints_data = contextualHints.ToDto();
		}
		
		/// <summary>
		/// Replaces the whole quests section with new objects. Both quest managers are cast to
		/// their concrete types, so any other implementation throws InvalidCastException.
		/// </summary>
		private void _updateQuestsData(UserBackup bup) {
			UserQuestsData data = new UserQuestsData();
			UserQuestsDataDaily dDaily = new UserQuestsDataDaily();			
			DailyQuestsListLogicManager managerDaily = (DailyQuestsListLogicManager)_questsProvider.DailyQuests;
			dDaily.rv_level = managerDaily.RVLevel;
			dDaily.current_day = managerDaily.CurrentDay;
			dDaily.running_quests = new List<UserQuestProgression>();			
			// Each available quest is stored as its id plus current progress value, in the
			// manager's enumeration order.
			IEnumerator<IQuest> loopDaily = managerDaily.GetAvailableQuests();
			while(loopDaily.MoveNext()) {
				IQuest quest = loopDaily.Current;
				UserQuestProgression progression = new UserQuestProgression();
				progression.quest_id = quest.QuestId;
				progression.current_progression_value = quest.CurrentProgressionValue;
				dDaily.running_quests.Add(progression);
			}
			dDaily.collected_quests_ids = new List<int>();
			IEnumerator<int> loopCollectIdsDaily = managerDaily.GetCollectedQuestsIds();
			while(loopCollectIdsDaily.MoveNext()) {
				int collectId = loopCollectIdsDaily.Current;
				dDaily.collected_quests_ids.Add(collectId);
			}
			data.daily = dDaily;
			
			UserQuestsDataSurvival dSurvival = new UserQuestsDataSurvival();
			SurvivalQuestsListLogicManager managerSurvival = (SurvivalQuestsListLogicManager)_questsProvider.SurvivalQuests;
			dSurvival.running_quests = new List<UserQuestProgression>();
			IEnumerator<IQuest> loopSurvival = managerSurvival.GetAvailableQuests();
			while(loopSurvival.MoveNext()) {
				IQuest quest = loopSurvival.Current;
				UserQuestProgression progression = new UserQuestProgression();
				progression.quest_id = quest.QuestId;
				progression.current_progression_value = quest.CurrentProgressionValue;
				dSurvival.running_quests.Add(progression);
			}
			dSurvival.collected_quests_ids = new List<int>();
			IEnumerator<int> loopCollectIdsSurvival = managerSurvival.GetCollectedQuestsIds();
			while(loopCollectIdsSurvival.MoveNext()) {
				int collectId = loopCollectIdsSurvival.Current;
				dSurvival.collected_quests_ids.Add(collectId);
			}
			// Survival data additionally keeps the achievement ids already sent. A null enumerator
			// is tolerated and leaves the list empty.
			dSurvival.sent_achievement_ids_gpgs = new List<string>();
			IEnumerator<string> loopAchievement = managerSurvival.GetSentAchievementIds();
			while(loopAchievement != null && loopAchievement.MoveNext()) {
				string achievementId = loopAchievement.Current;
				dSurvival.sent_achievement_ids_gpgs.Add(achievementId);
			}
			
			data.survival = dSurvival;
			bup.quests_data = data;
		}
		
		/// <summary>
		/// Shared by the HOSTILE_ZONE and SCOUTED cases. It copies id and difficulty from the
		/// territory, and the enemy from whichever state is passed in.
		/// </summary>
		private void _fillHostileUserData(UserDataTerritoryHostile hostileData, Territory terr, TerritoryState terrState) {						
			hostileData.TerritoryId = terr.TerritoryId;
			hostileData.Enemy = (Troops.Enemy) (terrState.Enemy);
			hostileData.Difficulty = terr.Difficulty;
		}
		#endregion
#region GETSET
#endregion
#region LOCAL

		/// <summary>
		/// Backing cache for _plugin. It stays null until Plugin.Instance first returns a value.
		/// </summary>
		private Plugin __plugin;
#endregion
	}
}
