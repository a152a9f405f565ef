namespace Com.NordeVo.Core.Controller
{
	/// <summary>
	/// Attempt counts given to BasicCommandAsync: a command run once that must stop the flow on
	/// failure (High), or one whose failure the flow itself reports and retries (Low). Both allow a
	/// single attempt, since BasicCommandAsync runs at least once.
	/// </summary>
	public static class CmdPriority
	{
		public const int High = 1;
		public const int Low = 0;
	}
}
