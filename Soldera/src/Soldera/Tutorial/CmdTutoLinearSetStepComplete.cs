/*
 * Marks a given step type complete on the tutorial named by a TutorialEvent. The tutorial manager
 * resolves the provider for the id, and this handler tells it that the step is complete.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;
using SOLDERA.Tutorial;

namespace SOLDERA.Tutorial
{
	public class CmdTutoLinearSetStepComplete : BasicController
	{
		private ITutorialManager _mTutorial;

		public CmdTutoLinearSetStepComplete
		(
			ITutorialManager mTutorial
		)
		{
			_mTutorial = mTutorial;
		}
		
		public override void HandleEvent(string eventType, IEventData data)
		{
			if(data == null || !(data is TutorialEvent))
			{
				return;
			}

			TutorialEvent evt = (TutorialEvent)data;
			// The cast throws if the provider is not an ITutorialLinearManager; a null provider
			// passes the cast and is skipped.
			ITutorialLinearManager tutorialMng = (ITutorialLinearManager)_mTutorial.GetTutorial(evt.TutorialId);
			if(tutorialMng != null)
			{
				tutorialMng.LinearSetStepComplete(evt.LinearStepType);
			}
		}

		public override void Dispose()
		{
			_mTutorial = null;
			base.Dispose();
		}
	}
}
