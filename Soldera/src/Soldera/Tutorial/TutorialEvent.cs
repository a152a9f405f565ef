/*
 * Defines the event names the tutorial code dispatches and the payload carried with them. Each
 * field is optional context, so a given event fills in only the fields it needs.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace SOLDERA.Tutorial
{
	public class TutorialEvent : IEventData
	{
		public const string EVT_TUTO_CTRL_CHECK_CURRENT_INTRO_STEP = "EVT_TUTO_CTRL_CHECK_CURRENT_INTRO_STEP";
		public const string EVT_TUTO_CTRL_ON_INTRO_STEPS_COMPLETE = "EVT_TUTO_CTRL_ON_INTRO_STEPS_COMPLETE";
		public const string EVT_TUTO_CTRL_INITIALIZE_ASSETS = "EVT_TUTO_CTRL_INITIALIZE_ASSETS";
		public const string EVT_TUTO_LINEAR_ON_STEP_CHANGED = "EVT_TUTO_LINEAR_ON_STEP_CHANGED";
		public const string EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE = "EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE";
		public const string EVT_TUTO_CTRL_EVENT_TUTORIAL_START = "EVT_TUTO_CTRL_EVENT_TUTORIAL_START";

		public TutorialId TutorialId;
		public ITutorialLinearProvider LinearTutorial;
		public ITutorialLinearStep LinearTutorialStep;
		public TutorialsLinearStepType LinearStepType;
		/// <summary>
		/// An untyped extra value; receivers must know which type the sending event puts here and
		/// cast it back.
		/// </summary>
		public System.Object Tag;
	}
}
