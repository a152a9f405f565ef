namespace Analytics
{
	/// <summary>
	/// None is the default value, so a sender whose type was never set reports None.
	/// </summary>
	public enum AnalyticsSenderType {
		None,	// Not specified

		Unity,	// Unity analytics server
		FB,		// FaceBook server
		SOLDERA,	// NordeVo server
		Adjust,	// Adjust server

		All		// Every sender

	}

	/// <summary>
	/// SOLDERA event parameter names for Analytics.
	/// </summary>
	public enum AnalyticsEventParamNameSOLDERA {
		/// <summary>
		/// Used as parameter names, so renaming a member changes the key sent to the server.
		/// </summary>
		ElapsedTimeMs,
		Count,
		IsUsingGeoloc,
		CrashStackTrace,
		CrashType,
		CrashMessage,
		MedianFPS,		
		IsLowQuality,
		AccelerationType,
		SC,
		CC1,
		CC2,
		CC3,
		TC,
		CC1ToSC,
		CC2ToSC,
		CC3ToSC,
		TCToSC,
		AllToSC
	}

	/// <summary>
	/// SOLDERA parameter values for Analytics.
	/// </summary>
	public enum AnalyticsEventParamValSOLDERA {
		/// <summary>
		/// Used as parameter values, so renaming a member changes the value the server receives.
		/// </summary>
		ScoutVehicleMovement,
		BattleBusMovement,
		VehicleUpgradeOrConstruction,
		BuildingUpgradeOrConstruction,
		TroopUpgrade,
		TaskTimed,
		TasksListRefresh,
	}

}
