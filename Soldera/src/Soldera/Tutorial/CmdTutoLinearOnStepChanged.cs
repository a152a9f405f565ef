/*
 * Reacts to a linear tutorial step change by updating map and player state. When the current step
 * is the first in the global sequence, all map zones are refreshed. The player position is locked
 * while a linear tutorial has started but is not complete, and unlocked otherwise. An intro event
 * carrying an in-tutorial flag (0 when complete, 1 otherwise) is then dispatched to the intro
 * hints controller.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;
using SOLDERA.Tutorial;
using SOLDERA.UI;
using Com.NordeVo.Calls.Dto;
using SOLDERA.Sound;
using SOLDERA.Map;
using SOLDERA.Map.Location;
using SOLDERA.Primitive;
using Intro;

namespace SOLDERA.Tutorial
{
	/**
	 * When the step change in a tutorial, update position.
	 */
	public class CmdTutoLinearOnStepChanged : BasicController
	{
		private ITutorialManager _mTutorial;
		private ILocationManager _mLocation;
		private IMapLogicManager _mapManager;
		
		/// <summary>
		/// One event instance is reused and overwritten on each HandleEvent before it is
		/// dispatched.
		/// </summary>
		private IntroEvent evt = new IntroEvent();
		
		public CmdTutoLinearOnStepChanged
		(
			ITutorialManager mTutorial,
			ILocationManager mLocation,
			IMapLogicManager i_mapManager
		)
		{
			_mTutorial = mTutorial;
			_mLocation = mLocation;
			_mapManager = i_mapManager;
		}
		
		public override void HandleEvent(string eventType, IEventData data)
		{
			// Reads the step from the tutorial manager rather than from the event data, which this
			// handler ignores.
			ITutorialLinearStep tutoStep = _mTutorial.LinearCurrentStep;
			if (tutoStep != null)
			{
				if (tutoStep.IndexInGlobal == 0)
				{
					_mapManager.RefreshAllZones();
				}
			}
			
			// Unlocking covers both a finished tutorial and one that has not started yet.
			if(_mTutorial.LinearIsComplete == false && _mTutorial.LinearHasBeenStarted == true)
			{
				_mLocation.LockPlayerPosition();
			}
			else
			{
				_mLocation.UnlockPlayerPosition();
			}
			
			if (_mTutorial.LinearIsComplete) {
				evt.isInTutorial = 0;
			} else {
				evt.isInTutorial = 1;
			}
			
			Com.NordeVo.Core.Plugin.Instance.DispatchEventToController (Intro.IntroEvent.EVT_CTR_SET_DATA_INTRO_HINTS, evt);
		}

		public override void Dispose()
		{
			_mTutorial = null;
			_mLocation = null;
			_mapManager = null;
			base.Dispose();
		}
	}
}
