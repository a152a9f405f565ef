/*
 * Two controllers that fill the plugin with actors when their event fires. Both ignore the event
 * type and payload, and call RegisterActor in a fixed order. CmdCoreRegisterBasicActors adds the
 * core services, every one with a false second argument. CmdCoreRegisterProjectActors adds the
 * game-specific managers with true, except the Android notification scheduler, which passes false.
 * Some actors are registered by type plus a name string instead of by a constructed instance. The
 * types registered here are the ones CmdCoreInitActor dispatches on. ActivityManager has no branch
 * there, so unless its class derives from a listed type it gets the parameterless InitGameActor.
 */
using System;
using Boss;
using ZombieAttacks;
using GameSettings;
using Conversion;
using Influence;
using Leaderboard;
using Leaderboard.Grade;
using Leaderboard.WorldLeaderboard;
using Leaderboard.LocalLeaderboard;
using HQ;
using SOLDERA.Map;
using SOLDERA.Map.Location;
using Quests;
using SOLDERA.Sound;
using SOLDERA.Tutorial;
using SOLDERA.Timer;
using Users;
using Com.NordeVo.Core.Notifications;
using Shop;
using Faction;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Localization;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Version;
using Troops;
using UnityEngine;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Config;
using Soldera.Map.FpsCheck;
using Intro;

namespace Com.NordeVo.Core
{
    /// <summary>
    /// Registers the shared services that the project actors and CmdCoreInitActor's lookups depend
    /// on.
    /// </summary>
    public class CmdCoreRegisterBasicActors : BasicController
    {
        private Plugin _plugin;

        #region Constructors
    
        /// <summary>
        /// Only stores the plugin. Nothing is registered until HandleEvent runs.
        /// </summary>
        public CmdCoreRegisterBasicActors(Plugin plugin)
        {
            _plugin = plugin;
        }

        #endregion

        #region Overriden

        /// <summary>
        /// Runs on every event it receives. A repeated event repeats every RegisterActor call with
        /// new instances.
        /// </summary>
        public override void HandleEvent(string eventType, IEventData data)
        {

            // The config and coroutine factory are registered first. The coroutine factory is
            // given as a type and a name string rather than as an instance.
            _plugin.RegisterActor(new Conf(), false);
            _plugin.RegisterActor<CoroutineFactory>("Com.NordeVo.Core.Plugin.Coroutiner", false);

            // Version manager
            _plugin.RegisterActor(new VersionsManager(), false);

            // Calls manager
            _plugin.RegisterActor(new CallsManager(), false);

            // Game settings manager
            _plugin.RegisterActor(new GameSettingsManager(), false);

            // Date manager
            _plugin.RegisterActor(new DateManager(), false);

            // Sound managers
            _plugin.RegisterActor<MusicManager>("SOUND_mainThemeManager", false);
            // Both sound managers are registered by type and name string, like the coroutine
            // factory.
            _plugin.RegisterActor<SoundFxManager>("SOUND_FxManager", false);


            // Countdown
            _plugin.RegisterActor(new SOLDERA.Timer.CountdownManager(), false);

            // Language
            _plugin.RegisterActor(new LocalizationManager(), false);

            // Player
            _plugin.RegisterActor(new UserDataManager(), false);
            // User data and user logic are registered as separate actors. CmdCoreInitActor looks
            // each one up separately.
            _plugin.RegisterActor(new UserLogicManager(), false);


            // Time to talk about intro!
            _plugin.RegisterActor(new IntroHints(), false);


            // Contextual hints
            _plugin.RegisterActor(new SOLDERA.Tutorial.ContextualHintManager(), false);

            // conversion scheme
            _plugin.RegisterActor(new ConversionDataManager(), false);

            // location management
            _plugin.RegisterActor(new LocationManager(), false);
        }

        /// <summary>
        /// Drops the plugin reference. A later HandleEvent would then throw a
        /// NullReferenceException at the first RegisterActor call.
        /// </summary>
        public override void Dispose()
        {
            _plugin = null;

            base.Dispose();
        }

        #endregion
    }

    /// <summary>
    /// Registers the gameplay managers, all with a true second argument apart from the notification
    /// scheduler.
    /// </summary>
    public class CmdCoreRegisterProjectActors : BasicController
    {
        private Plugin _plugin;

        #region Constructors
    
        /// <summary>
        /// Only stores the plugin, as the basic controller does.
        /// </summary>
        public CmdCoreRegisterProjectActors(Plugin plugin)
        {
            _plugin = plugin;
        }

        #endregion

        #region Overriden

        /// <summary>
        /// Ignores its arguments and registers the same fixed list each time it runs.
        /// </summary>
        public override void HandleEvent(string eventType, IEventData data)
        {
            // Notifications
            _plugin.RegisterActor<NotificationScheduler_Android>("NotificationScheduler_Android", false);

            // Build tutorial management
            _plugin.RegisterActor(new TutorialManager(), true);

            // Shop and execution
            _plugin.RegisterActor(new ShopDataManager(), true);
            // Data managers are registered before their logic counterparts, for shop, HQ and
            // troops alike.
            _plugin.RegisterActor(new ShopManager(), true);

            // HQ and execution
            _plugin.RegisterActor(new HQDataManager(), true);
            _plugin.RegisterActor(new HQLogicManager(), true);

            // Troop and execution
            _plugin.RegisterActor(new TroopDataManager(), true);
            _plugin.RegisterActor(new TroopLogicManager(), true);

            // Zombie management
            _plugin.RegisterActor(new ZombieBossManager(), true);
            // The three zombie sub-managers are registered before ZombieAttackManager, which
            // CmdCoreInitActor initializes with the nest and night managers as arguments.
            _plugin.RegisterActor(new ZombieNightManager(), true);
            _plugin.RegisterActor(new ZombieNestManager(), true);
            _plugin.RegisterActor(new ZombieAttackManager(), true);

            // Building and maps management
            _plugin.RegisterActor(new BuildingDataManager(), true);
            // Map logic and sectors are registered after the building data manager.
            _plugin.RegisterActor(new MapLogicManager(), true);
            _plugin.RegisterActor(new SectorManager(), true);

            // Playing day management
            _plugin.RegisterActor(new PlayingDayManager(), true);

            // Activities management
            _plugin.RegisterActor(new Activities.ActivityManager(), true);

            // Level management
            _plugin.RegisterActor(new UserLevelManager(), true);
            
            // Leaderboard management
            _plugin.RegisterActor(new LeaderboardDataManager(), true);
            // The grade, world and local leaderboard managers all receive the leaderboard data
            // manager registered just above when they are initialized.
            _plugin.RegisterActor(new GradeManager(), true);
            _plugin.RegisterActor(new WorldLeaderboardManager(), true);
            _plugin.RegisterActor(new LocalLeaderboardManager(), true);
            _plugin.RegisterActor(new QuestsDataManager(), true);
            _plugin.RegisterActor(new QuestsLogicManager(), true);

            // Faction management
            _plugin.RegisterActor(new FactionsManager(), true);
            // Both chat managers are initialized with the factions manager registered on the line
            // before.
            _plugin.RegisterActor(new Chat.ChatManager(), true);
            _plugin.RegisterActor(new Chat.LocalChatManager(), true);

            // SOLDERA Analytics management
            _plugin.RegisterActor(new Analytics.AnalyticsSOLDERAManager(), true);

            // Achievements
            _plugin.RegisterActor(new Achievements.AchievementsManager(), true);

            // Social management
            _plugin.RegisterActor(new Social.SocialLeaderboardManager(), true);
            // Registered with true, like the other project actors.
            _plugin.RegisterActor(new SOLDERA.WebView.WebviewEventsManager(), true);

            // FpsCheck
            _plugin.RegisterActor(new FpsCheck(), true);
        }

        /// <summary>
        /// Same teardown as the basic controller: the plugin reference is cleared before base
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            _plugin = null;

            base.Dispose();
        }

        #endregion
    }
}
