using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Localization;
using Com.NordeVo.Version;
using UnityEngine;
using Users;

namespace Intro
{
	/// <summary>
	/// Serves the loading hints of the tutorials DB, localized. A first session gets the first
	/// launch hints; later ones the general hints and fun facts, the hints for players with or
	/// without a faction vehicle, and while the linear tutorial is not complete its hints. Hints
	/// come in turn from a random start, and the list is rebuilt when the backup or the DB changes.
	/// </summary>
	public class IntroHints : BasicModel, IIntroHints
	{
		private const string _HINT_KEY_PREFIX = "LOADING_HINT_";

		private ILocalizer _localizer;
		private IDbProvider _dbProvider;
		private IUserBackupProvider _backupProvider;

		private List<int> _hints = new List<int>();
		private int _nextIndex;

		public void InitGameActor(ILocalizer localizer, IDbProvider tutorialsDbProvider, IUserBackupProvider backupProvider, string setUserBackupChangedEvent)
		{
			if (_isInit)
			{
				return;
			}

			_localizer = localizer;
			_localizer.AddEventListener(GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			_dbProvider = tutorialsDbProvider;
			_dbProvider.AddEventListener(BasicEventTypes.COMPLETE, _onDbProviderEvent);
			_dbProvider.AddEventListener(BasicEventTypes.ERROR, _onDbProviderEvent);
			_backupProvider = backupProvider;
			_backupProvider.AddEventListener(GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			_backupProvider.AddEventListener("EVT_USER_ON_BACKUP_CHANGED", _onBackupChanged);

			InitGameActor();
			_checkReady();
		}

		public bool IsReady
		{
			get { return IsReadyForGameInit; }
		}

		/// <summary>
		/// Null before the hints are built or when the DB holds none for this player.
		/// </summary>
		public string GetNextHint()
		{
			if (!IsReady || _hints.Count == 0)
			{
				return null;
			}

			int id = _hints[_nextIndex];
			_nextIndex = (_nextIndex + 1) % _hints.Count;
			return _localizer.GetLocalizedText(_HINT_KEY_PREFIX + id);
		}

		private void _onDbProviderEvent(string eventType)
		{
			if (eventType == BasicEventTypes.ERROR)
			{
				Debug.LogError("IntroHints::_onDbProviderEvent:: Db loading error!");
				return;
			}

			if (IsReady)
			{
				_build();
			}
			else
			{
				_checkReady();
			}
		}

		private void _onBackupChanged()
		{
			if (IsReady)
			{
				_build();
			}
		}

		private void _checkReady()
		{
			if (!_localizer.IsReady || !_dbProvider.IsDbLoaded || !_backupProvider.IsReady)
			{
				return;
			}

			_localizer.RemoveEventListener(GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			_backupProvider.RemoveEventListener(GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
			_build();
			_setReadyForGameInit();
		}

		private void _build()
		{
			_hints.Clear();
			_nextIndex = 0;

			TutorialsDb db = _dbProvider.GetDb<TutorialsDb>();
			UserDataBackup backup = _backupProvider.UserBackup;
			if (db == null || backup == null)
			{
				return;
			}

			if (backup.SessionsCount <= 1)
			{
				_add(db.loading_hints_first_launch);
			}
			else
			{
				_add(db.loading_hints_general);
				_add(db.loading_hints_fun_facts);
				_add(_hasFactionVehicle(backup) ? db.loading_hints_faction_vehicule : db.loading_hints_no_faction_vehicule);
				if (backup.Tutorial != null && backup.Tutorial.LinearData != null && !backup.Tutorial.LinearData.IsLinearTotallyComplete)
				{
					_add(db.loading_hints_tutorial_not_complete);
				}
			}

			if (_hints.Count > 0)
			{
				_nextIndex = UnityEngine.Random.Range(0, _hints.Count);
			}
		}

		private void _add(List<int> hints)
		{
			if (hints != null)
			{
				_hints.AddRange(hints);
			}
		}

		private static bool _hasFactionVehicle(UserDataBackup backup)
		{
			if (backup.HQData == null || backup.HQData.Vehicles == null)
			{
				return false;
			}

			return backup.HQData.Vehicles.Exists(v => v.Type == HQ.VehicleType.FACTION);
		}

		public override void Dispose()
		{
			if (_isInit)
			{
				_localizer.RemoveEventListener(GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
				_dbProvider.RemoveEventListener(BasicEventTypes.COMPLETE, _onDbProviderEvent);
				_dbProvider.RemoveEventListener(BasicEventTypes.ERROR, _onDbProviderEvent);
				_backupProvider.RemoveEventListener(GameActorEvent.READY_FOR_GAME_INIT, _checkReady);
				_backupProvider.RemoveEventListener("EVT_USER_ON_BACKUP_CHANGED", _onBackupChanged);
			}

			base.Dispose();
		}
	}
}
