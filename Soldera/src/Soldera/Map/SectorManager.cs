/*
 * Keeps the client-side model of map sectors. It holds a pool of live Sector objects keyed by id,
 * the subset owned by the player's faction, a small cache of fully detailed sectors, and the
 * faction's global fight history. Requests go out through callsMaker with this object as handler.
 * OnCallActionResult and OnCallActionError match each answer to its stored call action by
 * action_id, clear that slot, and pass the payload to the matching process method, which updates
 * the pools and dispatches an event. Countdowns and coroutines drive periodic refreshes and
 * retries after errors. InitGameActor must run first; build then waits until the backup provider,
 * factions provider and localizer all report ready.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Error;
using Com.NordeVo.Localization;
using SOLDERA.Map.Utils;
using SOLDERA.Timer;
using Soldera.CommRoom;
using UnityEngine;
using Com.NordeVo.Calls;
using Faction;
using Shop;
using Users;
using CurrencyType = Shop.CurrencyType;

namespace SOLDERA.Map
{
	public class SectorManager : BasicModel, IDisposable, ICallActionHandler, IEventDispatcher, ISectorManager, ISectorProvider
	{
		#region private consts

		/// <summary>
		/// Serves two purposes: the maximum number of sectors kept in _fullDetailedSectors, and,
		/// multiplied by 1000, the age in timestamp units after which a sector's full details are
		/// requested again.
		/// </summary>
		private const int _MAX_FULL_DETAILED_CACHE = 10;

		#endregion

		#region private ISectorManager API

		/// The underlying call actor.
		private ICallsMaker callsMaker;

		/// General purpose utils
		private IDateProvider dates;

		/// The countdown builder for most of our needs.
		private ICountdownProvider countdownProvider;

		/// A coroutine provider, For waiting again some actions.
		private ICoroutiner coroutiner;

		/// Our source to have information about main parameters for the sectors -
		/// related system.
		private IFactionsProvider factionsProvider;

		/// Our source of transaction processing; we need it to give credits to player
		/// or pay for stuff.

		private ITransactionProvider transactionProvider;

		/// Our localization utility
		private ILocalizer _mLocalizer;

		/// <summary>
		/// Taken from the user backup in build; it records which fights were seen or collected, per
		/// faction tag.
		/// </summary>
		private UserDataFactionFights _userDataFactionFights;
		private IUserBackupProvider _backupProvider;
		/// <summary>
		/// Event name dispatched to the controller whenever fight bookkeeping reports that the user
		/// backup should be saved; it is also handed to every Sector that gets created.
		/// </summary>
		private string _evtSetUserBackupChanged;

		#endregion

		#region private API

		/// Our default sector. Most of the time, we want to retrieve Sectors with 
		/// their id; in the case where we have no known sector with the given id, we'll
		/// return this one.
		private Sector emptySector;

		/// All living sectors, by id.
		private Dictionary<long, Sector> livingSectorsMutable;

		/// All living sectors, exposed by id.
		private Dictionary<long, ISector> livingSectorsExposed;

		/// All sectors belonging to my faction, in a dict.
		private Dictionary<long, ISector> myFactionSectorsExposed;

		/// All sectors belonging to my faction, kept for quick lookup.
		private Dictionary<long, Sector> myFactionSectorsMutable;

		/// <summary>
		/// The history is held three ways: the mutable list and the exposed list hold the same
		/// objects in the same order, and the id map indexes only fights whose update succeeded in
		/// processGetFightHistory.
		/// </summary>
		private List<SectorFight> globalFightHistoryMutable;
		private List<ISectorFight> globalFightHistoryExposed;
		private Dictionary<long, SectorFight> globalFightHistoryById;

		/// We try to keep a bunch of fully detailled sectors, for quick lookup.
		private List<Sector> _fullDetailedSectors;

		/// A queue of dead sectors, waiting to be reborn.
		private Queue<Sector> sleepingSectors;

		/// The callaction for getting the sectors on our map. We need to keep
		/// a reference to the caller, because otherwise the callback won't be called.
		/// What a pain O_o.
		private CallActionIn caiGetGlobalFightHistory;
		/// <summary>
		/// Each call-action field is non-null only while its request is in flight. The result and
		/// error handlers compare action_id against these fields and set them back to null.
		/// RequestFullDetailsForSector and refreshFightGlobalHistory read null as "no request
		/// pending".
		/// </summary>
		private CallActionIn caiGetSectorsOnMap;
		private CallActionIn caiGetMySectors;
		private CallActionIn caiLaunchFightOnSector;
		private CallActionIn caiGetSectorDetails;

		/// A global spread error object.
		private ErrorEvent evtError;

		/// Our SectorEvent instance. We reuse the same to avoid GC hit.
		private SectorEvent _event;

		/// The validity countdonwn for the sectors on map.
		private Countdown soMValidityCountdown;

		/// The validity countdonwn for our faction's sectors.
		private Countdown mySectorsValidityCountdown;

		/// Ids for coroutines...
		private string soM_waitAndAskAgainId;
		private string mySectors_waitAndAskAgainId;
		private string fightTimeId;
		/// <summary>
		/// Faction tag and sector id stored when a fight is launched, so the asynchronous result
		/// can build the EVT_SECTOR_DID_LAUNCH_FIGHT event.
		/// </summary>
		private string launchFightFactionTag;

		/// Whether we need to call the get_my_sectors API.
		private bool needCallGetMySectors = true;

		/// <summary>
		/// False while OnGameInit rebuilds the pools; true once the placeholder sector exists
		/// again.
		/// </summary>
		private bool _isBuilt;

		/// <summary>
		/// Kept so the selection-changed event can report the previous sector, and so its
		/// IsSelected flag can be cleared.
		/// </summary>
		private Sector previousSelectedSector;
		private Sector selectedSector;

		/// <summary>
		/// Cached answers from _userDataFactionFights. They are recomputed after each my-sectors
		/// result, after marking history seen and after collecting a reward; an event fires only
		/// when a value flips.
		/// </summary>
		private bool hasUnseenFightInGlobalHistory;
		private bool hasFightToCollectInGlobalHistory;

		/// <summary>
		/// Holds the fight being collected across the asynchronous transaction, from
		/// CollectFightInGlobalHistory until ondidCollectReward runs.
		/// </summary>
		private SectorFight toCollectFight;

		#endregion



		#region coms config

		/// The call actor's validity duration, in seconds. 
		/// Should be refreshed after each successfull call.
		private int soMvalidityDurationSecs = 20;

		/// The call actor's minimum validity duration for a forced refresh, in seconds.
		/// Must also be refreshed after each successfull call.
		private int soMminValiditySecsForForce = 5;

		/// Our sectors' validity duration. At the end, we will have to recall the 
		/// get_sectors_of_faction API.
		private int mySectorsValidityDurationSecs = 30;

		/// Our error rate, in seconds.
		private int soMErrorRate = 3;

		/// Our sides'error rate.
		private int mySectorsErrorRate = 10;

		/// The sector layer.
		private MapLayerSectors sectorLayer;

		/// The sectorId of the fight we try to start.
		private long launchFightSectorId = -1;
		/// The last sector id we requested the details for
		private long lastRequestedSectorId = -1;
		/// <summary>
		/// Set by the retry coroutine after a failed get-sectors call, so the next
		/// RefreshSectorsOnMap asks the server whatever the countdown says. Cleared whenever
		/// get-sectors retries are unstacked.
		/// </summary>
		private bool askingFromError;

		/// <summary>
		/// A single DTO instance that getFightDto overwrites on every call.
		/// </summary>
		private FactionFightLight fightDto;

		#endregion

		public SectorManager()
		{

		}

		/// <summary>
		/// True when cleanPool has parked at least one reset Sector that getSectorFromPool can
		/// reuse instead of allocating.
		/// </summary>
		private bool hasSleepingSector
		{
			get { return sleepingSectors.Count > 0; }
		}

		//////////////////////////////////////////////////
		// API implementation
		//////////////////////////////////////////////////

		#region --- ISectorManager -------------------------

		public void InitGameActor(IFactionsProvider i_factionsProvider, ICallsMaker i_callsMaker, IDateProvider i_dates,
			ICountdownProvider i_countdownProvider, ICoroutiner i_coroutiner, IUserBackupProvider backupProvider,
			ITransactionProvider i_transactionProvider, ILocalizer localizer, string evtSetUserBackupChanged)
		{
			// Makes InitGameActor idempotent; a second call keeps the first set of providers.
			if (_isInit)
			{
				return;
			}

			callsMaker = i_callsMaker;
			dates = i_dates;
			countdownProvider = i_countdownProvider;
			coroutiner = i_coroutiner;
			transactionProvider = i_transactionProvider;
			_evtSetUserBackupChanged = evtSetUserBackupChanged;
			_backupProvider = backupProvider;
			// The same _checkReady handler is registered on all three providers, so whichever
			// becomes ready last triggers the build.
			_backupProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);

			factionsProvider = i_factionsProvider;
			factionsProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);

			_mLocalizer = localizer;
			_mLocalizer.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);

			InitGameActor();
			// Called directly as well, in case all three providers were already ready before the
			// listeners were added.
			_checkReady();
		}

		private void _checkReady()
		{
			// Guards against building twice when several ready events arrive after the build.
			if (IsReadyForGameInit)
			{
				return;
			}
			if (!_backupProvider.IsReady || !factionsProvider.IsReady || !_mLocalizer.IsReady)
			{
				return;
			}
			// Unsubscribes before building, so later ready events from these providers no longer
			// reach this object.
			_backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			factionsProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_mLocalizer.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			build();

			_setReadyForGameInit();
		}

		/// <summary>
		/// Lazily creates each collection, so repeated calls keep the existing instances. It then
		/// reads refresh rates from the factions provider, subscribes to faction-status changes,
		/// and triggers the first my-faction refresh. Both onUserInFactionStatusChanged and
		/// onMySectorsValidityEnded end up in RefreshSectorsOfMyFaction.
		/// </summary>
		private void build()
		{
			// Just builds stuff.

			if (_event == null)
			{
				_event = new SectorEvent();
			}

			if (evtError == null)
			{
				evtError = new ErrorEvent();
			}

			if (livingSectorsMutable == null)
			{
				livingSectorsMutable = new Dictionary<long, Sector>();
			}
			if (livingSectorsExposed == null)
			{
				livingSectorsExposed = new Dictionary<long, ISector>();
			}
			if (myFactionSectorsExposed == null)
			{
				myFactionSectorsExposed = new Dictionary<long, ISector>();
			}
			if (sleepingSectors == null)
			{
				sleepingSectors = new Queue<Sector>();
			}
			if (myFactionSectorsMutable == null)
			{
				myFactionSectorsMutable = new Dictionary<long, Sector>();
			}

			if (_fullDetailedSectors == null)
			{
				_fullDetailedSectors = new List<Sector>();
			}

			// Requires the backup provider to be ready, which _checkReady has just checked.
			_userDataFactionFights = _backupProvider.UserBackup.FactionFights;

			// Prefs.
			mySectorsValidityDurationSecs = factionsProvider.SectorsOfMyFactionRefreshRateSecs;
			soMErrorRate = factionsProvider.SectorsOnMapRefreshRateErrorSecs;
			mySectorsErrorRate = factionsProvider.SectorsOfMyFactionRefreshRateSecs;

			factionsProvider.AddEventListener("EVT_FACTION_USER_IN_FACTION_STATUS_CHANGED", onUserInFactionStatusChanged);

			// Called once by hand so needCallGetMySectors reflects the current status before any
			// status-change event arrives.
			onUserInFactionStatusChanged();

			onMySectorsValidityEnded();
		}

		public bool IsBuilt
		{
			get { return _isBuilt; }
		}

		/// <summary>
		/// Resets all sector state for a new game. _isBuilt stays false while the pools are cleared
		/// and the placeholder sector is recreated.
		/// </summary>
		public override void OnGameInit()
		{
			_isBuilt = false;

			clearRAM();

			emptySector = new Sector(_frontDispatcher, _evtSetUserBackupChanged, transactionProvider);

			_isBuilt = true;

			base.OnGameInit();
		}

		/// <summary>
		/// Disposes every live, sleeping and history object and the placeholder, then empties all
		/// maps. The final Clear calls on the living dictionaries have no null check, so build must
		/// already have created them.
		/// </summary>
		private void clearRAM()
		{
			removeCountdownSectorsOnMap();
			removeCountdownMySectors();

			// Living sectors are disposed here but removed only by the Clear at the end, which
			// avoids changing the dictionary while it is being enumerated.
			if (livingSectorsMutable != null)
			{
				foreach (var pair in livingSectorsMutable)
				{
					pair.Value.Dispose();
				}
			}

			if (globalFightHistoryMutable != null)
			{
				for (int i = 0; i < globalFightHistoryMutable.Count; i++)
				{
					globalFightHistoryMutable[i].Dispose();
				}
				globalFightHistoryMutable.Clear();
				if (globalFightHistoryExposed != null)
				{
					globalFightHistoryExposed.Clear();
				}
			}

			if (emptySector != null)
			{
				emptySector.Dispose();
				emptySector = null;
			}

			if (sleepingSectors != null)
			{
				while (sleepingSectors.Count > 0)
				{
					Sector s = sleepingSectors.Dequeue();
					s.Dispose();
					s = null;
				}
			}

			if (myFactionSectorsExposed != null)
			{
				myFactionSectorsExposed.Clear();
			}

			if (myFactionSectorsMutable != null)
			{
				myFactionSectorsMutable.Clear();
			}

			if (_fullDetailedSectors != null)
			{
				_fullDetailedSectors.Clear();
			}

			if (factionsProvider != null)
			{
				factionsProvider.RemoveEventListener("EVT_FACTION_USER_IN_FACTION_STATUS_CHANGED", RefreshSectorsOfMyFaction);
			}

			livingSectorsMutable.Clear();
			livingSectorsExposed.Clear();
		}

		public UserDataFactionFights UserDataFactionFights
		{
			get { return _userDataFactionFights; }
		}

		/// <summary>
		/// Sends a get-sectors request only when needed. That is when an error retry is pending,
		/// when no countdown exists or it has ended, when canForce is set and at most
		/// soMminValiditySecsForForce seconds remain (for example 4 s left with a minimum of 5 s),
		/// or when a ring around the centre holds an id missing from the pool. Otherwise the cached
		/// sectors stay in use.
		/// </summary>
		public void RefreshSectorsOnMap(long i_centralId, int i_radius, bool canForce = false)
		{
			bool needToAsk = false;

			if (askingFromError || soMValidityCountdown == null || soMValidityCountdown.IsEnded()
			    || (canForce && (soMValidityCountdown.GetTimeSpanToEnd().TotalSeconds <= soMminValiditySecsForForce)))
			{
				needToAsk = true;
			}
			else
			{
				// Passing i_radius + 1 scans rings 0 to i_radius; ring 0 walks no cells, so in
				// practice rings 1 to i_radius are checked.
				if (hasEmptySectorWithinRadius(new SectorCoordQr(i_centralId), i_radius + 1))
				{
					needToAsk = true;
				}
			}

			if (needToAsk)
			{
				// Any pending retry for this call type is cancelled and the old countdown dropped
				// before the new request, so only one retry or expiry can fire afterwards.
				unstackWaitAndAskAgain(ActionType.TYPE_ACTION_GET_SECTORS);
				removeCountdownSectorsOnMap();
				caiGetSectorsOnMap = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetSectors(i_centralId, i_radius), this);
				initCountdownSectorsOnMap();
				DispatchEvent("EVT_MAP_START_REFRESH_SECTORS_ON_MAP");
			}
		}

		/// <summary>
		/// Sends get_my_sectors only when the comm room exists, the player is not in it and
		/// needCallGetMySectors is set. When the comm room does not exist yet, it subscribes to the
		/// scene event and runs again on arrival. The validity countdown is re-armed in every case,
		/// and its end calls back here, which makes this a periodic poll.
		/// </summary>
		public void RefreshSectorsOfMyFaction()
		{
			unstackWaitAndAskAgain(ActionType.TYPE_ACTION_GET_MY_SECTORS);
			removeCountdownMySectors();

			if (null != CommRoom.instance)
			{
				// Removing first keeps the scene listener from being registered twice across
				// repeated calls.
				SceneManager.Instance.RemoveEventListener(
					"EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE", RefreshSectorsOfMyFaction);
				if (!CommRoom.instance.inCommRoom && needCallGetMySectors)
				{
					caiGetMySectors = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetMySectors(), this);
				}
			}
			else
			{
				SceneManager.Instance.AddEventListener("EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE", RefreshSectorsOfMyFaction);
			}

			initCountdownMySectors();
		}

		/// <summary>
		/// Returns the sector only when it already has full details; otherwise it returns null and
		/// the data arrives later through EVT_SECTOR_DID_REFRESH_FULL_DETAILS. A new request goes
		/// out when there are no full details, when they are older than 10 × 1000 timestamp units,
		/// or when forced. Example: last update 5000, now 14000, so 14000 &gt; 15000 is false and
		/// no request is sent unless forced.
		/// </summary>
		public ISector RequestFullDetailsForSector(long i_sectorId, bool i_forceCallNow = false)
		{
			if (i_sectorId < 0)
			{
				Debug.LogError("RequestFullDetailsForSector: invalid sector id! (" + i_sectorId + ")");
				return null;
			}

			ISector s = null;
			
			// Looking up an unknown id returns the shared placeholder, which has no full details,
			// so the request path is taken.
			Sector s2 = GetSectorMutable(i_sectorId);

			bool needNewRequest = true;

			// we already have full details on this sector ^)^
			if (s2 != null && s2.HasFullDetails)
			{
				s = s2;

				// update already available ; only update if the full details are outdated
				// and cache the 10 last sector's details
				long systime = dates.SafeNowTimestampUTC;
				needNewRequest = systime > s2.FullDetailsLastUpdateTimestamp + _MAX_FULL_DETAILED_CACHE * 1000;

				if (i_forceCallNow)
				{
					needNewRequest = true;
				}
			}

			// A request for the same sector is skipped while one is still pending. Asking for a
			// different sector always sends a new request, and the earlier pending one is no
			// longer tracked.
			needNewRequest &= (caiGetSectorDetails == null || i_sectorId != lastRequestedSectorId);

			// Recorded even when no request goes out; processGetSectorFullDetails compares against
			// it to decide which entry to evict from the cache.
			lastRequestedSectorId = i_sectorId;

			if (needNewRequest)
			{
				caiGetSectorDetails = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetSectorDetails(i_sectorId),
					this);
			}

			return s;
		}

		public ISector GetSector(long i_sectorId)
		{
			return GetSectorMutable(i_sectorId);
		}

		public ISector GetSectorByTerritoryId(long i_territoryId)
		{
			return GetSectorMutableByTerritoryId(i_territoryId);
		}

		/// <summary>
		/// Returns the live sector for the id. On a miss it returns null when createIfNeeded is
		/// false; when it is true it returns the shared emptySector, reset to light details holding
		/// only this id, and asks the controller for sector data. Each miss overwrites that
		/// placeholder, so callers must not keep it across lookups.
		/// </summary>
		public Sector GetSectorMutable(long i_sectorId, bool createIfNeeded = true)
		{
			if (i_sectorId < 0)
			{
				return null;
			}

			Sector s = null;
			if (livingSectorsMutable.TryGetValue(i_sectorId, out s))
			{
				return s;
			}

			// The needed sector is not currently in the universe. Get light details 
			// for it, and this will allow proper interactions with the player.

			if (createIfNeeded)
			{
				// Ask for a new valid sector
				var dto = new Com.NordeVo.Calls.Dto.Sector();
				dto.sector_id = i_sectorId;
				emptySector.UpdateLightDetails(dto, false, factionsProvider);
				s = emptySector;
				DispatchEventToController("EVT_CTR_REQUEST_SECTOR_DATA");
			}

			return s;
		}

		public Sector GetSectorMutableByTerritoryId(long i_territoryId)
		{
			// Converts the territory tile id (odd-r) into the id of the enclosing sector (odd-q)
			// before the lookup.
			long sectorId = MapCoordConvert.OddQ.oddrToSectorOddq(new TileCoordQr(i_territoryId)).id;
			return GetSectorMutable(sectorId);
		}

		/// <summary>
		/// The territories whose centre lies in the sector, found ring by ring around its central
		/// territory; a sector is 39 territories across, so 39 rings cover it.
		/// </summary>
		public IEnumerator<ITerritory> GetSectorTerritories(long i_sectorId)
		{
			// Yields the central territory first, then walks hex rings of growing radius. Each
			// ring starts at the SOUTH_WEST offset of that radius and takes radius steps along
			// each of the six directions, so ring r visits 6r tiles. Only tiles whose enclosing
			// sector id matches are yielded.
			ITerritoriesProvider territories = Com.NordeVo.Core.Plugin.Instance.GetGameActor<IMapLogicProvider>();
			CoordCube center = new SectorCoordQr(i_sectorId).CentralTerritoryQr.cube;
			yield return territories.GetTerritory(MapCoordConvert.cubeToOddr(center).id);

			for (int radius = 1; radius <= MapCoordConvert.TERRITORY_TO_SECTOR; ++radius)
			{
				CoordCube c = MapCoordConvert.getNeighbourCubePointy(center, HexagonNeighbourPointy.SOUTH_WEST, radius);
				for (int side = 0; side < 6; ++side)
				{
					for (int step = 0; step < radius; ++step)
					{
						LightWeightQr tile = MapCoordConvert.cubeToOddr(c);
						if (MapCoordConvert.OddQ.oddrToSectorOddq(tile).id == i_sectorId)
						{
							yield return territories.GetTerritory(tile.id);
						}
						c = MapCoordConvert.getNeighbourCubePointy(c, (HexagonNeighbourPointy)side, 1);
					}
				}
			}
		}

		/// <summary>
		/// Enumerates the exposed dictionary directly; changing the pool during enumeration would
		/// invalidate the enumerator.
		/// </summary>
		public IEnumerator<ISector> AllLivingSectors
		{
			get { return livingSectorsExposed.Values.GetEnumerator(); }
		}

		public IEnumerator<ISector> MyFactionSectors
		{
			get { return myFactionSectorsExposed.Values.GetEnumerator(); }
		}

		/// <summary>
		/// Each call fires a history request unless one is pending, and returns the history held
		/// now; the refreshed list arrives later via EVT_DID_REFRESH_GLOBAL_FIGHT_HISTORY. Before
		/// the first non-empty result it returns null.
		/// </summary>
		public IEnumerator<ISectorFight> GetFightGlobalHistory()
		{
			refreshFightGlobalHistory();

			if (globalFightHistoryExposed == null)
			{
				return null;
			}
			return globalFightHistoryExposed.GetEnumerator();
		}

		public ISector SelectedSector
		{
			get { return selectedSector; }
		}

		/// <summary>
		/// Changes the selection and dispatches EVT_SECTOR_SELECTED_SECTOR_CHANGED. Any negative id
		/// means "no selection" and is normalised to -1. Selecting the id already selected does
		/// nothing. When the lookup returns the placeholder, the event is flagged IsLoading,
		/// because the real data has not arrived yet.
		/// </summary>
		public void SetSelectedSector(long i_selectedSectorId)
		{
			long prevSectorId = selectedSector == null ? -1 : selectedSector.SectorId;

			bool isLoading = false;

			if (i_selectedSectorId < 0)
			{
				i_selectedSectorId = -1;
			}

			if (i_selectedSectorId == prevSectorId)
			{
				return;
			}

			Sector s = GetSectorMutable(i_selectedSectorId);

			if (s == emptySector)
			{
				isLoading = true;
			}
			// GetSectorMutable already returns null for -1; the explicit null keeps the
			// deselection case independent of that rule.
			if (i_selectedSectorId == -1)
			{
				s = null;
			}

			// Flags are cleared on the old sector before being set on the new one, so at most one
			// sector carries IsSelected.
			previousSelectedSector = selectedSector;

			if (previousSelectedSector != null)
			{
				previousSelectedSector.IsSelected = false;
			}

			selectedSector = s;

			if (selectedSector != null)
			{
				selectedSector.IsSelected = true;
			}

			SectorEvent e = getEvent();
			e.Sector = selectedSector;
			e.SectorId = i_selectedSectorId;
			e.PreviousSector = previousSelectedSector;
			e.PreviousSectorId = prevSectorId;
			e.IsLoading = isLoading;

			DispatchEvent("EVT_SECTOR_SELECTED_SECTOR_CHANGED", e);
		}

		/// <summary>
		/// A fight is only requested when the sector has a non-null faction tag above it. Otherwise
		/// the failure is reported at once, and the faction's sectors and the last launched
		/// sector's details are refreshed.
		/// </summary>
		public void LaunchFightOnSector(long i_sectorId)
		{
			Sector s = GetSectorMutable(i_sectorId);

			string foTag = s.FactionAbove.FoSTag;

			if (foTag != null)
			{
				launchFightFactionTag = foTag;
				launchFightSectorId = i_sectorId;
				caiLaunchFightOnSector = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildLaunchFightOnSector(foTag, i_sectorId), this);
			}
			else
			{
				DispatchEvent("EVT_SECTOR_LAUNCH_FIGHT_FAILED");
				RefreshSectorsOfMyFaction();
				RequestFullDetailsForSector(launchFightSectorId, true);
			}
		}

		public bool HasUnseenFightInGlobalHistory
		{
			get { return hasUnseenFightInGlobalHistory; }
		}

		public bool HasFightToCollectInGlobalHistory
		{
			get { return hasFightToCollectInGlobalHistory; }
		}

		/// <summary>
		/// Marks the newest fight in the history as seen for the player's faction tag. It asks for
		/// a backup save only when the fight data says so, and dispatches a change event only when
		/// the unseen flag actually flips.
		/// </summary>
		public void SetHistorySeenGlobal()
		{
			if (factionsProvider == null)
			{
				return;
			}

			if (factionsProvider.MyFaction == null)
			{
				return;
			}
			string tag = factionsProvider.MyFaction.FactionTag;

			if (globalFightHistoryExposed != null && globalFightHistoryExposed.Count > 0)
			{
				// Index 0 is taken as the newest fight. An empty history list is skipped.
				var fight = globalFightHistoryExposed[0]; // latest fight in the history
				if (fight != null)
				{
					UserDataFactionFightsUpdateResult res = _userDataFactionFights.SetLastSeenFight(tag, getFightDto(fight), true);
					var hadUnseenFight = hasUnseenFightInGlobalHistory;
					hasUnseenFightInGlobalHistory = _userDataFactionFights.HasFightToSeeInGlobalHistory(tag);

					if (res == UserDataFactionFightsUpdateResult.SHOULD_SAVE_BACKUP)
					{
						DispatchEventToController(_evtSetUserBackupChanged);
					}
					if (hasUnseenFightInGlobalHistory != hadUnseenFight)
					{
						DispatchEvent("EVT_SECTOR_FIGHT_HISTORY_SEEN_CHANGED");
					}
				}
			}
		}

		/// <summary>
		/// Returns true only when a reward transaction was started. It needs a faction, a processed
		/// history whose id index contains the fight, and a fight not yet collected by the faction.
		/// The bookkeeping finishes in ondidCollectReward once the transaction completes.
		/// </summary>
		public bool CollectFightInGlobalHistory(long i_fightId)
		{
			if (factionsProvider == null)
			{
				return false;
			}

			if (factionsProvider.MyFaction == null)
			{
				return false;
			}

			if (!globalFightHistoryById.TryGetValue(i_fightId, out toCollectFight))
			{
				return false;
			}

			if (toCollectFight == null || toCollectFight.IsFightCollectedMyFaction)
			{
				toCollectFight = null;
				return false;
			}

			collectRewards(toCollectFight.MyReward);

			return true;
		}

		private void collectRewards(Transaction i_rewards)
		{
			// Do the transac <3
			transactionProvider.ExecuteTransactionAndGetRemainder(i_rewards, false, false, ondidCollectReward);
		}

		/// <summary>
		/// Callback of the reward transaction; it relies on toCollectFight still holding the fight
		/// chosen in CollectFightInGlobalHistory. It records the collection, refreshes the flag,
		/// and then releases the fight reference.
		/// </summary>
		private void ondidCollectReward()
		{
			if (factionsProvider == null)
			{
				return;
			}

			if (factionsProvider.MyFaction == null)
			{
				return;
			}

			string tag = factionsProvider.MyFaction.FactionTag;
			UserDataFactionFightsUpdateResult res = _userDataFactionFights.SetFightCollected(tag, getFightDto(toCollectFight));
			bool hadFightToCollect = hasFightToCollectInGlobalHistory;
			hasFightToCollectInGlobalHistory = _userDataFactionFights.HasFightToCollectInGlobalHistory(tag);
			if (res == UserDataFactionFightsUpdateResult.SHOULD_SAVE_BACKUP)
			{
				DispatchEventToController(_evtSetUserBackupChanged);
			}
			if (hasFightToCollectInGlobalHistory != hadFightToCollect)
			{
				DispatchEvent("EVT_SECTOR_FIGHT_HISTORY_COLLECTED_CHANGED");
			}

			toCollectFight = null;
			DispatchEvent("EVT_DID_COLLECT_FIGHT_ON_SECTOR");
		}

		public int MinTerritoryCountForLeaderboard
		{
			get
			{
				// -1 stands for "unknown" before the factions provider is set.
				if (factionsProvider == null)
				{
					return -1;
				}
				return factionsProvider.FactionMinTerritoriesToAccessLeaderboard;
			}
		}

		public bool IsMyFactionLeaderOnSector(long i_sectorId)
		{
			if (factionsProvider == null)
			{
				return false;
			}
			if (factionsProvider.MyFaction == null)
			{
				return false;
			}
			// For an id not in the pool this reads the flag of the shared placeholder sector.
			Sector s = GetSectorMutable(i_sectorId);
			return s.IsMyFactionLeaderOnSector;
		}

		#endregion

		#region ICallActionHandler implementation

		// Function are able to know if a call result belongs to them by checking the action_id in the result.
		private bool isResultFromGetSectors(CallActionOut result)
		{
			return caiGetSectorsOnMap != null && result.action_id == caiGetSectorsOnMap.action_id;
		}

		private bool isResultFromGetMySectors(CallActionOut result)
		{
			return caiGetMySectors != null && result.action_id == caiGetMySectors.action_id;
		}

		private bool isResultFromLaunchFight(CallActionOut result)
		{
			return caiLaunchFightOnSector != null && result.action_id == caiLaunchFightOnSector.action_id;
		}

		private bool isResultFromGetFullDetails(CallActionOut result)
		{
			return caiGetSectorDetails != null && result.action_id == caiGetSectorDetails.action_id;
		}

		private bool isResultFromGetFightHistory(CallActionOut result)
		{
			return caiGetGlobalFightHistory != null && result.action_id == caiGetGlobalFightHistory.action_id;
		}

		/// <summary>
		/// Returns the single shared ErrorEvent, filled with the given error, or null when there is
		/// no error; listeners must copy what they need before the next error overwrites it.
		/// </summary>
		private ErrorEvent getErrorEvent(CallError error = null)
		{
			if (error == null)
			{
				return null;
			}
			evtError.Error = error;
			return evtError;
		}

		/// <summary>
		/// Handles failures of any call routed to this handler, including results that processing
		/// rejected. For get-sectors and get-my-sectors it restarts a delayed retry coroutine. It
		/// clears the matching pending call, dispatches a type-specific failure event, and then
		/// EVT_ERROR, but only for calls this class issued.
		/// </summary>
		public void OnCallActionError(CallActionOut result)
		{
			if (_disposed)
			{
				return;
			}

			bool isFromThisFile = false;

			Debug.Log("SectorManager::OnCallActionError : " + result.action_type);

			// Unstacking before stacking makes sure the retry restarts with a full delay;
			// otherwise the null-id check in waitAndAskAgain would keep an older retry alive.
			unstackWaitAndAskAgain(result.action_type);
			waitAndAskAgain(result.action_type);

			if (SceneManager.Instance != null)
			{
				SceneManager.Instance.RemoveEventListener("EVT_COMM_ROOM_DID_GO_TO_CURRENT_SCENE", RefreshSectorsOfMyFaction);
			}

			if (isResultFromGetSectors(result))
			{
				caiGetSectorsOnMap = null;
				isFromThisFile = true;
				DispatchEvent("EVT_SECTOR_DID_REFRESH_SECTORS_ON_MAP");
			}
			else if (isResultFromGetMySectors(result))
			{
				caiGetMySectors = null;
				isFromThisFile = true;
			}
			else if (isResultFromLaunchFight(result))
			{
				caiLaunchFightOnSector = null;
				isFromThisFile = true;
				DispatchEvent("EVT_SECTOR_LAUNCH_FIGHT_FAILED", getErrorEvent(result?.error));

				// After a failed launch, the faction's sectors and that sector's full details are
				// reloaded so the UI shows the current state.
				RefreshSectorsOfMyFaction();
				RequestFullDetailsForSector(launchFightSectorId, true);

			}
			else if (isResultFromGetFullDetails(result))
			{
				caiGetSectorDetails = null;
				isFromThisFile = true;
				DispatchEvent("EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED", getErrorEvent(result?.error));
			}
			else if (isResultFromGetFightHistory(result))
			{
				caiGetGlobalFightHistory = null;
				isFromThisFile = true;
				DispatchEvent("EVT_REFRESH_GLOBAL_FIGHT_HISTORY_FAILED", getErrorEvent(result?.error));
			}

			CallError err = result?.error;

			// Forward the event.
			if (isFromThisFile)
			{
				DispatchEvent("EVT_ERROR", getErrorEvent(err));
				return;
			}
		}

		/// <summary>
		/// Matches the answer to a pending call by action_id, clears that slot so the same request
		/// can be sent again, and passes the payload to its process method. When that method
		/// returns false, the result is handled as an error, which also schedules the retry.
		/// </summary>
		public void OnCallActionResult(CallActionOut result)
		{
			if (_disposed)
			{
				return;
			}

			// Cancels the pending retry for this call type, because an answer has now arrived.
			unstackWaitAndAskAgain(result.action_type);

			var success = true;

			if (isResultFromGetSectors(result))
			{
				caiGetSectorsOnMap = null;
				success = processGetSectors(result.get_sectors);
			}
			else if (isResultFromGetMySectors(result))
			{
				caiGetMySectors = null;
				success = processGetMySectors(result.get_my_sectors);
			}
			else if (isResultFromLaunchFight(result))
			{
				caiLaunchFightOnSector = null;
				// getEvent resets and returns the same shared instance, so this assignment leaves
				// _event unchanged.
				_event = getEvent();
				_event.SectorId = launchFightSectorId;
				_event.Sector = GetSectorMutable(launchFightSectorId);
				_event.FactionTag = launchFightFactionTag;
				DispatchEvent("EVT_SECTOR_DID_LAUNCH_FIGHT", _event);

				RefreshSectorsOfMyFaction();
				RequestFullDetailsForSector(launchFightSectorId, true);
			}
			else if (isResultFromGetFullDetails(result))
			{
				caiGetSectorDetails = null;
				success = processGetSectorFullDetails(result.get_sector_details);
			}
			else if (isResultFromGetFightHistory(result))
			{
				caiGetGlobalFightHistory = null;
				success = processGetFightHistory(result.get_faction_fights_history);
			}
			else
			{
				Debug.Log("SectorManager::OnCallActionResult oups : " + result.action_type);
			}

			if (!success)
			{ // needed a mutex because both from-error and from-result events work nicely O_~
				OnCallActionError(result);
				return;
			}
		}

		#endregion

		#region network conversions

		/// <summary>
		/// An empty or missing list still counts as success and keeps the previous history.
		/// Otherwise the pooled fight objects are resized to the new count and updated slot by slot
		/// in server order.
		/// </summary>
		private bool processGetFightHistory(CAOGetFactionFightsHistory i_get_faction_fights_history)
		{
			if (i_get_faction_fights_history == null)
			{
				Debug.LogWarning("Warning : get fight history answer is null !");
				return false;
			}

			if (i_get_faction_fights_history.fights_history == null || i_get_faction_fights_history.fights_history.Count == 0)
			{
				Debug.LogWarning("Warning : get fight history answer is totaly empty !");
				DispatchEvent("EVT_DID_REFRESH_GLOBAL_FIGHT_HISTORY");
				return true;
			}

			if (globalFightHistoryMutable == null)
			{
				globalFightHistoryMutable = new List<SectorFight>();
			}
			if (globalFightHistoryExposed == null)
			{
				globalFightHistoryExposed = new List<ISectorFight>();
			}
			if (globalFightHistoryById == null)
			{
				globalFightHistoryById = new Dictionary<long, SectorFight>();
			}

			int prevSize = globalFightHistoryMutable.Count;
			int newSize = i_get_faction_fights_history.fights_history.Count;
			// Example: 5 held and 3 received gives shift 2, so the first two are returned to
			// SectorFightPool and removed. 3 held and 5 received gives shift -2, so two pooled
			// fights are appended. Both lists are changed together to keep the same order.
			int shift = prevSize - newSize;

			// The id index is rebuilt from scratch, so ids of fights that left the history
			// disappear from it.
			globalFightHistoryById.Clear();

			if (shift > 0)
			{
				List<SectorFight> toReleaseToPool = globalFightHistoryMutable.GetRange(0, shift);
				for (int i = 0; i < toReleaseToPool.Count; ++i)
				{
					SectorFightPool.ReleasePooledObject(toReleaseToPool[i]);
				}
				globalFightHistoryMutable.RemoveRange(0, shift);
				globalFightHistoryExposed.RemoveRange(0, shift);
			}
			else if (shift < 0)
			{
				for (int i = 0; i < Mathf.Abs(shift); ++i)
				{
					var s = SectorFightPool.GetPooledSectorFight();
					globalFightHistoryMutable.Add(s);
					globalFightHistoryExposed.Add(s);
				}
			}

			for (int i = 0; i < newSize; ++i)
			{
				// A fight dto without light data leaves the slot its old id, so it is not indexed.
				if (globalFightHistoryMutable[i].UpdateFromDto(i_get_faction_fights_history.fights_history[i], _userDataFactionFights,
					factionsProvider.MyFaction == null ? null : factionsProvider.MyFaction.FactionTag) != null)
					globalFightHistoryById.Add(globalFightHistoryMutable[i].FightId, globalFightHistoryMutable[i]);
			}

			DispatchEvent("EVT_DID_REFRESH_GLOBAL_FIGHT_HISTORY");

			return true;
		}

		/// <summary>
		/// Stores full details only for a sector already in the live pool, because passing false to
		/// GetSectorMutable means no placeholder is created. The sector then moves to the
		/// most-recent end of the cache list, and the list is trimmed to _MAX_FULL_DETAILED_CACHE
		/// entries.
		/// </summary>
		private bool processGetSectorFullDetails(CAOGetSectorDetails i_get_sector_details)
		{
			if (i_get_sector_details == null || i_get_sector_details.sector == null)
			{
				Debug.LogWarning("Warning : get sector details answer is totaly empty !");
				return false;
			}

			if (i_get_sector_details.sector.sector == null || i_get_sector_details.sector.sector.mid_data == null ||
			    i_get_sector_details.sector.sector.mid_data.light_data == null ||
			    i_get_sector_details.sector.sector.mid_data.light_data.sector_id < 0)
			{
				Debug.LogWarning("Warning : get sector details answer is invalid!");
				return false;
			}

			long id = i_get_sector_details.sector.sector.mid_data.light_data.sector_id;
			Sector s = GetSectorMutable(id, false);

			if (s == null)
			{
				return false;
			}

			s.UpdateFullDetails(i_get_sector_details.sector, true, factionsProvider, dates.SafeNowTimestampUTC);

			// Remove then Add moves an existing entry to the end of the list, so a refreshed
			// sector is not counted twice.
			_fullDetailedSectors.Remove(s);
			_fullDetailedSectors.Add(s);

			Sector lastEntry = null;
			// Example: 11 entries after adding. If this answer is for the sector last requested,
			// entry 0, the least recently used, is evicted. Otherwise the sector just updated is
			// evicted and its full data reset.
			if (_fullDetailedSectors.Count > _MAX_FULL_DETAILED_CACHE)
			{
				// _fullDetailedSectors contains sectors ordered from the less recently used to the last one.
				lastEntry = (id == lastRequestedSectorId) ? _fullDetailedSectors[0] : s;
				_fullDetailedSectors.Remove(lastEntry);
				lastEntry.ResetFullData();
			}

			// Already dispatched, no need to update
			if (lastEntry == s)
			{
				return false;
			}

			SectorEvent se = getEvent();
			se.Sector = s;
			se.SectorId = id;

			DispatchEvent("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", se);

			return true;
		}

		/// <summary>
		/// Updates the faction's fight bookkeeping from the answer, then rebuilds the my-faction
		/// maps: each listed sector is fetched from the pool or created, then updated with mid
		/// details. Finally it arms a timer that fires a refresh once the earliest attack time has
		/// passed.
		/// </summary>
		private bool processGetMySectors(CAOGetMySectors i_get_my_sectors)
		{
			if (i_get_my_sectors == null || i_get_my_sectors.sectors == null)
			{
				Debug.LogWarning("Warning : get my sectors answer is totaly empty !");
				return false;
			}

			// Without a current faction, the fight flags keep their previous values.
			if (factionsProvider != null && factionsProvider.MyFaction != null)
			{
				UserDataFactionFightsUpdateResult res = _userDataFactionFights.UpdateFights(factionsProvider.MyFaction.FactionTag, i_get_my_sectors);
				hasUnseenFightInGlobalHistory = _userDataFactionFights.HasFightToSeeInGlobalHistory(factionsProvider.MyFaction.FactionTag);
				hasFightToCollectInGlobalHistory = _userDataFactionFights.HasFightToCollectInGlobalHistory(factionsProvider.MyFaction.FactionTag);
				if (res == UserDataFactionFightsUpdateResult.SHOULD_SAVE_BACKUP)
				{
					DispatchEventToController(_evtSetUserBackupChanged);
				}
			}

			// On record le nb de secteurs, plus la zone de secteurs.
			int nbMyFactionSectors = i_get_my_sectors.sectors.Count;

			// Assuming the sectors are ordered right, we can do other faster loops. 
			// Hey, and by the way it might be faster to do the forward pass this way ?
			long sectorId_i = -1;
			Sector s = null;

			// Clean the pool.
			cleanPool();

			// Clear all the sectors to display.
			myFactionSectorsExposed.Clear();
			myFactionSectorsMutable.Clear();

			// We need to retrieve the next fight attack duration (the first sector id is the known one)
			long nextSectorFightEnd = -1;

			// Using normal loops instead of foreach and iterator increases performance, it seems...
			for (int i = 0; i < nbMyFactionSectors; ++i)
			{
				// Reads sector.light_data for each entry without a null check, so every element
				// must carry light data.
				sectorId_i = i_get_my_sectors.sectors[i].sector.light_data.sector_id;

				s = null;
				getSectorFromPool(sectorId_i, out s);

				// Always a valid pool, but still, you never know...
				addSectorToMyFactionSectors(sectorId_i, s);

				s.UpdateMidDetails(i_get_my_sectors.sectors[i], true, true, factionsProvider, _userDataFactionFights);

				// Keeps the smallest attack timestamp seen; -1 is the "none yet" start value.
				if (nextSectorFightEnd == -1 || nextSectorFightEnd > s.AttackDateTimestampUtc)
				{
					nextSectorFightEnd = s.AttackDateTimestampUtc;
				}
			}

			unstackFightTimeCoroutine();
			// This is the earliest attack timestamp minus now, so it is positive only while that
			// attack time is still ahead. When no sectors arrive, the timestamp stays -1.
			TimeSpan ts = DateUtils.DateUTCFromTimestamp(nextSectorFightEnd).Subtract(dates.SafeNowUTC);
			// stackFightTimeCoroutine only stacks when fightTimeId is null, and it was just
			// cleared by unstackFightTimeCoroutine.
			if (ts.TotalSeconds > 0)
			{
				// endNextFightCoroutine adds one second, so an attack 90 s ahead triggers a
				// my-faction refresh after about 91 s.
				stackFightTimeCoroutine((float) ts.TotalSeconds);
			}

			DispatchEvent("EVT_SECTOR_DID_REFRESH_SECTORS_OF_MY_FACTION");

			return true;
		}

		/// <summary>
		/// An empty answer counts as failure, which triggers a retry. Sectors outside the screen
		/// bounds are skipped; the remaining ones are taken from the pool or created, then reset
		/// and refilled with light data.
		/// </summary>
		private bool processGetSectors(CAOGetSectors i_get_sectors)
		{
			if (i_get_sectors == null || i_get_sectors.sectors == null || i_get_sectors.sectors.Count == 0)
			{
				Debug.LogWarning("Warning : get sectors answer is totaly empty !");
				return false;
			}

			// On record le nb de secteurs, plus la zone de secteurs.
			int nbSectorsOnMap = i_get_sectors.sectors.Count;

			// Assuming the sectors are ordered right, we can do other faster loops. 
			// Hey, and by the way it might be faster to do the forward pass this way ?
			long sectorId_i = -1;
			// One coordinate object is reused for every bounds check by overwriting its id inside
			// the loop.
			SectorCoordQr cQr = new SectorCoordQr(sectorId_i);

			// Bounds are refreshed before cleanPool and the per-sector checks, so both use the
			// current view.
			Map.Instance.getLayer<MapLayerSectors>().RefreshBounds();

			// Clean the pool.
			cleanPool();

			for (int i = 0; i < nbSectorsOnMap; ++i)
			{
				sectorId_i = i_get_sectors.sectors[i].sector_id;

				cQr.id = sectorId_i;
				// NO STACK OVERFLOW !!!!
				if (isOutOfBounds(cQr))
				{
					continue;
				}

				Sector s = null;
				getSectorFromPool(sectorId_i, out s);

				s.ResetLightData();
				s.UpdateLightDetails(i_get_sectors.sectors[i], true, factionsProvider);
			}

			DispatchEvent("EVT_SECTOR_DID_REFRESH_SECTORS_ON_MAP");

			return true;
		}

		#endregion

		//////////////////////////////////////////////////
		// Private implementation
		//////////////////////////////////////////////////

		#region UI polishing

		/// <summary>
		/// Gets the event. This method is here to avoid GC hit.
		/// </summary>
		/// <returns>The event.</returns>
		private SectorEvent getEvent()
		{
			// Resets every field of the shared event to its default before reuse, so no value from
			// an earlier dispatch leaks into the next one. ZoomLevel defaults to 17.
			_event.SectorId = -1;
			_event.Sector = null;
			_event.PreviousSectorId = -1;
			_event.PreviousSector = null;

			_event.ZoomLevel = 17f;
			_event.IsLoading = false;
			_event.Force = false;
			_event.FactionTag = null;
			return _event;
		}

		#endregion

		#region private pool and datas management

		/// <summary>
		/// Caches the sector layer on first use; this requires Map.Instance to have that layer.
		/// </summary>
		private bool isOutOfBounds(ISectorCoordQr i_coord)
		{
			if (sectorLayer == null)
			{
				sectorLayer = Map.Instance.getLayer<MapLayerSectors>();
			}

			return !sectorLayer.SectorIsOnScreen(i_coord);
		}

		/// <summary>
		/// Keeps the two living-sector maps in step; an id already present is left untouched, and a
		/// null sector is ignored.
		/// </summary>
		private void addSectorToPool(long i_sectorId, Sector i_sector)
		{
			if (i_sector == null)
			{
				return;
			}

			if (!livingSectorsMutable.ContainsKey(i_sectorId))
			{
				livingSectorsMutable.Add(i_sectorId, i_sector);
				livingSectorsExposed.Add(i_sectorId, i_sector);
			}
		}

		private void addSectorToMyFactionSectors(long i_sectorId, Sector i_sector)
		{
			if (!myFactionSectorsExposed.ContainsKey(i_sectorId))
			{
				myFactionSectorsExposed.Add(i_sectorId, i_sector);
				myFactionSectorsMutable.Add(i_sectorId, i_sector);
			}
		}

		/// <summary>
		/// Returns the live sector for the id. On a miss it reuses a parked sector from the
		/// sleeping queue, or allocates a new one, and registers it under the id. io_sector is
		/// therefore never null when this returns.
		/// </summary>
		private void getSectorFromPool(long i_sectorId, out Sector io_sector)
		{
			bool success = livingSectorsMutable.TryGetValue(i_sectorId, out io_sector);

			if (!success)
			{
				// On ne les a pas, on les crée à la volée ; attention à ne pas les collecter.
				// Si déjà un en pool, on le réutilise ^).
				if (hasSleepingSector)
				{
					io_sector = sleepingSectors.Dequeue();
				}
				else
				{
					io_sector = new Sector(_frontDispatcher, _evtSetUserBackupChanged, transactionProvider);
				}
				addSectorToPool(i_sectorId, io_sector);
			}
		}

		/// <summary>
		/// Parks live sectors that are off screen and not owned by the faction. Each one is reset,
		/// dropped from the full-details cache, and queued for reuse. The candidates are gathered
		/// first and removed afterwards, because a dictionary cannot be changed while it is being
		/// enumerated.
		/// </summary>
		private void cleanPool()
		{
			// Remove old useless sectors (out of the map and not owned by my faction).
			List<Sector> toRemove = new List<Sector>();
			List<long> toRemoveIds = new List<long>();
			foreach (KeyValuePair<long, Sector> pair in livingSectorsMutable)
			{
				if (isOutOfBounds(pair.Value.SectorCoord) &&
				    !myFactionSectorsMutable.ContainsKey(pair.Key))
				{
					toRemove.Add(pair.Value);
					toRemoveIds.Add(pair.Key);
				}
			}

			int size = toRemove.Count;
			for (int i = 0; i < size; ++i)
			{
				toRemove[i].Reset();
				_fullDetailedSectors.Remove(toRemove[i]);
				sleepingSectors.Enqueue(toRemove[i]);
				livingSectorsMutable.Remove(toRemoveIds[i]);
				livingSectorsExposed.Remove(toRemoveIds[i]);
			}
		}

		#endregion

		#region timers/coroutines/etc

		/// Launched at the end of validity duration.
		private void onSectorsOnMapValidityEnded()
		{
			// Only asks the controller for new map data; whether RefreshSectorsOnMap runs again is
			// up to the listener.
			DispatchEventToController("EVT_CTR_REQUEST_MAP_DATA");
		}

		private void onMySectorsValidityEnded()
		{
			if (_disposed)
			{
				return;
			}

			RefreshSectorsOfMyFaction();
		}

		/// <summary>
		/// Clears the fight timer id before refreshing, so the refresh's own result can stack a new
		/// timer.
		/// </summary>
		private void onFightTimeDidEnd()
		{
			if (_disposed)
			{
				return;
			}

			unstackFightTimeCoroutine();
			RefreshSectorsOfMyFaction();
		}

		private void initCountdownSectorsOnMap()
		{
			// A countdown that is already over when created fires the handler at once instead of
			// subscribing to EVENT_ENDED.
			soMValidityCountdown = countdownProvider.GetCountdown(dates.SafeNowUTC, soMvalidityDurationSecs, false);

			if (soMValidityCountdown.IsEnded())
			{
				// Dispatch previous duration data
				onSectorsOnMapValidityEnded();
			}
			else
			{
				soMValidityCountdown.AddEventListener("EVENT_ENDED", onSectorsOnMapValidityEnded);
			}
		}

		private void initCountdownMySectors()
		{
			mySectorsValidityCountdown = countdownProvider.GetCountdown(dates.SafeNowUTC, mySectorsValidityDurationSecs, false);

			if (mySectorsValidityCountdown.IsEnded())
			{
				// Dispatch previous duration data
				onMySectorsValidityEnded();
			}
			else
			{
				mySectorsValidityCountdown.AddEventListener("EVENT_ENDED", onMySectorsValidityEnded);
			}
		}

		/// <summary>
		/// Removes listeners before disposing, so an ended countdown can no longer call back into
		/// this object.
		/// </summary>
		private void removeCountdownSectorsOnMap()
		{
			if (soMValidityCountdown == null)
			{
				return;
			}

			soMValidityCountdown.RemoveAllListeners();
			soMValidityCountdown.Dispose();
			soMValidityCountdown = null;
		}

		private void removeCountdownMySectors()
		{
			if (mySectorsValidityCountdown == null)
			{
				return;
			}

			mySectorsValidityCountdown.RemoveAllListeners();
			mySectorsValidityCountdown.Dispose();
			mySectorsValidityCountdown = null;
		}

		private bool hasEmptySectorWithinRadius(SectorCoordQr i_centerQr, int i_radius)
		{
			for (int i = 0; i < i_radius; ++i)
			{
				if (hasEmptySectorInRing(i_centerQr, i))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Walks the sector ring of the given radius with the flat-top neighbour rule: start at the
		/// SOUTH_WEST offset, then take radius steps in each of six directions. It stops at the
		/// first sector id missing from the pool.
		/// </summary>
		private bool hasEmptySectorInRing(SectorCoordQr i_centerQr, int i_radius)
		{
			CoordCube c = i_centerQr.cube;
			c = MapCoordConvert.getNeighbourCubeFlat(c, HexagonNeighbourFlat.SOUTH_WEST, i_radius);

			for (int i = 0; i < 6; ++i)
			{
				for (int j = 0; j < i_radius; ++j)
				{
					LightWeightQr t = MapCoordConvert.OddQ.cubeToOddq(c);
					if (!livingSectorsExposed.ContainsKey(t.id))
					{
						return true;
					}
					c = MapCoordConvert.getNeighbourCubeFlat(c, (HexagonNeighbourFlat) i, 1);
				}
			}

			return false;
		}

		/// <summary>
		/// Only get-sectors and get-my-sectors failures are retried; other call types just clear
		/// their pending slot. An existing retry id blocks a second coroutine.
		/// </summary>
		private void waitAndAskAgain(ActionType i_actionType)
		{
			if (i_actionType == ActionType.TYPE_ACTION_GET_SECTORS)
			{
				if (soM_waitAndAskAgainId == null)
				{
					soM_waitAndAskAgainId = coroutiner.StackCoroutine(soM_waitAndAskCoroutine(), CoroutineChannel.DEFAULT);
				}
			}
			else if (i_actionType == ActionType.TYPE_ACTION_GET_MY_SECTORS)
			{
				if (mySectors_waitAndAskAgainId == null)
				{
					mySectors_waitAndAskAgainId = coroutiner.StackCoroutine(mySectors_waitAndAskCoroutine(), CoroutineChannel.DEFAULT);
				}
			}

		}

		private void stackFightTimeCoroutine(float i_nbSecs)
		{
			if (fightTimeId == null)
			{
				fightTimeId = coroutiner.StackCoroutine(endNextFightCoroutine(i_nbSecs), CoroutineChannel.DEFAULT);
			}
		}

		private IEnumerator soM_waitAndAskCoroutine()
		{
			// Waits soMErrorRate seconds, then sets askingFromError so the next
			// RefreshSectorsOnMap sends a request even if its countdown is still running.
			yield return new WaitForSeconds(soMErrorRate);
			askingFromError = true;
			onSectorsOnMapValidityEnded();
		}

		private IEnumerator mySectors_waitAndAskCoroutine()
		{
			yield return new WaitForSeconds(mySectorsErrorRate);
			onMySectorsValidityEnded();
		}

		private IEnumerator endNextFightCoroutine(float i_nbSecs)
		{
			yield return new WaitForSeconds(i_nbSecs + 1);
			onFightTimeDidEnd();
		}

		/// <summary>
		/// Cancels the retry coroutine for the call type. For get-sectors it also clears
		/// askingFromError, so a successful answer ends the forced refresh.
		/// </summary>
		private void unstackWaitAndAskAgain(ActionType i_actionType)
		{
			if (i_actionType == ActionType.TYPE_ACTION_GET_SECTORS)
			{
				askingFromError = false;
				if (soM_waitAndAskAgainId != null)
				{
					coroutiner.UnstackCoroutine(soM_waitAndAskAgainId);
					soM_waitAndAskAgainId = null;
				}
			}
			else if (i_actionType == ActionType.TYPE_ACTION_GET_MY_SECTORS)
			{
				if (mySectors_waitAndAskAgainId != null)
				{
					coroutiner.UnstackCoroutine(mySectors_waitAndAskAgainId);
					mySectors_waitAndAskAgainId = null;
				}
			}
		}

		private void unstackFightTimeCoroutine()
		{
			if (fightTimeId != null)
			{
				coroutiner.UnstackCoroutine(fightTimeId);
				fightTimeId = null;
			}
		}

		#endregion

		#region political events handling

		/// <summary>
		/// Re-evaluates whether get_my_sectors should be called and refreshes. For any status other
		/// than in-faction, it resets the mid data of the cached faction sectors, empties both maps
		/// and tells listeners the faction list changed.
		/// </summary>
		private void onUserInFactionStatusChanged()
		{
			if (_disposed)
			{
				return;
			}

			if(factionsProvider == null)
			{
				return;
			}

			needCallGetMySectors = factionsProvider.UserInFactionStatus == UserInFactionStatus.IN_FACTION;

			// NOT UPDATING MY DATASs BEFORE SENDING COOL SECTORS?!
			RefreshSectorsOfMyFaction();

			if (factionsProvider.UserInFactionStatus == UserInFactionStatus.NOT_IN_FACTION
				|| factionsProvider.UserInFactionStatus == UserInFactionStatus.NO_FACTION_VEHICLE
				|| factionsProvider.UserInFactionStatus == UserInFactionStatus.UNKNOWN)
			{
				if(myFactionSectorsExposed != null) 
				{
					myFactionSectorsExposed.Clear();
				}

				if(myFactionSectorsMutable != null)
				{
					foreach(KeyValuePair<long, Sector> pair in myFactionSectorsMutable) {
						pair.Value.ResetMidData();
					}
					myFactionSectorsMutable.Clear();
				}

				DispatchEvent("EVT_SECTOR_DID_REFRESH_SECTORS_OF_MY_FACTION");
			}
		}

		#endregion

		#region faction fights handling

		/// <summary>
		/// Copies the fight's identifying fields and troop-currency reward into the shared DTO;
		/// every call overwrites the previous contents.
		/// </summary>
		private FactionFightLight getFightDto(ISectorFight i_fight)
		{
			if (i_fight == null)
			{
				return null;
			}

			if (fightDto == null)
			{
				fightDto = new FactionFightLight();
			}

			fightDto.sector_id = i_fight.SectorId;
			fightDto.fight_timestamp_ms = i_fight.FightTimestampUtc;
			fightDto.my_tc_reward = i_fight.MyReward.GetItemValue(CurrencyType.TROOP_CURRENCY);
			fightDto.fight_uuid = i_fight.FightId;

			return fightDto;
		}

		private void refreshFightGlobalHistory()
		{
			// At most one history request is pending at a time; repeated calls while waiting do
			// nothing.
			if (caiGetGlobalFightHistory != null)
			{
				return;
			}
			caiGetGlobalFightHistory = callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetFactionFightsHistory(), this);
		}

		#endregion

		#region dispose

		/// <summary>
		/// Clears all pools first, then cancels every coroutine and drops provider references. It
		/// unsubscribes from the providers' events before base disposal, so callbacks that arrive
		/// late see _disposed and return.
		/// </summary>
		public override void Dispose()
		{
			clearRAM();

			unstackFightTimeCoroutine();
			unstackWaitAndAskAgain(ActionType.TYPE_ACTION_GET_SECTORS);
			unstackWaitAndAskAgain(ActionType.TYPE_ACTION_GET_MY_SECTORS);

			callsMaker = null;
			caiGetSectorsOnMap = null;
			coroutiner = null;
			countdownProvider = null;
			dates = null;

			if (factionsProvider != null)
			{
				factionsProvider.RemoveEventListener("EVT_FACTION_USER_IN_FACTION_STATUS_CHANGED", onUserInFactionStatusChanged);
				factionsProvider = null;
			}

			if (_backupProvider != null)
			{
				_backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
				_backupProvider = null;
			}
			if (_mLocalizer != null)
			{
				_mLocalizer.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
				_mLocalizer = null;
			}

			base.Dispose();
		}

		#endregion

	}
}
