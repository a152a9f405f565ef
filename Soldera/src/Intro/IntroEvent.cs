/*
 * Event payload for intro hints with its event names; both int flags start at -1 until a sender
 * assigns them.
 */
using Com.NordeVo.Core.Event;

namespace Intro
{
	public class IntroEvent : IEventData
	{
		public int hasFactionVehicule   = -1;
		public int isInTutorial  		= -1;
		
		public const string EVT_CTR_SET_DATA_INTRO_HINTS 		= "EVT_CTR_SET_DATA_INTRO_HINTS";
		
		public const string EVT_INTRO_MODEL_IS_READY 			= "EVT_INTRO_MODEL_IS_READY";
		public const string EVT_INTRO_DISPLAY_TUTORIAL_HINT 	= "EVT_INTRO_DISPLAY_TUTORIAL_HINT";
		public const string EVT_INTRO_DISPLAY_FACTION_HINT 		= "EVT_INTRO_DISPLAY_FACTION_HINT";
	}
}
