/*
 * Finishes as an asynchronous command once the plugin is ready: at once if it already is, with
 * failure if FinalizeInit returns false, and otherwise after the plugin raises EVT_READY.
 */
namespace Com.NordeVo.Core.Controller
{
    using Event;
	using UnityEngine;
	using Calls.Dto;
	using Analytics;
	using AnalyticsEvent = global::Analytics.AnalyticsEvent;

    public class CmdCoreInitProject : BasicCommandAsync
    {
        private Plugin _plugin;

        public CmdCoreInitProject( Plugin plugin )
            : base(1, 5d)
        {
            _plugin = plugin;
        }

        protected override void _process( string eventType , IEventData data )
        {
            if (_plugin.IsReady)
            {
                // Passes null rather than event data, because no EVT_READY was awaited.
                _setProcessSuccess(null);
            }
            else if (!_plugin.FinalizeInit())
            {
                _setProcessFailure(null);
            }
            else
            {
                // Success is deferred to _onPluginReady; Dispose removes this listener if the
                // command ends first.
                _plugin.AddEventListener("EVT_READY", _onPluginReady);
            }
        }

        void _onPluginReady( string eventType , IEventData data )
        {
            // Unsubscribe first so that a later EVT_READY cannot report success a second time.
            _plugin.RemoveEventListener("EVT_READY", _onPluginReady);
			AnalyticsEvent analyticsEvent = new AnalyticsEvent();
		    AnalyticsEventData analyticsEventData = AnalyticsEventData.Create(AnalyticsClientTutoLinEventType.APP_LAUNCHED.ToString());
		    analyticsEvent.EventData = analyticsEventData;
		    analyticsEvent.SenderType = AnalyticsSenderType.Unity;

		    _plugin.FrontDispatcher.DispatchEvent("LOG_EVENT", analyticsEvent);
            _setProcessSuccess(data);
        }

        public override void Dispose()
        {
            if (null != _plugin)
            {
                _plugin.RemoveEventListener("EVT_READY", _onPluginReady);
                _plugin = null;
            }
            base.Dispose();
        }
    }
}
