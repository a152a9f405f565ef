using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Protobuf;
using Influence;
using Player;
using Prime31;
using SOLDERA.Map.Utils;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;
using CurrencyType = Shop.CurrencyType;
using IUserLogicManager = Users.IUserLogicManager;

namespace Soldera.Tests
{
	// Tests that run the engine stand-in's frames share its process-wide state: they go in this
	// collection, which never runs in parallel with itself.
	[CollectionDefinition("EngineRunLoop", DisableParallelization = true)]
	public class EngineRunLoopCollection
	{
	}

	[Collection("EngineRunLoop")]
	public class LaunchTests : IDisposable
	{
		private static readonly string _data = Path.GetFullPath(Path.Combine(_here(), "..", "..", "data"));
		private readonly string _work = Path.Combine(Path.GetTempPath(), "soldera-launch-" + Guid.NewGuid().ToString("N"));
		private readonly int _port = _freePort();
		private readonly Host _host = new Host();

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

		private GameServer.Server _server()
		{
			GameServer.Server server = new GameServer.Server();
			server.Start(_port, _data);
			return server;
		}

		private Plugin _launch(UserBackup restored)
		{
			_host.Prepare(_data, _work, "http://127.0.0.1:" + _port + "/protobuf");
			if (restored != null)
			{
				ProtoLoader.saveObjectToPath(Path.Combine(_work, "persistent", "user", "bup.soldera"), new LocalUserData { backup = restored });
			}
			return _host.Start();
		}

		private bool _runUntil(Func<bool> done)
		{
			return _host.RunFrames(3000, done, 2);
		}

		public void Dispose()
		{
			PlayerLoop.Reset();
			Directory.Delete(_work, true);
		}

		[Fact]
		public void LaunchOfAReturningPlayerSyncsWithTheServerAndOpensTheCommRoom()
		{
			// The device's saved game: tutorial done, yesterday's day to reward, one territory, an
			// inventory resync still due.
			UserBackup saved = (UserBackup)GameServer.DbData.Load(_data, DbType.USER);
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			saved.username = "Ada";
			saved.should_sync_inventory = true;
			saved.tutorial = new UserTutorialData { linear = new UserTutorialDataLinear { is_complete = true, completion_was_sent = true, has_been_started = true } };
			saved.ip_data = new UserInfluenceData { daily_ip_count = 4, daily_ip_start_date = now - 2 * 86400000L, daily_ip_end_date = now - 86400000L };
			saved.territories_data.owned = new List<UserTerritoryOwned> { new UserTerritoryOwned { territory_id = new TileCoordQr(100, 41).id, level = new UserDataLevel(), troops = new TroopArmy() } };
			GameServer.Server server = _server();
			try
			{
				Plugin plugin = _launch(saved);
				Assert.True(_runUntil(() => plugin.IsReady && Application.loadedLevelName != Host.FirstScene));

				Assert.Equal("CommRoom", Application.loadedLevelName);
				Assert.Subset(new HashSet<string>(server.Log), new HashSet<string> { "GET_TOKEN ok", "GET_DBS ok", "INIT_GAME ok", "SET_BACKUP ok",
					"GET_DAILY_REWARDS ok", "GET_ZOMBIE_NIGHT_ATTACKS ok", "GET_ZOMBIE_NESTS_ATTACKS ok", "SYNC_INVENTORY ok" });
				Assert.DoesNotContain(server.Log, l => l.Contains("error"));
				Assert.Equal("install-1", PlayerPrefs.GetString("AppInstallID"));
				Assert.Equal(32, PlayerPrefs.GetString("AppToken").Length);
				Assert.True(plugin.GetGameActor<IDateManager>().IsSynchonized);
				// the stand-in's daily reward: 100 + 10 per influence point of the day
				Assert.Equal(140, plugin.GetGameActor<PlayingDayManager>().EndedDay.Reward.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_1));
				Assert.False(plugin.GetGameActor<IUserLogicManager>().ShouldSynchronizeInventory);
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void ServerLostMidLaunchRaisesTheConnectionAlertAndRetryRestartsAtUpdateDbs()
		{
			GameServer.Server server = _server();
			Plugin plugin = _launch(null);
			Assert.True(_runUntil(() => server.Log.Contains("GET_DBS ok")));
			server.Stop();

			Assert.True(_runUntil(() => EtceteraAndroid.PendingAlert != null));
			Assert.False(plugin.IsReady);
			server = _server();
			try
			{
				Assert.True(EtceteraAndroid.PressAlertButton(EtceteraAndroid.PendingAlert[2]));
				Assert.True(_runUntil(() => server.Log.Length > 0));
				Assert.StartsWith("GET_DBS", server.Log[0]);
			}
			finally
			{
				server.Stop();
			}
		}
	}
}
