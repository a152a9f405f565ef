/*
 * Turns a UserLevelEvent into an XP gain on the level manager, ignoring null data and other event
 * types.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;

namespace Users
{
	public class CmdAddLevelXp: BasicController
	{
		/**
		 * Private
		 */
		private IUserLevelManager _userLevelManager;

		/**
		 * Public
		 */
		public CmdAddLevelXp(IUserLevelManager userLevelManager)
		{
			_userLevelManager = userLevelManager;
		}

		public override void HandleEvent (string eventType, IEventData data)
		{
			if (data == null) return;

			if (!(data is UserLevelEvent)) return;

			var evt = (UserLevelEvent)data;

			var addedXp = evt.AddedXp;

			// Zero or negative amounts are dropped; positive ones go to the level manager with no
			// dispatch delay.
			if (addedXp <= 0) return;

			// add xp to level
			_userLevelManager.AddLevelXp (addedXp, 0);
		}

		public override void Dispose ()
		{
			_userLevelManager = null;

			base.Dispose ();
		}
	}
}
