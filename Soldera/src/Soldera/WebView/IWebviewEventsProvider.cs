/*
 * Loads web view event data on Refresh, which returns a bool. It reports the loading state,
 * loading and loaded flags, the event count, and whether there is a countdown, along with the
 * countdown itself.
 */
using System;
using Com.NordeVo.Core.Event;
using SOLDERA.Timer;

namespace SOLDERA.WebView
{
    public enum WebviewEventsLoadingState
    {
        /// <summary>
        /// UNKNOWN is the zero value and is separate from NO_EVENT, so an unset state does not read
        /// as having no events.
        /// </summary>
        UNKNOWN,
        NO_EVENT,
        HAS_EVENTS
    }

    public enum WebviewEventsCoundownState
    {
        NO_COUNTDOWN,
        HAS_COUNTDOWN
    }
        
    public interface IWebviewEventsProvider : IDisposable, IEventDispatcher
    {
        WebviewEventsLoadingState LoadingState { get; }
        bool Refresh();
        bool IsLoadingData { get; }
        bool IsDataLoaded { get; }
        int EventsCount { get; }
        WebviewEventsCoundownState CountdownState { get; }
        Countdown EventCountdown { get; }
    }
}
