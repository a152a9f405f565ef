/*
 * Queues ids from controller events and drains the queue through AchievementsManager's listener
 * callbacks. SendAchievement sends the head of pendingIds, and sendingId blocks a second send
 * until a result arrives. A success removes the id and sends the next one. A failure leaves the id
 * queued and starts a single retry timer. A social connection change also calls SendAchievement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Achievements;

namespace Shop
{
	/// <summary>
	/// Sends the achievements of completed quests, one at a time and only while the player is
	/// signed in. Ids wait in a queue until sent; a failed send is retried after COROUTINE_DELAY
	/// seconds.
	/// </summary>
	public class CmdAchievementSend : Com.NordeVo.Core.Controller.BasicController, IAchievementsListener
	{
		private AchievementsManager _achievementsManager;
		private Users.UserLogicManager _userLogicManager;
		private Com.NordeVo.Coroutine.ICoroutiner _coroutiner;
		private float COROUTINE_DELAY = 30f;

		private string runningCoroutineID;
		/// <summary>
		/// Oldest first. An id leaves only when a success is reported for it, so a failed id stays
		/// at the head.
		/// </summary>
		private List<string> pendingIds = new List<string>();
		/// <summary>
		/// The id awaiting a send result, null when none is in flight.
		/// </summary>
		private string sendingId;

		public CmdAchievementSend(AchievementsManager achievementsManager, Users.UserLogicManager userLogicManager, Com.NordeVo.Coroutine.ICoroutiner coroutiner) {
			_achievementsManager = achievementsManager;
			_userLogicManager = userLogicManager;
			_coroutiner = coroutiner;

			_achievementsManager.AddListener(this);

			_userLogicManager.AddEventListener("EVT_USER_SOCIAL_CONNECTION_CHANGED", OnChangeUserSocialConnection);
		}

		public override void HandleEvent(string eventType, Com.NordeVo.Core.Event.IEventData data) {
			AchievementsEvent achievementsEvent = data as AchievementsEvent;
			if(achievementsEvent == null || achievementsEvent.Identifier == null) { return; }
			if(!pendingIds.Contains(achievementsEvent.Identifier)) { pendingIds.Add(achievementsEvent.Identifier); }
			SendAchievement();
		}

		public void SendAchievement() {
			// Each refused case is picked up by a later call from a success, the retry timer or a
			// connection change.
			if(!_userLogicManager.IsSocialSignedIn || sendingId != null || pendingIds.Count == 0) { return; }
			sendingId = pendingIds[0];
			_achievementsManager.SendAchievement(sendingId);
		}

		/**
		 *
		 * IAchievementsListener
		 *
		 */
		public void OnShowAchievements() {}
		public void OnStartSendAchievement(string identifier, float percent) {}
		public void OnResetAchievements() {}

		public void OnSuccessSendAchievement(string identifier) {
			pendingIds.Remove(identifier);
			// Clearing sendingId before calling SendAchievement is what lets the next queued id go
			// out; without it the queue would stall.
			sendingId = null;
			SendAchievement();
		}

		/// <summary>
		/// The id stays queued, and only the timer sends it again.
		/// </summary>
		public void OnFailSendAchievement(string error) {
			sendingId = null;
			StartQueueTimer();
		}

		private void StartQueueTimer() {
			// At most one timer runs, so repeated failures while it waits add none.
			if(runningCoroutineID != null) { return; }
			runningCoroutineID = _coroutiner.StackLoopingCoroutine(OnCheckQueue);
		}

		private void StopQueueTimer() {
			if(runningCoroutineID != null) { _coroutiner.UnstackCoroutine(runningCoroutineID); }
			runningCoroutineID = null;
		}

		/// <summary>
		/// Waits once and tries a send, then unstacks itself and clears runningCoroutineID, so a
		/// later failure can start a new timer.
		/// </summary>
		private IEnumerator OnCheckQueue() {
			yield return new WaitForSeconds(COROUTINE_DELAY);

			SendAchievement();
			StopQueueTimer();
		}

		public void OnChangeUserSocialConnection() {
			SendAchievement();
		}

		/// <summary>
		/// Unhooks from the manager and the user events so that no callback reaches a disposed
		/// command.
		/// </summary>
		public override void Dispose() {
			StopQueueTimer();
			if(_achievementsManager != null) { _achievementsManager.RemoveListener(this); }
			if(_userLogicManager != null) { _userLogicManager.RemoveEventListener("EVT_USER_SOCIAL_CONNECTION_CHANGED", OnChangeUserSocialConnection); }
			_achievementsManager = null;
			_userLogicManager = null;
			_coroutiner = null;
			base.Dispose();
		}
	}
}
