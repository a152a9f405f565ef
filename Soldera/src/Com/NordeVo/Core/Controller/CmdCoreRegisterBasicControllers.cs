/*
 * Registers the core front-controller commands, each built with the plugin or with game actors
 * looked up through the plugin. HandleEvent pairs event names with new command objects on the
 * FrontController. The dependencies passed to those commands come from lazy properties that call
 * the plugin's GetGameActor on first use and keep the result in a matching double-underscore
 * field. Lookups therefore happen when HandleEvent runs, not at construction, so the needed actors
 * must be available from the plugin by then. Dispose clears only the plugin reference, and cached
 * actors stay in their fields.
 */
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Toast;
using SOLDERA.Map;
using SOLDERA.Sound;
using Com.NordeVo.Version;
using Com.NordeVo.Localization;
using Shop;
using SOLDERA.Map.Location;
using HQ;
using SOLDERA.Timer;
using Troops;
using ZombieAttacks;
using Boss;
using GameSettings;
using Leaderboard;
using Leaderboard.Grade;
using Quests;
using SOLDERA.Tutorial;
using Conversion;
using Activities;
using Com.NordeVo.Core.Notifications;
using Intro;

namespace Com.NordeVo.Core.Controller
{
    using Calls.Dto;
    using Config;
	using SOLDERA.Map;
    using Users;
    using SOLDERA.Utility;
    using Version;
    using Launch;

	public class CmdCoreRegisterBasicControllers : BasicController
    {
        /// <summary>
        /// Source of every game-actor lookup and passed directly to several commands; Dispose sets
        /// it to null.
        /// </summary>
        private Plugin _plugin;
        
        /// <summary>
        /// Registry that receives each event-name and command pair in HandleEvent.
        /// </summary>
        private FrontController _frontController;
        /// <summary>
        /// Handed only to CmdStartLaunchFlow; the other commands get the plugin instead.
        /// </summary>
        private IEventDispatcher _frontDispatcher;

        /// <summary>
        /// Backing caches for the lazy properties below; each stays null until its property is
        /// first read and GetGameActor returns a non-null actor.
        /// </summary>
        private CoroutineFactory __mCoroutiner;
        private UserDataManager __mUserData;
        private UserLogicManager __mUserLogic;
        private UserLevelManager __mUserLevel;
        private CallsManager __mCallsManager;
        private Conf __mConfig;
        private VersionsManager __mVersionsManager;
        private LocalizationManager __mLocalization;
        private ShopDataManager __mShopData;
        private HQDataManager __mHqData;
        private HQLogicManager __mHqLogic;
        private CountdownManager __mCountdownManager;
        private ShopManager __mShopLogic;
        private TroopDataManager __mTroopData;
        private TroopLogicManager __mTroopLogic;
        private ZombieAttackManager __mZombieAttacks;
        private DateManager __mDates;
        private IntroHints __mIntroHints;
        private MapLogicManager __mMapLogic;
        private ZombieNestManager __mZombieNestAttacks;
        private ZombieNightManager __mZombieNightAttacks;
        private BuildingDataManager __mBuildingData;
        private ZombieBossManager __mZombieBosses;
        private GameSettingsManager __mGameSettings;
        private LeaderboardDataManager __mLeaderboardData;
        private QuestsDataManager __mQuestsData;
        private QuestsLogicManager __mQuestsLogic;
        private LocationManager __mLocationManager;
        private GradeManager __mGrade;
        private ContextualHintManager __mContextualHintManager;
        private ConversionDataManager __mConversionData;
        private ActivityManager __mActivity;
        private NotificationScheduler_Base __mLocalNotifScheduler;
        private MusicManager __mainThemeManager;
        
        /// <summary>
        /// Only stores references; no actor lookups or registrations happen until HandleEvent.
        /// </summary>
        public CmdCoreRegisterBasicControllers(Plugin plugin, FrontController frontController, IEventDispatcher frontDispatcher)
        {
            _plugin = plugin;
            _frontController = frontController;
            _frontDispatcher = frontDispatcher;
        }

        /// <summary>
        /// Ignores eventType and data and registers every command on each call. A second call
        /// builds fresh command objects and calls AddController again with the same event names,
        /// with whatever outcome FrontController gives. Property reads here trigger the actor
        /// lookups: for example, _mDates is fetched on its first read and, if non-null, the same
        /// DateManager goes to both CmdSetServerTimestamp and CmdStartLaunchFlow.
        /// </summary>
        public override void HandleEvent(string eventType, IEventData data)
        {
            // Считывание параметров запросов в соответствии с User-ом.
            _frontController.AddController(CallQueryInjectParams.EVT_CMD_UPDATE_PARAMS, new CmdUpdateCallQueryInject(_mCallsManager.TokenProvider, _mConfig, _mLocationManager));

            // Обработка сделанного запроса при возможных ошибках сервера.
            _frontController.AddController(ServerCallEvent.EVT_CMD_ON_SERVER_CALL_ACTION_ERROR, new CmdOnServerCallActionError(_plugin, _mGameSettings));

            // Обработка успешного запроса.
            _frontController.AddController(ServerCallEvent.EVT_CMD_ON_SERVER_CALL_ACTION_SUCCESS, new CmdOnServerCallActionSuccess(_plugin));

            // Обработка коллизии между устройствами пользователя.
            _frontController.AddController("EVT_CTRL_USER_ON_DEVICE_DESYNC", new CmdUserOnDeviceDesync(_plugin));

            // Обработка изменения Timestamp серверного времени.
            _frontController.AddController("EVT_CTR_DATES_HAS_NEW_TIMESTAMP", new CmdSetServerTimestamp(_mDates));

            // Обработка сообщений.
            _frontController.AddController("EVT_TOAST_CTRL_SHOW_MESSAGE", new CmdShowToast(ToastManager.GetInstance(), _mLocalization));

            // Обработка запуска игры из корневого класса Plugin.
            CmdStartLaunchFlow cmdStartLaunchFlow = new CmdStartLaunchFlow(_mVersionsManager, _frontDispatcher, _mLocalization, _mGameSettings, _mUserLogic, _mUserData, _mCallsManager, _mDates, _plugin, _mCountdownManager);
            // One CmdStartLaunchFlow instance is registered under two event names, so
            // EVT_CTRL_START_LAUNCH_FLOW and EVT_ZOMBIE_WARNING_MODE_ENDED reach the same object
            // and any state it keeps between calls.
            _frontController.AddController("EVT_CTRL_START_LAUNCH_FLOW", cmdStartLaunchFlow);
            _frontController.AddController("EVT_ZOMBIE_WARNING_MODE_ENDED", cmdStartLaunchFlow);

            // Déchargement du jeu
            _frontController.AddController("EVT_CTRL_UNLOAD_GAME" , new CmdLaunchUnloadGame(_plugin) );

            // Déchargement du jeu
            _frontController.AddController("EVT_CTRL_UNLOAD_RELOAD_GAME" , new CmdLaunchReloadGame(_plugin) );

            // Built from the plugin alone, like the unload, reload and backup commands around it.
            _frontController.AddController("EVT_CTRL_ON_DBS_CHANGED", new CmdOnDbsChanged(_plugin));

            // изменение бекапа
            _frontController.AddController("EVT_USER_ON_BACKUP_WILL_CHANGE", new CmdUserOnBackupWillBeReplaced(_plugin));

            // Gets the same cached CallsManager whose TokenProvider was passed to
            // CmdUpdateCallQueryInject above.
            _frontController.AddController("EVT_CTR_MAIL_SHOW", new CmdManageMailComposer(_mCallsManager));
        }

        /// <summary>
        /// Drops the plugin but not the cached actors or the registrations already made on the
        /// FrontController. Any property read that still needs a lookup goes through _plugin, so
        /// such reads must happen before Dispose; only already cached actors can be returned
        /// afterwards.
        /// </summary>
        public override void Dispose()
        {
            _plugin = null;
            base.Dispose();
        }

        /// <summary>
        /// Each property below follows one pattern: if its field is null, assign GetGameActor's
        /// result to it and return that, otherwise return the field. A null result is not kept, so
        /// the next read asks the plugin again.
        /// </summary>
        CoroutineFactory _mCoroutiner
        {
            get { return null == __mCoroutiner ? __mCoroutiner = _plugin.GetGameActor<CoroutineFactory>() : __mCoroutiner; }
        }

        UserDataManager _mUserData
        {
            get { return null == __mUserData ? __mUserData = _plugin.GetGameActor<UserDataManager>() : __mUserData; }
        }

        UserLogicManager _mUserLogic
        {
            // Passed only to CmdStartLaunchFlow, together with _mUserData, which is read right
            // after it.
            get { return null == __mUserLogic ? __mUserLogic = _plugin.GetGameActor<UserLogicManager>() : __mUserLogic; }
        }

        UserLevelManager _mUserLevel
        {
            get { return null == __mUserLevel ? __mUserLevel = _plugin.GetGameActor<UserLevelManager>() : __mUserLevel; }
        }

        CallsManager _mCallsManager
        {
            // Read three times in HandleEvent; the first read caches it for the token provider,
            // the launch flow and the mail command.
            get { return null == __mCallsManager ? __mCallsManager = _plugin.GetGameActor<CallsManager>() : __mCallsManager; }
        }

        Conf _mConfig
        {
            get { return null == __mConfig ? __mConfig = _plugin.GetGameActor<Conf>() : __mConfig; }
        }

        VersionsManager _mVersionsManager
        {
            // First argument of CmdStartLaunchFlow, and its only read in HandleEvent.
            get { return null == __mVersionsManager ? __mVersionsManager = _plugin.GetGameActor<VersionsManager>() : __mVersionsManager; }
        }

        LocalizationManager _mLocalization
        {
            // Shared by CmdShowToast and CmdStartLaunchFlow through the cache.
            get { return null == __mLocalization ? __mLocalization = _plugin.GetGameActor<LocalizationManager>() : __mLocalization; }
        }

        ShopDataManager _mShopData
        {
            get { return null == __mShopData ? __mShopData = _plugin.GetGameActor<ShopDataManager>() : __mShopData; }
        }

        HQDataManager _mHqData
        {
            get { return null == __mHqData ? __mHqData = _plugin.GetGameActor<HQDataManager>() : __mHqData; }
        }

        HQLogicManager _mHqLogic
        {
			get { return null == __mHqLogic ? __mHqLogic = _plugin.GetGameActor<HQLogicManager>() : __mHqLogic; }
        }

        CountdownManager _mCountdownManager
        {
            // Last argument of CmdStartLaunchFlow, so it is the final first-time lookup that
            // registration triggers; the later commands use only _plugin or the cached
            // CallsManager.
            get { return null == __mCountdownManager ? __mCountdownManager = _plugin.GetGameActor<CountdownManager>() : __mCountdownManager; }
        }

        ShopManager _mShopLogic
        {
            get { return null == __mShopLogic ? __mShopLogic = _plugin.GetGameActor<ShopManager>() : __mShopLogic; }
        }

        TroopDataManager _mTroopData
        {
            get { return null == __mTroopData ? __mTroopData = _plugin.GetGameActor<TroopDataManager>() : __mTroopData; }
        }

        TroopLogicManager _mTroopLogic
        {
            get { return null == __mTroopLogic ? __mTroopLogic = _plugin.GetGameActor<TroopLogicManager>() : __mTroopLogic; }
        }

        ZombieAttackManager _mZombieAttacks
        {
            get { return null == __mZombieAttacks ? __mZombieAttacks = _plugin.GetGameActor<ZombieAttackManager>() : __mZombieAttacks; }
        }

        DateManager _mDates
        {
            get
            {
                // Parenthesized form of the same cached lookup; the assignment expression yields
                // the fetched DateManager.
                return (null == __mDates) ? __mDates = _plugin.GetGameActor<DateManager>() : __mDates;
            }
        }

        IntroHints _mIntroHints
        {
            get { return null == __mIntroHints ? __mIntroHints = _plugin.GetGameActor<IntroHints>() : __mIntroHints; }
        }

        MapLogicManager _mMapLogic
        {
            get { return null == __mMapLogic ? __mMapLogic = _plugin.GetGameActor<MapLogicManager>() : __mMapLogic; }
        }

        ZombieNestManager _mZombieNestAttacks
        {
            get { return null == __mZombieNestAttacks ? __mZombieNestAttacks = _plugin.GetGameActor<ZombieNestManager>() : __mZombieNestAttacks; }
        }

        ZombieNightManager _mZombieNightAttacks
        {
            get { return null == __mZombieNightAttacks ? __mZombieNightAttacks = _plugin.GetGameActor<ZombieNightManager>() : __mZombieNightAttacks; }
        }

        BuildingDataManager _mBuildingData
        {
            get { return null == __mBuildingData ? __mBuildingData = _plugin.GetGameActor<BuildingDataManager>() : __mBuildingData; }
        }

        ZombieBossManager _mZombieBosses
        {
            get { return null == __mZombieBosses ? __mZombieBosses = _plugin.GetGameActor<ZombieBossManager>() : __mZombieBosses; }
        }

        GameSettingsManager _mGameSettings
        {
            // Read twice in HandleEvent, for the error handler and the launch flow; the second
            // read returns the cached instance.
            get { return null == __mGameSettings ? __mGameSettings = _plugin.GetGameActor<GameSettingsManager>() : __mGameSettings; }
        }

        LeaderboardDataManager _mLeaderboardData
        {
            get { return null == __mLeaderboardData ? __mLeaderboardData = _plugin.GetGameActor<LeaderboardDataManager>() : __mLeaderboardData; }
        }

        QuestsDataManager _mQuestsData
        {
            get { return null == __mQuestsData ? __mQuestsData = _plugin.GetGameActor<QuestsDataManager>() : __mQuestsData; }
        }

        QuestsLogicManager _mQuestLogic
        {
            get { return null == __mQuestsLogic ? __mQuestsLogic = _plugin.GetGameActor<QuestsLogicManager>() : __mQuestsLogic; }
        }

        /// <summary>
        /// Resolved during the first registration and passed to CmdUpdateCallQueryInject along with
        /// the token provider and config.
        /// </summary>
        LocationManager _mLocationManager
        {
            get { return null == __mLocationManager ? __mLocationManager = _plugin.GetGameActor<LocationManager>() : __mLocationManager; }
        }

        GradeManager _mGrade
        {
            get { return null == __mGrade ? __mGrade = _plugin.GetGameActor<GradeManager>() : __mGrade; }
        }

        ContextualHintManager _mContextualHintManager
        {
            get { return null == __mContextualHintManager ? __mContextualHintManager = _plugin.GetGameActor<ContextualHintManager>() : __mContextualHintManager; }
        }

        ConversionDataManager _mConversionData
        {
            get { return null == __mConversionData ? __mConversionData = _plugin.GetGameActor<ConversionDataManager>() : __mConversionData; }
        }

        ActivityManager _mActivity
        {
            get { return null == __mActivity ? __mActivity = _plugin.GetGameActor<ActivityManager>() : __mActivity; }
        }

        NotificationScheduler_Base _mLocalNotifScheduler
        {
            get { return null == __mLocalNotifScheduler ? __mLocalNotifScheduler = _plugin.GetGameActor<NotificationScheduler_Base>() : __mLocalNotifScheduler; }
        }

        MusicManager _mainThemeManager
        {
            get { return null == __mainThemeManager ? __mainThemeManager = _plugin.GetGameActor<MusicManager>() : __mainThemeManager; }
        }

        /// <summary>
        /// Unlike the others, it has no backing field and calls GetGameActor on every read, so
        /// every read depends on _plugin being set.
        /// </summary>
        TutorialManager _mTutorial
        {
            get { return _plugin.GetGameActor<TutorialManager>(); }
        }
    }
}
