// The start: plays the host's part, as the Unity player would (see Host.cs).
// Usage: Player [dataDir] [callsUrl]; defaults: ./data and the calls_url of the bundled game settings.
// Runs frames at 30 a second until the process is stopped (or the game quits).
using System;
using System.IO;

namespace Player
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string dataDir = args.Length > 0 ? args[0] : "data";
			string callsUrl = args.Length > 1 ? args[1] : null;
			Host host = new Host();
			host.Prepare(dataDir, Path.Combine(Path.GetTempPath(), "soldera-player"), callsUrl);
			host.Start();
			host.RunFrames(int.MaxValue, null, (int)(Host.FrameSeconds * 1000));
		}
	}
}
