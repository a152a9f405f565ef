/*
 * Wraps the Android leaderboard provider, forwarding show, send and retrieve requests to it and
 * passing listener registration through, so listeners added here receive the provider's callbacks
 * directly. It also listens to the provider itself and re-broadcasts each callback as a
 * SocialLeaderboardEvent on its own channel. A successful send is additionally dispatched to
 * controllers as EVT_CTRL_SCORE_REGISTERED.
 */
using System.Collections.Generic;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Core.Event;

namespace Social {
	public class SocialLeaderboardManager : BasicModel, ISocialLeaderboardManager {
		/**
		 *
		 * Private
		 *
		 */
		private SocialLeaderboardEvent socialLeaderboardEvent;
		private ISocialLeaderboardProvider socialLeaderboardProvider;

		/**
		 *
		 * Public
		 *
		 */
		public SocialLeaderboardManager() {
			socialLeaderboardProvider = new SocialLeaderboardProviderAndroid();
			// Registering itself first places this manager ahead of listeners added later through
			// AddListener in the provider's notification order.
			socialLeaderboardProvider.AddListener(this);

			// One event object is mutated and redispatched for every callback, so its fields
			// describe only the latest dispatch.
			socialLeaderboardEvent = new SocialLeaderboardEvent();
		}

		public override void InitGameActor() {
			// Repeated calls after initialisation do nothing; otherwise it marks itself ready
			// without waiting on any dependency.
			if(_isInit) { return; }
			_setReadyForGameInit();
			base.InitGameActor();
		}

		public void OnShowLeaderboards() {}
		public void OnShowLeaderboard(string leaderboardId) {}

		public void OnStartSendScore(string leaderboardId, long score) {
			socialLeaderboardEvent.LeaderboardId = leaderboardId;
			socialLeaderboardEvent.Score = score;
			DispatchEvent(SocialLeaderboardEvent.EVT_SCORE_SEND_STARTED, socialLeaderboardEvent);
		}

		public void OnSuccessSendScore() {
			socialLeaderboardEvent.LeaderboardId = null;
			// Score is set to long.MinValue for outcomes that carry no score, so handlers must not
			// read it as a real value.
			socialLeaderboardEvent.Score = long.MinValue;
			DispatchEvent(SocialLeaderboardEvent.EVT_SCORE_SEND_SUCCEED, socialLeaderboardEvent);
			// Only a successful send is also routed to controllers.
			DispatchEventToController(SocialLeaderboardEvent.EVT_CTRL_SCORE_REGISTERED, socialLeaderboardEvent);
		}

		public void OnFailSendScore(string error) {
			socialLeaderboardEvent.LeaderboardId = null;
			socialLeaderboardEvent.Score = long.MinValue;
			DispatchEvent(SocialLeaderboardEvent.EVT_SCORE_SEND_FAILED, socialLeaderboardEvent);
		}

		public void OnStartRetrieveScore(string leaderboardId) {
			socialLeaderboardEvent.LeaderboardId = null;
			socialLeaderboardEvent.Score = long.MinValue;
			DispatchEvent(SocialLeaderboardEvent.EVT_SCORE_RETRIEVE_STARTED, socialLeaderboardEvent);
		}

		public void OnSuccessRetrieveScore(long score) {
			socialLeaderboardEvent.LeaderboardId = null;
			socialLeaderboardEvent.Score = score;
			DispatchEvent(SocialLeaderboardEvent.EVT_SCORE_RETRIEVE_SUCCEED, socialLeaderboardEvent);
		}

		public void OnFailRetrieveScore(string error) {
			socialLeaderboardEvent.LeaderboardId = null;
			socialLeaderboardEvent.Score = long.MinValue;
			DispatchEvent(SocialLeaderboardEvent.EVT_SCORE_RETRIEVE_FAILED, socialLeaderboardEvent);
		}

		/**
		 * ISocialLeaderboardManager
		 */
		public void RetrieveScore(string leaderboardId) {
			socialLeaderboardProvider.RetrieveScore(leaderboardId);
		}
		
		public void SendScore(string leaderboardId, long score) {
			socialLeaderboardProvider.SendScore(leaderboardId, score);
		}

		public void ShowLeaderboards() {
			socialLeaderboardProvider.ShowLeaderboards();
		}

		public void ShowLeaderboard(string leaderboardId) {
			socialLeaderboardProvider.ShowLeaderboard(leaderboardId);
		}

		/**
		 * ISocialLeaderboardProvider
		 */
		public List<ISocialLeaderboardListener> GetListeners() { return socialLeaderboardProvider.GetListeners(); }
		public void AddListener(ISocialLeaderboardListener listener) { socialLeaderboardProvider.AddListener(listener); }
		public void RemoveListener(ISocialLeaderboardListener listener) { socialLeaderboardProvider.RemoveListener(listener); }
		public void RemoveListeners() { socialLeaderboardProvider.RemoveListeners(); }

		public override void Dispose() {
			// Detaches listeners from the provider and disposes it before dropping the reference.
			if(socialLeaderboardProvider != null) { socialLeaderboardProvider.RemoveAllListeners(); socialLeaderboardProvider.Dispose(); }
			socialLeaderboardProvider = null;
			base.Dispose();
		}
	}
}
