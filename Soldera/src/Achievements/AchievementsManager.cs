using System.Collections.Generic;
using Com.NordeVo.Core.Model;

namespace Achievements
{
	/// <summary>
	/// The player's Google Play achievements (Play Game Services). Results go to the listeners; an
	/// unlocked achievement is told to the controller as EVT_CTRL_ACHIEVEMENT_REGISTERED, a reset
	/// as EVT_CTRL_ACHIEVEMENTS_RESET.
	/// </summary>
	public class AchievementsManager : BasicModel, IAchievementsManager
	{
		private List<IAchievementsListener> listeners = new List<IAchievementsListener>();
		// One event object is reused for every dispatch; handlers must copy values they keep.
		private AchievementsEvent achievementsEvent = new AchievementsEvent();

		public AchievementsManager()
		{
			GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceeded;
			GPGManager.unlockAchievementFailedEvent += unlockAchievementFailed;
		}

		public override void InitGameActor()
		{
			if(_isInit) { return; }
			_setReadyForGameInit();
			base.InitGameActor();
		}

		public void SendAchievement(string identifier)
		{
			SendAchievement(identifier, 100f);
		}

		/// <summary>
		/// Play achievements are unlocked whole, so progress below 100 percent sends nothing.
		/// </summary>
		public void SendAchievement(string identifier, float percent)
		{
			if(percent < 100f) { return; }
			foreach(IAchievementsListener listener in GetListeners()) { listener.OnStartSendAchievement(identifier, percent); }
			PlayGameServices.unlockAchievement(identifier);
		}

		public void ShowAchievements()
		{
			foreach(IAchievementsListener listener in GetListeners()) { listener.OnShowAchievements(); }
			PlayGameServices.showAchievements();
		}

		/// <summary>
		/// Forgets which achievements were sent, so they are sent again.
		/// </summary>
		public void ResetAchievements()
		{
			foreach(IAchievementsListener listener in GetListeners()) { listener.OnResetAchievements(); }
			DispatchEventToController("EVT_CTRL_ACHIEVEMENTS_RESET");
		}

		private void unlockAchievementSucceeded(string identifier, bool newlyUnlocked)
		{
			foreach(IAchievementsListener listener in GetListeners()) { listener.OnSuccessSendAchievement(identifier); }
			achievementsEvent.Identifier = identifier;
			DispatchEventToController("EVT_CTRL_ACHIEVEMENT_REGISTERED", achievementsEvent);
		}

		private void unlockAchievementFailed(string identifier, string error)
		{
			foreach(IAchievementsListener listener in GetListeners()) { listener.OnFailSendAchievement(error); }
		}

		/// <summary>
		/// A copy, so a listener may remove itself while being called.
		/// </summary>
		public List<IAchievementsListener> GetListeners() { return new List<IAchievementsListener>(listeners); }

		public void AddListener(IAchievementsListener listener)
		{
			if(!listeners.Contains(listener)) { listeners.Add(listener); }
		}

		public void RemoveListener(IAchievementsListener listener) { listeners.Remove(listener); }

		public void RemoveListeners() { listeners.Clear(); }

		public override void Dispose()
		{
			GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceeded;
			GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailed;
			RemoveListeners();
			base.Dispose();
		}
	}
}
