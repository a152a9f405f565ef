using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.LifeCycle;
using Com.NordeVo.Protobuf;
using Player;
using Shop;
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
	/// a free port; the game settings' calls_url points it there. It is also the listener a view
	/// hands the purchases it starts.
	/// </summary>
	public sealed class GameRun : IDisposable, IPurchaseListener
	{
		public static readonly string Data = Path.GetFullPath(Path.Combine(_here(), "..", "..", "data"));
		public readonly string Work = Path.Combine(Path.GetTempPath(), "soldera-test-" + Guid.NewGuid().ToString("N"));
		public readonly int Port = _freePort();
		public readonly Host Host = new Host();
		public GameServer.Server Server;
		public Plugin Plugin;
		/// <summary>The results of the purchases this listener was handed, and what each asks to accelerate first.</summary>
		public readonly List<TransactionResult> Purchases = new List<TransactionResult>();
		public readonly List<IPurchasable> ToAccelerate = new List<IPurchasable>();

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
			return LaunchReady(ReturningPlayer());
		}

		/// <summary>The same with this saved game on the device (none: a new player).</summary>
		public Plugin LaunchReady(UserBackup saved)
		{
			StartServer();
			Launch(saved);
			Assert.True(RunUntil(() => Plugin.IsReady && Application.loadedLevelName != Host.FirstScene), "the launch flow did not end");
			return Plugin;
		}

		/// <summary>How many times the server logged this line (e.g. "SET_BACKUP ok").</summary>
		public int Logged(string line)
		{
			return Server.Log.Count(l => l == line);
		}

		public int Amount(Shop.CurrencyType type)
		{
			return Actor<Shop.IWalletProvider>().Wallet.GetItem(type).Amount;
		}

		public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
		{
			Purchases.Add(state);
			ToAccelerate.Add(needsToBeAccelerated);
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
			// The toasts that Reset destroyed stay listed in the static ToastManager.
			ToastManager.ReleaseInstance();
			// The tutorial panel keeps in a static the tutorial manager of the run that first asked it.
			TutorialPanel.SetTutorialCanBegin(false);
			// The life cycle lockers are static: a run may leave some that a new process would not have.
			foreach (LifeCycleLockerType locker in Enum.GetValues(typeof(LifeCycleLockerType)))
			{
				LifeCycleUtility.Lock(false, locker);
			}
			if (Directory.Exists(Work))
			{
				Directory.Delete(Work, true);
			}
		}
	}

	/// <summary>
	/// Another player's device: talks to the server stand-in as CallsManager does (signed with its
	/// token), with actions built by the game's own CallActionsUtility.
	/// </summary>
	public sealed class OtherDevice
	{
		private static readonly HttpClient _http = new HttpClient();
		private readonly string _url;
		private readonly Inject _inject = new Inject { app_version = "1.0.2", device_model = "pc", lang = "en", build_number = 371, platform = Platform.ANDROID };
		private readonly string _token;

		public string Id { get { return _inject.install_id; } }

		/// <summary>A new install, named as its player; shown to the others at shownAt, if given.</summary>
		public OtherDevice(int port, string name, GeoCoord shownAt = null)
		{
			_url = "http://127.0.0.1:" + port + "/protobuf";
			CAOGetToken t = Do(CallActionsUtility.Instance.BuildGetToken(name, null)).get_token;
			_inject.install_id = t.install_id;
			_token = t.token;
			_inject.geoloc = shownAt;
			_inject.show_me_to_others_players = shownAt != null;
			Do(CallActionsUtility.Instance.BuildSetBackup(new UserBackup { username = name }));
		}

		/// <summary>An install the server already knows (the launched game's account, from another device).</summary>
		public OtherDevice(int port, string installId, string token)
		{
			_url = "http://127.0.0.1:" + port + "/protobuf";
			_inject.install_id = installId;
			_token = token;
		}

		public CallActionOut Do(CallActionIn action)
		{
			byte[] body = Calls.Write(new CallQuery { inject = _inject, actions = new List<CallActionIn> { action } }, _token);
			byte[] answer = _http.PostAsync(_url, new ByteArrayContent(body)).Result.Content.ReadAsByteArrayAsync().Result;
			return Calls.Read(answer).responses[0];
		}

		/// <summary>The game's own call serializers (signed when there is a token), which CallsManager keeps to its kind.</summary>
		private sealed class Calls : CallsManager
		{
			public static byte[] Write(CallQuery query, string token)
			{
				ThreadedSerializer job = new ThreadedSerializer { In = query, SigningToken = token, IsSigningOn = token != null };
				job.SyncRun();
				return job.Out;
			}

			public static CallResponse Read(byte[] answer)
			{
				ThreadedDeserializer job = new ThreadedDeserializer { In = answer };
				job.SyncRun();
				return job.Out;
			}
		}
	}
}
