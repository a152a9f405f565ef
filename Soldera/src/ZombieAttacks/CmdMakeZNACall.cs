/*
 * Controller that, on any event it handles, makes the ZombieNightManager it was given force a
 * reload of attacks; Dispose drops that reference.
 */
using UnityEngine;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;

namespace ZombieAttacks
{
	public class CmdMakeZNACall : BasicController
	{
		private ZombieNightManager manager;

		public CmdMakeZNACall(ZombieNightManager i_manager)
		{
			manager = i_manager;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			manager.ForceLoadAttacks();
		}

		public override void Dispose ()
		{
			manager = null;
			base.Dispose();
		}
	}
}
