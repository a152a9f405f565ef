using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using Troops;

namespace Boss
{
	/// <summary>
	/// Handler of a boss escape flow.
	/// </summary>
	public class CmdBossEscape : BasicController
	{
		private MapLogicManager mapLogic;
		private IZombieBossManager bossManager;

		private long bossTerritoryId;

		private IEventDispatcher _frontDispatcher;

		private Launch.LaunchEvent _evtLaunchFlow = new Launch.LaunchEvent(Launch.LaunchStep.OPEN_VIEW);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="i_mapLogic">Map logic manager.</param>
		/// <param name="i_bossManager">Boss manager.</param>
		/// <param name="frontDispatcher">The front end event dispatcher (MVC). Used to open the boss board.</param> 
		public CmdBossEscape(MapLogicManager i_mapLogic, IZombieBossManager i_bossManager, IEventDispatcher frontDispatcher)
		{
			mapLogic = i_mapLogic;
			bossManager = i_bossManager;
			_frontDispatcher = frontDispatcher;
		}

		// @see BasicController.HandleEvent()
		public override void HandleEvent(string eventType, IEventData data)
		{
			// Boss has escaped.
			if (eventType == "EVT_ENEMY_CTRL_BOSS_ESCAPE_BEGAN")
			{
				EnemyEvent evt = data as EnemyEvent;
				if (evt == null) return;
				// Keeps the territory id so the later destruction event knows which zone to centre
				// on and reset.
				bossTerritoryId = evt.EnemyTerritoryId;
			}
			// Boss has escaped and arrived on base territory.
			else if (eventType == "EVT_ENEMY_CTRL_BOSS_ESCAPE_ENDED")
			{
				EnemyEvent evt = data as EnemyEvent;
				if (evt == null) return;
				bossTerritoryId = evt.EnemyTerritoryId;

				// Open the boss board.
				_frontDispatcher.DispatchEvent("EVT_CTRL_START_LAUNCH_FLOW", _evtLaunchFlow);
			}
			// Apply boss territory destruction.
			else if(eventType == "EVT_ENEMY_CTRL_BOSS_DESTRUCTION_APPLY")
			{
				// Uses the id stored by the last escape event. If no escape event has come
				// through, it still holds the field's default value.
				MapController.Instance.CenterOnTerritory(bossTerritoryId, false);

				// Destroy buildings on boss territory and make the zone white.
				Territory territory = mapLogic.GetTerritoryMutable (bossTerritoryId, false);
				if (territory != null)
				{
					// A missing territory skips the reset, but runaway mode is still stopped
					// below.
					mapLogic.ResetBossZone (territory);
				}

				bossManager.StopRunawayMode ();
			}
		}

		public override void Dispose ()
		{
			mapLogic = null;
			base.Dispose ();
		}
	}
}
