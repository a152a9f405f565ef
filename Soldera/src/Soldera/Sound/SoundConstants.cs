namespace SOLDERA.Sound
{
	/// <summary>
	/// Volumes (0 to 1) and timings (seconds) shared by the music and sound effect managers.
	/// </summary>
	public static class SoundConstants
	{
		public const float ZERO_VOLUME = 0f;
		public const float LOW_VOLUME = 0.25f;

		public const float MIN_INTERLUDE_TIME_SECS = 30f;
		public const float MAX_INTERLUDE_TIME_SECS = 90f;

		public const float MIN_FX_INTERLUDE_TIME_SECS = 10f;
		public const float MAX_FX_INTERLUDE_TIME_SECS = 30f;

		public const float FADE_TIME_DEFAULT = 1f;
		public const float SET_VOLUME_TIME_DEFAULT = 0.5f;
	}
}
