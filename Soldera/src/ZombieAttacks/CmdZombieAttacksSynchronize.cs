/*
 * Async command that succeeds at once when the ZombieAttackManager already reports reaching the
 * server. Otherwise it listens for the manager's ERROR or COMPLETE event, triggers
 * ForceLoadAttacks and reports that outcome. The manager is looked up from the plugin on each
 * access rather than stored.
 */
using Com.NordeVo.Core;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Error;

namespace ZombieAttacks
{
	public class CmdZombieAttacksSynchronize : BasicCommandAsync
	{
		private Plugin _plugin;

		public CmdZombieAttacksSynchronize(Plugin plugin) : base(3, 2)
		{
			_plugin = plugin;
		}

		protected override void	_process(string eventType, IEventData data)
		{
			// If we already have the data, do nothing
			if (_mZombieAttacks.HasSucceededReachingServer)
			{
				_setProcessSuccess();
				return;
			}

			// Register for success or error
			_mZombieAttacks.AddEventListener(BasicEventTypes.ERROR, onZombieAttackSyncResult);
			// Listeners are added before ForceLoadAttacks so a result dispatched during that call
			// is not missed.
			_mZombieAttacks.AddEventListener(BasicEventTypes.COMPLETE, onZombieAttackSyncResult);

			// Start sync
			_mZombieAttacks.ForceLoadAttacks();
		}

		private void	onZombieAttackSyncResult(string eventType, IEventData data)
		{
			// Remove listener for next search
			_mZombieAttacks.RemoveEventListener(BasicEventTypes.ERROR, onZombieAttackSyncResult);
			// Both listeners are removed whichever event arrives, so a later load does not finish
			// this command a second time.
			_mZombieAttacks.RemoveEventListener(BasicEventTypes.COMPLETE, onZombieAttackSyncResult);

			// If error, propagate
			if (eventType == BasicEventTypes.ERROR)
			{
				// A payload that is not an ErrorEvent fails the command with a null error.
				_setProcessFailure(data != null && data is ErrorEvent ? ((ErrorEvent)data).Error : null);
				return;
			}

			// Otherwise, everything is ok
			_setProcessSuccess(data);
		}

		#region Dispose

		public override void Dispose()
		{
			if (_mZombieAttacks != null)
			{
				_mZombieAttacks.RemoveEventListener(BasicEventTypes.ERROR, onZombieAttackSyncResult);
				_mZombieAttacks.RemoveEventListener(BasicEventTypes.COMPLETE, onZombieAttackSyncResult);
			}

			base.Dispose();
		}

		#endregion

		#region Utils

		private ZombieAttackManager _mZombieAttacks
		{
			get
			{
				return _plugin.GetGameActor<ZombieAttackManager>();
			}
		}

		#endregion
	}
}
