/*
 * Joins disposal, event dispatching and webview event provider interfaces in one contract.
 */
using System;
using Com.NordeVo.Core.Event;

namespace SOLDERA.WebView
{
    public interface IWebviewEventsManager : IDisposable, IEventDispatcher, IWebviewEventsProvider
    {
    }
}
