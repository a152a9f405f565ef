/*
 * Keeps a registry of objects that own local databases, keyed by DbType, and asks the server for
 * newer copies. UpdateDbs collects each object's local version plus a VERSION entry of 371 and
 * sends them through the calls maker. If any object still reports -1, it retries every second
 * through a coroutine timer. OnCallActionResult hands each newer payload to its owner's UpdateDb
 * and stores the server's VERSION value. It then dispatches EVT_VERSION_DB_UPDATE_SUCCESS or
 * EVT_VERSION_DB_UPDATE_ERROR with one reused VersionEvent. InitGameActor(callsMaker, coroutiner)
 * must run first; before that, registration and update calls return false.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Config;


namespace Com.NordeVo.Version
{
	public class VersionsManager : BasicModel, ICallActionHandler, IDbVersionsProvider
	{
		/////////////////////////////////////////////////
		// CONSTS
		//
		private const string _PP_STORE_VERSION_KEY = "VersionsManager.AppVersionOnStore";

		
		/////////////////////////////////////////////////
		// VARIABLES
		//
		private ICallsMaker _callsMaker;

		/// <summary>
		/// Shared event object returned by _getEvent and rebuilt in place for every dispatch.
		/// </summary>
		private VersionEvent _event;
		private VersionEvent _evtFrcUpdate;
		
		private List<IDbUpdateAware> _dbUpdateAwares;
		/// <summary>
		/// Each db type maps to exactly one owner. The list keeps the registration order used when
		/// collecting versions.
		/// </summary>
		private Dictionary<DbType, IDbUpdateAware> _dbUpdateAwaresByDbType;
		
		private ICoroutiner _coroutiner;
		private string _coroutineId;

		/// <summary>
		/// Non-null while a get-dbs call is pending, so _tryCallServer starts no second call.
		/// </summary>
		private CallActionIn _cai;


		/////////////////////////////////////////////////
		// INIT
		//
		public VersionsManager()
		{

		}
		
		public void InitGameActor(ICallsMaker callsMaker, ICoroutiner coroutiner)
		{
			if (_isInit)
			{
				return;
			}
			
			_callsMaker = callsMaker;
            _evtFrcUpdate = new VersionEvent();
            _evtFrcUpdate.DbVersionsProvider = this;

            _dbUpdateAwares = new List<IDbUpdateAware>();
            _dbUpdateAwaresByDbType = new Dictionary<DbType, IDbUpdateAware>();

			_coroutiner = coroutiner;

			InitGameActor();
			_setReadyForGameInit();
		}


        /////////////////////////////////////////////////
		// PUBLIC API
		//
		public bool RegisterDbUpdateAware(IDbUpdateAware awareObj)
		{
			if (!_isInit)
			{
				return false;
			}

			if (_dbUpdateAwares.Contains(awareObj))
			{
				return true;
			}

			_dbUpdateAwares.Add(awareObj);
			
			int apc = awareObj.ManagedDbTypes.Count;
			string type;
			DbType dbType;
			
			for (int apci = 0 ; apci < apc ; apci++)
			{
				type = awareObj.ManagedDbTypes[apci];
				dbType = (DbType)System.Enum.Parse(typeof(DbType), type);
				_dbUpdateAwaresByDbType.Add(dbType, awareObj);
			}

			return true;
		}
		
		public bool UnregisterDbUpdateAware(IDbUpdateAware awareObj)
		{
			if (!_isInit)
			{
				return false;
			}

			// An object that is not registered still gives true, so unregistering twice is
			// harmless.
			if (!_dbUpdateAwares.Contains(awareObj))
			{
				return true;
			}

			_dbUpdateAwares.Remove(awareObj);
			
			int apc = awareObj.ManagedDbTypes.Count;
			string type;
			DbType dbType;
			
			for (int apci = 0 ; apci < apc ; apci++)
			{
				type = awareObj.ManagedDbTypes[apci];
				dbType = (DbType)System.Enum.Parse(typeof(DbType), type);
				_dbUpdateAwaresByDbType.Remove(dbType);
			}
			
			return true;
		}

		public bool IsNewAppVersionAvailableOnStore()
		{
			// The literal 371 is compared with the value stored from the server's VERSION entry.
			// With nothing stored, the default of 371 makes the result false; a stored 372 makes
			// it true.
			int curVersion = 371;
			int newVersion = _getAppVersionAvailableOnStore(curVersion);
			
			return curVersion < newVersion;
		}

		/// <summary>
		/// Also returns true when a call is already pending or is deferred until every owner
		/// reports a version. It returns false only before init.
		/// </summary>
		public bool UpdateDbs()
		{
			return _tryCallServer();
        }


		/////////////////////////////////////////////////
		// CALL HANDLER
		//
		public void OnCallActionError(CallActionOut result)
		{
			// Clearing the pending call lets the next UpdateDbs send a new one. result may be
			// null, which gives an event with no error.
			_cai = null;
			
			if (!_isInit)
			{
				return;
			}
			
			CallError error = result == null ? null : result.error;
			
			DispatchEvent("EVT_VERSION_DB_UPDATE_ERROR", _getEvent(error));
		}
		
		public void OnCallActionResult(CallActionOut result)
		{
			if (!_isInit)
			{
				_cai = null;
				return;
			}
			
			// A reply without get_dbs is reported through the error path.
			if (result.get_dbs == null)
			{
				OnCallActionError(result);
				return;
			}
			
			_cai = null;
			
			// With no version list there is nothing to update, so this is a success with an empty
			// DbTypes list.
			if (result.get_dbs.versions == null)
			{
				DispatchEvent("EVT_VERSION_DB_UPDATE_SUCCESS", _getEvent());
				return;
			}
			
			VersionEvent evt = _getEvent();
			
			List<DbVersion> versions = result.get_dbs.versions;
			// Called with false, so types whose owner still reports -1 are left out and then
			// skipped by the loop.
			Dictionary<DbType, int> localVersions = _getLocalVersionsToDict(false);
			
			int vc = versions.Count;
			DbType type;
			
			for (int vi = 0 ; vi < vc ; vi++)
			{
				DbVersion versionObj = versions[vi];
				type = versionObj.type;
				
				if (!localVersions.ContainsKey(type))
				{
					continue;
				}
				
				// VERSION has no owner. Every other type needs a registered object, which also
				// keeps the dictionary lookups in the switch from throwing.
				if ((type != DbType.VERSION) && !_dbUpdateAwaresByDbType.ContainsKey(type))
				{
					continue;
				}
				
				int serVersion = versionObj.version;
				int locVersion = localVersions[type];
				
				// skipping dbs that are already up to date (the app version entry is always handled)
				if (serVersion <= locVersion && type != DbType.VERSION)
				{
					continue;						
				}
				
				switch (type)
				{
					case DbType.VERSION:
						// Keeps the larger of the server and local values: a server value of 380
						// is stored as 380, and one of 360 is stored as 371.
						PlayerPrefs.SetInt(_PP_STORE_VERSION_KEY, serVersion > locVersion ? serVersion : locVersion);
						break;
						
					case DbType.TEXT_DEFAULT:
						if (result.get_dbs.db_text_default != null)
						{
							// A type is listed in the event only when its payload is present and
							// has been handed over. UpdateDb returns before its save finishes, so
							// owners raise their own EVT_COMPLETE later.
							evt.DbTypes.Add(type);
							_dbUpdateAwaresByDbType[type].UpdateDb(type.ToString(), serVersion, result.get_dbs.db_text_default);
						}
						break;
						
					case DbType.HQ:
						if (result.get_dbs.db_hq != null)
						{
							evt.DbTypes.Add(type);
							_dbUpdateAwaresByDbType[type].UpdateDb(type.ToString(), serVersion, result.get_dbs.db_hq);
						}
						break;
						
					case DbType.SHOP:
						if (result.get_dbs.db_shop != null)
						{
							evt.DbTypes.Add(type);
							_dbUpdateAwaresByDbType[type].UpdateDb(type.ToString(), serVersion, result.get_dbs.db_shop);
						}
						break;
						
					case DbType.USER:
						if (result.get_dbs.db_user != null)
						{
							evt.DbTypes.Add(type);
							_dbUpdateAwaresByDbType[type].UpdateDb(type.ToString(), serVersion, result.get_dbs.db_user);
						}
						break;
						
					case DbType.TROOP:
						if (result.get_dbs.db_troop != null)
						{
							evt.DbTypes.Add(type);
							_dbUpdateAwaresByDbType[type].UpdateDb(type.ToString(), serVersion, result.get_dbs.db_troop);
						}
						break;
						
					case DbType.BUILDING:
						if (result.get_dbs.db_building != null)
						{
							evt.DbTypes.Add(type);
							_dbUpdateAwaresByDbType[type].UpdateDb(type.ToString(), serVersion, result.get_dbs.db_building);
						}
						break;
						
					case DbType.CONVERSION:
						if (result.get_dbs.db_conversion != null)
						{
							evt.DbTypes.Add(type);
							_dbUpdateAwaresByDbType[type].UpdateDb(type.ToString(), serVersion, result.get_dbs.db_conversion);
						}
						break;
						
					case DbType.GAME_SETTINGS:
						if (result.get_dbs.db_game_settings != null)
						{
							evt.DbTypes.Add(type);
							_dbUpdateAwaresByDbType[type].UpdateDb(type.ToString(), serVersion, result.get_dbs.db_game_settings);
						}
						break;
						
					case DbType.ILEVELS:
						if (result.get_dbs.db_xp_levels != null)
						{
							evt.DbTypes.Add(type);
							_dbUpdateAwaresByDbType[type].UpdateDb(type.ToString(), serVersion, result.get_dbs.db_xp_levels);
						}
						break;
						
					case DbType.LEADERBOARD:
						if (result.get_dbs.db_leaderboard != null)
						{
							evt.DbTypes.Add(type);
							_dbUpdateAwaresByDbType[type].UpdateDb(type.ToString(), serVersion, result.get_dbs.db_leaderboard);
						}
						break;
						
					case DbType.QUESTS:
						if (result.get_dbs.db_quests != null)
						{
							evt.DbTypes.Add(type);
							_dbUpdateAwaresByDbType[type].UpdateDb(type.ToString(), serVersion, result.get_dbs.db_quests);
						}
						break;
						
					case DbType.FACTION:
						if (result.get_dbs.db_faction != null)
						{
							evt.DbTypes.Add(type);
							_dbUpdateAwaresByDbType[type].UpdateDb(type.ToString(), serVersion, result.get_dbs.db_faction);
						}
						break;
						
					case DbType.TUTORIALS:
						if (result.get_dbs.db_tutorials != null)
						{
							evt.DbTypes.Add(type);
							_dbUpdateAwaresByDbType[type].UpdateDb(type.ToString(), serVersion, result.get_dbs.db_tutorials);
						}
						break;
						
					case DbType.NOTIFICATIONS:
						if (result.get_dbs.db_notifications!=null)
						{
							Debug.Log(type);
							evt.DbTypes.Add(type);
							_dbUpdateAwaresByDbType[type].UpdateDb(type.ToString(), serVersion, result.get_dbs.db_notifications);
						}
						break;
				}
			}
			
			DispatchEvent("EVT_VERSION_DB_UPDATE_SUCCESS", evt);
		}



		/////////////////////////////////////////////////
		// DISPOSE
		//
		public override void Dispose()
		{
			if (_isInit)
			{
				_callsMaker = null;
				
				if (_event != null)
				{
		            _event.DbVersionsProvider = null;
		        }

		        _event = null;

                _dbUpdateAwares = null;
                _dbUpdateAwaresByDbType = null;

                _coroutiner.UnstackCoroutine(_coroutineId);
                _coroutiner = null;
                _coroutineId = null;
			}
			
			base.Dispose();
        }


        /////////////////////////////////////////////////
		// LOCAL READ & SAVE
		//
		private int _getAppVersionAvailableOnStore(int defaultVal)
		{
			return PlayerPrefs.GetInt(_PP_STORE_VERSION_KEY, defaultVal);
		}


		/////////////////////////////////////////////////
		// INTERNAL SERVICES
		//
		private Dictionary<DbType, int> _getLocalVersionsToDict(bool returnNullIfAwareNotReady)
		{
			// Example: owners reporting HQ 5 and SHOP -1 give null when returnNullIfAwareNotReady
			// is true, or {HQ: 5, VERSION: 371} when it is false.
			Dictionary<DbType, int> dict = new Dictionary<DbType, int>();

			int daw = _dbUpdateAwares.Count;
			IDbUpdateAware aw;
			DbType type;
			string typeStr;
			int version;
			List<string> typesUnderAware;
			int tuaDawc;
			int tuaDawci;
			
			for (int dawc = 0 ; dawc < daw ; dawc++)
			{
				aw = _dbUpdateAwares[dawc];
				typesUnderAware = aw.ManagedDbTypes;
				
				tuaDawc = typesUnderAware.Count;
				for (tuaDawci = 0 ; tuaDawci < tuaDawc ; tuaDawci++)
				{
					typeStr = typesUnderAware[tuaDawci];
					type = (DbType)System.Enum.Parse(typeof(DbType), typeStr);
					version = aw.GetLocalDbVersion(typeStr);
					
					if (version < 0)
					{
						if (returnNullIfAwareNotReady)
						{
							return null;
						}
					}
					else
					{
						dict.Add(type, version);
					}
				}
			}
			
			dict.Add(DbType.VERSION, 371);
			
			return dict;
		}

		private bool _tryCallServer()
		{
			if (!_isInit)
			{
				return false;
			}

			if (_cai != null)
			{
				return true;
			}

			// Any waiting retry is cancelled before deciding whether to call now or wait again.
			_stopCallsCheckTimer();

			Dictionary<DbType, int> localVersions = _getLocalVersionsToDict(true);

			if (localVersions == null)
			{
				// Waits one second and then runs this method again, repeating until every owner
				// reports a version.
				_startCallsCheckTimer(1);
				return true;
			}
			
			// The pending call is kept, so further UpdateDbs calls do nothing until
			// OnCallActionResult or OnCallActionError clears it.
			_cai = _callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetDbs(localVersions), this);

			return true;
		}

		private void _stopCallsCheckTimer()
		{
			if (!_isInit)
			{
				return;
			}
			
			_coroutiner.UnstackCoroutine(_coroutineId);
			_coroutineId = null;
		}
		
		private void _startCallsCheckTimer(float delaySec)
		{
			_coroutiner.UnstackCoroutine(_coroutineId);
			_coroutineId = _coroutiner.StackCoroutine(_enumCheckTimer(delaySec), CoroutineChannel.DEFAULT);
		}
		
		private IEnumerator _enumCheckTimer(float delaySec)
		{
			float timer = 0f;
			
			// Sums frame durations after the first yield, so even a zero delay waits at least one
			// frame.
			while (timer < delaySec)
			{
				yield return null;
				timer += Time.deltaTime;
			}
			
			_tryCallServer();
		}

		private VersionEvent _getEvent(CallError error = null)
		{
			// Returns the same instance each time with its type list emptied and its error
			// replaced. A listener that kept an earlier event will see it change on the next
			// dispatch.
			if (_event == null)
			{
				_event = new VersionEvent();
			}
			
			_event.DbVersionsProvider = this;
			
			if (_event.DbTypes == null)
			{
				_event.DbTypes = new List<DbType>();
			}

			_event.DbTypes.Clear();
			
			_event.Error = error;
			
			return _event;
		}
	}
}
