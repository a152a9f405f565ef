/*
 * Runs one asynchronous step and reports how it ends through events. HandleEvent starts the step,
 * and a subclass does the work in _process and then calls _setProcessSuccess or
 * _setProcessFailure. Success dispatches COMPLETE. Failure either runs _process again or, once the
 * attempts are used up, dispatches ERROR. While _isRunning is set, a second start is refused.
 * Weight lets a macro command measure its progress.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Error;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core.Controller
{
    public class BasicCommandAsync : EventDispatcher, ICommandAsync
    {
        protected string _eventType;
        protected IEventData _data;

        // attributes to optimize event generation.
        private ErrorEvent __evtError;

        private int _attemptsCounts;
        private bool _isRunning;
        /// <summary>
        /// Counts tries, not retries. With the default of 1, the first failure is final. With 3,
        /// the first and second failures run _process again and the third dispatches ERROR. A value
        /// of zero or less also ends the run at the first failure.
        /// </summary>
        private int _maxAttemptsCount = 1;
        protected double _weight = 1;

        public BasicCommandAsync(int maxAttemptsCount = 1, double weight = 1)
        {
            _maxAttemptsCount = maxAttemptsCount;
            _weight = weight;
            __evtError = new ErrorEvent();
        }

        public void HandleEvent(string eventType, IEventData data)
        {
            // A call that arrives while a run is in progress is dropped, not queued.
            if (_isRunning) return;

            _attemptsCounts = 0;
            _isRunning = true;
            _process(eventType, data);
        }

        public bool IsRunning
        {
            get { return _isRunning; }
        }

        public double Weight
        {
            get { return _weight; }
        }

        #region overrides...
        public override void Dispose()
        {
            _attemptsCounts = 0;
            // Set to zero so that any failure reported after disposal ends the run at once.
            _maxAttemptsCount = 0;
            _isRunning = false;

            _data = null;
            _eventType = null;

            base.Dispose();
        }
        #endregion

        #region protected methods...
        protected virtual void _process(string eventType, IEventData data) { }
        protected virtual void _onCompleteWithError(CallError error = null) { }
        protected virtual void _onCompleteWithSuccess(IEventData data = null) { }

        /// <summary>
        /// Process Failure.
        /// </summary>
        /// <param name="error"></param>
        protected void _setProcessFailure(CallError error = null)
        {
            _attemptsCounts++;
            // CallError 2002: No server APP_VERSION is defined. Can not use a call. 
            // Game was not connected to server. will notify (do not retry)
            if (_attemptsCounts >= _maxAttemptsCount || error == ErrorsUtils.GetError(2002))
            {
                _isRunning = false;
                _dispatchError(error);
                _onCompleteWithError(error);
            }
            else _process(_eventType, _data);
        }

        /// <summary>
        /// Process Success
        /// </summary>
        protected virtual void _setProcessSuccess(IEventData data = null)
        {
            // Cleared before dispatching, so a COMPLETE listener can start the command again
            // through HandleEvent.
            _isRunning = false;
            DispatchEvent(BasicEventTypes.COMPLETE, data);
            _onCompleteWithSuccess(data);
        }
        #endregion

        #region private methods...
        private void _dispatchError(CallError error = null)
        {
            if (error == null)
            {
                DispatchEvent(BasicEventTypes.ERROR);
                return;
            }

            // One ErrorEvent is reused for every failure, so a later error overwrites the Error
            // that a listener may still hold.
            __evtError.Error = error;
            DispatchEvent(BasicEventTypes.ERROR, __evtError);
        }
        #endregion
    }
}
