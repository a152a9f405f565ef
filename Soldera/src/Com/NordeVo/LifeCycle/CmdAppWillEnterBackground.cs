using System.Collections.Generic;
using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;

using SOLDERA.Map;
using SOLDERA.Sound;
using SOLDERA.Timer;
using SOLDERA.UI;

using Boss;
using Analytics;

using Launch;
using Users;

namespace Com.NordeVo.LifeCycle {
  /// <summary>
  /// Runs as the app is about to go to the background: settles an open comm room boss flow, flushes
  /// state, then pauses the game unless a life cycle locker is active.
  /// </summary>
  public class CmdAppWillEnterBackground : BasicController
  {

    private IEventDispatcher frontDispatcher;

    private MapLogicManager mapLogic;
    private IZombieBossProvider bossProvider;

		private Plugin _plugin;

    private readonly MapEvent mapEvent = new MapEvent();

    private readonly LaunchEvent _evtLaunchFlow = new LaunchEvent(LaunchStep.OPEN_VIEW);

    /// <summary>
    /// The user backup provider is accepted but never stored or used here.
    /// </summary>
    public CmdAppWillEnterBackground(IEventDispatcher i_frontDispatcher, MapLogicManager i_mapLogic, IZombieBossProvider i_bossProvider, Plugin plugin, IUserBackupProvider i_userBackup)
    : base()
    {
      frontDispatcher = i_frontDispatcher;
      mapLogic = i_mapLogic;
      bossProvider = i_bossProvider;
      _plugin = plugin;
    }

    public override void HandleEvent(string eventType, IEventData data) {

      // close popups
      if (PopupManager.IsInstance())
        PopupManager.GetInstance().OnWillEnterBackground();

      // The boss flow is only settled when a scene manager exists and the comm room is currently
      // shown.
      SceneManager sceneMgr = SceneManager.Instance;
      if (sceneMgr != null && Soldera.CommRoom.CommRoom.instance != null && Soldera.CommRoom.CommRoom.instance.inCommRoom)
      {
        Soldera.PopupManagement.ZombieAttackReportPopupHandler handler = sceneMgr.GetPopup<Soldera.PopupManagement.ZombieAttackReportPopupHandler>();
        if (handler != null)
        {
          handler.Close();
        }

        // Flows other than BossDied and BossEscaped leave the comm room as it is.
        switch (sceneMgr.CurrentFlow)
        {
          // comm room flow - boss defeated
        case SceneManager.CommRoomFlow.BossDied:

          // remove 'continue' button, hide comic bubble
          Soldera.CommRoom.CommRoom.instance.BossDialogManager.StopDialogs();
          Soldera.CommRoom.CommRoom.instance.BossDialogManager.HideContinueButton();
          Soldera.CommRoom.CommRoom.instance.DismissComicBubble();

          // back to a classic music
          MusicManager.Instance.PlayTheme(SoundIds.DEFAULT_THEME_LOOP_1, 0f, false);

          // The territory is stored on the shared map event so the collect event below carries it.
          long bossTerId1 = bossProvider.CurrentBossTerritoryId;
          ITerritory territory1 = mapEvent.Territory = mapLogic.GetTerritory(bossTerId1);

          // collect all collectibles in the territory
          frontDispatcher.DispatchEvent("EVT_MAP_CTR_TERRITORY_TO_COLLECT_DISPLAYED", mapEvent);

          // clean up map for the territory assets
          mapLogic.CollectCachedTerritory();

          // unshade the territory asset
          SOLDERA.Map.Map.Instance.RefreshTerritoryInIslands(territory1);

          // remove the comm room scene
          sceneMgr.GoToCurrentScene();
          break;

        case SceneManager.CommRoomFlow.BossEscaped:

          // remove 'continue' button, hide comic bubble
          Soldera.CommRoom.CommRoom.instance.BossDialogManager.StopDialogs();
          Soldera.CommRoom.CommRoom.instance.BossDialogManager.HideContinueButton();
          Soldera.CommRoom.CommRoom.instance.DismissComicBubble();

          // The map controller may be absent, so input re-enabling is guarded.
          MapController mapCtrl = MapController.Instance;

          long bossTerId2 = bossProvider.CurrentBossTerritoryId;
          ITerritory territory2 = mapLogic.GetTerritory(bossTerId2);

          // unblock local player
          if (mapCtrl != null) mapCtrl.EnableInputs = true;

          // remove the boss
          frontDispatcher.DispatchEvent("EVT_ENEMY_CTRL_BOSS_DESTRUCTION_APPLY");

          // Restarts the launch flow at its open view step after the boss is removed.
          frontDispatcher.DispatchEvent("EVT_CTRL_START_LAUNCH_FLOW", _evtLaunchFlow);

          // unshade the territory asset
          SOLDERA.Map.Map.Instance.RefreshTerritoryInIslands(territory2);

          // remove the comm room scene
          sceneMgr.GoToCurrentScene();

          break;
        }
      }

      // Runs whether or not a comm room was open, before any lock check.
      frontDispatcher.DispatchEvent("EVT_CTR_LOCAL_SCHEDULE_ALL");

      // Analytics are flushed before the lock check, so they are sent even when the pause below is
      // skipped.
      _plugin.GetGameActor<IAnalyticsSOLDERAManager>().SendNowIfNeeded();

      // calls a specific event
      IEnumerator<ILifeCycleAware> it = _plugin.GetLifeCycleAwaresResignActive();
      while (it != null && it.MoveNext()) it.Current.OnAppWillResignActive();

      // save prefs
      PlayerPrefs.Save();
      
      // Logging only has effect when LifeCycleUtility logging is turned on.
      if (LifeCycleUtility.IsLocked) LifeCycleUtility.LogLockers();

      // While any locker holds the life cycle, inputs stay active, countdowns keep ticking and no
      // stop command is sent.
      if (LifeCycleUtility.IsLocked) return;

      // block inputs
      SOLDERA.Map.Utils.NGUIUtils.ActivateAllNguiInputs(false);

      // put game play countdowns in sleep mode
      _plugin.GetGameActor<ICountdownManager>().PauseTicks();

      // desynchronize our clock with the server, put servertime constant
      _plugin.GetGameActor<IDateManager>().Desynchronize();

      // dispatch stop command to the app controller
      _plugin.DispatchEventToController("CTR_EVT_STOP");
    }

    /// <summary>
    /// Drops references so this command keeps no collaborators alive after disposal.
    /// </summary>
    public override void Dispose()
    {
      frontDispatcher = null;
      mapLogic = null;
      bossProvider = null;
      _plugin = null;

      base.Dispose();
    }
  } // class
} // namespace
