namespace Soldera.CommRoom
{
	/// <summary>
	/// Indices of the boss's lady messages (IZombieBossData.GetLadyMessage): the reveal dialog
	/// speaks 0 and 1, the killed dialog the next one.
	/// </summary>
	public static class BossLadyMessageType
	{
		public const int KILLED = 2;
	}
}
