// Stand-in for the Unity engine (UnityEngine): the application services. Application (paths set by the
// host, level loads that record the name, load nothing and send OnLevelWasLoaded), Debug (console + logMessageReceived),
// Resources (the tree holds no engine assets: Load gives null), PlayerPrefs (a file under
// persistentDataPath), Screen, SystemInfo, QualitySettings and their enums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine.Internal;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11,
		// the platform this stand-in reports: neither of the device branches is taken
		LinuxPlayer = 13,
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
	}

	public enum ScreenOrientation
	{
		AutoRotation = 5,
	}

	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4,
	}

	public delegate void LogCallback(string condition, string stackTrace, LogType type);

	public static class Application
	{
		static string s_DataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
		static string s_PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
		static string s_LoadedLevelName = "";
		static string s_PendingLevel;
		static readonly List<string> s_Levels = new List<string>();

		public static event LogCallback logMessageReceived;

		// The engine has no setters: the host (player) sets the folders.
		public static string dataPath { get { return s_DataPath; } set { s_DataPath = value; } }

		public static string persistentDataPath
		{
			get { return s_PersistentDataPath; }
			set
			{
				s_PersistentDataPath = value;
				PlayerPrefs.Unload();
			}
		}

		// The game knows two hosts: the device (its Android natives) and the editor (no natives, fixed
		// defaults). There is no device here, so the host is the editor's kind.
		public static bool isEditor { get { return true; } }

		public static bool isPlaying { get { return true; } }

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage lang;
				return s_Languages.TryGetValue(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, out lang) ? lang : SystemLanguage.English;
			}
		}

		static readonly Dictionary<string, SystemLanguage> s_Languages = new Dictionary<string, SystemLanguage>
		{
			{ "af", SystemLanguage.Afrikaans }, { "ar", SystemLanguage.Arabic }, { "eu", SystemLanguage.Basque }, { "be", SystemLanguage.Belarusian },
			{ "bg", SystemLanguage.Bulgarian }, { "ca", SystemLanguage.Catalan }, { "zh", SystemLanguage.Chinese }, { "cs", SystemLanguage.Czech },
			{ "da", SystemLanguage.Danish }, { "nl", SystemLanguage.Dutch }, { "en", SystemLanguage.English }, { "et", SystemLanguage.Estonian },
			{ "fo", SystemLanguage.Faroese }, { "fi", SystemLanguage.Finnish }, { "fr", SystemLanguage.French }, { "de", SystemLanguage.German },
			{ "el", SystemLanguage.Greek }, { "he", SystemLanguage.Hebrew }, { "hu", SystemLanguage.Hugarian }, { "is", SystemLanguage.Icelandic },
			{ "id", SystemLanguage.Indonesian }, { "it", SystemLanguage.Italian }, { "ja", SystemLanguage.Japanese }, { "ko", SystemLanguage.Korean },
			{ "lv", SystemLanguage.Latvian }, { "lt", SystemLanguage.Lithuanian }, { "nb", SystemLanguage.Norwegian }, { "nn", SystemLanguage.Norwegian },
			{ "no", SystemLanguage.Norwegian }, { "pl", SystemLanguage.Polish }, { "pt", SystemLanguage.Portuguese }, { "ro", SystemLanguage.Romanian },
			{ "ru", SystemLanguage.Russian }, { "sr", SystemLanguage.SerboCroatian }, { "hr", SystemLanguage.SerboCroatian }, { "sk", SystemLanguage.Slovak },
			{ "sl", SystemLanguage.Slovenian }, { "es", SystemLanguage.Spanish }, { "sv", SystemLanguage.Swedish }, { "th", SystemLanguage.Thai },
			{ "tr", SystemLanguage.Turkish }, { "uk", SystemLanguage.Ukrainian }, { "vi", SystemLanguage.Vietnamese },
		};

		public static int targetFrameRate { get; set; }

		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		// Scenes are engine assets and are not here: the load, done at the end of the frame as in the
		// engine, destroys the objects not kept by DontDestroyOnLoad and records the name.
		public static void LoadLevel(string name) { s_PendingLevel = name ?? ""; }

		// Additive loads add nothing: the operation is done at once.
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			Debug.Log("[engine] additive level '" + levelName + "': scenes are not part of this build");
			return new AsyncOperation();
		}

		internal static void ProcessLevelLoad()
		{
			if (s_PendingLevel == null) return;
			string level = s_PendingLevel;
			s_PendingLevel = null;
			Registry.DestroySceneObjects();
			s_LoadedLevelName = level;
			Debug.Log("[engine] level '" + level + "' loaded (scenes are not part of this build)");
			// The kept behaviours hear of the load (a returned IEnumerator runs as a coroutine); with no
			// build list here, levels are numbered in the order they are first loaded.
			if (!s_Levels.Contains(level)) s_Levels.Add(level);
			foreach (MonoBehaviour mb in Registry.Behaviours())
				if (mb.m_Awoken && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
				{
					IEnumerator r = Messages.Send(mb, "OnLevelWasLoaded", s_Levels.IndexOf(level)) as IEnumerator;
					if (r != null) mb.StartCoroutine(r);
				}
		}

		public static void OpenURL(string url) { Debug.Log("[engine] OpenURL " + url); }

		// Sends OnApplicationQuit to the live behaviours and asks the host to stop running frames.
		public static void Quit()
		{
			if (PlayerLoop.quitRequested) return;
			foreach (MonoBehaviour mb in Registry.Behaviours())
				if (mb.m_Awoken && !mb.m_Destroyed)
					Messages.Send(mb, "OnApplicationQuit");
			PlayerLoop.quitRequested = true;
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback cb = logMessageReceived;
			// as in the engine, an exception in a log handler is printed, not thrown into the frame
			try { if (cb != null) cb(condition, stackTrace, type); }
			catch (Exception e) { Console.WriteLine("[Exception in log handler] " + e); }
		}

		internal static void ResetState()
		{
			s_LoadedLevelName = "";
			s_PendingLevel = null;
			s_Levels.Clear();
			logMessageReceived = null;
			Resources.s_Added.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message, LogType.Log); }

		public static void LogWarning(object message) { Write(message, LogType.Warning); }

		public static void LogError(object message) { Write(message, LogType.Error); }

		// pauses the editor: nothing to pause here
		public static void Break() { }

		internal static void LogExceptionInternal(Exception e)
		{
			string condition = e.GetType().Name + ": " + e.Message;
			Console.WriteLine("[Exception] " + condition + "\n" + e.StackTrace);
			Application.RaiseLog(condition, e.StackTrace ?? "", LogType.Exception);
		}

		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);
			Application.RaiseLog(text, type == LogType.Log || type == LogType.Warning ? "" : Environment.StackTrace, type);
		}
	}

	public static class Resources
	{
		// The tree holds no assets: prefabs and other objects load as null; art asked for by its type
		// (a sound, a texture, a material) is a blank placeholder.
		// The assets the host hands in (PlayerLoop.AddResource), by path.
		internal static readonly Dictionary<string, Object> s_Added = new Dictionary<string, Object>();

		public static Object Load(string path) { return Placeholder(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance) { return Placeholder(path, systemTypeInstance); }

		public static T Load<T>(string path) where T : Object { return (T)Placeholder(path, typeof(T)); }

		static Object Placeholder(string path, Type type)
		{
			Object added;
			if (s_Added.TryGetValue(path, out added) && type.IsInstanceOfType(added)) return added;
			Object art = null;
			if (type == typeof(AudioClip)) art = new AudioClip();
			else if (type == typeof(Texture2D) || type == typeof(Texture)) art = new Texture2D(1, 1, TextureFormat.RGBA32, false);
			else if (type == typeof(Material)) art = new Material((Shader)null);
			if (art != null) art.name = path;
			return art;
		}

		// Every live object of the type, inactive ones included.
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return Registry.FindObjects(typeof(T), true).ConvertAll(o => (T)o).ToArray();
		}

		public static void UnloadAsset(Object assetToUnload) { }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	// Kept in persistentDataPath/PlayerPrefs.json, read on first use and written on every change.
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static readonly object s_Lock = new object();
		static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals };
		static Store s_Store;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Unload()
		{
			lock (s_Lock)
				s_Store = null;
		}

		static Store Data
		{
			get
			{
				if (s_Store == null)
				{
					string path = FilePath;
					s_Store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), s_Json) ?? new Store() : new Store();
				}
				return s_Store;
			}
		}

		static void Write()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Store, s_Json));
		}

		static void Put<T>(Func<Store, Dictionary<string, T>> which, string key, T value)
		{
			lock (s_Lock)
			{
				Store d = Data;
				d.ints.Remove(key);
				d.floats.Remove(key);
				d.strings.Remove(key);
				which(d)[key] = value;
				Write();
			}
		}

		static T Get<T>(Func<Store, Dictionary<string, T>> which, string key, T defaultValue)
		{
			lock (s_Lock)
			{
				T v;
				return which(Data).TryGetValue(key, out v) ? v : defaultValue;
			}
		}

		public static void SetInt(string key, int value) { Put(d => d.ints, key, value); }

		public static void SetFloat(string key, float value) { Put(d => d.floats, key, value); }

		public static void SetString(string key, string value) { Put(d => d.strings, key, value ?? ""); }

		public static int GetInt(string key, int defaultValue) { return Get(d => d.ints, key, defaultValue); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static float GetFloat(string key) { return Get(d => d.floats, key, 0f); }

		public static string GetString(string key, string defaultValue) { return Get(d => d.strings, key, defaultValue); }

		public static string GetString(string key) { return GetString(key, ""); }

		public static bool HasKey(string key)
		{
			lock (s_Lock)
			{
				Store d = Data;
				return d.ints.ContainsKey(key) || d.floats.ContainsKey(key) || d.strings.ContainsKey(key);
			}
		}

		public static void DeleteKey(string key)
		{
			lock (s_Lock)
			{
				Store d = Data;
				if (d.ints.Remove(key) | d.floats.Remove(key) | d.strings.Remove(key)) Write();
			}
		}

		public static void Save()
		{
			lock (s_Lock)
			{
				s_Store = Data;
				Write();
			}
		}
	}

	// A landscape screen; the host may change the size with SetResolution.
	public static class Screen
	{
		static int s_Width = 1280;
		static int s_Height = 720;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static float dpi { get { return 160f; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
		}

		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public static class SystemInfo
	{
		// stable for this machine and user, as the engine's is for a device
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}

		public static string deviceModel { get { return Environment.MachineName; } }

		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
	}

	public static class QualitySettings
	{
		public static int masterTextureLimit { get; set; }
		public static int vSyncCount { get; set; }
	}
}
