/*
 * Tracks zombie-boss state: which boss indices the user has defeated, which boss and territory are
 * current, and a timed runaway mode. InitGameActor stores the collaborators and listens to the
 * user backup provider. It copies the defeated indices from the backup whenever the backup changes
 * or first becomes ready, and only after that first copy marks itself ready for game init.
 * SetInRunawayMode starts a five-second countdown that sends began and ended events about the
 * current boss territory; if the comm room is open or missing, the ended events are sent at once
 * instead. A console command reads or resets the current boss's end timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Soldera.Console;
using Soldera.CommRoom;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Core.Event;
using SOLDERA.Timer;
using SOLDERA.Map;
using Users;
using Troops;

namespace Boss
{
	public class ZombieBossManager : BasicModel, IDisposable, IZombieBossManager
	{
		private string evtSetUserBackupChanged;
		private ICountdownProvider countdownProvider;
		private IUserBackupProvider backupProvider;
		private ITroopLogicManager troopLogicManager;
		private IMapLogicProvider mapLogic;
		private IDateProvider dates;

		private EnemyEvent evt = new EnemyEvent();

		private bool isInRunawayMode;
		/// <summary>
		/// Duration in seconds, passed to AddSeconds when the runaway countdown is created.
		/// </summary>
		private float RUNAWAY_MODE_DURATION = 5;
		private Countdown runawayModeCountdown;

		private IZombieBossData currentBossData = null;
		/// <summary>
		/// -1 means no territory has been set; CurrentBoss then depends on what
		/// mapLogic.GetTerritory returns for -1.
		/// </summary>
		private long currentBossTerritoryId = -1;

		public void InitGameActor (ICountdownProvider i_countdownProvider, IDateProvider i_dates,
			IUserBackupProvider i_backupProvider, ITroopLogicManager i_troopLogicManager, IMapLogicProvider i_mapLogic,
			string setUserBackupChangedEvent)
		{
			// Repeated calls are ignored once initialised, so the backup listeners are not added
			// twice.
			if (_isInit) { return; }

			evtSetUserBackupChanged = setUserBackupChangedEvent;

			countdownProvider = i_countdownProvider;
			troopLogicManager = i_troopLogicManager;
			dates = i_dates;
			mapLogic = i_mapLogic;

			backupProvider = i_backupProvider;
			backupProvider.AddEventListener ("EVT_CHANGE", onBackupChanged);
			backupProvider.AddEventListener ("EVT_READY_FOR_GAME_INIT", checkReady);

			registerConsoleCommands ();
			// Called directly as well as from the event, so a provider that is already ready is
			// handled without waiting for EVT_READY_FOR_GAME_INIT.
			checkReady ();

			InitGameActor ();
		}

		public bool IsInRunwayMode
		{
			get { return isInRunawayMode; }
		}

		public void SetInRunawayMode ()
		{
			// Needs a current boss from SetCurrentBossIndex. The flag stays true after the ended
			// events fire, until StopRunawayMode clears it, so repeated calls in between do
			// nothing.
			if (isInRunawayMode) { return; }
			if (currentBossData == null) { return; }

			dispatchStartRunawayMode ();
		}

		public void StopRunawayMode ()
		{
			if (!isInRunawayMode) { return; }
			// Only the flag is cleared here; the ended events and countdown cleanup come from
			// dispatchEndRunawayMode.
			isInRunawayMode = false;
		}

		public void AddDefeatedBossIndex (int index)
		{
			// Accepts indices 0 to 9; duplicates are skipped, so the change event fires only when
			// the list actually grows.
			if (index < 0 || index > 9) { return; }

			if (!defeatedBossIndices.Contains (index))
			{
				defeatedBossIndices.Add (index);
				DispatchEventToController (evtSetUserBackupChanged);
			}
		}

		public void SetCurrentBossIndex (int index)
		{
			// -1 clears the current boss; any other index is looked up through troopLogicManager.
			if (index == -1)
			{
				currentBossData = null;
				return;
			}

			currentBossData = troopLogicManager.GetBoss (index);
		}

		public IZombieBossData CurrentBossData
		{
			get { return currentBossData; }
		}

		private List<int> defeatedBossIndices = new List<int> ();
		/// <summary>
		/// Enumerates the live list, which build clears and refills on every backup change.
		/// </summary>
		public IEnumerator<int> DefeatedBossIndices
		{
			get { return defeatedBossIndices.GetEnumerator (); }
		}

		public long CurrentBossTerritoryId
		{
			get { return currentBossTerritoryId; }
			set { currentBossTerritoryId = value; }
		}

		public IEnemy CurrentBoss
		{
			get
			{
				// Resolved on each read from currentBossTerritoryId; the territory's enemy is
				// returned only when it is a zombie boss.
				ITerritory territory = mapLogic.GetTerritory (currentBossTerritoryId);

				if (territory != null && territory.Enemy != null && territory.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS)
				{
					return territory.Enemy;
				}
				return null;
			}
		}

		private void onBackupChanged ()
		{
			build();
		}

		private void build ()
		{
			// Rebuilt from scratch so that indices dropped from the backup disappear here too; a
			// null backup list leaves this list empty.
			defeatedBossIndices.Clear ();

			if (backupProvider.UserBackup.DefeatedBossIndices != null)
			{
				defeatedBossIndices.AddRange(backupProvider.UserBackup.DefeatedBossIndices);
			}
		}

		private void checkReady ()
		{
			if (!backupProvider.IsReady) { return; }

			// Removing the listener means the ready path runs once.
			backupProvider.RemoveEventListener ("EVT_READY_FOR_GAME_INIT", checkReady);

			build();

			_setReadyForGameInit ();
		}

		private void dispatchStartRunawayMode ()
		{
			if (isInRunawayMode) { return; }
			// A live countdown means a runaway is already timing out.
			if (runawayModeCountdown != null) { return; }

			evt.EnemyTerritoryId = currentBossTerritoryId;
			isInRunawayMode = true;

			// With no comm room instance, or while the player is inside it, no countdown starts
			// and the ended events fire immediately.
			if (CommRoom.instance != null && !CommRoom.instance.inCommRoom)
			{
				DispatchEvent ("EVT_ZOMBIE_WARNING_MODE_BEGAN");

				DispatchEventToController ("EVT_ENEMY_CTRL_BOSS_ESCAPE_BEGAN", evt);

				// Start and end are both taken from SafeNowUTC, so the countdown spans
				// RUNAWAY_MODE_DURATION seconds.
				runawayModeCountdown = countdownProvider.GetCountdown(dates.SafeNowUTC, dates.SafeNowUTC.AddSeconds(RUNAWAY_MODE_DURATION), false);
				runawayModeCountdown.AddEventListener("EVENT_ENDED", dispatchEndRunawayMode);
			}
			else
			{
				dispatchEndRunawayMode();
			}
		}

		private void dispatchEndRunawayMode ()
		{
			// The countdown is cleared first so that a later start can create a new one.
			removeCountdown(ref runawayModeCountdown);

			// If StopRunawayMode ran before the countdown ended, the flag is already false and no
			// ended events are sent.
			if (!isInRunawayMode) { return; }

			evt.EnemyTerritoryId = currentBossTerritoryId;
			DispatchEvent ("EVT_ZOMBIE_WARNING_MODE_ENDED");

			DispatchEventToController ("EVT_ENEMY_CTRL_BOSS_ESCAPE_ENDED", evt);
		}

		private void removeCountdown (ref Countdown coutndown)
		{
			if (coutndown == null) { return; }

			coutndown.RemoveAllListeners ();
			coutndown.Dispose ();
			// The ref parameter lets this null the caller's field, here runawayModeCountdown.
			coutndown = null;
		}

		private void registerConsoleCommands ()
		{
			SolderaConsole.registerConsoleCommand (new BossTimeCommand (this));
		}

		private class BossTimeCommand : SolderaConsoleCommand
		{
			private ZombieBossManager manager;
			
			public BossTimeCommand (ZombieBossManager i_manager) : base("bosstime", "Use this command to  change the current bosse's end time : 'bosstime t' sets the timer at t secs from now.")
			{
				manager = i_manager;
			}

			public override void command (string[] args)
			{
				// Needs both a selected boss index and a zombie boss on the current territory.
				if (manager.currentBossData == null || manager.CurrentBoss == null)
				{
					SolderaConsole.write ("No boss on the map at the moment...");
					return;
				}
	
				if (args.Length == 0)
				{
					SolderaConsole.write ("Boss time is currently : " + (manager.CurrentBoss.EnemyEndTimestampUtc - manager.dates.SafeNowTimestampUTC) + " secs");
				}
				else
				{
					int time;

					// The argument is seconds from now, multiplied by 1000 before it is added to
					// SafeNowTimestampUTC; for example, "bosstime 30" gives now + 30000.
					if (Int32.TryParse (args [0], out time))
					{
						((Enemy)manager.CurrentBoss).StartTimer (manager.dates.SafeNowTimestampUTC + time * 1000);
					}
					else
					{
						SolderaConsole.writeError ("Nicolas cage could not read this value.");
					}
				}
			}
		}

		public override void Dispose ()
		{
			evtSetUserBackupChanged = null;
			countdownProvider = null;
			if (backupProvider != null)
			{
				backupProvider.RemoveEventListener ("EVT_CHANGE", onBackupChanged);
				backupProvider.RemoveEventListener ("EVT_READY_FOR_GAME_INIT", checkReady);
			}
			backupProvider = null;
			troopLogicManager = null;
			mapLogic = null;
			dates = null;
			evt = null;

			// currentBossData is disposed here, not just released.
			if (currentBossData != null) { currentBossData.Dispose(); currentBossData = null; }

			isInRunawayMode = false;

			defeatedBossIndices.Clear ();

			base.Dispose ();
		}
	}
}
