/*
 * Launch tests that run the game through a GameRun harness against a local game server. One test
 * launches a returning player into the CommRoom scene, then checks the server actions, the saved
 * prefs and the actor state. The other stops the server after the DB fetch and follows the
 * alert-and-retry path. Each test gets a fresh GameRun, which is disposed after it.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Core;
using Influence;
using Player;
using Prime31;
using UnityEngine;
using Xunit;
using CurrencyType = Shop.CurrencyType;
using IUserLogicManager = Users.IUserLogicManager;

namespace Soldera.Tests
{
	/// <summary>
	/// Sharing the EngineRunLoop collection keeps xUnit from running these engine-bound tests in
	/// parallel with the other classes in it.
	/// </summary>
	[Collection("EngineRunLoop")]
	public class LaunchTests : IDisposable
	{
		private readonly GameRun _game = new GameRun();

		public void Dispose()
		{
			_game.Dispose();
		}

		[Fact]
		public void LaunchOfAReturningPlayerSyncsWithTheServerAndOpensTheCommRoom()
		{
			Plugin plugin = _game.LaunchReady();

			Assert.Equal("CommRoom", Application.loadedLevelName);
			// The comparison is made on sets, so extra actions or another order still pass, but
			// each listed action must appear with ok.
			Assert.Subset(new HashSet<string>(_game.Server.Log), new HashSet<string> { "GET_TOKEN ok", "GET_DBS ok", "INIT_GAME ok", "SET_BACKUP ok",
				"GET_DAILY_REWARDS ok", "GET_ZOMBIE_NIGHT_ATTACKS ok", "GET_ZOMBIE_NESTS_ATTACKS ok", "SYNC_INVENTORY ok" });
			Assert.DoesNotContain(_game.Server.Log, l => l.Contains("error"));
			Assert.Equal("install-1", PlayerPrefs.GetString("AppInstallID"));
			Assert.NotEmpty(PlayerPrefs.GetString("AppToken"));
			Assert.True(plugin.GetGameActor<IDateManager>().IsSynchonized);
			// the stand-in's daily reward: 100 + 10 per influence point of the day
			Assert.Equal(140, plugin.GetGameActor<PlayingDayManager>().EndedDay.Reward.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_1));
			Assert.False(plugin.GetGameActor<IUserLogicManager>().ShouldSynchronizeInventory);
		}

		[Fact]
		public void ServerLostMidLaunchRaisesTheConnectionAlertAndRetryRestartsAtUpdateDbs()
		{
			GameServer.Server server = _game.StartServer();
			Plugin plugin = _game.Launch(null);
			Assert.True(_game.RunUntil(() => server.Log.Contains("GET_DBS ok")));
			server.Stop();

			Assert.True(_game.RunUntil(() => EtceteraAndroid.PendingAlert != null));
			Assert.False(plugin.IsReady);
			server = _game.StartServer();
			// The third alert entry is pressed as the retry button, and the restarted server's
			// first logged action shows where the flow resumed.
			Assert.True(EtceteraAndroid.PressAlertButton(EtceteraAndroid.PendingAlert[2]));
			Assert.True(_game.RunUntil(() => server.Log.Length > 0));
			Assert.StartsWith("GET_DBS", server.Log[0]);
		}
	}
}
