/*
 * Handles the set-intro-hints event with no action; the IIntroHints passed in is not stored.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;

namespace Intro
{
	public class CmdSetDataToIntroHints : BasicController
	{
		public CmdSetDataToIntroHints (IIntroHints introHints)
		{
		}
		public override void HandleEvent (string eventType, IEventData data)
		{
		}
		public override void Dispose ()
		{
			base.Dispose ();
		}
	}
}
