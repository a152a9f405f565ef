namespace Achievements
{
	/// <summary>
	/// This interface is for AchievementsProvider's clients. When using AchievemenProvider.AddListener()
	/// </summary>
	public interface IAchievementsListener
	{
		/// <summary>
		/// Called when the achievements page is opened, whether through ShowAchievements or
		/// otherwise.
		/// </summary>
		void OnShowAchievements();
		void OnStartSendAchievement(string identifier, float percent);
		void OnSuccessSendAchievement(string identifier);
		/// <summary>
		/// Carries only an error text, so a failure can't be tied back to its identifier.
		/// </summary>
		void OnFailSendAchievement(string error);

		void OnResetAchievements ();
	}
}
