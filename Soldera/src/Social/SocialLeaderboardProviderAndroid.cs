/*
 * Bridges leaderboard calls to the PlayGameServices plugin and fans the results out to a list of
 * listeners. Each request method first tells every listener it has started, then calls the plugin.
 * The constructor subscribes to the plugin's GPGManager submit and load events, whose handlers
 * report success or failure to the listeners. Retrieval reduces the returned score list to the
 * local player's value.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.NordeVo.Core.Event;

namespace Social {
	public class SocialLeaderboardProviderAndroid : EventDispatcher, ISocialLeaderboardProvider {
		/// <summary>
		/// Listeners are kept in insertion order, and AddListener skips duplicates, so each
		/// listener is called once per callback.
		/// </summary>
		private List<ISocialLeaderboardListener> listeners = new List<ISocialLeaderboardListener>();

		public SocialLeaderboardProviderAndroid() {
			GPGManager.submitScoreFailedEvent += reportScoreFailed;
			GPGManager.submitScoreSucceededEvent += reportScoreFinished;
			GPGManager.loadScoresFailedEvent += retrieveScoresForPlayerIdFailed;
			GPGManager.loadScoresSucceededEvent += retrieveScoresForPlayerIdSucceed;
		}
		public void RetrieveScore(string leaderboardId) {
			foreach(ISocialLeaderboardListener listener in GetListeners()) { listener.OnStartRetrieveScore(leaderboardId); }
			PlayGameServices.loadScoresForLeaderboard(leaderboardId, GPGLeaderboardTimeScope.AllTime, true, false);
		}
		
		public void SendScore(string leaderboardId, long score) {
			foreach(ISocialLeaderboardListener listener in GetListeners()) { listener.OnStartSendScore(leaderboardId, score); }
			PlayGameServices.submitScore(leaderboardId, score);
		}

		public void ShowLeaderboards() {
			foreach(ISocialLeaderboardListener listener in GetListeners()) { listener.OnShowLeaderboards(); }
			PlayGameServices.showLeaderboards();
		}

		public void ShowLeaderboard(string leaderboardId) {
			foreach(ISocialLeaderboardListener listener in GetListeners()) { listener.OnShowLeaderboard(leaderboardId); }
			PlayGameServices.showLeaderboard(leaderboardId, GPGLeaderboardTimeScope.AllTime);
		}

		private void retrieveScoresForPlayerIdFailed(string leaderboardId, string error) {
			foreach(ISocialLeaderboardListener listener in GetListeners()) { listener.OnFailRetrieveScore(error); }
		}

		private void retrieveScoresForPlayerIdSucceed(List<GPGScore> scores) {
			// Stays null when no local player info exists, so only entries with a null player id
			// could then match.
			string localPlayerId = null;
			if(PlayGameServices.getLocalPlayerInfo() != null) { localPlayerId = PlayGameServices.getLocalPlayerInfo().playerId; }

			// Defaults to 0 when the list is null, empty or has no entry for the local player; the
			// first matching entry wins.
			long score = 0;
			if(scores != null) {
				for(int i = 0; i < scores.Count; i++) {
					GPGScore scoreObj = scores[i];
					if(scoreObj.playerId == localPlayerId) {
						score = scoreObj.value;
						break;
					}
				}
			}
			
			foreach(ISocialLeaderboardListener listener in GetListeners()) { listener.OnSuccessRetrieveScore(score); }
		}

		private void reportScoreFinished(string leaderboardId, Dictionary<string, object> collections) {
			// Listeners get no score here, so the send command relies on the value it recorded
			// when sending.
			foreach(ISocialLeaderboardListener listener in GetListeners()) { listener.OnSuccessSendScore(); }
		}

		private void reportScoreFailed(string leaderboardId, string error) {
			foreach(ISocialLeaderboardListener listener in GetListeners()) { listener.OnFailSendScore(error); }
		}

		/// <summary>
		/// Returns the live list, so callers that change it affect later notifications.
		/// </summary>
		public List<ISocialLeaderboardListener> GetListeners() { return listeners; }

		public void AddListener(ISocialLeaderboardListener listener) {
			if(!listeners.Contains(listener)) { listeners.Add(listener); }
		}

		public void RemoveListener(ISocialLeaderboardListener listener) {
			if(listeners.Contains(listener)) { listeners.Remove(listener); }
		}

		public void RemoveListeners() {
			listeners.Clear();
		}

		public override void Dispose() {
			RemoveListeners();
			base.Dispose();
		}
	}
}
