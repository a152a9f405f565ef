// The start: the host's part of the Unity player, and no more. It lays out the StreamingAssets folder
// (the bundled DBs of data/, written through the project's own ProtoLoader) and a fresh persistent-data
// folder, points the engine stand-in at them, hands it blank placeholders of the views the jobs open
// (ViewPlaceholders.cs), loads the first scene (mainmenu: the name only; scenes and prefabs are engine
// assets and are not here), creates the Plugin that scene carries, and runs frames.
using System;
using System.IO;
using System.Threading;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Protobuf;
using UnityEngine;
using UnityEngine.Internal;

namespace Player
{
	public class Host
	{
		/// <summary>
		/// The frame time the host runs at (30 frames a second).
		/// </summary>
		public const float FrameSeconds = 1f / 30f;

		public const string FirstScene = "mainmenu";

		/// <summary>
		/// Clears the engine stand-in, then lays out workDir/StreamingAssets from dataDir
		/// (&lt;dbtype&gt;/dt.soldera, txt/&lt;lang&gt;.default.soldera) and a fresh
		/// workDir/persistent, and sets the engine's paths to them; hands the engine the views'
		/// placeholders. A callsUrl, when given, replaces the game settings' calls_url (the server
		/// the game calls).
		/// </summary>
		public void Prepare(string dataDir, string workDir, string callsUrl)
		{
			PlayerLoop.Reset();
			ViewPlaceholders.Add();
			string streamingAssets = Path.Combine(workDir, "StreamingAssets");
			string persistent = Path.Combine(workDir, "persistent");
			foreach (string dir in new string[] { streamingAssets, persistent })
			{
				if (Directory.Exists(dir))
				{
					Directory.Delete(dir, true);
				}
				Directory.CreateDirectory(dir);
			}

			foreach (var entry in GameServer.DbData.Types)
			{
				object db = GameServer.DbData.Load(dataDir, entry.Key);
				if (db is LocalizationSet)
				{
					foreach (LocalizedLabels labels in ((LocalizationSet)db).items)
					{
						ProtoLoader.saveObjectToPath(Path.Combine(streamingAssets, "txt", labels.lang_code + "." + entry.Value.Name.Substring(5) + ".soldera"), labels);
					}
					continue;
				}
				if (db is GameSettingsDb && callsUrl != null)
				{
					((GameSettingsDb)db).calls_url = callsUrl;
				}
				ProtoLoader.saveObjectToPath(Path.Combine(streamingAssets, entry.Value.Name, "dt.soldera"), db);
			}

			Application.dataPath = workDir;
			Application.persistentDataPath = persistent;
		}

		/// <summary>
		/// Loads the first scene and creates the Plugin it carries (its Awake runs at once).
		/// </summary>
		public Plugin Start()
		{
			Application.LoadLevel(FirstScene);
			PlayerLoop.RunFrame(0f);
			return Plugin.Instance;
		}

		/// <summary>
		/// Runs up to maxFrames frames, stopping early when until() turns true or the game quits,
		/// sleeping sleepMs of real time after each frame (the frames' game time is FrameSeconds
		/// each; the sleep lets WWW transfers finish). Returns whether until() turned true.
		/// </summary>
		public bool RunFrames(int maxFrames, Func<bool> until, int sleepMs)
		{
			for (int i = 0; i < maxFrames && !PlayerLoop.quitRequested; ++i)
			{
				if (until != null && until())
				{
					return true;
				}
				PlayerLoop.RunFrame(FrameSeconds);
				Thread.Sleep(sleepMs);
			}
			return until != null && until();
		}
	}
}
