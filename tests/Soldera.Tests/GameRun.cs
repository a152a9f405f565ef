using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Protobuf;
using Player;
using SOLDERA.Map.Utils;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Soldera.Tests
{
	// Tests that run the engine stand-in's frames share its process-wide state: they go in this
	// collection, which never runs in parallel with itself.
	[CollectionDefinition("EngineRunLoop", DisableParallelization = true)]
	public class EngineRunLoopCollection
	{
	}

	/// <summary>
	/// The game as the player runs it (Player.Host), against the server stand-in started in-process on
	/// a free port; the game settings' calls_url points it there.
	/// </summary>
	public sealed class GameRun : IDisposable
	{
		public static readonly string Data = Path.GetFullPath(Path.Combine(_here(), "..", "..", "data"));
		public readonly string Work = Path.Combine(Path.GetTempPath(), "soldera-test-" + Guid.NewGuid().ToString("N"));
		public readonly int Port = _freePort();
		public readonly Host Host = new Host();
		public GameServer.Server Server;
		public Plugin Plugin;

		private static string _here([CallerFilePath] string path = null)
		{
			return Path.GetDirectoryName(path);
		}

		private static int _freePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		public GameServer.Server StartServer()
		{
			Server = new GameServer.Server();
			Server.Start(Port, Data);
			return Server;
		}

		/// <summary>
		/// Lays out the player's folders (with the given saved game on the device, if any) and
		/// creates the Plugin; frames are run by RunUntil.
		/// </summary>
		public Plugin Launch(UserBackup restored)
		{
			Host.Prepare(Data, Work, "http://127.0.0.1:" + Port + "/protobuf");
			if (restored != null)
			{
				ProtoLoader.saveObjectToPath(Path.Combine(Work, "persistent", "user", "bup.soldera"), new LocalUserData { backup = restored });
			}
			Plugin = Host.Start();
			return Plugin;
		}

		/// <summary>
		/// Starts the server, launches a returning player (tutorial done, one owned territory) and
		/// runs frames until the launch flow has opened its first view.
		/// </summary>
		public Plugin LaunchReady()
		{
			StartServer();
			Launch(ReturningPlayer());
			Assert.True(RunUntil(() => Plugin.IsReady && Application.loadedLevelName != Host.FirstScene), "the launch flow did not end");
			return Plugin;
		}

		public bool RunUntil(Func<bool> done)
		{
			return Host.RunFrames(3000, done, 2);
		}

		public T Actor<T>()
		{
			return Plugin.GetGameActor<T>();
		}

		/// <summary>
		/// The device's saved game of a returning player: tutorial done, yesterday's day to reward,
		/// one owned territory, an inventory resync still due.
		/// </summary>
		public static UserBackup ReturningPlayer()
		{
			UserBackup saved = (UserBackup)GameServer.DbData.Load(Data, DbType.USER);
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			saved.username = "Ada";
			saved.should_sync_inventory = true;
			saved.tutorial = new UserTutorialData { linear = new UserTutorialDataLinear { is_complete = true, completion_was_sent = true, has_been_started = true } };
			saved.ip_data = new UserInfluenceData { daily_ip_count = 4, daily_ip_start_date = now - 2 * 86400000L, daily_ip_end_date = now - 86400000L };
			saved.territories_data.owned = new List<UserTerritoryOwned> { new UserTerritoryOwned { territory_id = new TileCoordQr(100, 41).id, level = new UserDataLevel(), troops = new TroopArmy() } };
			return saved;
		}

		public void Dispose()
		{
			if (Server != null)
			{
				Server.Stop();
			}
			PlayerLoop.Reset();
			if (Directory.Exists(Work))
			{
				Directory.Delete(Work, true);
			}
		}
	}
}
