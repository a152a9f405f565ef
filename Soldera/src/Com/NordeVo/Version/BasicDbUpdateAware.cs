/*
 * Holds one protobuf database of type T and keeps it in step across three sources: the copy
 * shipped with the app, a copy saved on the device, and versions pushed by a version provider. On
 * construction it registers with that provider and starts loading. _loadLocal chooses the bundle
 * or device file from two PlayerPrefs keys, a coroutine reads the bytes with WWW, and a threaded
 * deserializer turns them into T. _onDeserialized then records versions and dispatches
 * EVT_COMPLETE or EVT_ERROR. UpdateDb swaps in a new T and writes it to the device path through a
 * threaded serializer, whose completion stores the new local version. A static registry keeps one
 * instance per T for GetInstance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;
using ProtoBuf;
using Com.NordeVo.Threading;
using Com.NordeVo.Config;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Utility;
using Com.NordeVo.Protobuf;


namespace Com.NordeVo.Version
{
	public class BasicDbUpdateAware<T> : EventDispatcher, IDbProvider, IDbUpdateAware
	{
		/////////////////////////////////////////////////
		// CONSTS
		//
		private const float _LOAD_TIMEOUT_SECONDS = 5.0f;

		/////////////////////////////////////////////////
		// VARIABLES
		//
		protected string _pp_key_embedded_version;
		/// <summary>
		/// PlayerPrefs key for the newest version known on the device. When it is absent,
		/// GetLocalDbVersion returns -1, which a version provider such as VersionsManager treats as
		/// not ready.
		/// </summary>
		protected string _pp_key_local_version;

		private string _bundlePath;
		private string _localPath;

		private string _dbType;
		private List<string> _dbTypes;

		protected ICoroutiner _coroutiner;
		/// <summary>
		/// Identifies whichever load, deserialize or save coroutine was stacked last. Each new step
		/// overwrites it, and each completion handler sets it back to null.
		/// </summary>
		protected string _coroutineId;

		private IDbVersionsProvider _dbVersionsProvider;

		protected T _db;
		/// <summary>
		/// Every assignment to _db is followed by one to this field, so GetDb&lt;U&gt; can cast it
		/// without a generic constraint.
		/// </summary>
		protected object _untypedDb;

		private ThreadedSerializer _serializer;
		private ThreadedDeserializer _deserializer;

		private bool _isDbLoaded;


		/////////////////////////////////////////////////
		// CONSTRUCTOR
		//
		public BasicDbUpdateAware(string dbType, IDbVersionsProvider dbVersionsProvider, ILocalPathsConfig pathsConfig, ICoroutiner coroutiner, string playerPrefKeyPrefix)
		{
			_coroutiner = coroutiner;

			_dbType = dbType;
			// Must be filled before RegisterDbUpdateAware below, because registration reads
			// ManagedDbTypes to map this object to its type.
			_dbTypes = new List<string>() { _dbType };

			_pp_key_embedded_version = playerPrefKeyPrefix + "EmbeddedVersion";
			_pp_key_local_version = playerPrefKeyPrefix + "LocalVersion";

			string fileEndPath = _getFileEndPath(dbType);

			_bundlePath = pathsConfig.BundleDataPath + fileEndPath;
			_localPath = pathsConfig.DevicePersistentDataPath + fileEndPath;

			_dbVersionsProvider = dbVersionsProvider;
			_dbVersionsProvider.RegisterDbUpdateAware(this);

			_buildSerializer();
			_buildDeserializer();

			// instance managing
			Type type = typeof(T);
			
			// _loadFile yields before doing anything, so no completion or error event can fire
			// inside this constructor.
			_loadLocal();

			// instance registering
			if (_dInstances.ContainsKey(type))
			{
				Debug.LogError("new BasicDbUpdateAware created for '" + type + "' while one was already existing!!");
				_dInstances[type] = this;
			}
			else
			{
				_dInstances.Add(type, this);
			}
		}


		/////////////////////////////////////////////////
		// STATIC INSTANCE MANAGEMENT
		//
		private static Dictionary<Type, IDbProvider> _dInstances = new Dictionary<Type, IDbProvider>();

		/// <summary>
		/// Returns the instance registered for this T, or null if none was constructed or it has
		/// been disposed.
		/// </summary>
		public static IDbProvider GetInstance()
		{
			IDbProvider _instance = null;
			_dInstances.TryGetValue(typeof(T), out _instance);

			return _instance;
		}


		/////////////////////////////////////////////////
		// GET / SET
		//
		public T Db { get { return _db; } }

		/// <summary>
		/// Only an exact type match returns the database. Asking for a base type of T gives
		/// default(U), even though the cast itself would work.
		/// </summary>
		public U GetDb<U>() 
		{
			if (typeof(T) != typeof(U))
			{
				return default(U);
			}
			
			return (U)_untypedDb;
		}

		public bool IsDbLoaded { get { return _isDbLoaded; } }


		/////////////////////////////////////////////////
		// IDbVersionsProvider API
		//
		public int GetLocalDbVersion(string dbType)
		{
			// The dbType argument is not consulted. The answer comes from the local-version key,
			// and is -1 when that key is absent, for example right after a forced bundle load.
			return PlayerPrefs.GetInt(_pp_key_local_version, -1);
		}
		

		/////////////////////////////////////////////////
		// IDbUpdateAware API
		//
		public void UpdateDb(string dbType, int version, object data)
		{
			// Data of any other type is ignored without logging, and the current database stays in
			// place.
			if (!(data is T))
			{
				return;
			}

			// Releasing first makes IsDbLoaded read false until the new data has been saved and
			// _onSerialized runs.
			ReleaseDb();

			_db = (T)data;
			_untypedDb = _db;
			Debug.Log(_db.GetType());
			// The version is read by reflection from a public instance field named version. The
			// cast below throws if that field is not an int.
			FieldInfo fieldInfo = _db.GetType().GetField("version", BindingFlags.Instance | BindingFlags.Public);

			if (fieldInfo != null)
			{
				int dataVersion = (int)fieldInfo.GetValue(_db);
				// The version passed in wins. For example, a call with version 12 on data whose
				// field holds 11 logs the mismatch and sets the field to 12 before saving.
				if (version != dataVersion)
				{
					Debug.LogError("BasicDbUpdateAware::UpdateDb:: VERSION INCOHERENCE FOR TYPE '" + _dbType + "' (" + version + " != " + dataVersion + ")");
					fieldInfo.SetValue(_db, version);
				}
			}
			else
			{
				// Without a version field the new data is dropped and nothing is written, so the
				// device copy and its PlayerPrefs version stay as they were.
				Debug.LogError("BasicDbUpdateAware::UpdateDb:: NO VERSION NUMBER ACCESSIBLE FOR TYPE '" + _dbType + "'");
				ReleaseDb();
				return;
			}

			string filePath = _localPath;
			// The save runs asynchronously. The local-version key changes only in _onSerialized,
			// from the version carried by the serializer.
			_runSerializer(filePath, version);
		}

		public List<string> ManagedDbTypes { get { return _dbTypes; } }

		/// <summary>
		/// UpdateDb and _onDeserialized call this to clear state before replacing data or after
		/// rejecting it.
		/// </summary>
		public virtual void ReleaseDb()
		{
			_db = default(T);
			_untypedDb = _db;
			_isDbLoaded = false;
		}


		/////////////////////////////////////////////////
		// PUBLIC API
		//
		public override void Dispose()
		{
			ReleaseDb();

			if (_coroutineId != null)
			{
				_coroutiner.UnstackCoroutine(_coroutineId);
			}
			
			// Clearing the id is what _loadFile checks after its wait, so a load still running at
			// dispose ends without calling back.
			_coroutineId = null;
			
			if (_dbVersionsProvider != null)
			{
				_dbVersionsProvider.UnregisterDbUpdateAware(this);
			}
			
			_dbVersionsProvider = null;
			
			_disposeSerializer();
			_disposeDeserializer();
			
			_dInstances.Remove(typeof(T));
			
			base.Dispose();
		}


        /////////////////////////////////////////////////
		// SERIALIZER / DESERIALIZER MANAGEMENT
		//
		protected virtual void _buildSerializer()
		{
			_serializer = new ThreadedSerializer();
			// Both jobs report through EVT_COMPLETE, and the matching dispose methods remove these
			// listeners again.
			_serializer.AddEventListener("EVT_COMPLETE", _onSerialized);
		}
		
		protected virtual void _buildDeserializer()
		{
			_deserializer = new ThreadedDeserializer();
			_deserializer.AddEventListener("EVT_COMPLETE", _onDeserialized);
		}
		
		protected virtual void _disposeSerializer()
		{
			if (_serializer != null)
			{
				_serializer.RemoveEventListener("EVT_COMPLETE", _onSerialized);
				_serializer.Dispose();
				_serializer = null;
			}
		}
		
		protected virtual void _disposeDeserializer()
		{
			if (_deserializer != null)
			{
				_deserializer.RemoveEventListener("EVT_COMPLETE", _onDeserialized);
				_deserializer.Dispose();
				_deserializer = null;
			}
		}
		
		protected virtual void _runSerializer(string filePath, int version)
		{
			// The reset clears the previous path, data and version before the new ones are set.
			_resetSerializer();
			_serializer.FilePath = filePath;
			_serializer.In = _db;
			// Version is not written to the file. It only travels with the job so that
			// _onSerialized can store it in PlayerPrefs.
			_serializer.Version = version;
			
			_coroutineId = _coroutiner.StackCoroutine(_serializer.Run(), CoroutineChannel.LOCAL_FILES_SAVING);
		}
		
		protected virtual void _runDeserializer(byte[] bytes, bool fromBundle)
		{
			_resetDeserializer();
			_deserializer.In = bytes;
			_deserializer.FromBundle = fromBundle;
			
			_coroutineId = _coroutiner.StackCoroutine(_deserializer.Run(), CoroutineChannel.PROTO_SER);
		}
		
		protected virtual void _resetSerializer()
		{
			_serializer.Reset();
		}
		
		protected virtual void _resetDeserializer()
		{
			_deserializer.Reset();
		}
		
		protected virtual bool _deserializerIsFromBundle()
		{
			return _deserializer.FromBundle;
		}
		
		protected virtual void _fillDbFromDeserializer()
		{
			_db = _deserializer.Out;
			_untypedDb = _db;
		}
		
		protected virtual void _saveLocalVersionFromSerializer()
		{
			PlayerPrefs.SetInt(_pp_key_local_version, _serializer.Version);
		}
		
		/// <summary>
		/// -1 stands for no database or no public version field, and _onDeserialized treats any
		/// negative result as a failed load.
		/// </summary>
		protected virtual int _getVersionFromDb()
		{
			if (_db == null)
			{
				return -1;
			}
			
			FieldInfo fieldInfo = _db.GetType().GetField("version", BindingFlags.Instance | BindingFlags.Public);
			
			if (fieldInfo != null)
			{
                return (int)fieldInfo.GetValue(_db);
			}
			
			return -1;
		}

		protected virtual string _getFileEndPath(string dbType)
		{
			// For example dbType "HQ" gives "/hq/dt.soldera" under both the bundle and the device
			// data paths.
			return "/" + _dbType.ToLower() + "/dt.soldera";
		}

		protected virtual string _checkFilePath(string filePath)
		{
			return FileUtility.CheckFilePathForWWWLoading(filePath);
		}


		/////////////////////////////////////////////////
		// LOADING MANAGEMENT
		//
		private void _loadLocal()
		{
			bool forceLoadFromBundle = false;
			
			// location of the version for the embedded database's
			int embeddedAppVersion = -1;
			int embeddedVersion = -1;
			
			string embeddedVersionStr = PlayerPrefs.GetString(_pp_key_embedded_version, string.Empty);
			
			// no info saved -> loading from bundle
			if (embeddedVersionStr.Length == 0)
			{
				forceLoadFromBundle = true;
			}
			else
			{
				// The saved value is expected to hold two numbers, the app-version literal and
				// then the bundled db version. int.Parse throws on any other content.
				string[] embeddedVersions = StringUtility.TrimSplit(embeddedVersionStr);
				embeddedAppVersion = int.Parse(embeddedVersions[0]);
				
				// deleting saved embedded version if the saved app version is prior to 371
				if (embeddedAppVersion < 371)
				{
					forceLoadFromBundle = true;
				}
				
				embeddedVersion = int.Parse(embeddedVersions[1]);
			}
			
			// A forced bundle load wipes both keys, so GetLocalDbVersion returns -1 until
			// _onDeserialized writes them again.
			if (forceLoadFromBundle)
			{
				PlayerPrefs.DeleteKey(_pp_key_embedded_version);
				PlayerPrefs.DeleteKey(_pp_key_local_version);
				
				embeddedAppVersion = -1;
				embeddedVersion = -1;
			}
			
			// no local version for the db -> loading from bundle
			if (embeddedAppVersion < 0)
			{
				_launchLoadFileCoroutine(true);
			}
			else
			{
				// local version is not newer than embedded -> loading from bundle
				if (PlayerPrefs.GetInt(_pp_key_local_version, 0) <= embeddedVersion)
				{
					_launchLoadFileCoroutine(true);
				}
				// local database is newer than embedded -> loading from local
				else
				{
					_launchLoadFileCoroutine(false);
				}
			}
		}
		
		private void _onEndLoadFile(bool success, bool fromBundle, byte[] bytes)
		{
			// The finished load coroutine no longer needs unstacking; a deserializer run may set a
			// new id below.
			_coroutineId = null;
			
			if (!success)
			{
				// failed loading from bundle : Game can't work without db -> stopping it's loading and returning an error instead
				if (fromBundle)
				{
					Debug.LogError("BasicDbUpdateAware::_onEndLoadFile:: failed to load file from bundle! (type = '" + _dbType + "')");
					DispatchEvent("EVT_ERROR");
				}
				// failed loading from local (= locally deleted) -> loading from bundle instead
				else
				{
					_launchLoadFileCoroutine(true);
				}
				
				return;
			}
			
			_runDeserializer(bytes, fromBundle);
		}
		
		protected void _onDeserialized()
		{
			_coroutineId = null;
			
			_fillDbFromDeserializer();
			
			// FromBundle has to be read before the reset below, which sets it back to false.
			bool bundle = _deserializerIsFromBundle();
			_resetDeserializer();
			
			// A deserializer exception leaves Out at default(T). That reaches this point as
			// version -1 and ends in EVT_ERROR.
			int version = _getVersionFromDb();
			if (version < 0)
			{
				Debug.LogError("BasicDbUpdateAware::_onEndLoadFile:: NO VERSION NUMBER ACCESSIBLE FOR TYPE '" + _dbType + "'");
				ReleaseDb();
				DispatchEvent("EVT_ERROR");
				return;
			}
			
			// saving the new embedded version if needed
			if (bundle)
			{
				// Stores the bundled version for later _loadLocal comparisons. The local version
				// is only raised here, never lowered, so a newer saved copy keeps priority.
				PlayerPrefs.SetString(_pp_key_embedded_version, 371 + "," + version);
				
				int localVersion = PlayerPrefs.GetInt(_pp_key_local_version, 0);
				if (version > localVersion)
				{
					PlayerPrefs.SetInt(_pp_key_local_version, version);
				}
			}

			_isDbLoaded = true;
			
			DispatchEvent("EVT_COMPLETE");
		}
		
		
		/////////////////////////////////////////////////
		// FILE LOADING
		//
		private void _launchLoadFileCoroutine(bool fromBundle)
		{
			// Unstacks a load still in progress, so only one load coroutine is tracked at a time.
			if (_coroutineId != null)
			{
				_coroutiner.UnstackCoroutine(_coroutineId);
			}
			
			_coroutineId = _coroutiner.StackCoroutine(_loadFile(fromBundle), CoroutineChannel.LOCAL_FILES_LOADING);
		}
		
		private IEnumerator _loadFile(bool fromBundle)
		{
			yield return null;
			
			string filePath = fromBundle ? _bundlePath : _localPath;
			
			filePath = _checkFilePath(filePath);
			yield return new WaitForEndOfFrame();
			
			// Loading file from WWW (from hard drive or from the apk)
			var www = new WWW(filePath);
			
			// WWW loading Timeout
			float time = 0f;
			// time sums frame durations. A load that is still unfinished after more than 5 seconds
			// counts as failed, and so does one that completes on the same frame the sum passes 5.
			while (!www.isDone && time <= _LOAD_TIMEOUT_SECONDS)
			{
				time += Time.deltaTime;
				yield return null;
			}
			
			// if the coroutine is unstacked in the milliseconds following the end of loading, skip the end loading behavior, and dispose the www instead
			if (_coroutineId == null)
			{
				www.Dispose();
				yield break;
			}
			
			bool err = (time > _LOAD_TIMEOUT_SECONDS) || (www.error != null);
			// On failure the bytes are still passed, but _onEndLoadFile does not use them.
			_onEndLoadFile(!err, fromBundle, www.bytes);
			
			www.Dispose();
		}

		protected void _onSerialized()
		{
			_coroutineId = null;
			
			_saveLocalVersionFromSerializer();
			
			// If the database was released while the save ran, the version is still stored but no
			// EVT_COMPLETE is sent.
			if (!EqualityComparer<T>.Default.Equals(_db, default(T)))
			{
				_isDbLoaded = true;
				DispatchEvent("EVT_COMPLETE");
			}
			
			_resetSerializer();
		}


        /////////////////////////////////////////////////
		// Threaded Jobs
		//
		private class ThreadedDeserializer : ThreadedJob
		{
			/// <summary>
			/// The main side sets these before Run, and _onDeserialized reads them back after
			/// EVT_COMPLETE.
			/// </summary>
			public byte[] In = null;
			public T Out;
			
			public bool FromBundle;
			
			
			protected override void _threadedFunction()
			{
				// With no input the job leaves Out untouched, which after a Reset is default(T).
				if (In == null)
	            {
	            	return;
	            }
				
				try
				{
					Out = ProtoLoader.deserializeProtoObject<T>(In);
				}
				catch (Exception e)
				{
					Debug.LogError("Proto Deserializer exception => " + e);
					Out = default(T);
				}
			}
			
			public override ThreadedJob Reset ()
			{
				var r = base.Reset ();
				// If the base reset returns null, the fields are left as they are and null is
				// passed on.
				if (r == null)
					return null;
				
				In = null;
				Out = default(T);
				FromBundle = false;
				
				return this;
			}
			
			public override void Dispose ()
			{
				// The _disposed flag makes a second dispose a no-op.
				if (_disposed)
				{
					return;
				}
				
				In = null;
				Out = default(T);
				FromBundle = false;
				
				base.Dispose();
			}
		}
		
		private class ThreadedSerializer : ThreadedJob
		{
			public string FilePath = null;
			public T In;
			
			public int Version;
			
			protected override void _threadedFunction()
			{
				// Nothing is written without data or a path, for example right after a Reset.
				if (In == null || FilePath == null)
	            {
	            	return;
	            }
				
				try
				{
					ProtoLoader.saveObjectToPath(FilePath, In);
				}
				catch (Exception e)
				{
					// Errors are only logged here, and nothing in this method reports them to the
					// caller.
					Debug.LogError("Proto Serializer exception => " + e);
				}
			}
			
			public override ThreadedJob Reset ()
			{
				var r = base.Reset ();
				if (r == null)
					return null;
				
				FilePath = null;
				In = default(T);
				Version = 0;
				
				return this;
			}
			
			public override void Dispose ()
			{
				if (_disposed)
				{
					return;
				}
				
				FilePath = null;
				In = default(T);
				Version = 0;
				
				base.Dispose();
			}
		}
	}
}
