// Stand-in for the game's server: starts GameServer.Server on 127.0.0.1 (see Server.cs).
// Usage: GameServer [port] [dataDir]; defaults: Server.DefaultPort (the port the bundled calls_url
// names) and ./data.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : Server.DefaultPort;
			string dataDir = args.Length > 1 ? args[1] : "data";
			Server server = new Server();
			server.Start(port, dataDir);
			Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/protobuf (data: " + dataDir + ")");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
