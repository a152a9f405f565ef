/*
 * Decides whether the local inventory (RV level, troop levels, building levels and garrisons) must
 * be pushed to the server, and if so sends one sync-inventory call. _process stops early with
 * success when the game setting is off or a zombie attack report is pending or an attack is under
 * two minutes away. If the user flag is already set it syncs at once; otherwise it compares the
 * grade leaderboard's territory count, or the world leaderboard's when the player is missing from
 * the league, with the local map. Each refresh is awaited through listeners that the handler
 * removes before acting. A confirmed server answer clears the user's ShouldSynchronizeInventory
 * flag.
 */
using ZombieAttacks;
using SOLDERA.Map;
using Troops;
using HQ;
using System;
using Leaderboard;
using Leaderboard.WorldLeaderboard;
using Leaderboard.Grade;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Controller;
using Calls = Com.NordeVo.Calls;
using CD2 = Com.NordeVo.Calls.CD2;
using Events = Com.NordeVo.Core.Event;
using Error = Com.NordeVo.Error;
namespace Users
{
	public class CmdUserSyncInventory : BasicCommandAsync, Calls.ICallActionHandler
	{
		//references
		private IUserLogicManager				_mUserLogic;
		/// <summary>
		/// The pending sync call action, kept so that answers can be matched by action_id; it is
		/// set to null again once its answer arrives.
		/// </summary>
		private Calls.Dto.CallActionIn			_cai;
		private Calls.CallsManager				_mCallsMaker;

		private Plugin							_plugin;
		/// <summary>
		/// Id sent with the sync call. It is built lazily by _createSyncId, reused if another sync
		/// is launched before a reset, and cleared on completion, on success and on dispose.
		/// </summary>
		private string							_syncId;
		GameSettings.IGameSettingsProvider 		_mGameSettings;
		#region Constructor / destructor

		public CmdUserSyncInventory (IUserLogicManager mUserLogic, Calls.CallsManager callsMaker, 
			Plugin plugin, GameSettings.IGameSettingsProvider mGameSettings)
			: base (3, 1)
		{
			_mUserLogic = mUserLogic;
			_mCallsMaker = callsMaker;
			_plugin = plugin;
			_mGameSettings = mGameSettings;
		}

		#endregion
		/// <summary>
		/// This method is called by the framework when this command is
		/// executed. Derived instances (children) should implement this method
		/// with any valid code.
		/// </summary>
		/// <param name="eventType">
		/// Input event with arbitrary type property in the framework
		/// event dispatcher. Use the rule:
		/// set their static property in `EventConstants` in your
		/// application and prefix it with `EVT`.
		/// </param>
		/// <param name="data">Data linked to the event is optional.</param>
		protected override void _process (string eventType, Events.IEventData data)
		{
			if(!_mGameSettings.IsInventorySynchronizationOn)
			{
				_debugResync("step sync inventory => is NOT launching re-sync! (gamesettings off)");
				_setProcessSuccess();
				return;
			}
			ZombieAttackManager zm = _mZombieAttacks;
			// Skipping here reports success rather than failure and leaves
			// ShouldSynchronizeInventory untouched, so a later run can still sync.
			if(zm.HasReportToProcess || zm.IsAttackProvidedInLessThanTwoMinutes)
			{
				_debugResync("step sync inventory => is NOT launching re-sync! (attack soon or report available)");
				_setProcessSuccess();
				return;
			}


			// A desync is already known, so the leaderboard comparison is skipped entirely.
			if(_mUserLogic.ShouldSynchronizeInventory)
			{
				_debugResync("step sync inventory => no need to check leaderboard, _mUserLogic.ShouldSynchronizeInventory is true");
				_callSynchronization();
				return;
			}
			IGradeProvider gp = _mGrade;
			if (gp.IsInvalid)
			{
				_debugResync("step sync inventory => _mUserLogic.ShouldSynchronizeInventory is false and grade is invalid => launching grade sync");
				// Both outcomes go to the same handler, and the listeners are attached before
				// RefreshData so that an event raised during that call is still caught.
				gp.AddEventListener(GradeEvent.EVT_GRADE_DATA_REFRESH_ERROR, _onGradeUpdate);
				gp.AddEventListener(GradeEvent.EVT_GRADE_DATA_REFRESHED, _onGradeUpdate);
				gp.RefreshData();
			}
			else
			{
				_debugResync("step sync inventory => _mUserLogic.ShouldSynchronizeInventory is false and grade is valid");
				// The grade data is already usable, so the handler is invoked directly as a
				// success with null data.
				_onGradeUpdate(GradeEvent.EVT_GRADE_DATA_REFRESHED);
			}
		}

		/// <summary>
		/// Removes both listeners first so that one refresh is handled exactly once. On error it
		/// passes on the CallError carried by an ErrorEvent, or null. On success it compares the
		/// player's leaderboard territory count with the local map; for example, 5 against 6 means
		/// a desync.
		/// </summary>
		private void _onGradeUpdate(string eventType, Events.IEventData data = null)
		{
			IGradeProvider gp = _mGrade;
			gp.RemoveEventListener(GradeEvent.EVT_GRADE_DATA_REFRESH_ERROR, _onGradeUpdate);
			gp.RemoveEventListener(GradeEvent.EVT_GRADE_DATA_REFRESHED, _onGradeUpdate);
			if (eventType ==  GradeEvent.EVT_GRADE_DATA_REFRESH_ERROR)
			{
				Calls.Dto.CallError error = null;
				if (data != null && data is Error.ErrorEvent)
					error = (data as Error.ErrorEvent).Error;
				_debugResync("step sync inventory => _onGradeUpdate ERROR (" + (error == null ? "null" : error.message) + ")");
				_setProcessFailure(error);
			}
			else
			{
				LeaderboardUser lu = gp.Me;
				if (lu != null)
				{
					if (lu.TerritoriesCount != _mMap.OwnedTerritoriesCount)
					{
						_debugResync("step sync inventory => _onGradeUpdate SUCCESS => desyn detected!");
						// The flag is set before the attack check, so even when the sync is
						// deferred the next run goes straight to _callSynchronization.
						_mUserLogic.ShouldSynchronizeInventory = true;
						ZombieAttackManager zm = _mZombieAttacks;
						if(zm.HasReportToProcess || zm.IsAttackProvidedInLessThanTwoMinutes)
						{
							_debugResync("step sync inventory => _onGradeUpdate SUCCESS => is NOT launching re-sync! (attack soon or report available)");
							_setProcessSuccess();
							return;
						}
						_callSynchronization();
					}
					else
					{
						_debugResync("step sync inventory => _onGradeUpdate SUCCESS => territory count is ok. No need to resync");
						_setProcessSuccess();
					}
				}
				else
				{
					_debugResync("step sync inventory => _onGradeUpdate SUCCESS => but cant find 'me' in leaderboard users.");
					// The player is absent from the league, so the grade at index 0 supplies the
					// territory threshold. For example, with a minimum of 3, owning 4 sends the
					// check to the world leaderboard, while owning 2 ends with success and no
					// sync.
					IGrade graded = gp.GetGradeData(0);
					if(graded.MinimumTerritoriesCount <= _mMap.OwnedTerritoriesCount)
					{
						_debugResync("step sync inventory => _onGradeUpdate SUCCESS => Cant find 'me' in leaderboard users but we have locally enough territories to join a league");
						IWorldLeaderboardProvider wlbProvider = _mWorldLB;
						if(wlbProvider.IsInvalid)
						{
							_debugResync("step sync inventory => _onGradeUpdate SUCCESS => world leaderboard is invalid => launching world leaderboard sync");
							wlbProvider.AddEventListener(WorldLeaderboardEvent.EVT_WORLD_LEADERBOARD_DATA_REFRESH_ERROR, _onWorldLBUpdate);
							wlbProvider.AddEventListener(WorldLeaderboardEvent.EVT_WORLD_LEADERBOARD_DATA_REFRESHED, _onWorldLBUpdate);
							wlbProvider.RefreshData();
						}
						else
						{
							_debugResync("step sync inventory => _onGradeUpdate SUCCESS => world eaderboard is valid");
							_onWorldLBUpdate(WorldLeaderboardEvent.EVT_WORLD_LEADERBOARD_DATA_REFRESHED);
						}
					}
					else 
					{
						_debugResync("step sync inventory => _onGradeUpdate SUCCESS => not enough territories for grade. No need to resync");
						_setProcessSuccess();
					}

				}

			}

		}
		/// <summary>
		/// Mirrors _onGradeUpdate, but compares the world leaderboard's MyTerritoryCount with the
		/// local territory count, after the same listener removal and the same error extraction.
		/// </summary>
		private void _onWorldLBUpdate(string eventType, Events.IEventData data = null)
		{
			IWorldLeaderboardProvider wlbProvider = _mWorldLB;
			wlbProvider.RemoveEventListener(WorldLeaderboardEvent.EVT_WORLD_LEADERBOARD_DATA_REFRESH_ERROR, _onWorldLBUpdate);
			wlbProvider.RemoveEventListener(WorldLeaderboardEvent.EVT_WORLD_LEADERBOARD_DATA_REFRESHED, _onWorldLBUpdate);
			if (eventType == WorldLeaderboardEvent.EVT_WORLD_LEADERBOARD_DATA_REFRESH_ERROR)
			{
				Calls.Dto.CallError error = null;
				if (data != null && data is Error.ErrorEvent)
					error = (data as Error.ErrorEvent).Error;
				
				_debugResync("step sync inventory => _onWorldLBUpdate ERROR (" + (error == null ? "null" : error.message) + ")");
				_setProcessFailure(error);
			}
			else
			{
				if (wlbProvider.MyTerritoryCount != _mMap.OwnedTerritoriesCount)
				{
					_debugResync("step sync inventory => _onWorldLBUpdate SUCCESS => desyn detected!");
					_mUserLogic.ShouldSynchronizeInventory = true;
					ZombieAttackManager zm = _mZombieAttacks;
					if(zm.HasReportToProcess || zm.IsAttackProvidedInLessThanTwoMinutes)
					{
						_debugResync("step sync inventory => _onWorldLBUpdate SUCCESS => is NOT launching re-sync! (attack soon or report available)");
						_setProcessSuccess();
						return;
					}
					_callSynchronization();
				}
				else
				{
					_debugResync("step sync inventory => _onWorldLBUpdate SUCCESS => 'me' found in leaderboard users. No desync detected!");
					_setProcessSuccess();
				}
			}
		}
		protected override void _onCompleteWithError (Calls.Dto.CallError error = null)
		{
			// Resetting here means the next run of the command builds a fresh sync id.
			_resetSyncId();
			base._onCompleteWithError (error);
		}
		protected override void _onCompleteWithSuccess (Events.IEventData data = null)
		{
			_resetSyncId();
			base._onCompleteWithSuccess (data);
		}

		private void _resetSyncId()
		{
			_syncId = null;
		}
			
		private void _createSyncId()
		{
			// The id is the current timestamp as a string. When an install id is available it
			// becomes "installId_timestamp"; otherwise the bare timestamp is kept.
			_syncId = Convert.ToString(_mDate.SafeNowTimestampUTC);
			var id = _mCallsMaker.TokenProvider.GetInstallID(false);
			if(id == null ) return;
			_syncId = id + "_" + _syncId;
			_debugResync("step sync inventory => _createSyncId => " + _syncId);
		}

		/// <summary>
		/// Builds three payloads, for the RV, the troops and the territories, and sends them in one
		/// sync-inventory call with this command as the answer handler. Any payload can be null if
		/// there was nothing to describe.
		/// </summary>
		private void _callSynchronization()
		{
			if(_syncId == null) _createSyncId();
			Calls.Dto.CallActionIn rvCai = null;
			Calls.Dto.CallActionIn buildingCai = null;
			Calls.Dto.CallActionIn troopCai = null;
			
			CD2.CallActionsUtility cau = CD2.CallActionsUtility.Instance;

			// -1 stands for "no level" or "no upgrade". These variables are shared by the RV,
			// troop and building sections, which is why each section resets them.
			int currentLevel = -1;
			int upgradingLevel = -1;
			long upgradingDateEnd = -1;
			long now = _mDate.SafeNowTimestampUTC;
			//RV
			var rv = _mHQ.GetOwnedVehicle(VehicleType.RV);
			// With no RV owned, or no active level, rvCai stays null.
			if(rv!=null && rv.ActiveLevel != null)
			{
				currentLevel = rv.ActiveLevel.LevelIndex;
				if(rv.IsUnderConstruction && rv.RemainingTimeInSeconds > 0)
				{
					// For the RV the current level comes from ActiveLevel and the upgrading level
					// from LevelIndex, whereas troops and buildings subtract one from LevelIndex
					// instead.
					upgradingLevel = rv.LevelIndex;
					// The end date adds milliseconds to now. For example, 90 seconds remaining
					// gives now + 90000.
					upgradingDateEnd = now + Convert.ToInt64(rv.RemainingTimeInSeconds * 1000);
				}
				rvCai = cau.BuildSetRVLevel(currentLevel, upgradingLevel, upgradingDateEnd);
			}
			//troops
			var troops = _mTroops.AllTroops;
			if(troops != null)
			{
				// AllTroops is consumed as an enumerator. Entries of type NONE are skipped by the
				// continue, which advances the while loop.
				while(troops.MoveNext())
				{
					var troop = troops.Current;
					var Ttype = troop.Type;
					switch(Ttype)
					{
					case TroopType.NONE:
						continue;
					default:
						upgradingLevel = -1;
						upgradingDateEnd = -1;
						currentLevel = troop.LevelIndex;
						if(troop.IsUnderConstruction && troop.RemainingTimeInSeconds > 0)
						{
							// While under construction, LevelIndex is the target level. For
							// example, LevelIndex 4 with 120 s left sends current 3, upgrading 4
							// and an end of now + 120000.
							currentLevel -= 1;
							upgradingLevel = troop.LevelIndex;
							upgradingDateEnd = now + Convert.ToInt64(troop.RemainingTimeInSeconds * 1000);
						}
						// The previous troopCai is passed in, so each troop builds on the payload
						// returned for the one before.
						troopCai = cau.BuildSetTroopLevel(Ttype, currentLevel, upgradingLevel, upgradingDateEnd,  troopCai);
						break;
					}
				}
			}
			//buildings
			var territories = _mMap.OwnedTerritories;
			if(territories != null)
			{
				for(int i=territories.Count, j=0 ; j<i ; j++)
				{
					var territory = territories[j];
					currentLevel = -1;
					upgradingLevel = -1;
					upgradingDateEnd = -1;
					// A territory without a building still sends a level entry, with current level
					// -1.
					var building = territory.BuildingOwned;
					if(building != null)
					{
						currentLevel = building.LevelIndex;
						if(building.IsUpgrading && building.RemainingTimeInSeconds > 0)
						{
							currentLevel -= 1;
							upgradingLevel = building.LevelIndex;
							upgradingDateEnd = now + Convert.ToInt64(building.RemainingTimeInSeconds * 1000);
						}
					}
					buildingCai = cau.BuildSetBuildingLevel(territory.TerritoryId, currentLevel, upgradingLevel, upgradingDateEnd, buildingCai);
					// Level and garrison entries for every territory are chained into the same
					// buildingCai. A missing army is sent as null.
					buildingCai = cau.BuildSetBuildingTroops(territory.TerritoryId, territory.Army == null ? null : (TroopArmy)territory.Army, buildingCai);
				}
			}
			_debugResync("step sync inventory => launching sync call");
			// The returned action is stored in _cai; OnCallActionResult and OnCallActionError
			// later compare answers against its action_id.
			_cai = _mCallsMaker.AddCallAction(CD2.CallActionsUtility.Instance.BuildSyncInventory(_syncId, troopCai, buildingCai, rvCai), this);

		}

		/// <summary>
		/// Answers belonging to other calls, or arriving when no call is pending, are ignored.
		/// </summary>
		private bool _isCallAnswerForMe(Calls.Dto.CallActionOut answer)
		{
			if(_cai == null) return false;
			if(answer == null) return false;
			if(answer.action_id != _cai.action_id) return false;
			return true;

		}

		public void OnCallActionError(Calls.Dto.CallActionOut result)
		{
			if(_isCallAnswerForMe(result))
			{
				_cai = null;
				// The default error comes from ErrorsUtils code 2001. It is replaced by the
				// server's own error unless that error's code is 2002.
				var error = Error.ErrorsUtils.GetError(2001);
				if(result != null && result.error.code != 2002) error = result.error;
				_debugResync("step sync inventory => on sync call error (" + error.message + ")");
				_setProcessFailure(error);
			}
		}

		public void OnCallActionResult(Calls.Dto.CallActionOut result)
		{
			if(_isCallAnswerForMe(result))
			{
				_cai = null;
				_resetSyncId();
				_debugResync("step sync inventory => on sync call SUCCESS");
				// The flag is cleared only on a matched success. Failures leave it set, so the
				// next run syncs without checking leaderboards.
				_mUserLogic.ShouldSynchronizeInventory = false;
				_setProcessSuccess();
			}
		}
		public override void Dispose()
		{
			// Removes the leaderboard listeners in case a refresh is still pending when the
			// command is disposed.
			IGradeProvider gp = _mGrade;
			if(gp != null)
			{
				gp.RemoveEventListener(GradeEvent.EVT_GRADE_DATA_REFRESH_ERROR, _onGradeUpdate);
				gp.RemoveEventListener(GradeEvent.EVT_GRADE_DATA_REFRESHED, _onGradeUpdate);
			}
			IWorldLeaderboardProvider wlbp = _mWorldLB;
			if(wlbp != null)
			{
				wlbp.RemoveEventListener(WorldLeaderboardEvent.EVT_WORLD_LEADERBOARD_DATA_REFRESH_ERROR, _onWorldLBUpdate);
				wlbp.RemoveEventListener(WorldLeaderboardEvent.EVT_WORLD_LEADERBOARD_DATA_REFRESHED, _onWorldLBUpdate);
			}


			_resetSyncId();
			_cai = null;
			_mCallsMaker = null;
			_mUserLogic = null;
			_mGameSettings = null;
			base.Dispose ();
		}

		#region Module fields
		/// <summary>
		/// These actors are looked up through the plugin on every access and never cached.
		/// </summary>
		private ZombieAttackManager _mZombieAttacks
		{
			get{ return _plugin.GetGameActor<ZombieAttackManager>();}
		}
		private IGradeProvider _mGrade
		{
			get{ return _plugin.GetGameActor<IGradeProvider>();}
		}
		private IWorldLeaderboardProvider _mWorldLB
		{
			get{ return _plugin.GetGameActor<IWorldLeaderboardProvider>();}
		}
		private IMapLogicProvider _mMap
		{
			get{ return _plugin.GetGameActor<IMapLogicProvider>();}
		}
		private IDateProvider _mDate
		{
			get{ return (_plugin.GetGameActor<IDateProvider>());}
		}
		private IHQInventoryProvider _mHQ
		{
			get{ return _plugin.GetGameActor<IHQInventoryProvider>();}
		}
		private ITroopLogicProvider _mTroops
		{
			get{ return _plugin.GetGameActor<ITroopLogicProvider>();}
		}
		#endregion


		#region Debug
		/// <summary>
		/// Because of Conditional("DEBUG"), calls to this method, including the string
		/// concatenation in their arguments, are removed from builds without the DEBUG symbol.
		/// </summary>
		[System.Diagnostics.Conditional ("DEBUG") ]
		private void _debugResync(string log)
		{
		}
		#endregion
	}
}
