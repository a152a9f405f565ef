namespace Launch
{
	/// <summary>
	/// Startup steps, listed in the order they are declared.
	/// </summary>
	public enum LaunchStep
	{
		NONE,
		UPDATE_DBS,
		FORCE_UPDATE,
		//HQ
		INIT_SERVER_GAME,
		//= GET USER ID + Friends SERVER
		CHECK_SOCIAL_CONNECTION,

		SYNC_DATE,
		SYNC_DR,

		//=====================
		//EVENTS
		SYNC_ZOMBIE_ATTACKS,
		SYNC_COUNTDOWN,
		//=====================

		INIT_PROJECT_MODELS,

		OPEN_VIEW,

		//=======================
		// DATA SERVEUR
		SYNC_INVENTORY,
	}
}
