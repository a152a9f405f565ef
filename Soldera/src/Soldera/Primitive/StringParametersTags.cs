namespace SOLDERA.Primitive
{
	/// <summary>
	/// Positions of the values a notification text injects: {0} is the name, {1} the level.
	/// </summary>
	public static class StringParametersTags
	{
		public const int VEHICLE_NAME = 0;
		public const int VEHICLE_LEVEL = 1;
		public const int RV_LEVEL = 0;
		public const int ZOMBIE_BOSS_NAME = 0;
		public const int FIGHTER_NAME = 0;
		public const int FIGHTER_LEVEL = 1;
	}
}
