/*
 * Decides which screen opens at the end of the launch flow by checking, in a fixed priority order,
 * the loaded scene, whether the user has a name or has seen the intro comm-room steps, a pending
 * zombie attack report, an inventory resync request, a finished collectable day and a boss in
 * runway mode. Each branch does one navigation or popup action and then reports success. The
 * main-menu branch reports success from a coroutine stacked on the coroutiner; the others report
 * it directly. Managers are fetched from the plugin's game actors through properties, two of which
 * cache the first non-null result. The static shouldGoToCurrentScene flag is cleared at the start
 * of each run; the boss and daily-reward branches leave it false, and the default branch leaves it
 * true.
 */
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;
using Com.NordeVo.LifeCycle;
using GameSettings;
using Leaderboard.Grade;
using SOLDERA.Map.Location;
using SOLDERA.Map.UI;
using SOLDERA.Tutorial;
using SOLDERA.UI;
using SOLDERA.Utility;
using UnityEngine;
using Users;
using ZombieAttacks;

namespace Launch
{
	/// <summary>
	/// Every return path in _process reaches _setProcessSuccess, either directly or through
	/// _waitAndSetSuccess.
	/// </summary>
	public class CmdLaunchOpenView : BasicCommandAsync
	{
		private Com.NordeVo.Core.Plugin _plugin;
		SceneManager _mScenes;

		/// <summary>
		/// Id returned by the coroutiner for the stacked wait routine; null when none is stacked,
		/// which lets _stopCoroutine skip unstacking.
		/// </summary>
		string _coroutineId;
		
		/* managers
		 ***********/

		IGameSettingsProvider _mGameSettings;
		IUserLogicManager __mUserLogic;
		Com.NordeVo.Coroutine.ICoroutiner __mCoroutiner;

		#region Resync events
		/// <summary>
		/// Payload reused each time the inventory resync restarts the launch flow at the
		/// SYNC_INVENTORY step.
		/// </summary>
		LaunchEvent _evtLaunchFlowResyncInventory = new LaunchEvent(LaunchStep.SYNC_INVENTORY);
		#endregion
		
		public CmdLaunchOpenView (Com.NordeVo.Core.Plugin plugin,
		                          IGameSettingsProvider mGameSettings):base(1)
		{
			_plugin = plugin;
			_mScenes = SceneManager.GetInstance();

			_mGameSettings = mGameSettings;
		}

		/// <summary>
		/// Proxy property to allow this command to set if we should go to the current
		/// scene on completion.
		/// </summary>
		private static bool _shouldGoToCurrentScene = true;
		public static bool shouldGoToCurrentScene {
			get {return _shouldGoToCurrentScene;}
			set {
				_shouldGoToCurrentScene = value;
            }
        }


		protected override void _process (string eventType, Com.NordeVo.Core.Event.IEventData data)
		{
			// The scene name picks the first split: introOpening finishes at once, mainmenu loads
			// the comm room or the intro, and any other scene falls through to the game-state
			// checks.
			string lCurrentScene = Application.loadedLevelName;


			shouldGoToCurrentScene = false;
			if (lCurrentScene == "introOpening"){
				_setProcessSuccess();
				return;
			}

            // A returning user (has a user name, or has already seen the intro comm-room steps)
            // goes to the comm room; a new user gets the intro scene, with the life cycle locked
            // under the INTRO lock.
            if(lCurrentScene == "mainmenu")
            {
				// Check if this is the first launch.
				// If first launch, launch intro and tutorial.
				// Otherwise go in the CommRoom
				if (_mUserLogic.HasUserName || _hasSeenIntroCommroomSteps)
				{
					// Load comm room now.
					_mScenes.LoadScene(SceneType.SceneTypeCommRoom, false);
				}
				else
				{
					// Launch intro and tutorial.

					LifeCycleUtility.Lock (true, LifeCycleLockerType.INTRO);

					_mScenes.LoadScene(SceneType.SceneTypeIntro, false);
                }

				// Resume the process now that the scene has been loaded.
                _startCoroutine(_waitAndSetSuccess());

                return;
            }

            // Outside the menu, a user with no name who hasn't seen the intro steps gets those
            // steps, and no later check runs.
            if(!_mUserLogic.HasUserName && !_hasSeenIntroCommroomSteps)
            {
                // Just in case it wasn't launched during _startGame()
                _mScenes.LaunchCommroomIntroSteps();

                _setProcessSuccess();
                return;
            }

			// Applying the report can leave an unseen applied report. The popup opens here only
			// when a comm room instance exists and reports it is not in the comm room; otherwise
			// the flag is raised and the later checks still run.
			if (_mZombieAttacks.HasReportToProcess)
			{
				UnityEngine.Debug.Log("CmdLaunchOpenView : Has report to process");
				_mZombieAttacks.Report.Apply ();
				
				if (_mZombieAttacks.HasUnseenAppliedReport)
				{
						// Only open the attackreport popup if we are not in the comm room.
						if (Soldera.CommRoom.CommRoom.instance != null && !Soldera.CommRoom.CommRoom.instance.inCommRoom) {
							_mScenes.OpenCommRoomPopup(Soldera.PopupManagement.PopupType.AttackReport);
							_setProcessSuccess();
							return;
						}
						else {
							shouldGoToCurrentScene = true;
						}
				}
			}

			// No resync while an attack is provided in less than two minutes. Success is set
			// before the launch flow is restarted at the inventory step.
			if(_mGameSettings.IsInventorySynchronizationOn && 
			   _mUserLogic.ShouldSynchronizeInventory &&
			   !_mZombieAttacks.IsAttackProvidedInLessThanTwoMinutes)
			{
				_debugResync("step open view => is relaunching re-sync!");
                
                _setProcessSuccess();

				_plugin.FrontDispatcher.DispatchEvent("EVT_CTRL_START_LAUNCH_FLOW", _evtLaunchFlowResyncInventory);
	            return;
			}
			
			// An invalid grade is refreshed first. Then the collect handler of each open scout or
			// fight result popup is triggered before all popups close and the daily reward popup
			// opens in the comm room.
			if (_mInfluence.HasCollectableFinishedDayToProcess)
			{
	            if(_mGrade.IsInvalid)
	            {
	                _mGrade.RefreshData();
	            }

				List<Popup> lPopups = PopupManager.GetInstance().GetPopups();
				foreach(Popup popup in lPopups)
				{
					if (popup is PopupScoutResult)
					{
						(popup as PopupScoutResult).OnTouchCollect(null);
					}
					else if(popup is PopupFightResult)
					{
						(popup as PopupFightResult).OnTouchCollect(null);
					}
				}
				PopupManager.GetInstance().CloseAllPopups();
				
				shouldGoToCurrentScene = false;
				_mScenes.OpenCommRoomPopup(Soldera.PopupManagement.PopupType.DailyReward);
				_setProcessSuccess();
				return;
			}

			shouldGoToCurrentScene = true;
			// A boss in runway mode that has current data sends the player to the comm room in the
			// BossEscaped flow instead of the current scene.
			if (_mZombieBosses.IsInRunwayMode && _mZombieBosses.CurrentBossData != null)
			{
				shouldGoToCurrentScene = false;
				_mScenes.GoToCommRoom(SceneManager.CommRoomFlow.BossEscaped);
				_setProcessSuccess();
				return;
            }

			shouldGoToCurrentScene = true;
			if (shouldGoToCurrentScene) {
				// display appropriate screen (map as default)
				_mScenes.GoToCurrentScene ();

				// if it's the comm room, we might want to display a tutorial panel: check
				TutorialPanel.Check ();
			}
			_setProcessSuccess();
		}

		IEnumerator _waitAndSetSuccess()
		{
			// Wait a few frames if needed
			int framesNum = 0;
			for (int i = 0; i < framesNum; i++)
			{
				yield return null;
			}
			
			_setProcessSuccess();
		}

		/// <summary>
		/// Only one wait routine is stacked at a time: any earlier one is unstacked before the new
		/// id is stored.
		/// </summary>
		void _startCoroutine(IEnumerator routine)
		{
			_stopCoroutine();
			
			_coroutineId = _mCoroutiner.StackCoroutine(routine,CoroutineChannel.DEFAULT);
		}
		void _stopCoroutine()
		{
			if(_coroutineId == null)
			{
				return;
			}
			
			_mCoroutiner.UnstackCoroutine(_coroutineId);
			_coroutineId = null;
		}

		/// <summary>
		/// Unstacks a still-pending wait routine before base disposal.
		/// </summary>
		public override void Dispose ()
		{
            _stopCoroutine();

			base.Dispose ();
		}

		/// <summary>
		/// False when no tutorial manager is registered as a game actor.
		/// </summary>
		bool _hasSeenIntroCommroomSteps
		{
			get
			{
				ITutorialManager mSolderaTuto = _mTuto;
				return (mSolderaTuto != null) && mSolderaTuto.HasSeenIntroCommroomSteps;
			}
		}

		ITutorialManager _mTuto
		{
			get
			{
				return _plugin.GetGameActor<ITutorialManager>();
			}
		}

		/// <summary>
		/// The result is cached after the first non-null lookup; a null result is looked up again
		/// on the next access.
		/// </summary>
		IUserLogicManager _mUserLogic
		{
			get
			{
				if(__mUserLogic != null)
				{
					return __mUserLogic;
				}
				
				return __mUserLogic = _plugin.GetGameActor<IUserLogicManager>();
			}
		}
		
		ICoroutiner _mCoroutiner
		{
			get
			{
				if(__mCoroutiner != null)
				{
					return __mCoroutiner;
				}
				
				return __mCoroutiner = _plugin.GetGameActor<ICoroutiner>();
			}
		}

        /// <summary>
        /// This one is looked up on every access, unlike the cached user-logic and coroutiner
        /// properties.
        /// </summary>
        ZombieAttackManager _mZombieAttacks
        {
            get
            {
                return _plugin.GetGameActor<ZombieAttackManager>();
            }
        }

		GradeManager _mGrade
		{
			get
			{
				return _plugin.GetGameActor<GradeManager>();
			}
		}

		Influence.PlayingDayManager _mInfluence
		{
			get
			{
				return _plugin.GetGameActor<Influence.PlayingDayManager>();
			}
		}

		Boss.ZombieBossManager _mZombieBosses
		{
			get
			{
				return _plugin.GetGameActor<Boss.ZombieBossManager>();
			}
		}

		void _debugResync(string log)
		{
		}
	}
}
