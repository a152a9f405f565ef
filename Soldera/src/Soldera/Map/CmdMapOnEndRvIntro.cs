/*
 * Starts the linear tutorial when the event arrives, unless it is already complete or already
 * started. The event type and data are not read.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using SOLDERA.Tutorial;

namespace SOLDERA.Map
{
    public class CmdMapOnEndRvIntro : BasicController
    {
        public CmdMapOnEndRvIntro(ITutorialManager mTuto, IMapLogicManager i_mapLogic)
        {
            _mTuto = mTuto;
        }

        public override void HandleEvent(string eventType, IEventData data)
        {
            // Both checks are needed so that a repeated event never restarts the tutorial once it
            // is running or finished.
            if(!_mTuto.LinearIsComplete && !_mTuto.LinearHasBeenStarted)
            {
                _mTuto.SetLinearTutoStarted();
            }
            
        }

        public override void Dispose()
        {
            _mTuto = null;
            base.Dispose();
        }


        private ITutorialManager _mTuto;
    }
}
