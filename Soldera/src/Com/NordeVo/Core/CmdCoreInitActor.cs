/*
 * Initializes each game actor once it has been registered, by giving it the collaborators it
 * depends on. HandleEvent takes the actor out of a GameActorEvent and walks an if/else chain of
 * type checks. On the first match it casts the actor and calls that type's InitGameActor overload.
 * The collaborators come from private properties that ask the plugin for actors at call time, so
 * an actor receives whatever the plugin holds when its own event arrives. The VersionsManager
 * branch constructs BasicDbUpdateAware objects for the same type arguments that later branches
 * read back with GetInstance(). Those later branches therefore depend on the order in which init
 * events are sent.
 */
using UnityEngine;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Version;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Localization;
using GameSettings;
using Com.NordeVo.Config;
using Faction;
using Soldera.Map.FpsCheck;
using Intro;

namespace Com.NordeVo.Core
{
    /// <summary>
    /// Controller that handles actor-init events. Apart from _plugin, its only state is the lookup
    /// cache in the backing fields below, so repeated events for different actors share the
    /// references that have already been resolved.
    /// </summary>
    public class CmdCoreInitActor : BasicController
    {
        /// <summary>
        /// Plugin that is both the source of every collaborator lookup and, in several branches, a
        /// dependency handed to the actor. It is set to null in Dispose.
        /// </summary>
        private Plugin _plugin;

        #region Properties
        // Commonly used

        private CoroutineFactory __mCoroutiner;

        /// <summary>
        /// Backing fields for the caching properties in the Regroups region. A null value means the
        /// lookup has not yet returned an object, so the property asks the plugin again on its next
        /// access.
        /// </summary>
        private Users.UserDataManager __mUserData;
        private Users.UserLogicManager __mUserLogic;

        private CallsManager __mCallsManager;

        /// <summary>
        /// Used in the VersionsManager branch for every update-aware object, and for the language
        /// passed to the localization one.
        /// </summary>
        private Conf __mConfig;
        private VersionsManager __mVersionsManager;

        private LocalizationManager __mLocalization;

        /// <summary>
        /// Filled on the first successful access of _mCountdownManager and reused by the countdown,
        /// HQ, troop, zombie, map, sector, playing-day and webview branches.
        /// </summary>
        private SOLDERA.Timer.CountdownManager __mCountdownManager;
        private DateManager __mDates;

        private IntroHints __mIntroHints;

        private GameSettingsManager __mGameSettings;

        private SOLDERA.Sound.SoundFxManager __mSoundFx;

        #endregion Properties

        /// <summary>
        /// Keeps the plugin reference; every dependency is resolved lazily through it later, not
        /// here.
        /// </summary>
        public CmdCoreInitActor(Plugin plugin)
        {
            _plugin = plugin;
        }

        /// <summary>
        /// Ignores eventType and relies only on the payload type. Because `is` also matches
        /// subclasses, an actor whose class derives from a listed type is handled by the first
        /// branch it matches. That is why the order of the checks below decides which overload
        /// runs.
        /// </summary>
        public override void HandleEvent(string eventType, IEventData data)
        {
            // Check priors
            if (null == data ||
                !(data is GameActorEvent))
            {
                // Returns silently on null data or any other payload type, so a stray event on
                // this channel initializes nothing.
                return;
            }

            // Get actor to init
            GameActorEvent actorEvt = (GameActorEvent)data;
            // An event without an actor is dropped as well. No branch runs and no fallback
            // initialization happens.
            IGameActor actor = actorEvt.Actor;

            // Check
            if (null == actor)
            {
                // Nothing is logged or thrown here, so a missing actor leaves no trace.
                return;
            }

            // Treatments per actor
            if (actor is SOLDERA.Timer.CountdownManager)
            {
                ((SOLDERA.Timer.CountdownManager)actor).InitGameActor(_mCoroutiner);
            }
            else if (actor is CallsManager)
            {
                ((CallsManager)actor).InitGameActor(CallActionsUtility.Instance,
                                                    _mCoroutiner, _plugin, _mGameSettings,
                                                    _mDates);
            }
            else if (actor is SOLDERA.Map.Location.LocationManager)
            {
                ((SOLDERA.Map.Location.LocationManager)actor).InitGameActor(_mUserData, _plugin, 
                                                                        _mCoroutiner,
                                                                        _mDates, _mCallsManager,
                                                                        _mSoundFx,
                                                                        "EVT_USER_CMD_SET_BACKUP_CHANGED",
                                                                        _mGameSettings);
            }
            else if (actor is VersionsManager)
            {
                // Besides initializing the versions manager, this branch constructs one
                // update-aware object per data set. Each takes a key string, the versions manager,
                // the config, the coroutiner and a name string. None is stored in a local, and
                // later branches reach them only through BasicDbUpdateAware<T>.GetInstance(). For
                // example, GameSettingsManager's branch reads
                // BasicDbUpdateAware<GameSettingsDb>.GetInstance(). It therefore relies on this
                // branch having run for the VersionsManager event first.
                _mVersionsManager.InitGameActor(_mCallsManager, _mCoroutiner);

                // Launch DB update awareness for GameSettingsDb
                new BasicDbUpdateAware<GameSettingsDb>(
                    "GAME_SETTINGS",
                    _mVersionsManager, _mConfig, _mCoroutiner, "GameSettingsManager");

                // Launch DB update awareness for HqDb
                new BasicDbUpdateAware<HqDb>(
                    "HQ",
                    _mVersionsManager, _mConfig, _mCoroutiner, "HQDataManager");
                // Same construction pattern as the others, keyed "LEADERBOARD".
                // LeaderboardDataManager's branch later reads it back by its type argument.
                new BasicDbUpdateAware<LeaderboardDb>(
                    "LEADERBOARD",
                    _mVersionsManager, _mConfig, _mCoroutiner, "LeaderboardDataManager");

                // Launch DB update awareness for BuildingDb
                new BasicDbUpdateAware<BuildingDb>(
                    "BUILDING",
                    _mVersionsManager, _mConfig, _mCoroutiner, "BuildingDataManager");
                
                // Launch DB update awareness for QuestsDb
                new BasicDbUpdateAware<QuestsDb>(
                    "QUESTS",
                    _mVersionsManager, _mConfig, _mCoroutiner, "QuestsDataManager");
                
                // Launch DB update awareness for ShopDb
                new BasicDbUpdateAware<ShopDb>(
                    "SHOP",
                    _mVersionsManager, _mConfig, _mCoroutiner, "ShopDataManager");

                // Launch DB update awareness for TroopDb
                new BasicDbUpdateAware<TroopDb>(
                    "TROOP",
                    _mVersionsManager, _mConfig, _mCoroutiner, "TroopDataManager");

                // And user data management
                new BasicDbUpdateAware<UserBackup>(
                    "USER",
                    _mVersionsManager, _mConfig, _mCoroutiner, "UserDataManager");

                // Keyed "XP_LEVELS". UserLevelManager's branch passes
                // BasicDbUpdateAware<XpDb>.GetInstance() as one of its arguments.
                new BasicDbUpdateAware<XpDb>(
                    "XP_LEVELS",
                    _mVersionsManager, _mConfig, _mCoroutiner, "UserLevelManager");

                // And conversion management
                new BasicDbUpdateAware<ConversionDb>(
                    "CONVERSION",
                    _mVersionsManager, _mConfig, _mCoroutiner, "ConversionDataManager");

                // Keyed "FACTIONS". FactionsManager's branch reads it back through
                // BasicDbUpdateAware<FactionDb>.GetInstance().
                new BasicDbUpdateAware<FactionDb>(
                    "FACTIONS",
                    _mVersionsManager, _mConfig, _mCoroutiner, "FactionsDataManager");
                    
                // Launch DB update awareness for TutorialsDb
                new BasicDbUpdateAware<TutorialsDb>(
                    "TUTORIALS",
                    _mVersionsManager, _mConfig, _mCoroutiner, "TutorialsDataManager");

                // Launch DB update awareness for Notifications
                new BasicDbUpdateAware<NotificationsDb>(
                    "NOTIFICATIONS",
                    _mVersionsManager, _mConfig, _mCoroutiner, "NotificationsDataManager");

                // Launch DB update awarness for Localization
                new LocalizationManager.TextCategDbUpdateAware(
                    _mConfig.UsedLanguage, 
                    "DEFAULT",
                    _mVersionsManager, _mConfig, _mCoroutiner, "LocalizationManager");
            }
            else if (actor is LocalizationManager)
            {
                ((LocalizationManager)actor).InitGameActor(
                    (ITextDbProvider)BasicDbUpdateAware<LocalizationSet>.GetInstance());
            }
            else if (actor is IntroHints)
            {
                ((IntroHints)actor).InitGameActor(
                    _mLocalization,
                    BasicDbUpdateAware<TutorialsDb>.GetInstance(),
                    _mUserData, "EVT_USER_CMD_SET_BACKUP_CHANGED");   
            }
            else if (actor is DateManager)
            {
                ((DateManager)actor).InitGameActor(_mLocalization, _mCallsManager,
                                                _mUserData, "EVT_USER_CMD_SET_BACKUP_CHANGED"
                                                );
            }
            else if (actor is GameSettingsManager)
            {
                ((GameSettingsManager)actor).InitGameActor(
                    BasicDbUpdateAware<GameSettingsDb>.GetInstance());
            }
            else if (actor is Users.UserDataManager)
            {
                ((Users.UserDataManager)actor).InitGameActor(
                    BasicDbUpdateAware<UserBackup>.GetInstance(),
                    _mCoroutiner, _mConfig, _plugin, _mCallsManager);
            }
            else if (actor is Users.UserLogicManager)
            {
                ((Users.UserLogicManager)actor).InitGameActor(
                    _mCallsManager, _mUserData,
                    "EVT_USER_CMD_SET_BACKUP_CHANGED", _mCoroutiner, 
                    _mGameSettings, _mLocationManager);
            }
            else if (actor is Shop.ShopDataManager)
            {
                ((Shop.ShopDataManager)actor).InitGameActor(
                    BasicDbUpdateAware<ShopDb>.GetInstance(), _mLocalization);
            }
            else if (actor is Shop.ShopManager)
            {
                ((Shop.ShopManager)actor).InitGameActor(
                    _mShopData, _mUserData, _mCoroutiner, "EVT_HQ_CMD_CHECK_INVENTORY",
                    "EVT_USER_CMD_SET_BACKUP_CHANGED", _mCallsManager, _mDates);
            }
            else if (actor is HQ.HQDataManager)
            {
                ((HQ.HQDataManager)actor).InitGameActor(
                    BasicDbUpdateAware<HqDb>.GetInstance(), _mLocalization);
            }
            else if (actor is HQ.HQLogicManager)
            {
                ((HQ.HQLogicManager)actor).InitGameActor(_mHqData,
                    _mUserData, _mCountdownManager, _mShopLogic, 
                    _mShopLogic, _mTroopLogic, _mDates,
                    "EVT_USER_CMD_SET_BACKUP_CHANGED");
            }
            else if (actor is Troops.TroopDataManager)
            {
                ((Troops.TroopDataManager)actor).InitGameActor(
                    BasicDbUpdateAware<TroopDb>.GetInstance(), _mLocalization);
            }
            else if (actor is Troops.TroopLogicManager)
            {
                ((Troops.TroopLogicManager)actor).InitGameActor(
                    _mTroopData,
                    _mUserData, _mCountdownManager, _mShopLogic, 
                    _mShopLogic, _mDates, 
                    "EVT_USER_CMD_SET_BACKUP_CHANGED",
                    "EVT_HQ_CMD_CHECK_INVENTORY");
            }
            else if (actor is Boss.ZombieBossManager)
            {
                ((Boss.ZombieBossManager)actor).InitGameActor(
                    _mCountdownManager, _mDates, _mUserData,
                    _mTroopLogic, _mMapLogic,
                    "EVT_USER_CMD_SET_BACKUP_CHANGED");
            }
            else if (actor is ZombieAttacks.ZombieNightManager)
            {
                ((ZombieAttacks.ZombieNightManager)actor).InitGameActor(
                    _mZombieAttacks, _mTroopLogic, _mUserData, 
                    _mCountdownManager, _mCallsManager, 
                    _mCoroutiner, _mDates, _mMapLogic,
                    "EVT_USER_CMD_SET_BACKUP_CHANGED");
            }
            else if (actor is ZombieAttacks.ZombieNestManager)
            {
                ((ZombieAttacks.ZombieNestManager)actor).InitGameActor(
                    _mZombieAttacks, _mTroopLogic, _mUserData, 
                    _mCountdownManager, _mCallsManager, 
                    _mCoroutiner, _mDates, _mMapLogic,
                    "EVT_USER_CMD_SET_BACKUP_CHANGED");
            }
            else if (actor is ZombieAttacks.ZombieAttackManager)
            {
                ((ZombieAttacks.ZombieAttackManager)actor).InitGameActor(
                    _mUserData,  _plugin,
                    _mZombieNestAttacks, _mZombieNightAttacks, 
                    "EVT_USER_CMD_SET_BACKUP_CHANGED"
                );
            }
            else if (actor is SOLDERA.Map.BuildingDataManager)
            {
                ((SOLDERA.Map.BuildingDataManager)actor).InitGameActor(
                    BasicDbUpdateAware<BuildingDb>.GetInstance(),
                    _mLocalization);
            }
            else if (actor is SOLDERA.Map.MapLogicManager)
            {
                ((SOLDERA.Map.MapLogicManager)actor).InitGameActor(
                    _mBuildingData,
                    _mUserData, _mCountdownManager, _mShopLogic, 
                    _mShopLogic, _mCallsManager, _mLocationManager,
                    _mCoroutiner, _mTroopLogic, _mDates, 
                    _mZombieNestAttacks, _mZombieBosses, _plugin,
                    _mTutorial,
                    "EVT_USER_CMD_SET_BACKUP_CHANGED",
                    "EVT_HQ_CMD_CHECK_INVENTORY");
            }
            else if (actor is SOLDERA.Map.SectorManager)
            {
                ((SOLDERA.Map.SectorManager)actor).InitGameActor(
                    _mFactions, _mCallsManager, _mDates, _mCountdownManager, _mCoroutiner,
                    _mUserData, _mShopLogic, _mLocalization,
                    "EVT_USER_CMD_SET_BACKUP_CHANGED");
            }
            else if (actor is Influence.PlayingDayManager)
            {
                ((Influence.PlayingDayManager)actor).InitGameActor(
                    _mCallsManager, _mCoroutiner, _mCountdownManager,
                    _mGameSettings, _mDates, _mUserData, _mShopLogic, 
                    _mTutorial,
                    "EVT_USER_CMD_SET_BACKUP_CHANGED", _plugin
                );
            }
            else if (actor is Users.UserLevelManager)
            {
                ((Users.UserLevelManager)actor).InitGameActor(
                    _mUserData, "EVT_USER_CMD_SET_BACKUP_CHANGED", 
                    _mCoroutiner, BasicDbUpdateAware<XpDb>.GetInstance(), _mCallsManager
                );
            }
            else if (actor is Conversion.ConversionDataManager)
            {
                ((Conversion.ConversionDataManager)actor).InitGameActor(
                    BasicDbUpdateAware<ConversionDb>.GetInstance()
                );
            }
            else if (actor is Leaderboard.LeaderboardDataManager)
            {
                ((Leaderboard.LeaderboardDataManager)actor).InitGameActor(
                    BasicDbUpdateAware<LeaderboardDb>.GetInstance(), _mLocalization
                );
            }
            else if (actor is Leaderboard.Grade.GradeManager)
            {
                ((Leaderboard.Grade.GradeManager)actor).InitGameActor(
                    _mCoroutiner, _mDates, _mCallsManager, _mLeaderboardData,
                    _mLocationManager, _mMapLogic,
                    "EVT_USER_CMD_SET_BACKUP_CHANGED", _mUserData
                );
            }
            else if (actor is Leaderboard.WorldLeaderboard.WorldLeaderboardManager)
            {
                ((Leaderboard.WorldLeaderboard.WorldLeaderboardManager)actor).InitGameActor(
                    _mCoroutiner, _mDates, _mCallsManager, _mLeaderboardData,
                    _mLocationManager, _mMapLogic,
                    "EVT_USER_CMD_SET_BACKUP_CHANGED", _mUserData
                );
            }
            else if (actor is Leaderboard.LocalLeaderboard.LocalLeaderboardManager)
            {
                ((Leaderboard.LocalLeaderboard.LocalLeaderboardManager)actor).InitGameActor(
                    _mCoroutiner, _mDates, _mCallsManager, _mLeaderboardData,
                    _mLocationManager, _mMapLogic,
                    "EVT_USER_CMD_SET_BACKUP_CHANGED", _mUserData
                );
            }
            else if (actor is Quests.QuestsDataManager)
            {
                ((Quests.QuestsDataManager)actor).InitGameActor(
                    BasicDbUpdateAware<QuestsDb>.GetInstance(), _mLocalization);
            }
            else if (actor is Quests.QuestsLogicManager)
            {
                ((Quests.QuestsLogicManager)actor).InitGameActor(
                    _mQuestsData, _mUserData, _mShopLogic, _mDates,
                    _mLocalization, _mHqManager, _mMapLogic, _mUserLogic, _mUserLevelManager,
                    _mZombieBosses, _mInfluence,
                    "EVT_USER_CMD_SET_BACKUP_CHANGED"
                );
            }
            else if (actor is SOLDERA.Tutorial.ContextualHintManager)
            {
                ((SOLDERA.Tutorial.ContextualHintManager)actor).InitGameActor(
                    _mUserData, "EVT_USER_CMD_SET_BACKUP_CHANGED"
                );
            }
            else if (actor is Core.Notifications.NotificationScheduler_Base)
            {
                ((Core.Notifications.NotificationScheduler_Base)actor).InitGameActor(
                    _mLocalization,
                    _mUserData,
                    BasicDbUpdateAware<NotificationsDb>.GetInstance(),
                    _mCallsManager.TokenProvider, 
                    "EVT_USER_CMD_SET_BACKUP_CHANGED",
                    _mTutorial, _mDates
                );
            }
            else if (actor is SOLDERA.Sound.MusicManager)
            {
                ((SOLDERA.Sound.MusicManager)actor).InitGameActor(
                    _mUserData, "EVT_USER_CMD_SET_BACKUP_CHANGED");
                ((SOLDERA.Sound.MusicManager)actor).LifeCycleProvider = _plugin;
            }
            else if (actor is SOLDERA.Sound.SoundFxManager)
            {
                ((SOLDERA.Sound.SoundFxManager)actor).InitGameActor(_mUserData, "EVT_USER_CMD_SET_BACKUP_CHANGED");
            }
            else if (actor is FactionsManager)
            {
                ((FactionsManager)actor).InitGameActor(
                    _mCallsManager, _mCoroutiner, _mGameSettings, _mLocalization,
                    BasicDbUpdateAware<FactionDb>.GetInstance(), _mShopLogic, _mDates,
                    _mUserData, _mIntroHints, _mLocationManager
                );
            }
            else if (actor is Chat.ChatManager)
            {
                ((Chat.ChatManager)actor).InitGameActor(
                    _mCallsManager, _mCoroutiner, _mFactions, _mUserData, 
                    "EVT_USER_CMD_SET_BACKUP_CHANGED", _mLocalization
                );
            }
            else if (actor is Chat.LocalChatManager)
            {
                ((Chat.LocalChatManager)actor).InitGameActor(
                    _mCallsManager, _mCoroutiner, _mFactions, _mLocalization, _mGameSettings
                );
            }
            else if (actor is SOLDERA.Tutorial.TutorialManager)
            {
                ((SOLDERA.Tutorial.TutorialManager)actor).InitGameActor(
                    BasicDbUpdateAware<TutorialsDb>.GetInstance(),
                    _mUserLogic, _mUserData, "EVT_USER_CMD_SET_BACKUP_CHANGED",
                    _mLocalization, _mCallsManager, _mCoroutiner
                );
            }
            else if (actor is Analytics.AnalyticsSOLDERAManager)
            {
                ((Analytics.AnalyticsSOLDERAManager)actor).InitGameActor(
                    _mCallsManager, _mCoroutiner, _mGameSettings, 
                    _mDates, _mUserData, "EVT_USER_CMD_SET_BACKUP_CHANGED");
            }
            else if (actor is Achievements.AchievementsManager)
            {
                ((Achievements.AchievementsManager)actor).InitGameActor();
            }
            else if (actor is Social.SocialLeaderboardManager)
            {
                ((Social.SocialLeaderboardManager)actor).InitGameActor();
            }
            else if (actor is SOLDERA.WebView.WebviewEventsManager)
            {
                ((SOLDERA.WebView.WebviewEventsManager)actor).InitGameActor(
                    _mCallsManager, _mCoroutiner, _mCountdownManager,
                    _mGameSettings, _mDates);
            }
            else if(actor is FpsCheck)
            {
                ((FpsCheck)actor).InitGameActor();
            }
            else
            {
                // Fallback for any actor with no dedicated branch. The parameterless InitGameActor
                // receives no collaborators, so an actor that needs dependencies must get its own
                // branch above.
                actor.InitGameActor();
            }
        }

        /// <summary>
        /// Releases the plugin reference before base disposal. Properties whose backing field is
        /// still null will then throw a NullReferenceException if HandleEvent is called again.
        /// </summary>
        public override void Dispose()
        {
            _plugin = null;

            base.Dispose();
        }

        #region Regroups

        /// <summary>
        /// Caching lookup. The first non-null result from the plugin is stored in __mCoroutiner and
        /// returned on every later access. For example, a CountdownManager event resolves the
        /// coroutiner once, and a following CallsManager event reuses the stored reference without
        /// asking the plugin.
        /// </summary>
        private CoroutineFactory _mCoroutiner
        {
            get
            {
                if (null != __mCoroutiner)
                {
                    return __mCoroutiner;
                }

                return __mCoroutiner = _plugin.GetGameActor<CoroutineFactory>();
            }
        }

        /// <summary>
        /// Caching lookup used by most branches. Since a null result is not stored, an init that
        /// happens before the user data actor exists gets null, and a later event retries.
        /// </summary>
        private Users.UserDataManager _mUserData
        {
            get
            {
                if (null != __mUserData)
                {
                    return __mUserData;
                }

                return __mUserData = _plugin.GetGameActor<Users.UserDataManager>();
            }
        }
        /// <summary>
        /// Cached like the user data property. It is passed to the quests and tutorial branches.
        /// </summary>
        private Users.UserLogicManager _mUserLogic
        {
            get
            {
                if (null != __mUserLogic)
                {
                    return __mUserLogic;
                }

                return __mUserLogic = _plugin.GetGameActor<Users.UserLogicManager>();
            }
        }

        /// <summary>
        /// Not cached: every access asks the plugin, so it always reflects the plugin's current
        /// registration.
        /// </summary>
        private Users.UserLevelManager _mUserLevelManager
        {
            get
            {
                return _plugin.GetGameActor<Users.UserLevelManager>();
            }
        }

        /// <summary>
        /// Cached lookup. The notification branch also reads its TokenProvider, which goes through
        /// this property as well.
        /// </summary>
        private CallsManager _mCallsManager
        {
            get
            {
                if (null != __mCallsManager)
                {
                    return __mCallsManager;
                }

                return __mCallsManager = _plugin.GetGameActor<CallsManager>();
            }
        }

        /// <summary>
        /// Cached config lookup. In the VersionsManager branch it is read once per update-aware
        /// object and for UsedLanguage, but the plugin is asked only until it returns a value.
        /// </summary>
        private Conf _mConfig
        {
            get
            {
                if (null != __mConfig)
                {
                    return __mConfig;
                }

                return __mConfig = _plugin.GetGameActor<Conf>();
            }
        }
        /// <summary>
        /// Cached lookup used both to initialize the versions manager and as the shared argument
        /// for every update-aware object.
        /// </summary>
        private VersionsManager _mVersionsManager
        {
            get
            {
                if (null != __mVersionsManager)
                {
                    return __mVersionsManager;
                }

                return __mVersionsManager = _plugin.GetGameActor<VersionsManager>();
            }
        }

        /// <summary>
        /// Cached lookup. Actors initialized before the localization actor is registered receive
        /// null here.
        /// </summary>
        private LocalizationManager _mLocalization
        {
            get
            {
                if (null != __mLocalization)
                {
                    return __mLocalization;
                }

                return __mLocalization = _plugin.GetGameActor<LocalizationManager>();
            }
        }

        /// <summary>
        /// Uncached, like every remaining property without a backing field. Each access performs a
        /// fresh plugin lookup.
        /// </summary>
        private Shop.ShopDataManager _mShopData
        {
            get
            {
                return _plugin.GetGameActor<Shop.ShopDataManager>();
            }
        }

        /// <summary>
        /// Fresh lookup on every access. It is passed as the data source to HQLogicManager's
        /// initialization.
        /// </summary>
        private HQ.HQDataManager _mHqData
        {
            get
            {
                return _plugin.GetGameActor<HQ.HQDataManager>();
            }
        }

        /// <summary>
        /// Fresh lookup. Only the quests logic branch uses it.
        /// </summary>
        private HQ.HQLogicManager _mHqManager
        {
            get
            {
                return _plugin.GetGameActor<HQ.HQLogicManager>();
            }
        }

        /// <summary>
        /// Cached lookup. It is stored on the first non-null result, as in the other cached
        /// properties.
        /// </summary>
        private SOLDERA.Timer.CountdownManager _mCountdownManager
        {
            get
            {
                if (null != __mCountdownManager)
                {
                    return __mCountdownManager;
                }

                return __mCountdownManager = _plugin.GetGameActor<SOLDERA.Timer.CountdownManager>();
            }
        }

        /// <summary>
        /// Fresh lookup. Several branches read it twice in one argument list, and each read is a
        /// separate plugin call.
        /// </summary>
        private Shop.ShopManager _mShopLogic
        {
            get
            {
                return _plugin.GetGameActor<Shop.ShopManager>();
            }
        }

        private Troops.TroopDataManager _mTroopData
        {
            get
            {
                return _plugin.GetGameActor<Troops.TroopDataManager>();
            }
        }

        /// <summary>
        /// Fresh lookup shared by the HQ, zombie and map branches.
        /// </summary>
        private Troops.TroopLogicManager _mTroopLogic
        {
            get
            {
                return _plugin.GetGameActor<Troops.TroopLogicManager>();
            }
        }

        /// <summary>
        /// Fresh lookup passed to the zombie night and nest managers.
        /// </summary>
        private ZombieAttacks.ZombieAttackManager _mZombieAttacks
        {
            get
            {
                return _plugin.GetGameActor<ZombieAttacks.ZombieAttackManager>();
            }
        }

        /// <summary>
        /// Cached date manager lookup. Many branches pass it, including the CallsManager branch,
        /// which may run before the DateManager actor is itself initialized.
        /// </summary>
        private DateManager _mDates
        {
            get
            {
                if (null != __mDates)
                {
                    return __mDates;
                }

                return __mDates = _plugin.GetGameActor<DateManager>();
            }
        }

        /// <summary>
        /// Fresh lookup. It is used by the boss, zombie, leaderboard and quests branches.
        /// </summary>
        private SOLDERA.Map.MapLogicManager _mMapLogic
        {
            get
            {
                return _plugin.GetGameActor<SOLDERA.Map.MapLogicManager>();
            }
        }

        /// <summary>
        /// Fresh lookup passed to ZombieAttackManager and MapLogicManager.
        /// </summary>
        private ZombieAttacks.ZombieNestManager _mZombieNestAttacks
        {
            get
            {
                return _plugin.GetGameActor<ZombieAttacks.ZombieNestManager>();
            }
        }
        /// <summary>
        /// Fresh lookup used only by the ZombieAttackManager branch.
        /// </summary>
        private ZombieAttacks.ZombieNightManager _mZombieNightAttacks
        {
            get
            {
                return _plugin.GetGameActor<ZombieAttacks.ZombieNightManager>();
            }
        }

        /// <summary>
        /// Fresh lookup consumed by the MapLogicManager branch.
        /// </summary>
        private SOLDERA.Map.BuildingDataManager _mBuildingData
        {
            get
            {
                return _plugin.GetGameActor<SOLDERA.Map.BuildingDataManager>();
            }
        }

        /// <summary>
        /// Fresh lookup used by the map and quests branches.
        /// </summary>
        private Boss.ZombieBossManager _mZombieBosses
        {
            get
            {
                return _plugin.GetGameActor<Boss.ZombieBossManager>();
            }
        }

        /// <summary>
        /// Fresh lookup for the playing-day actor. The quests branch passes it.
        /// </summary>
        private Influence.PlayingDayManager _mInfluence
        {
            get
            {
                return _plugin.GetGameActor<Influence.PlayingDayManager>();
            }
        }

        /// <summary>
        /// Cached lookup. It is passed to FactionsManager's initialization.
        /// </summary>
        private IntroHints _mIntroHints
        {
            get
            {
                if (null != __mIntroHints)
                {
                    return __mIntroHints;
                }

                return __mIntroHints = _plugin.GetGameActor<IntroHints>();
            }
        }

        /// <summary>
        /// Cached lookup used by the calls, location, user logic, chat, analytics and webview
        /// branches, among others.
        /// </summary>
        private GameSettingsManager _mGameSettings
        {
            get
            {
                if (null != __mGameSettings)
                {
                    return __mGameSettings;
                }

                return __mGameSettings = _plugin.GetGameActor<GameSettingsManager>();
            }
        }

        /// <summary>
        /// Fresh lookup shared by the grade, world and local leaderboard branches.
        /// </summary>
        private Leaderboard.LeaderboardDataManager _mLeaderboardData
        {
            get
            {
                return _plugin.GetGameActor<Leaderboard.LeaderboardDataManager>();
            }
        }

        /// <summary>
        /// Fresh lookup for the quests logic branch.
        /// </summary>
        private Quests.QuestsDataManager _mQuestsData
        {
            get
            {
                return _plugin.GetGameActor<Quests.QuestsDataManager>();
            }
        }

        /// <summary>
        /// Fresh lookup. It is passed to the user logic, map, leaderboard and faction branches.
        /// </summary>
        private SOLDERA.Map.Location.LocationManager _mLocationManager
        {
            get
            {
                return _plugin.GetGameActor<SOLDERA.Map.Location.LocationManager>();
            }
        }

        /// <summary>
        /// Cached lookup. The LocationManager branch is its only consumer in this chain.
        /// </summary>
        private SOLDERA.Sound.SoundFxManager _mSoundFx
        {
            get
            {
                if (null != __mSoundFx)
                {
                    return __mSoundFx;
                }

                return __mSoundFx = _plugin.GetGameActor<SOLDERA.Sound.SoundFxManager>();
            }
        }

        /// <summary>
        /// Fresh lookup passed to the sector and both chat branches.
        /// </summary>
        private FactionsManager _mFactions
        {
            get
            {
                return _plugin.GetGameActor<FactionsManager>();
            }
        }

        private SOLDERA.Map.SectorManager _mSectors
        {
            get
            {
                return _plugin.GetGameActor<SOLDERA.Map.SectorManager>();
            }
        }

        /// <summary>
        /// Fresh lookup. Map, playing-day and notification initialization receive whatever tutorial
        /// actor the plugin holds at that moment.
        /// </summary>
        private SOLDERA.Tutorial.TutorialManager _mTutorial
        {
            get
            {
                return _plugin.GetGameActor<SOLDERA.Tutorial.TutorialManager>();
            }
        }



        #endregion
    }
}
