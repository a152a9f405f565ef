/*
 * Submits the owned-territory count to a leaderboard, but only when it beats the score known to be
 * stored there. Registered as a leaderboard listener, it runs a small loop. With no stored score
 * known, it retrieves one first. Each retrieve or send success calls SendScore again, and any
 * failure stacks a single 30-second retry coroutine. A change in social sign-in resets all
 * tracking and starts over.
 */
using System.Collections;
using UnityEngine;

namespace Social
{
	public class CmdSocialLeaderboardSend : Com.NordeVo.Core.Controller.BasicController, ISocialLeaderboardListener
	{
		/**
		 * 
		 * Private
		 * 
		 */
		private SocialLeaderboardManager _socialLeaderboardManager;
		private SOLDERA.Map.IMapLogicManager _mapManager;
		private Users.UserLogicManager _userLogicManager;
		private GameSettings.IGameSettingsProvider _gameSettingsProvider;
		private Com.NordeVo.Coroutine.ICoroutiner _coroutiner;
		private float COROUTINE_DELAY = 30f;

		private string runningCoroutineID;
		/// <summary>
		/// Score sent and awaiting a callback; long.MinValue means none is in flight.
		/// </summary>
		private long lastSendingScore = long.MinValue;
		/// <summary>
		/// Last score known to be stored; null until a retrieve succeeds.
		/// </summary>
		private long? lastSentScore = null;
		/// <summary>
		/// Highest requested score; it only grows until Reset.
		/// </summary>
		private long lastRequestSendScore = long.MinValue;

		/**
		 * 
		 * Public
		 * 
		 */ 
		public CmdSocialLeaderboardSend(SocialLeaderboardManager socialLeaderboardManager, SOLDERA.Map.IMapLogicManager mapManager, Users.UserLogicManager userLogicManager, GameSettings.IGameSettingsProvider gameSettingsProvider, Com.NordeVo.Coroutine.ICoroutiner coroutiner) {
			_socialLeaderboardManager = socialLeaderboardManager;
			_mapManager = mapManager;
			_userLogicManager = userLogicManager;
			_gameSettingsProvider = gameSettingsProvider;
			_coroutiner = coroutiner;

			_socialLeaderboardManager.AddListener(this);

			_userLogicManager.AddEventListener("EVT_USER_SOCIAL_CONNECTION_CHANGED", OnChangeUserSocialConnection);
		}

		public override void HandleEvent(string eventType, Com.NordeVo.Core.Event.IEventData data) {
			if(data == null || !(data is SocialLeaderboardEvent)) { return; }
			if(!_userLogicManager.IsSocialSignedIn) { return; }

			HandleSendScore(_mapManager.OwnedTerritoriesCount);
		}

		public void HandleSendScore(long score) {
			// Non-positive counts are ignored. A lower request, such as 3 after 5, keeps 5 but
			// still tries to send.
			if(score <= 0) { return; }
			if(score > lastRequestSendScore) { lastRequestSendScore = score; }
			SendScore();
		}

		public void SendScore() {
			string leaderboardId = _gameSettingsProvider.GetLeaderboardId;

			if(lastSentScore == null) {
				_socialLeaderboardManager.RetrieveScore(leaderboardId);
				return;
			}

			// Example: stored 4 and requested 7 sends 7. A repeat request of 7 before the callback
			// sends nothing, since 7 is already in flight.
			if(lastSentScore != null && (lastRequestSendScore > (long)lastSentScore) && (lastRequestSendScore != lastSendingScore)) {
				lastSendingScore = lastRequestSendScore;
				_socialLeaderboardManager.SendScore(leaderboardId, lastRequestSendScore);
			}
		}


		/**
		 *
		 * ISocialLeaderboardListener
		 *
		 */
		public void OnShowLeaderboards() {}
		public void OnShowLeaderboard(string leaderboardId) {}
		public void OnStartSendScore(string leaderboardId, long score) {}

		public void OnSuccessSendScore() {
			// The in-flight value becomes the stored baseline, and SendScore then sends any higher
			// request that arrived meanwhile.
			lastSentScore = lastSendingScore;
			lastSendingScore = long.MinValue;
			SendScore();
		}

		public void OnFailSendScore(string error) {
			lastSendingScore = long.MinValue;
			StartQueueTimer();
		}

		public void OnStartRetrieveScore(string leaderboardId) {}

		public void OnSuccessRetrieveScore(long score) {
			// The provider reports 0 for a player with no entry, so any positive request then
			// exceeds it.
			lastSentScore = score;
			SendScore();
		}

		public void OnFailRetrieveScore(string error) {
			StartQueueTimer();
		}

		private void StartQueueTimer() {
			if(runningCoroutineID != null) { return; }
			runningCoroutineID = _coroutiner.StackLoopingCoroutine(OnCheckQueue);
		}

		private void StopQueueTimer() {
			if(runningCoroutineID != null) { _coroutiner.UnstackCoroutine(runningCoroutineID); }
			runningCoroutineID = null;
		}

		/// <summary>
		/// Runs once after the delay and clears its id, so a later failure can stack a new retry.
		/// </summary>
		private IEnumerator OnCheckQueue() {
			yield return new WaitForSeconds(COROUTINE_DELAY);

			SendScore();
			StopQueueTimer();
		}

		public void OnChangeUserSocialConnection() {
			if(!_userLogicManager.IsSocialSignedIn) { return; }

			Reset();
			HandleSendScore(_mapManager.OwnedTerritoriesCount);
		}

		public void Reset() {
			StopQueueTimer();
			lastSentScore = null;
			lastSendingScore = long.MinValue;
			lastRequestSendScore = long.MinValue;
		}

		public override void Dispose() {
			StopQueueTimer();
			if(_socialLeaderboardManager != null) { _socialLeaderboardManager.RemoveListener(this); }
			if(_userLogicManager != null) { _userLogicManager.RemoveEventListener("EVT_USER_SOCIAL_CONNECTION_CHANGED", OnChangeUserSocialConnection); }
			_socialLeaderboardManager = null;
			_mapManager = null;
			_userLogicManager = null;
			_gameSettingsProvider = null;
			_coroutiner = null;
			base.Dispose();
		}
	}

}
