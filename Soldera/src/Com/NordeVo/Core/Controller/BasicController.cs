/*
 * Base controller whose constructor, Dispose and HandleEvent do nothing; subclasses override the
 * ones they use.
 */
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core.Controller
{
    public class BasicController : IController
    {
        public BasicController() { }

        public virtual void Dispose() { }

        #region implements IController...
        public virtual void HandleEvent(string eventType, IEventData data) { }
        #endregion
    }
}
