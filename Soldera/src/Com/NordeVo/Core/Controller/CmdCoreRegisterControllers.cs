/*
 * Wires the game's commands into a FrontController. On any event other than the unregister event,
 * HandleEvent builds each command, passes it the managers it needs and binds it to one or more
 * event type strings through AddController. Every string and controller passed along is also
 * appended to two private lists. The unregister event walks those lists to remove the event types
 * from the front controller and dispose the controllers. Managers come from the Plugin through
 * private getters: some keep the first non-null result in a backing field, and the rest ask the
 * plugin on every access.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLDERA.Sound;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;
using Users;
using SOLDERA.Map;
using HQ;
using Shop;
using Conversion;
using SOLDERA.Map.Input;
using ZombieAttacks;
using Com.NordeVo.Calls;
using Com.NordeVo.Config;
using SOLDERA.Map.Location;
using Influence;
using Boss;
using Quests;
using Leaderboard;
using SOLDERA.Tutorial;
using GameSettings;
using Com.NordeVo.Version;
using Achievements;
using Leaderboard.Grade;
using Com.NordeVo.Localization;
using Chat;
using Soldera.Map.FpsCheck;
using Soldera.Map.Particles;
using Com.NordeVo.Core.Notifications;

namespace Com.NordeVo.Core.Controller
{
    /// <summary>
    /// Registers and later tears down the project's event controllers. It is itself a
    /// BasicController, so all of its work is driven through HandleEvent with an event type string.
    /// </summary>
    public class CmdCoreRegisterControllers : BasicController
    {
        /// <summary>
        /// Source of every manager the getters below return. Every getter reads through it until
        /// its own cache, if it has one, is filled, and Dispose clears it.
        /// </summary>
        Plugin               _plugin           = null;
        /// <summary>
        /// Receives every AddController call made during registration and every RemoveController
        /// call made during teardown.
        /// </summary>
        FrontController      _frontController  = null; 
        /// <summary>
        /// Handed to most commands so they can dispatch events of their own. HandleEvent never
        /// dispatches through it itself.
        /// </summary>
        IEventDispatcher     _frontDispatcher  = null;
        
        /// <summary>
        /// Backing fields for the caching getters further down. Each stays null until its getter
        /// gets a non-null actor from the plugin, then holds that actor for all later reads.
        /// </summary>
        CoroutineFactory     __mCoroutiner      = null;
        UserDataManager      __mUserData        = null;
        UserLogicManager     __mUserLogic       = null;
        CallsManager         __mCallsManager    = null;
        Com.NordeVo.Config.Conf            __mConfig          = null;
        VersionsManager      __mVersionsManager = null;
        LocalizationManager  __mLocalization    = null;
        SOLDERA.Timer.CountdownManager      __mCountdownManager   = null;
        DateManager          __mDates           = null;
        GameSettingsManager  __mGameSettings    = null;
        ContextualHintManager __mContextualHintManager = null;
        ConversionDataManager __mConversionData = null;
        MusicManager __mainThemeManager         = null;
        SoundFxManager __soundFxManager         = null;

        /// <summary>
        /// Every event type string passed to AddController, in call order and with repeats kept,
        /// because the unregister branch calls RemoveController once per entry. Several strings
        /// appear twice because each is bound to two controllers: the app foreground and background
        /// events, the owned-territory-count event and both boss escape events.
        /// </summary>
        List<string> _registeredEventTypes  = new List<string> ();
        /// <summary>
        /// Controllers to dispose on unregister; an instance enters once per
        /// _addRegisteredController call. The fg/bg screen blocker, territory select, sector select
        /// and players-on-map commands are wrapped at each of their registrations, so each is
        /// listed, and later disposed, once per registration. A command wrapped once and then
        /// reused through a local variable is listed only once.
        /// </summary>
        List<IController> _registeredControllers = new List<IController> ();

        /// <summary>
        /// Only stores the three references. No controller is built or registered until HandleEvent
        /// runs with a non-unregister event type.
        /// </summary>
        public CmdCoreRegisterControllers (Plugin plugin, FrontController frontController, IEventDispatcher frontDispatcher)
        {
            // Stored as given with no null check, and every getter later dereferences _plugin, so
            // a null plugin would only surface during registration.
            _plugin           = plugin;
            _frontController  = frontController;
            _frontDispatcher  = frontDispatcher;
        }

        /// <summary>
        /// Records the event type for teardown and returns it unchanged, so the call can sit inline
        /// as AddController's first argument. C# evaluates arguments left to right, so the string
        /// is recorded before the controller argument is built and recorded.
        /// </summary>
        string _addRegisteredEventType (string eventType)
        {
            _registeredEventTypes.Add (eventType);
            return eventType;
        }

        /// <summary>
        /// Records the controller for teardown and returns the same reference. Callers can
        /// therefore keep it typed as IController for several AddController calls, or cast it back
        /// to its concrete type, as the analytics senders block does.
        /// </summary>
        IController _addRegisteredController (IController cmd)
        {
            _registeredControllers.Add (cmd);
            return cmd;
        }

        /// <summary>
        /// Chooses between two modes by eventType. The unregister string tears everything down and
        /// returns; any other string runs the whole registration sequence below. A second
        /// non-unregister call builds a fresh set of commands and appends every entry to both lists
        /// again.
        /// </summary>
        public override void HandleEvent (
            string eventType,
            IEventData data
        )
        {
            // Teardown runs in two passes: all recorded event types are removed from the front
            // controller first, and only then are the recorded controllers disposed. Removal from
            // routing therefore always precedes any Dispose call.
            if ("EVT_CTRL_UNREGISTER_PROJECT_CONTROLLERS" == eventType)
            {
                // The count is read once before the loop. Since the list is private and the loop
                // body only calls RemoveController, the bound stays valid. If teardown comes
                // before any registration, the count is zero and the loop body never runs.
                int t = _registeredEventTypes.Count;
                for (int i = 0 ; t > i ; i++)
                {
                    // Called once per recorded entry, so a type registered twice, such as
                    // EVT_CTR_APP_FOREGROUND, is passed here twice.
                    _frontController.RemoveController (_registeredEventTypes [i]);
                }
                // Emptied after the pass, so a later registration starts from a fresh record and a
                // repeated teardown finds nothing to remove.
                _registeredEventTypes.Clear ();

                t = _registeredControllers.Count;
                for (int i = 0 ; t > i ; i++)
                {
                    // Disposes each recorded entry in registration order. An instance recorded
                    // more than once gets Dispose more than once: the fg/bg screen blocker is
                    // recorded three times, so it is disposed three times.
                    _registeredControllers [i].Dispose ();
                }
                // Emptied so a second teardown does not dispose the same controllers again.
                _registeredControllers.Clear ();
                // Returning here skips the registration code below. Without it, teardown would
                // immediately build and register a fresh set of controllers.
                return;
            }

            // Application Lifecycle
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_APP_FOREGROUND"),
                _addRegisteredController (new Com.NordeVo.LifeCycle.CmdAppDidEnterForeground (_frontDispatcher, _mUserLogic, _plugin, _mLocalNotifScheduler, _mUserData, "EVT_USER_CMD_SET_BACKUP_CHANGED"))
            );
            // The foreground command above and this background command are each bound to their own
            // lifecycle event, and both event types are recorded again further down for the shared
            // screen blocker. The foreground command also receives the set-backup-changed event
            // name, the same string CmdSetUserBackupChanged is bound to in the Users section.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_APP_BACKGROUND"),
                _addRegisteredController (new Com.NordeVo.LifeCycle.CmdAppWillEnterBackground (_frontDispatcher, _mMapLogic, _mZombieBosses, _plugin, _mUserData))
            );
            // Bound to its own event type and needs only the plugin, so building it touches none
            // of the manager getters.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_SIMULATE_BG_FG"),
                _addRegisteredController (new Com.NordeVo.LifeCycle.CmdSimulateBgFg (_plugin))
            );

            // Show rate popup
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_SHOW_RATE_THIS_APP"),
                _addRegisteredController (new Users.CmdUserShowRateThisApp (_mUserData, _mGameSettings, _frontDispatcher, "EVT_USER_CMD_SET_BACKUP_CHANGED", _mLocalization, _mFactions))
            );

            // A single blocker instance serves three event types. Each of the three lines below
            // wraps it with _addRegisteredController again, so the controller list holds it three
            // times.
            Com.NordeVo.LifeCycle.CmdBlockScreenOnFgBg blockScreenOnFgBg = new Com.NordeVo.LifeCycle.CmdBlockScreenOnFgBg ();
            _frontController.AddController (_addRegisteredEventType ("EVT_CTR_APP_FOREGROUND"), _addRegisteredController (blockScreenOnFgBg));
            _frontController.AddController (_addRegisteredEventType ("EVT_CTR_APP_BACKGROUND"), _addRegisteredController (blockScreenOnFgBg));
            // The launch-flow completion event is the only one of the three bound to the blocker
            // alone; foreground and background are shared with the lifecycle commands above.
            _frontController.AddController (_addRegisteredEventType ("EVT_CTR_HAS_PROCESSED_LAUNCH_FLOW"), _addRegisteredController (blockScreenOnFgBg));

            // Tutorial
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TUTO_CTRL_CHECK_CURRENT_INTRO_STEP"),
                _addRegisteredController (new SOLDERA.Tutorial.CmdTutoCheckCurrentIntroStep (_plugin, _mUserLogic, _mLocationManager, _frontDispatcher))
            );
            // The intro completion command needs only the plugin and the dispatcher. The intro
            // step check above also reads user logic and the location manager.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TUTO_CTRL_ON_INTRO_STEPS_COMPLETE"),
                _addRegisteredController (new SOLDERA.Tutorial.CmdOnIntroStepsComplete (_plugin, _frontDispatcher))
            );

            // HQ
            _frontController.AddController (
                _addRegisteredEventType ("EVT_HQ_CMD_CHECK_INVENTORY"),
                _addRegisteredController (new HQ.CmdHqCheckInventory (_mShopLogic, _mHqLogic, _mTroopLogic, _mMapLogic, _mQuestLogic, _mFactions))
            );
            // Every HQ command reads HQ logic through _mHqLogic, which has no cache, so each
            // argument position that names it triggers a separate GetGameActor call on the plugin.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_HQ_CMD_START_TRAVEL"),
                _addRegisteredController (new HQ.CmdHqStartTravel (_mHqLogic))
            );
            // Besides HQ logic, the vehicle level command gets quest logic, map logic and the
            // dispatcher.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_HQ_CMD_VEHICLE_LEVEL_CHANGED"),
                _addRegisteredController (new HQ.CmdVehicleLevelChanged (_mHqLogic, _mQuestLogic, _frontDispatcher, _mMapLogic))
            );

            // Shop
            _frontController.AddController (
                _addRegisteredEventType ("EVT_SHOP_EXECUTE_TRANSACTION"),
                _addRegisteredController (new Shop.CmdShopExecuteTransaction (_mShopLogic, _frontDispatcher))
            );
            // The strong-currency command needs only the dispatcher, while the weak-currencies
            // command below also takes shop logic.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_SHOP_NEC_STRONG_CURRENCY"),
                _addRegisteredController (new Shop.CmdShopOnNecStrongCurrency (_frontDispatcher))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_SHOP_NEC_WEAK_CURRENCIES"),
                _addRegisteredController (new Shop.CmdShopOnNecWeakCurrencies (_mShopLogic, _frontDispatcher))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_SHOP_BUY_STARTER_PACK"),
                _addRegisteredController (new CmdShopBuyStarterPack (_mShopLogic, _mLocalization))
            );

            // Availability gets dates and the tutorial manager next to shop logic. Dates come from
            // the cached _mDates getter, so once a non-null manager is found, every command here
            // receives that same instance.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_SHOP_STARTER_PACK_IS_AVAILABLE"),
                _addRegisteredController (new CmdStarterPackIsAvailable (_mShopLogic, _mDates, _mTutorial))
            );

            // Wallet changes only need the dispatcher; the refill command below only needs shop
            // logic.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_WALLET_AMOUNT_CHANGED"),
                _addRegisteredController (new Shop.CmdShopOnWalletChanged (_frontDispatcher))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CMD_WALLET_REFILL_WALLET_ITEM"),
                _addRegisteredController (new Shop.CmdShopRefillWalletItem (_mShopLogic))
            );
            // The get and accelerate commands for running purchasables take the same three
            // managers, troop, HQ and map logic, in the same order.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_SHOP_CTRL_GET_PURCHASABLE_TO_ACCELERATE"),
                _addRegisteredController (new Shop.CmdShopGetPurchasableToAccelerate (_mTroopLogic, _mHqLogic, _mMapLogic))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_SHOP_CTRL_ACCELERATE_RUNNING_PURCHASABLE"),
                _addRegisteredController (new Shop.CmdShopAccelerateRunningPurchasable (_mTroopLogic, _mHqLogic, _mMapLogic))
            );

            // Users
            _frontController.AddController (
                _addRegisteredEventType ("EVT_USER_CMD_UPDATE_BACKUP"),
                _addRegisteredController (new Users.CmdUpdateUserBackup (_mShopLogic, _mHqLogic, _mTroopLogic, _mMapLogic, _mUserLevel, _mInfluence, _frontDispatcher, _mDates, _mGrade, _mZombieBosses, _mZombieAttacks, _mQuestLogic, _mContextualHintManager, _mLocationManager, _mUserLogic, _mainThemeManager, _soundFxManager, _mLocalNotifScheduler, _mChat, _mSectors, _mTutorial, _mAnalyticsSOLDERA, _mMapLogic, _mUserData))
            );
            // This is the handler for the event name string that four other commands receive as a
            // constructor argument: the foreground command, rate-this-app, achievement registered
            // and achievements reset. All four get the string as a literal, not read from here.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_USER_CMD_SET_BACKUP_CHANGED"),
                _addRegisteredController (new Users.CmdSetUserBackupChanged (_mUserData))
            );
            // Cheater detection is given user logic and the cached date manager.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_CHEATER_DETECTED"),
                _addRegisteredController (new Users.CmdCheaterDetected (_mUserLogic, _mDates))
            );

            // Map: Territories
            CmdMapSelectTerritory mapTerritorySelect = new CmdMapSelectTerritory (_mMapLogic, _mTroopLogic, _frontDispatcher, _mTutorial);
            // mapTerritorySelect serves both the select and the unselect event. It is wrapped with
            // _addRegisteredController at each of the two registrations, so teardown disposes it
            // twice.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_CTRL_SELECT_TERRITORY"),
                _addRegisteredController (mapTerritorySelect)
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_CTRL_UNSELECT_SELECTED_TERRITORY"),
                _addRegisteredController (mapTerritorySelect)
            );
            // The distance, time and price calculation draws on nine managers. Conversion data and
            // dates come from cached getters; the other seven are fetched from the plugin at this
            // call.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_CTRL_CALCULATE_DISTANCE_TIME_PRICE"),
                _addRegisteredController (new CmdMapCalculateDistanceTimePrice (_mLocationManager, _mConversionData, _mMapLogic, _mSectors, _mFactions, _mShopLogic, _mDates, _mTutorial, _mHqLogic))
            );

            // Troops Territories
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TROOP_CTRL_CREATE_CONFIG_MANAGER"),
                _addRegisteredController (new Troops.CmdTroopCreateConfigManager (_mTroopLogic, _mMapLogic, _mShopLogic, _mShopLogic, _mBuildingData, _mHqLogic, _frontDispatcher, _mTutorial))
            );
            // Applying a territory configuration gets the same troop, map, shop and HQ managers
            // and the same tutorial manager as creating one, minus building data.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TROOP_CTRL_APPLY_TERRITORY_CONFIG"),
                _addRegisteredController (new Troops.CmdTroopApplyConfig (_mTroopLogic, _mMapLogic, _mShopLogic, _mShopLogic, _mHqLogic, _frontDispatcher, _mTutorial))
            );
            // Territory and sector army placement both go through the calls manager, which is
            // cached in __mCallsManager after the first non-null lookup.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TROOP_CTR_SET_ARMY_ON_TERRITORY"),
                _addRegisteredController (new Troops.CmdTroopSetArmyOnTerritory (_mCallsManager, _mMapLogic, _frontDispatcher))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TROOP_CTR_SET_ARMY_ON_VEHICLE"),
                _addRegisteredController (new Troops.CmdTroopSetArmyOnVehicle (_mHqLogic, _mTroopLogic))
            );
            // Army level updates are bound to EVT_TROOP_ACTIVE_LEVEL_CHANGED and get troop, HQ and
            // map logic plus the dispatcher.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TROOP_ACTIVE_LEVEL_CHANGED"),
                _addRegisteredController (new Troops.CmdTroopUpdateArmyLevel (_mTroopLogic, _mHqLogic, _mMapLogic, _frontDispatcher))
            );

            // The sector configuration command also receives the countdown manager and dates, both
            // from cached getters, next to troop logic, sectors and shop logic.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TROOP_CTRL_CREATE_SECTOR_CONFIG_MANAGER"),
                _addRegisteredController (new Troops.CmdTroopCreateSectorConfigManager (_mTroopLogic, _mSectors, _mShopLogic, _mShopLogic, _frontDispatcher, _mCountdownManager, _mDates))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_TROOP_CTRL_APPLY_SECTOR_CONFIG"),
                _addRegisteredController (new Troops.CmdTroopApplySectorConfig (_mShopLogic, _frontDispatcher, _mShopLogic))
            );
            
            // Sector army placement is the only troop command here that also takes localization.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TROOP_CTR_SET_ARMY_ON_SECTOR"),
                _addRegisteredController (new Troops.CmdTroopSetArmyOnSector (_mCallsManager, _mSectors, _frontDispatcher, _mLocalization))
            );

            // Cancel and accelerate travel take the same map and HQ logic pair in the same order.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_CTRL_CANCEL_TRAVEL"),
                _addRegisteredController (new CmdCancelVehicleComing (_mMapLogic, _mHqLogic))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_CTRL_ACCELERATE_TRAVEL"),
                _addRegisteredController (new CmdAccelerateVehicleComing (_mMapLogic, _mHqLogic))
            );


            // Map Logic
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_OWNED_TERRITORIES_COUNT_CHANGED"),
                _addRegisteredController (new CmdTerritoryCountChanged (_mGrade, _mMapLogic, _mQuestLogic, _mContextualHintManager, _frontDispatcher))
            );
            // CmdNotifyTerritoryStateIsReady and, further down, CmdActivateMap and CmdBumperBump
            // are built with no arguments, so they depend on nothing fetched from the plugin.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_TERRITORY_STATE_IS_READY"),
                _addRegisteredController (new CmdNotifyTerritoryStateIsReady ())
            );
            // Marking a territory hostile needs map logic, the calls manager, the dispatcher and
            // dates.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_CTRL_TERRITORY_SET_HOSTILE"),
                _addRegisteredController (new CmdSetHostileZone (_mMapLogic, _mCallsManager, _frontDispatcher, _mDates))
            );

            // The scout, scout nest, scout boss and secured zone collection commands each get map
            // logic and quest logic. The enemy-killed command additionally gets the boss manager.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_CTRL_ON_SCOUT_COLLECTED"),
                _addRegisteredController (new CmdScoutCollected (_mMapLogic, _mQuestLogic))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_CTRL_ON_SCOUT_NEST_COLLECTED"),
                _addRegisteredController (new CmdScoutNestCollected (_mMapLogic, _mQuestLogic))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_CTRL_ON_SCOUT_BOSS_COLLECTED"),
                _addRegisteredController (new CmdScoutBossCollected (_mMapLogic, _mQuestLogic))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_CTRL_ON_SECURED_ZONE_COLLECTED"),
                _addRegisteredController (new CmdSecuredZoneCollected (_mMapLogic, _mQuestLogic))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_CTRL_ON_ENEMY_KILLED"),
                _addRegisteredController (new CmdEnemyKilled (_mMapLogic, _mQuestLogic, _mZombieBosses))
            );
            // Building level changes use the same map and quest logic pair as the collection
            // commands above.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_CTRL_ON_BUILDING_LEVEL_CHANGED"),
                _addRegisteredController (new CmdBuildingLevelChanged (_mMapLogic, _mQuestLogic))
            );

            // Bound to the displayed-collectibles event and reads only map logic.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_CTR_TERRITORY_TO_COLLECT_DISPLAYED"),
                _addRegisteredController (new CmdSetDisplayedCollectibles (_mMapLogic))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_ACTIVATE_DEACTIVATE_MAP"),
                _addRegisteredController (new CmdActivateMap ())
            );
            
            // One conversion command is wrapped once and then bound to seven time-to-SC event
            // types. It appears once in the controller list and is disposed once, while the event
            // type list gains seven entries.
            IController shopConvertController = _addRegisteredController (new CmdShopConvert (_mConversionData));
            _frontController.AddController (
                _addRegisteredEventType ("EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TASKS_LIST"),
                shopConvertController
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TASK_TIMED"),
                shopConvertController
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_SCOUT"),
                shopConvertController
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TROOP_TRANSPORT"),
                shopConvertController
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_VEHICLE_UPGRADE"),
                shopConvertController
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_BUILDING_UPGRADE"),
                shopConvertController
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_SHOP_CTRL_CONVERT_TIME_TO_SC_TROOP_UPGRADE"),
                shopConvertController
            );

            // The particle system command covers start, end-all and multiple-systems events. It is
            // wrapped once, so teardown disposes it once.
            IController particleController = _addRegisteredController (new CmdManageParticleSystems ());
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTRL_PARTICLE_START_NEW_SYSTEM"),
                particleController
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTRL_PARTICLE_END_ALL_SYSTEMS"),
                particleController
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTRL_PARTICLE_MULTIPLE_SYSTEMS"),
                particleController
            );
            // The header bump command listens to seven particle-died events, one per resource tag,
            // and is recorded as a single controller.
            IController particleHeaderController = _addRegisteredController (new CmdParticleBumpHeader ());
            _frontController.AddController (
                _addRegisteredEventType ("EVT_PARTICLE_RESOURCE_XP_PARTICLE_DIED"),
                particleHeaderController
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_PARTICLE_RESOURCE_IP_PARTICLE_DIED"),
                particleHeaderController
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_PARTICLE_RESOURCE_CC1_PARTICLE_DIED"),
                particleHeaderController
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_PARTICLE_RESOURCE_CC2_PARTICLE_DIED"),
                particleHeaderController
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_PARTICLE_RESOURCE_CC3_PARTICLE_DIED"),
                particleHeaderController
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_PARTICLE_RESOURCE_TC_PARTICLE_DIED"),
                particleHeaderController
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_PARTICLE_RESOURCE_SC_PARTICLE_DIED"),
                particleHeaderController
            );

            // Building the task provider takes seven arguments, two of them, countdown and dates,
            // from cached getters.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TASKS_CTRL_BUILD_TASKS_PROVIDER"),
                _addRegisteredController (new CmdTasksCreateProvider (_frontDispatcher, _mShopLogic, _mCallsManager, _mTroopLogic, _mCountdownManager, _mDates, _mMapLogic))
            );

            // Influence points are added through PlayingDayManager, read via _mInfluence, together
            // with quest logic.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_INFLUENCE_ADD_POINTS"),
                _addRegisteredController (new Influence.CmdInfluenceAddPoints (_mInfluence, _mQuestLogic))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_QUESTS_DAILY_COUNTDOWN_STARTED"),
                _addRegisteredController (new Shop.CmdQuestsDailyCountdown (_mQuestLogic, _mInfluence))
            );

            // Quest asset initialisation reads HQ data, grade, troop logic and localization in
            // addition to quest logic.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_QUESTS_INITIALIZE_ASSETS"),
                _addRegisteredController (new Shop.CmdQuestsInitializeAssets (_mQuestLogic, _mTroopLogic, _mHqData, _mGrade, _mLocalization))
            );

            // Achievements
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTRL_ACHIEVEMENT_SEND"),
                _addRegisteredController (new Shop.CmdAchievementSend (_mAchievements, _mUserLogic, _mCoroutiner))
            );
            // Achievement registration and reset both get the dispatcher plus the
            // set-backup-changed event name. The send command above instead takes user logic and
            // the cached coroutine factory.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTRL_ACHIEVEMENT_REGISTERED"),
                _addRegisteredController (new Shop.CmdAchievementRegistered (_mAchievements, _mQuestLogic, _frontDispatcher, "EVT_USER_CMD_SET_BACKUP_CHANGED"))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTRL_ACHIEVEMENTS_RESET"),
                _addRegisteredController (new Shop.CmdAchievementsReset (_mQuestLogic, _frontDispatcher, "EVT_USER_CMD_SET_BACKUP_CHANGED"))
            );

            // Score
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTRL_SCORE_SEND"),
                _addRegisteredController (new Social.CmdSocialLeaderboardSend (_mSocialLeaderboard, _mMapLogic, _mUserLogic, _mGameSettings, _mCoroutiner))
            );

            // Activities
            IController activitiesCtrl = _addRegisteredController (new Activities.CmdActivities (_mActivity, _mLocalization, _frontDispatcher));
            // The activities command is wrapped once and listens to four map events: territory
            // state change, and building upgrade started, finished and cancelled.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_TERRITORY_STATE_CHANGED"),
                activitiesCtrl
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_BUILDING_UPGRADE_STARTED"),
                activitiesCtrl
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_BUILDING_UPGRADE_FINISHED"),
                activitiesCtrl
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_BUILDING_UPGRADE_CANCELLED"),
                activitiesCtrl
            );

            // User Level
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_ADD_LEVEL_XP"),
                _addRegisteredController (new Users.CmdAddLevelXp (_mUserLevel))
            );
            // Level-up handling gets the user level manager, whose getter has no cache, so this
            // command and the add-XP command above each ask the plugin separately.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_USER_LEVEL_UP"),
                _addRegisteredController (new Users.CmdUserLevelUp (_mUserLevel, _mHqLogic, _mQuestLogic))
            );

            // Production
            IController prodCmd = _addRegisteredController (new CmdBuildingHarvestProduction (_mMapLogic, _mDates, _mCountdownManager, _mBuildingData, _mTroopLogic, _mHqLogic));
            // prodCmd covers three building events: an immediate harvest and two production
            // initialisation steps, one for building specs and one for troop specs.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_BUILDING_CTRL_HARVEST_BUILDINGS_NOW"),
                prodCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_BUILDING_CTRL_INIT_PROD_ADD_BUILDING_SPECS"),
                prodCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_BUILDING_CTRL_INIT_PROD_ADD_TROOP_SPECS"),
                prodCmd
            );

            //Leaderboard.Grade
            IController gradeSetCmd = _addRegisteredController (new CmdGradeSet (_mGrade));
            // gradeSetCmd is wrapped once and bound to EVT_CTR_SET_GRADE and to the
            // owned-territory-count event. That count event is also bound earlier to
            // CmdTerritoryCountChanged, so it appears twice in the event type list.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_SET_GRADE"),
                gradeSetCmd
            );
            // Grade changes are handled by a separate command that also needs quest logic.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_GRADE_CHANGED"),
                _addRegisteredController (new CmdGradeChanged (_mGrade, _mQuestLogic))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_MAP_OWNED_TERRITORIES_COUNT_CHANGED"),
                gradeSetCmd
            );

            //ZombieAttack
            IController znaWarningCmd = _addRegisteredController (new CmdZombieAttackAnimation (_mainThemeManager));
            // znaWarningCmd listens to the zombie warning start and end and to both boss escape
            // events. The boss escape events are bound again in the Boss section to CmdBossEscape.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_ZOMBIE_WARNING_MODE_BEGAN"),
                znaWarningCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_ZOMBIE_WARNING_MODE_ENDED"),
                znaWarningCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_ENEMY_CTRL_BOSS_ESCAPE_ENDED"),
                znaWarningCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_ENEMY_CTRL_BOSS_ESCAPE_BEGAN"),
                znaWarningCmd
            );
            // The night attack call command only gets the zombie night manager.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_MAKE_ZNA_CALL"),
                _addRegisteredController (new CmdMakeZNACall (_mZombieNightAttacks))
            );

            // zombieAttackCmd is kept in a local but bound to a single event type. It combines
            // zombie attacks, nest attacks, map and shop logic and the dispatcher.
            IController zombieAttackCmd = _addRegisteredController (new CmdApplyZombieAttackReport (_mZombieAttacks, _mZombieNestAttacks, _mMapLogic, _mShopLogic, _frontDispatcher));
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_ZOMBIE_ATTACK_APPLY_REPORT"),
                zombieAttackCmd
            );

            // The map data command answers explicit map and sector data requests as well as the
            // map input end-of-zoom and end-of-drag events. Those last two names come from
            // MapInputEvents constants rather than string literals.
            IController mapDataCmd = _addRegisteredController (new SOLDERA.Map.CmdRequestMapData (_mSectors, _mMapLogic, _mFactions));
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_REQUEST_MAP_DATA"),
                mapDataCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_REQUEST_SECTOR_DATA"),
                mapDataCmd
            );
            _frontController.AddController (
                _addRegisteredEventType (MapInputEvents.EVENT_MapEndZoom),
                mapDataCmd
            );
            _frontController.AddController (
                _addRegisteredEventType (MapInputEvents.EVENT_MapEndDrag),
                mapDataCmd
            );

            // The building, vehicle and troop purchase actions all receive the calls manager, shop
            // logic and dates. Building and vehicle purchases also get the dispatcher, building
            // adds map logic, and vehicle adds HQ and troop logic.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_BUILDING_PURCHASE_ACTION"),
                _addRegisteredController (new CmdBuildingBuyAction (_mCallsManager, _mMapLogic, _mShopLogic, _mDates, _frontDispatcher))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_VEHICLE_PURCHASE_ACTION"),
                _addRegisteredController (new CmdVehicleBuyAction (_mCallsManager, _mShopLogic, _mDates, _frontDispatcher, _mHqLogic, _mTroopLogic))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TROOP_PURCHASE_ACTION"),
                _addRegisteredController (new Troops.CmdTroopBuyAction (_mCallsManager, _mShopLogic, _mDates))
            );

            // The end of the RV introduction is handled with the tutorial manager and map logic.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_ON_END_RV_INTRODUCTION"),
                _addRegisteredController (new SOLDERA.Map.CmdMapOnEndRvIntro (_mTutorial, _mMapLogic))
            );

            // Sector
            CmdMapSelectSector sectorSelect = new CmdMapSelectSector (_mSectors, _mTroopLogic, _frontDispatcher);
            // sectorSelect follows the territory select pattern: one instance, two event types,
            // wrapped at each registration, so it is listed and disposed twice.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_SECTOR_CTR_SELECT_SECTOR"),
                _addRegisteredController (sectorSelect)
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_SECTOR_CTR_UNSELECT_SELECTED_SECTOR"),
                _addRegisteredController (sectorSelect)
            );
            // The sector contextual menu reads sectors and factions and dispatches through the
            // front dispatcher.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_SECTORS_SHOW_CONTEXTUAL_MENU_SECTORS"),
                _addRegisteredController (new CmdShowContextualMenu (_mSectors, _mFactions, _frontDispatcher))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_SECTOR_CTR_REFRESH_NOW_SECTOR_DETAILS"),
                _addRegisteredController (new CmdMapRefreshNowSectorDetails (_mSectors))
            );

            // cmdPlayersOnMap reacts to faction member updates and nearby-user updates. Like
            // sectorSelect, it is wrapped twice and therefore disposed twice.
            Faction.CmdUpdateListPlayersOnMap cmdPlayersOnMap = new Faction.CmdUpdateListPlayersOnMap (_mFactions, _mUserLogic, _mMapLogic, _mTutorial);
            _frontController.AddController (
                _addRegisteredEventType ("EVT_FACTION_ON_MY_FACTION_MEMBERS_UPDATE"),
                _addRegisteredController (cmdPlayersOnMap)
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_USER_GET_NEAR_BY_USERS_ON_UPDATE"),
                _addRegisteredController (cmdPlayersOnMap)
            );

            // Boss
            IController bossCmd = _addRegisteredController (new CmdBossEscape (_mMapLogic, _mZombieBosses, _frontDispatcher));
            // bossCmd takes the same two boss escape events as znaWarningCmd, plus the boss
            // destruction event further down.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_ENEMY_CTRL_BOSS_ESCAPE_BEGAN"),
                bossCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_ENEMY_CTRL_BOSS_ESCAPE_ENDED"),
                bossCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_ENEMY_CTRL_BOSS_DESTRUCTION_APPLY"),
                bossCmd
            );

            // Phylactere
            IController phylactereCmd = _addRegisteredController (new CmdManagePhylactere (_mLocalization));
            // The phylactere command handles push and pop with a single instance backed by
            // localization.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_PHYLACTERE_PUSH"),
                phylactereCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_PHYLACTERE_POP"),
                phylactereCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CMD_BUMPER_BUMP"),
                _addRegisteredController (new CmdBumperBump ())
            );

            // The hint popup reads the leaderboard data manager, one of the uncached getters,
            // alongside the cached hint manager and localization.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_CONTEXTUAL_HINT_SHOW"),
                _addRegisteredController (new SOLDERA.Tutorial.CmdPopHint (_mContextualHintManager, _mLocalization, _mLeaderboardData))
            );

            // locationCmd is wrapped once and handles four location event types: request, auto
            // locate, switch to manual and go to screen centre.
            IController locationCmd = _addRegisteredController (new CmdLocationControl (_mLocationManager));
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_REQUEST_LOCATION"),
                locationCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_LOCATION_AUTO_LOCATE"),
                locationCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_LOCATION_SWITCH_MANUAL"),
                locationCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_LOCATION_GO_TO_SCREEN_CENTER"),
                locationCmd
            );

            // Scheduling local notifications draws on eight managers, starting with the scheduler.
            // The unschedule command below reads the scheduler again through the same uncached
            // getter.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_LOCAL_SCHEDULE_ALL"),
                _addRegisteredController (new CmdScheduleLocalNotifications (_mLocalNotifScheduler, _mMapLogic, _mHqLogic, _mTroopLogic, _mInfluence, _mZombieNightAttacks, _mZombieBosses, _mActivity))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_LOCAL_UNSCHEDULE_ALL"),
                _addRegisteredController (new CmdUnscheduleAllLocalNotifications (_mLocalNotifScheduler))
            );

            // The process-data converters that follow, distance to string, geocoordinates to
            // distance, geocoordinates to sector centre and time to string, each take one source
            // manager. The two geocoordinate ones also get the dispatcher.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_DISTANCE_TO_STRING_PROCESS_DATA"),
                _addRegisteredController (new CmdDistanceToString (_mLocalization))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_GEOCOORDINATES_TO_DISTANCE_PROCESS_DATA"),
                _addRegisteredController (new CmdGeoCoordinatesToDistance (_mLocationManager, _frontDispatcher))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_GEOCOORDINATES_TO_SECTOR_CENTER_PROCESS_DATA"),
                _addRegisteredController (new CmdGeoCoordinatesToSectorCenter (_mLocationManager, _frontDispatcher))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_TIME_TO_STRING_PROCESS_DATA"),
                _addRegisteredController (new CmdTimeToString (_mDates))
            );

            // The faction commands from here through the fight-result request share one argument
            // set: factions, calls manager, coroutine factory and localization. Search adds map
            // logic.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FACTION_QUIT"),
                _addRegisteredController (new Faction.CmdQuitMyFaction (_mFactions, _mCallsManager, _mCoroutiner, _mLocalization))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FACTION_DOWNGRADE_MEMBER"),
                _addRegisteredController (new Faction.CmdFactionDowngradeUser (_mFactions, _mCallsManager, _mCoroutiner, _mLocalization))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FACTION_UPGRADE_MEMBER"),
                _addRegisteredController (new Faction.CmdFactionUpgradeUser (_mFactions, _mCallsManager, _mCoroutiner, _mLocalization))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FACTION_CREATE_FACTION"),
                _addRegisteredController (new Faction.CmdFactionCreateFaction (_mFactions, _mCallsManager, _mCoroutiner, _mLocalization))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FACTION_EDIT_FACTION"),
                _addRegisteredController (new Faction.CmdFactionEditFaction (_mFactions, _mCallsManager, _mCoroutiner, _mLocalization))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FACTION_APPLY"),
                _addRegisteredController (new Faction.CmdSendCandidatureToFaction (_mFactions, _mCallsManager, _mCoroutiner, _mLocalization))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FACTION_ANSWER_APPLICATION"),
                _addRegisteredController (new Faction.CmdAnswerToFactionApplication (_mFactions, _mCallsManager, _mCoroutiner, _mLocalization))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FACTION_ANSWER_INVITATION"),
                _addRegisteredController (new Faction.CmdAnswerToFactionInvitation (_mFactions, _mCallsManager, _mCoroutiner, _mLocalization))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FACTION_INVITE"),
                _addRegisteredController (new Faction.CmdInvitePlayerToMyFaction (_mFactions, _mCallsManager, _mCoroutiner, _mLocalization))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FACTION_EXCLUDE_MEMBER"),
                _addRegisteredController (new Faction.CmdExcludeMemberFromFaction (_mFactions, _mCallsManager, _mCoroutiner, _mLocalization))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FACTION_SEARCH_FACTIONS"),
                _addRegisteredController (new Faction.CmdSearchFactions (_mFactions, _mCallsManager, _mCoroutiner, _mLocalization, _mMapLogic))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FACTION_REFRESH_WORLD_LEADERBOARD"),
                _addRegisteredController (new Faction.CmdGetFactionWorldLeaderboard (_mFactions, _mCallsManager, _mCoroutiner, _mLocalization))
            );


            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FACTION_GET_FIGHT_RESULT"),
                _addRegisteredController (new Faction.CmdGetFactionFightResult (_mFactions, _mCallsManager, _mCoroutiner, _mLocalization))
            );

            // The refresh-all and stop-requesting commands take only the factions manager.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FORCE_REFRESH_ALL_FACTIONS"),
                _addRegisteredController (new Faction.CmdRefreshAllFactions (_mFactions))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_STOP_REQUESTING_WORLD_LEADERBOARD"),
                _addRegisteredController (new Faction.CmdStopRequestingWorldLeaderboard (_mFactions))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FACTION_GET_MY_FACTION_MEMBERS"),
                _addRegisteredController (new Faction.CmdGetMyFactionMembers (_mFactions, _mCallsManager, _mCoroutiner, _mLocalization))
            );

            // The vertical contextual menu for a user is filled from the factions manager alone.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU"),
                _addRegisteredController (new CmdFillUserVerticalContextualMenu (_mFactions))
            );

            // Collecting a chat message needs the chat manager and shop logic; the refresh command
            // below needs chat only.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_CHAT_COLLECT_MESSAGE"),
                _addRegisteredController (new Chat.CmdChatCollectMessage (_mChat, _mShopLogic))
            );

            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_CHAT_REFRESH"),
                _addRegisteredController (new Chat.CmdChatRefresh (_mChat))
            );

            // Tutorial
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE"),
                _addRegisteredController (new SOLDERA.Tutorial.CmdTutoLinearSetStepComplete (_mTutorial))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TUTO_LINEAR_ON_STEP_CHANGED"),
                _addRegisteredController (new SOLDERA.Tutorial.CmdTutoLinearOnStepChanged (_mTutorial, _mLocationManager, _mMapLogic))
            );
            // The tutorial start command gets eight manager arguments, mostly uncached getters, so
            // this line alone triggers that many plugin lookups.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TUTO_CTRL_EVENT_TUTORIAL_START"),
                _addRegisteredController (new SOLDERA.Tutorial.CmdTutoEventTutorialStart (_mTutorial, _mMapLogic, _mHqLogic, _mTroopLogic, _mGrade, _mFactions, _mSectors, _mHqLogic))
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_TUTO_CTRL_INITIALIZE_ASSETS"),
                _addRegisteredController (new Shop.CmdTutorialInitializeAssets (_mTutorial, _mUserLogic, _mMapLogic, _mHqLogic, _mLocalization))
            );

            // Checking upgradable types reads shop, map, HQ and troop logic.
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_CHECK_UPGRADABLE_TYPES"),
                _addRegisteredController (new UI.CmdCheckUpgradableTypes (_mShopLogic, _mMapLogic, _mHqLogic, _mTroopLogic))
            );

            // The cast is valid because _addRegisteredController returns the instance it was
            // given. Senders are attached before the command is bound to any event type.
            Shop.CmdAnalyticsSenders analyticsSenders = (Shop.CmdAnalyticsSenders)_addRegisteredController (new Shop.CmdAnalyticsSenders ());
            // The calls manager's CurrentEnvironment is converted with ToString once, here, when
            // the sender is built.
            analyticsSenders.AddSender (new Analytics.AnalyticsSenderUnity ("1.0.2", 371, _mCallsManager.CurrentEnvironment.ToString ()));
            analyticsSenders.AddSender (new Analytics.AnalyticsSenderFB ());
            analyticsSenders.AddSender (new Analytics.AnalyticsAdjust ());
            // The project analytics manager is added as a sender too. The same getter also feeds
            // CmdUpdateUserBackup in the Users section.
            analyticsSenders.AddSender (_mAnalyticsSOLDERA);
            // The analytics command is bound to three event types: session start, session end and
            // logged event.
            _frontController.AddController (
                _addRegisteredEventType ("START_SESSION"),
                analyticsSenders
            );
            _frontController.AddController (
                _addRegisteredEventType ("END_SESSION"),
                analyticsSenders
            );
            _frontController.AddController (
                _addRegisteredEventType ("LOG_EVENT"),
                analyticsSenders
            );

            // fpsCheckController handles five CTR_EVT_ event types: start, stop, stop-and-collect,
            // update and dev GUI.
            IController fpsCheckController = _addRegisteredController (new CmdFpsCheck (_mFpsCheck, _frontDispatcher));
            _frontController.AddController (
                _addRegisteredEventType ("CTR_EVT_START"),
                fpsCheckController
            );
            _frontController.AddController (
                _addRegisteredEventType ("CTR_EVT_STOP"),
                fpsCheckController
            );
            _frontController.AddController (
                _addRegisteredEventType ("CTR_EVT_STOP_AND_COLLECT"),
                fpsCheckController
            );
            _frontController.AddController (
                _addRegisteredEventType ("CTR_EVT_UPDATE"),
                fpsCheckController
            );
            _frontController.AddController (
                _addRegisteredEventType ("CTR_EVT_DEV_GUI"),
                fpsCheckController
            );

            // The intro-ended command receives the FpsCheck source through the uncached _mFpsCheck
            // getter, a separate lookup from the one made for fpsCheckController.
            _frontController.AddController (
                _addRegisteredEventType ("INTRO_OPENING_ENDED"),
                _addRegisteredController (new CmdIntroEnded (_mFpsCheck))
            );

            // selectTerritoryCtrl holds a CmdMapSelectPlayer and is bound to the player select and
            // unselect events.
            IController selectTerritoryCtrl = _addRegisteredController (new CmdMapSelectPlayer (_mMapLogic, _frontDispatcher));
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_SELECT_PLAYER_ON_MAP"),
                selectTerritoryCtrl
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_UNSELECT_SELECTED_PLAYER"),
                selectTerritoryCtrl
            );

            // The token provider and used language are read from the calls manager and the config
            // when this constructor runs, during registration.
            IController webViewCmd = _addRegisteredController (new SOLDERA.WebView.CmdWebView (_mGameSettings, _mCallsManager.TokenProvider, _mConfig.UsedLanguage));
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_WEB_VIEW_OPEN"),
                webViewCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_WEB_VIEW_CLOSE"),
                webViewCmd
            );
            _frontController.AddController (
                _addRegisteredEventType ("EVT_CTR_WEB_VIEW_SET_DIMENSIONS"),
                webViewCmd
            );
        }

        /// <summary>
        /// Drops only the plugin reference before the base dispose; the registered controllers are
        /// left to the unregister event. After this, cached getters still return their stored
        /// managers while the rest read through a null plugin, so registration must run before
        /// Dispose.
        /// </summary>
        public override void Dispose ()
        {
            _plugin = null;
            base.Dispose ();
        }

        /// <summary>
        /// Caching getter: the first access asks the plugin and stores the result in the backing
        /// field. A null result is not stored, so the next access asks again.
        /// </summary>
        private CoroutineFactory _mCoroutiner {
            get {
                if (null != __mCoroutiner) {
                    return __mCoroutiner;
                } else {
                    return __mCoroutiner = _plugin.GetGameActor<CoroutineFactory> ();
                }
            }
        }
        private UserDataManager _mUserData {
            get {
                if (null != __mUserData) {
                    return __mUserData;
                } else {
                    return __mUserData = _plugin.GetGameActor<UserDataManager> ();
                }
            }
        }
        /// <summary>
        /// Uncached getter: every access calls GetGameActor, so each use in HandleEvent is a
        /// separate lookup.
        /// </summary>
        private UserLevelManager _mUserLevel {
            get {
                return _plugin.GetGameActor<UserLevelManager> ();
            }
        }

        private UserLogicManager _mUserLogic {
            get {
                if (null != __mUserLogic) {
                    return __mUserLogic;
                } else {
                    return __mUserLogic = _plugin.GetGameActor<UserLogicManager> ();
                }
            }
        }
        /// <summary>
        /// Also dereferenced for CurrentEnvironment and TokenProvider during registration, so it
        /// must resolve to a non-null manager before those lines run.
        /// </summary>
        private CallsManager _mCallsManager {
            get {
                if (null != __mCallsManager) {
                    return __mCallsManager;
                } else {
                    return __mCallsManager = _plugin.GetGameActor<CallsManager> ();
                }
            }
        }
        /// <summary>
        /// Read only for UsedLanguage when the web view command is built.
        /// </summary>
        private Com.NordeVo.Config.Conf _mConfig {
            get {
                if (null != __mConfig) {
                    return __mConfig;
                } else {
                    return __mConfig = _plugin.GetGameActor<Com.NordeVo.Config.Conf> ();
                }
            }
        }
        private VersionsManager _mVersionsManager {
            get {
                if (null != __mVersionsManager) {
                    return __mVersionsManager;
                } else {
                    return __mVersionsManager = _plugin.GetGameActor<VersionsManager> ();
                }
            }
        }
        /// <summary>
        /// Passed to most of the faction commands. Once cached, all of them receive the same
        /// non-null instance.
        /// </summary>
        private LocalizationManager _mLocalization {
            get {
                if (null != __mLocalization) {
                    return __mLocalization;
                } else {
                    return __mLocalization = _plugin.GetGameActor<LocalizationManager> ();
                }
            }
        }
        private ShopDataManager _mShopData {
            get {
                return _plugin.GetGameActor<ShopDataManager> ();
            }
        }
        private HQDataManager _mHqData {
            get {
                return _plugin.GetGameActor<HQDataManager> ();
            }
        }
        private HQLogicManager _mHqLogic {
            get {
                return _plugin.GetGameActor<HQLogicManager> ();
            }
        }
        private SOLDERA.Timer.CountdownManager _mCountdownManager {
            get {
                if (null != __mCountdownManager) {
                    return __mCountdownManager;
                } else {
                    return __mCountdownManager = _plugin.GetGameActor<SOLDERA.Timer.CountdownManager> ();
                }
            }
        }
        private ShopManager _mShopLogic {
            get {
                return _plugin.GetGameActor<ShopManager> ();
            }
        }
        private Troops.TroopDataManager _mTroopData {
            get {
                return _plugin.GetGameActor<Troops.TroopDataManager> ();
            }
        }
        private Troops.TroopLogicManager _mTroopLogic {
            get {
                return _plugin.GetGameActor<Troops.TroopLogicManager> ();
            }
        }

        private ZombieAttackManager _mZombieAttacks {
            get {
                return _plugin.GetGameActor<ZombieAttackManager> ();
            }
        }
        private DateManager _mDates {
            get {
                if (null != __mDates) {
                    return __mDates;
                } else {
                    return __mDates = _plugin.GetGameActor<DateManager> ();
                }
            }
        }
        private MapLogicManager _mMapLogic {
            get {
                return _plugin.GetGameActor<MapLogicManager> ();
            }
        }
        private ZombieNestManager _mZombieNestAttacks {
            get {
                return _plugin.GetGameActor<ZombieNestManager> ();
            }
        }
        private ZombieNightManager _mZombieNightAttacks {
            get {
                return _plugin.GetGameActor<ZombieNightManager> ();
            }
        }
        private BuildingDataManager _mBuildingData {
            get {
                return _plugin.GetGameActor<BuildingDataManager> ();
            }
        }
        private ZombieBossManager _mZombieBosses {
            get {
                return _plugin.GetGameActor<ZombieBossManager> ();
            }
        }
        private GameSettingsManager _mGameSettings {
            get {
                if (null != __mGameSettings) {
                    return __mGameSettings;
                } else {
                    return __mGameSettings = _plugin.GetGameActor<GameSettingsManager> ();
                }
            }
        }
        private LeaderboardDataManager _mLeaderboardData {
            get {
                return _plugin.GetGameActor<LeaderboardDataManager> ();
            }
        }
        private QuestsDataManager _mQuestsData {
            get {
                return _plugin.GetGameActor<QuestsDataManager> ();
            }
        }
        private QuestsLogicManager _mQuestLogic {
            get {
                return _plugin.GetGameActor<QuestsLogicManager> ();
            }
        }
        private AchievementsManager _mAchievements {
            get {
                return _plugin.GetGameActor<AchievementsManager> ();
            }
        }
        private Social.SocialLeaderboardManager _mSocialLeaderboard {
            get {
                return _plugin.GetGameActor<Social.SocialLeaderboardManager> ();
            }
        }
        private LocationManager _mLocationManager {
            get {
                return _plugin.GetGameActor<LocationManager> ();
            }
        }
        private PlayingDayManager _mInfluence {
            get {
                return _plugin.GetGameActor<PlayingDayManager> ();
            }
        }
        private GradeManager _mGrade {
            get {
                return _plugin.GetGameActor<GradeManager> ();
            }
        }
        private ContextualHintManager _mContextualHintManager {
            get {
                if (null != __mContextualHintManager) {
                    return __mContextualHintManager;
                } else {
                    return __mContextualHintManager = _plugin.GetGameActor<ContextualHintManager> ();
                }
            }
        }
        private ConversionDataManager _mConversionData {
            get {
                if (null != __mConversionData) {
                    return __mConversionData;
                } else {
                    return __mConversionData = _plugin.GetGameActor<ConversionDataManager> ();
                }
            }
        }
        private Activities.ActivityManager _mActivity {
            get {
                return _plugin.GetGameActor<Activities.ActivityManager> ();
            }
        }
        private Com.NordeVo.Core.Notifications.NotificationScheduler_Base _mLocalNotifScheduler {
            get {
                return _plugin.GetGameActor<Com.NordeVo.Core.Notifications.NotificationScheduler_Base> ();
            }
        }
        /// <summary>
        /// Cached, and passed both to CmdUpdateUserBackup and to the zombie attack animation
        /// command.
        /// </summary>
        private MusicManager _mainThemeManager {
            get {
                if (null != __mainThemeManager) {
                    return __mainThemeManager;
                } else {
                    return __mainThemeManager = _plugin.GetGameActor<MusicManager> ();
                }
            }
        }
        private SoundFxManager _soundFxManager {
            get {
                if (null != __soundFxManager) {
                    return __soundFxManager;
                } else {
                    return __soundFxManager = _plugin.GetGameActor<SoundFxManager> ();
                }
            }
        }
        private TutorialManager _mTutorial {
            get {
                return _plugin.GetGameActor<TutorialManager> ();
            }
        }
        private SectorManager _mSectors {
            get {
                return _plugin.GetGameActor<SectorManager> ();
            }
        }
        private Faction.FactionsManager _mFactions {
            get {
                return _plugin.GetGameActor<Faction.FactionsManager> ();
            }
        }
        private ChatManager _mChat {
            get {
                return _plugin.GetGameActor<ChatManager> ();
            }
        }
        /// <summary>
        /// Uncached, so the sender added to the analytics command and the argument given to
        /// CmdUpdateUserBackup come from two separate lookups.
        /// </summary>
        private Analytics.AnalyticsSOLDERAManager _mAnalyticsSOLDERA {
            get {
                return _plugin.GetGameActor<Analytics.AnalyticsSOLDERAManager> ();
            }
        }

        private Soldera.Map.FpsCheck.FpsCheck _mFpsCheck {
            get {
                return _plugin.GetGameActor<Soldera.Map.FpsCheck.FpsCheck> ();
            }
        }
    }
}
