// Stand-in for the game's server: an HTTP listener on 127.0.0.1 that reads the body CallsManager
// posts (a protobuf CallQuery, signed or not), answers a CallResponse with one CallActionOut per
// CallActionIn, and keeps its state in memory for the life of the process. The answers per
// ActionType are in Actions.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Com.NordeVo.Calls.Dto;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>
		/// The port the bundled game-settings DB's calls_url names.
		/// </summary>
		public const int DefaultPort = 8431;

		private const int _DEVICE_SYNC = 204;
		private const int _GENERIC = 9001;

		// What the client's serializer writes before a signed call: BitConverter order.
		private static readonly byte[] _magic = BitConverter.GetBytes(0xBADDCAFEu);

		// ActionType names as first declared (the enum holds aliases of the same numbers).
		private static readonly Dictionary<ActionType, string> _names = typeof(ActionType).GetFields(BindingFlags.Public | BindingFlags.Static)
			.GroupBy(f => (ActionType)f.GetValue(null)).ToDictionary(g => g.Key, g => g.First().Name);

		private readonly ProtoSerializer _model = new ProtoSerializer();
		private readonly List<string> _log = new List<string>();
		private readonly Dictionary<DbType, object> _dbs = new Dictionary<DbType, object>();
		private HttpListener _listener;
		private Thread _thread;

		public void Start(int port, string dataDir)
		{
			foreach (DbType type in DbData.Types.Keys)
			{
				_dbs[type] = DbData.Load(dataDir, type);
			}
			_events = (List<GameEvent>)DbData.Load(dataDir, "events", typeof(List<GameEvent>));

			_listener = new HttpListener();
			_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			_listener.Start();
			_thread = new Thread(_run) { IsBackground = true, Name = "GameServer" };
			_thread.Start();
		}

		public void Stop()
		{
			if (_listener == null)
			{
				return;
			}

			_listener.Close();
			_thread.Join();
			_listener = null;
		}

		/// <summary>
		/// One line per handled action, as logged on the console (e.g. "GET_TOKEN ok").
		/// </summary>
		public string[] Log
		{
			get { lock (_log) { return _log.ToArray(); } }
		}

		private void _run()
		{
			while (true)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = _listener.GetContext();
				}
				catch (Exception)
				{
					return; // stopped
				}

				try
				{
					if (ctx.Request.HttpMethod != "POST" || ctx.Request.Url.AbsolutePath != "/protobuf")
					{
						ctx.Response.StatusCode = 404;
						continue;
					}

					MemoryStream body = new MemoryStream();
					ctx.Request.InputStream.CopyTo(body);
					byte[] answer;
					lock (this)
					{
						answer = _answer(body.ToArray());
					}
					ctx.Response.ContentType = "application/octet-stream";
					ctx.Response.OutputStream.Write(answer, 0, answer.Length);
				}
				catch (Exception e)
				{
					Console.WriteLine(e);
					ctx.Response.StatusCode = 500;
				}
				finally
				{
					ctx.Response.Close();
				}
			}
		}

		/// <summary>
		/// Reads the body as CallsManager's serializer writes it: the protobuf CallQuery, or, signed,
		/// the magic bytes, the protobuf, an 8-byte big-endian timestamp and HMAC-SHA256(token,
		/// protobuf + timestamp). Only GET_TOKEN is served without the install's valid signature
		/// when signing is on.
		/// </summary>
		private byte[] _answer(byte[] body)
		{
			bool signed = body.Length >= 44 && body.Take(4).SequenceEqual(_magic);
			byte[] proto = signed ? body.Skip(4).Take(body.Length - 44).ToArray() : body;
			CallQuery query = (CallQuery)_model.Deserialize(new MemoryStream(proto), null, typeof(CallQuery));

			Install me = null;
			if (query.inject != null && query.inject.install_id != null)
			{
				_installs.TryGetValue(query.inject.install_id, out me);
			}

			bool trusted = me != null && !me.Superseded;
			if (trusted && signed)
			{
				byte[] hmac = new HMACSHA256(Encoding.UTF8.GetBytes(me.Token)).ComputeHash(body, 4, body.Length - 36);
				trusted = CryptographicOperations.FixedTimeEquals(hmac, body.AsSpan(body.Length - 32));
			}
			else if (trusted && ((GameSettingsDb)_dbs[DbType.GAME_SETTINGS]).calls_signing_on)
			{
				trusted = false;
			}

			if (trusted)
			{
				_onInject(me, query.inject);
			}

			CallResponse response = new CallResponse { responses = new List<CallActionOut>(), server_timestamp = _now };
			foreach (CallActionIn cai in query.actions ?? new List<CallActionIn>())
			{
				CallActionOut cao = new CallActionOut { action_id = cai.action_id, action_type = cai.action_type, success = true };
				int error = _DEVICE_SYNC;
				if (trusted || cai.action_type == ActionType.GET_TOKEN)
				{
					try
					{
						error = _handle(cai, cao, me, query.inject);
					}
					catch (Exception e)
					{
						Console.WriteLine(e); // a request the stand-in cannot read
						error = _GENERIC;
					}
				}
				if (error != 0)
				{
					cao = new CallActionOut { action_id = cai.action_id, action_type = cai.action_type, success = false,
						error = new CallError { code = error, message = _errorKey(error) } };
				}

				string line = _names[cai.action_type] + (error == 0 ? " ok" : " error " + error);
				Console.WriteLine(line);
				lock (_log)
				{
					_log.Add(line);
				}
				response.responses.Add(cao);
			}

			MemoryStream output = new MemoryStream();
			_model.Serialize(output, response);
			return output.ToArray();
		}

		private static string _errorKey(int code)
		{
			switch (code)
			{
				case _DEVICE_SYNC: return "ERROR_DEVICE_SYNC";
				case 403: return "ERROR_INVALID_USERNAME";
				case 423: return "ERROR_ALREADY_APPLIED_TO_FACTION";
				case 424: return "ERROR_FACTION_RECRUITEMENT_CLOSED";
				case 425: return "ERROR_FACTION_FULL";
				case 426: return "ERROR_FACTION_DOES_NOT_EXIST";
				case 428: return "ERROR_PLAYER_ALREADY_IN_FACTION";
				case 433: return "UNAUTHORIZED_ACTION_FOR_PLAYER_ROLE";
				case 438: return "FACTION_ALREADY_INVITED_PLAYER";
				case 441: return "PLAYER_NOT_IN_A_FACTION";
				case 443: return "PLAYERS_FACTION_NOT_ELIGIBLE_FOR_WAR";
				case 450: return "CLIENT_CALL_FEEDBACK_ERR_PUT_LOCAL_CHAT_MESSAGE";
				default: return "ERROR_GENERIC";
			}
		}

		private static long _now
		{
			get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
		}
	}
}
