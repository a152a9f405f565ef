/*
 * Tracks the player's level and XP. It loads the XP table from the database, builds the current
 * level from the user backup, and applies XP gains, rolling over as many levels as a gain covers.
 * Initialisation waits until both the XpDb is loaded and the backup provider is ready, with
 * _checkReady listening on both; the level is rebuilt whenever the backup changes. Each gain
 * raises XP and level-up events, which can be delayed through coroutines, and asks controllers to
 * save the backup. Each level-up is reported to the server and retried after 20 seconds if the
 * call errors.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Version;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;

namespace Users {
	public class UserLevelManager : BasicModel, ICallActionHandler, IUserLevelManager {
		/**
		 *
		 * Private
		 *
		 */
		private readonly List<XpLevel> xpLevels = new List<XpLevel>();
		/// <summary>
		/// One event object is reused for every XP and level dispatch, including delayed ones.
		/// </summary>
		private readonly UserLevelEvent xpEvent = new UserLevelEvent();
		private string evtSetUserBackupChanged;
		private UserLevel currentLevel;
		private IUserBackupProvider backupProvider;
		private ICoroutiner coroutiner;
		/// <summary>
		/// Ids of stacked coroutines for delayed XP and level dispatches and for the server retry;
		/// null means none is pending.
		/// </summary>
		private string routineXpUpId;
		private string routineLevelUpId;
		private string routineLevelUpCall;
		private IDbProvider dbManager;
		private float xpDispatchDelay;
		private ICallsMaker callsMaker;
		/// <summary>
		/// Last level-up call sent, kept so its result can be matched by action_id; null once
		/// answered.
		/// </summary>
		private CallActionIn levelUpCAIn;

		/// <summary>
		/// Set by computeLevelUp so that AddLevelXp skips its own XP dispatch, which computeLevelUp
		/// has already made.
		/// </summary>
		private bool isDispatchingLevelUp;

		public UserLevelManager() { }

		public void InitGameActor(IUserBackupProvider i_backupProvider, string setUserBackupChangedEvent, ICoroutiner i_coroutiner, IDbProvider i_dbProvider, ICallsMaker i_callsMaker) {
			if(_isInit) { return; }

			evtSetUserBackupChanged = setUserBackupChangedEvent;
			coroutiner = i_coroutiner;
			callsMaker = i_callsMaker;
			backupProvider = i_backupProvider;
			backupProvider.AddEventListener(UserDataEvent.EVT_USER_ON_BACKUP_CHANGED, OnBackupChanged);
			// The same _checkReady handler listens to both sources, so whichever becomes ready
			// last triggers the build.
			backupProvider.AddEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);

			dbManager = i_dbProvider;
			dbManager.AddEventListener(BasicEventTypes.COMPLETE, _checkReady);
			dbManager.AddEventListener(BasicEventTypes.ERROR, OnDbManagerEvent);

			InitGameActor();
			// Called once directly in case both sources are already ready.
			_checkReady();
		}

		public override int OnGameInitHandlingRank { get { return 600; } }

		public override void OnGameInit() {
			// Sends a level-up to controllers at game start, so controllers bound to it can sync
			// with the loaded level.
			DispatchEventToController(UserLevelEvent.EVT_USER_LEVEL_UP);
			base.OnGameInit();
		}

		public IUserLevel CurrentLevel {
			get {
				return currentLevel;
			}
		}

		public bool HasNextLevel {
			get {
				if(currentLevel == null) { return false; }
				// Needs a row after the current index: with 5 rows, index 3 has a next level and
				// index 4 does not.
				if(xpLevels.Count == 0 || xpLevels.Count <= currentLevel.LevelIndex + 1) { return false; }
				return true;
			}
		}
		
		/**
		 * Public
		 */
		
		public void AddLevelXp (int levelXp, float dispatchDelay = 0f)
		{
			if (currentLevel == null)
				return;

			currentLevel.RunningXp += levelXp;
			var diff = currentLevel.RunningXp - currentLevel.TotalXp;

			xpDispatchDelay = dispatchDelay;

			// Example: total 100, running 90 and a gain of 30 give a diff of 20, which rolls into
			// the next level. On the last level, XP is capped at the total instead.
			if (diff >= 0) {
				if (HasNextLevel) {
					computeLevelUp (diff);
				} else {
					currentLevel.RunningXp = currentLevel.TotalXp;
				}
			}

			if (!isDispatchingLevelUp)
				DispatchUpdate (UserLevelEvent.EVT_USER_XP_UP);

			// Controllers are asked to save the backup after every gain.
			DispatchEventToController (evtSetUserBackupChanged);
			// Cleared after the gain so the next call dispatches its XP event again.
			isDispatchingLevelUp = false;
		}

		/**
		 * Private
		 */
		private void _checkReady() {
			// Returns early until both the XP table and the backup are available; the listeners
			// stay in place, so a later event retries.
			if(dbManager.GetDb<XpDb>() == null || !backupProvider.IsReady) { return; }
			dbManager.RemoveEventListener(BasicEventTypes.COMPLETE, _checkReady);
			// From here on, COMPLETE goes only to OnDbManagerEvent, which ignores it, so a reload
			// does not reach _checkReady again.
			dbManager.AddEventListener(BasicEventTypes.COMPLETE, OnDbManagerEvent);
			backupProvider.RemoveEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);

			BuildData();
		}

		private void IgnoreDb() {
			if(dbManager != null) {
				dbManager.RemoveEventListener(BasicEventTypes.COMPLETE, _checkReady);
				dbManager.RemoveEventListener(BasicEventTypes.COMPLETE, OnDbManagerEvent);
				dbManager.RemoveEventListener(BasicEventTypes.ERROR, OnDbManagerEvent);
			}
		}

		/**
		 * OnDbManagerEvent
		 */
		private void OnDbManagerEvent(string eventType) {
			switch(eventType) {
				case BasicEventTypes.COMPLETE: break;
				case BasicEventTypes.ERROR: Debug.LogError("UserLevelManager::OnDbManagerEvent:: Db loading error!"); break;
			}
		}

		private void BuildData() {
			var xpDb = (XpDb)dbManager.GetDb<XpDb>();
			// A rebuild after game init replaces the table instead of appending to it.
			if(IsReadyForGameInit) { xpLevels.Clear(); }
			xpLevels.AddRange(xpDb.levels);

			dbManager.RemoveEventListener(BasicEventTypes.COMPLETE, _checkReady);

			// After game init it only signals CHANGE; the first time, it builds the level and
			// marks this actor ready.
			if(IsReadyForGameInit) {
				DispatchEvent(BasicEventTypes.CHANGE);
				return;
			}
			
			CheckReady();
		}

		private void computeLevelUp (int diff)
		{
			isDispatchingLevelUp = true;

			currentLevel.LevelIndex++;

			// Each xpLevels row's points is the XP needed to complete that level. Example: diff
			// 250 with next levels needing 100 and 200 recurses with 150, then stops with 150 of
			// 200 running.
			var levelUpXp = xpLevels [currentLevel.LevelIndex].points;

			if (diff >= levelUpXp && HasNextLevel) {
				// trigger another level up
				computeLevelUp (diff - levelUpXp);
			} else {
				// last level up, set the runningXp
				currentLevel.TotalXp = levelUpXp;
				currentLevel.RunningXp = diff;

				// Only the final level reached is reported to the server.
				NotifyServerLevelUp ();

				// XP is dispatched before level-up here, and AddLevelXp then skips its own XP
				// dispatch.
				DispatchUpdate (UserLevelEvent.EVT_USER_XP_UP);
				DispatchUpdate (UserLevelEvent.EVT_USER_LEVEL_UP);
			}
		}

		private void DispatchUpdate (string eventType)
		{
			xpEvent.CurrentLevel = currentLevel;

			// Cancels a pending delayed dispatch of the same type, so a new one can be sent now or
			// rescheduled.
			if (eventType == UserLevelEvent.EVT_USER_LEVEL_UP) {
				// always dispatch level up asap
				if (routineLevelUpId != null) {
					coroutiner.UnstackCoroutine (routineLevelUpId);
					routineLevelUpId = null;
				}
			} else if (eventType == UserLevelEvent.EVT_USER_XP_UP) {
				// always dispatch xp asap
				if (routineXpUpId != null) {
					coroutiner.UnstackCoroutine (routineXpUpId);
					routineXpUpId = null;
				}
			}

			// level up always needs to be dispatched at first
			if (eventType == UserLevelEvent.EVT_USER_LEVEL_UP)
				DispatchEventToController (eventType);

			// A delay of 0 dispatches at once and a positive delay schedules one coroutine per
			// event type. A negative delay sends nothing to listeners, although level-up has
			// already gone to controllers.
			if (xpDispatchDelay == 0) {
				// no delay set
				DispatchEvent (eventType, xpEvent);
			} else if (xpDispatchDelay > 0) {
				// we only want one level up cycle at a time
				if (eventType == UserLevelEvent.EVT_USER_LEVEL_UP && routineLevelUpId == null) {
					routineLevelUpId = coroutiner.StackCoroutine (UpdateWithDelayRoutine (xpEvent, eventType, xpDispatchDelay), CoroutineChannel.DEFAULT);
				} else if (eventType == UserLevelEvent.EVT_USER_XP_UP && routineXpUpId == null) {
					routineXpUpId = coroutiner.StackCoroutine (UpdateWithDelayRoutine (xpEvent, eventType, xpDispatchDelay), CoroutineChannel.DEFAULT);
				}
			}
		}

		private void OnBackupChanged() {
			Debug.Log("backup changed");
			build();
		}

		private void build() {
			// The XP table must be loaded to seed the default total. Without backup data the
			// player starts at level 0 with 0 XP.
			if(!backupProvider.IsReady || xpLevels.Count == 0) {return;}

			var levelsData = backupProvider.UserBackup.XpLevelsData;
			int levelIndex = 0;
			int runningCount = 0;
			int runningTotal = xpLevels[0].points;

			if(levelsData != null) {
				levelIndex = backupProvider.UserBackup.XpLevelsData.LevelIndex;
				runningCount = backupProvider.UserBackup.XpLevelsData.XpCount;

				int levelTotal = backupProvider.UserBackup.XpLevelsData.XpTotal;

				// A stored total of 0 or less falls back to the first row's points.
				if(levelTotal > 0) { runningTotal = levelTotal; }
			}

			// Replaces the level object, so holders of an older CurrentLevel reference no longer
			// see updates.
			currentLevel = new UserLevel(levelIndex, runningCount, runningTotal);
			DispatchEvent(UserLevelEvent.EVT_CURRENT_LEVEL_WAS_REFRESHED);
		}

		private void NotifyServerLevelUp ()
		{
			if (currentLevel != null) {
				// Cancels a pending retry because a fresh call is about to be made.
				if (routineLevelUpCall != null) {
					coroutiner.UnstackCoroutine (routineLevelUpCall);
					routineLevelUpCall = null;
				}

				// check output in order to reset later if something goes wrong
				levelUpCAIn = callsMaker.AddCallAction (CallActionsUtility.Instance.BuildSetXpLevel (currentLevel.LevelIndex), this);
			}
		}

		/// <summary>
		/// Dispatches the shared event object, so handlers see the level as it is when the delay
		/// ends, not when the dispatch was scheduled.
		/// </summary>
		private IEnumerator UpdateWithDelayRoutine (UserLevelEvent i_xpEvent, string i_eventType, float i_delay)
		{
			yield return new WaitForSeconds (i_delay);

			DispatchEvent (i_eventType, i_xpEvent);
		}

		/// <summary>
		/// Retry after a failed level-up call: once the wait ends, it resends whatever level index
		/// is current then.
		/// </summary>
		private IEnumerator WaitAndSendLevelUp() {
			yield return new WaitForSeconds (20f);

			routineLevelUpCall = null; // make sure levelup is called from now on
			NotifyServerLevelUp ();
		}

		private void CheckReady() {
			build();
			// Marks the actor ready only once; later calls just rebuild the level.
			if(!IsReadyForGameInit) { _setReadyForGameInit(); }
		}

		private bool IsResultFromLevelUp (CallActionOut result)
		{
			// Matches results to the pending level-up call by action id; results of other calls
			// routed here are ignored.
			return levelUpCAIn != null && result.action_id == levelUpCAIn.action_id;
		}

		#region ICallActionHandler Members

		public void OnCallActionError (CallActionOut result)
		{
			if (IsResultFromLevelUp (result)) {
				levelUpCAIn = null;
				// At most one retry is stacked at a time.
				if (routineLevelUpCall == null) {
					routineLevelUpCall = coroutiner.StackCoroutine (WaitAndSendLevelUp(), CoroutineChannel.DEFAULT);
				}
			}
		}

		public void OnCallActionResult (CallActionOut result)
		{
			if (IsResultFromLevelUp (result))
				levelUpCAIn = null;
		}

		#endregion

		public override void Dispose() {
			// Cleanup runs only after InitGameActor, since the coroutiner and providers are
			// assigned there.
			if(_isInit) {
				if(routineLevelUpId != null) {
					coroutiner.UnstackCoroutine(routineLevelUpId);
					routineLevelUpId = null;
				}
				
				if(routineXpUpId != null) {
					coroutiner.UnstackCoroutine(routineXpUpId);
					routineXpUpId = null;
				}

				if(routineLevelUpCall != null) {
					coroutiner.UnstackCoroutine(routineLevelUpCall);
					routineLevelUpCall = null;
				}

				IgnoreDb();

				if(currentLevel != null) { currentLevel.Dispose(); }
				currentLevel = null;

				backupProvider.RemoveEventListener(UserDataEvent.EVT_USER_ON_BACKUP_CHANGED, OnBackupChanged);
				backupProvider.RemoveEventListener(Com.NordeVo.Core.GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			}
			
			base.Dispose();
		}
	}
}
