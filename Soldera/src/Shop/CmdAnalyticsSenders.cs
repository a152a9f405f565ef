/*
 * Dispatches analytics events to senders registered one per sender type. HandleEvent sends start-
 * and end-session events to every sender and hands any other AnalyticsEvent to OnLogEvent, which
 * targets either all senders or the one the event names. Actions in the new-user funnel list go
 * out at most once and in list order: the last one sent is kept in PlayerPrefs, skipped steps are
 * sent first, and repeats or earlier steps are dropped. Transactions reach a sender depending on
 * whether they are validated and whether that sender can validate.
 */
using System;
using Analytics;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;

using System.Collections.Generic;

namespace Shop
{
	public partial class CmdAnalyticsSenders : BasicController
	{
		public CmdAnalyticsSenders () {
			_analyticsSenders = new Dictionary<global::Analytics.AnalyticsSenderType, IAnalyticsSender>();
		}

		/// <summary>
		/// PlayerPrefs key holding the still-prefixed action of the last funnel step sent, so steps
		/// at or before it stay dropped in later runs.
		/// </summary>
		private const string _PP_KEY_NEW_USER_FUNNEL = "NEW_USER_FUNNEL_LAST_SEEN";
		private const string __NEW_USER_FUNNEL_EVENT_PREFIX = "ANALYTICS_TUTLIN_EVENT__";
		private static readonly int __NEW_USER_FUNNEL_EVENT_PREFIX_LENGTH = __NEW_USER_FUNNEL_EVENT_PREFIX.Length;

		public void AddSender(IAnalyticsSender sender)
		{
			// Dictionary.Add throws if a sender with the same Type is already registered.
			_analyticsSenders.Add(sender.Type, sender);
		}

		public override void HandleEvent (string eventType, IEventData eventData)
		{

			if (eventData == null || !(eventData is AnalyticsEvent)) {
				return;
			}

			AnalyticsEvent analyticsEvent = (AnalyticsEvent)eventData;
			if (eventType == AnalyticsEvent.START_SESSION) {
				OnStartSession (eventType, analyticsEvent);
				return;
			}

			if (eventType == AnalyticsEvent.END_SESSION) {
				OnStopSession (eventType, analyticsEvent);
				return;
			}

			// Every other event type, not only LOG_EVENT, is handled as a log request.
			OnLogEvent (eventType, analyticsEvent);
		}

		private void OnStartSession( string eventType, AnalyticsEvent analyticsEvent )
		{
			IEnumerator<IAnalyticsSender> analyticsSenders = (IEnumerator<IAnalyticsSender>)_analyticsSenders.Values.GetEnumerator();
			while( analyticsSenders.MoveNext() )
			{
				IAnalyticsSender analyticsSender = analyticsSenders.Current;
				analyticsSender.StartSession();
			}
		}

		private void OnStopSession( string eventType, AnalyticsEvent analyticsEvent )
		{
			IEnumerator<IAnalyticsSender> analyticsSenders = (IEnumerator<IAnalyticsSender>)_analyticsSenders.Values.GetEnumerator();
			while( analyticsSenders.MoveNext() )
			{
				IAnalyticsSender analyticsSender = analyticsSenders.Current;
				analyticsSender.StopSession();
			}
		}

		private void OnLogEvent( string eventType, AnalyticsEvent analyticsEvent )
		{
			bool isTransaction = analyticsEvent.EventData is AnalyticsTransactionData;
			bool isTransactionValidated = isTransaction && ((AnalyticsTransactionData)analyticsEvent.EventData).IsValidated();

			IEnumerator<IAnalyticsSender> analyticsSenders;
			if( analyticsEvent.SenderType == AnalyticsSenderType.All )
			{
				analyticsSenders = (IEnumerator<IAnalyticsSender>)_analyticsSenders.Values.GetEnumerator();
			}
			else
			{
				IAnalyticsSender analyticsSender = null;
				// An unregistered sender type drops the event before the funnel check, so no
				// funnel progress is stored for it.
				if( !_analyticsSenders.TryGetValue( analyticsEvent.SenderType, out analyticsSender ) )
				{
					return;
				}

				if (_tmpSenders == null)
				{
					_tmpSenders = new List<global::Analytics.IAnalyticsSender>();
				}

				// The reused list wraps the single sender so both paths yield the same enumerator
				// type.
				_tmpSenders.Clear();
				_tmpSenders.Add( analyticsSender );
				analyticsSenders = (IEnumerator<IAnalyticsSender>)_tmpSenders.GetEnumerator();
			}

			if (_isNewUserFunnelEvent(analyticsEvent.EventData)) {
				List<string> previousNewUserFunnelEvents = _shouldSendNewUserFunnelEvent(analyticsEvent.EventData);
				if (previousNewUserFunnelEvents == null) {
					// Don't log the event
					return;
				}

				int previousNewUserFunnelEventLength = previousNewUserFunnelEvents.Count;
				if (previousNewUserFunnelEventLength > 0) {
					// _sendNewUserFunnelPreviousEvent runs the shared enumerator to its end, so
					// Reset is needed before each next step and before the final loop.
					for (int i = 0; i < previousNewUserFunnelEventLength; i++) {
						_sendNewUserFunnelPreviousEvent(previousNewUserFunnelEvents[i], analyticsSenders);
						analyticsSenders.Reset();
					}
				}

				// The prefixed action is stored before stripping; the strip rewrites the caller's
				// event data in place and needs it to be an AnalyticsEventData, since the cast
				// throws otherwise.
				UnityEngine.PlayerPrefs.SetString(_PP_KEY_NEW_USER_FUNNEL, analyticsEvent.EventData.Action);
				((AnalyticsEventData)analyticsEvent.EventData).Action = analyticsEvent.EventData.Action.Remove(0, __NEW_USER_FUNNEL_EVENT_PREFIX_LENGTH);
			}
			
			
			while( analyticsSenders.MoveNext() )
			{
				IAnalyticsSender analyticsSender = analyticsSenders.Current;

				// Validated transactions reach only senders that cannot validate, and unvalidated
				// ones only senders that can; AnalyticsAdjust, with CanValidateTransaction false,
				// gets only validated ones.
				if( isTransaction && (isTransactionValidated && analyticsSender.CanValidateTransaction || !isTransactionValidated && !analyticsSender.CanValidateTransaction) )
				{
					continue;
				}

				analyticsSender.LogEvent( analyticsEvent.EventData );
			}
			
		}
		
		/// <summary>
		/// Sends a skipped step as a fresh event with the stripped action and no parameters, to
		/// each sender left in the enumerator, without the transaction filter.
		/// </summary>
		private void _sendNewUserFunnelPreviousEvent( string eventType, IEnumerator<IAnalyticsSender> analyticsSenders ) {
			if(eventType == null || analyticsSenders == null) {
				return;
			}

			eventType = eventType.Remove(0, __NEW_USER_FUNNEL_EVENT_PREFIX_LENGTH);
			AnalyticsEventData analyticsData = AnalyticsEventData.Create( eventType);
			while( analyticsSenders.MoveNext() )
			{
				IAnalyticsSender analyticsSender = analyticsSenders.Current;
				analyticsSender.LogEvent( analyticsData );
			}
		}

		private bool _isNewUserFunnelEvent(IAnalyticsEventData eventData) {
			if (eventData == null) {
				return false;
			}

			_initFunnelTypes();
			return _newUserFunnelTypes.Contains(eventData.Action);
		}

		private List<string> _newUserFunnelTypes;
		private List<string> _newUserFunnelPreviousTypesToSend;

		/// <summary>
		/// Returns null when the event must not be sent, otherwise the funnel actions between the
		/// last step sent and this one; the list is a shared field overwritten by the next call.
		/// </summary>
		private List<string> _shouldSendNewUserFunnelEvent(IAnalyticsEventData eventData) {
			if (eventData == null) {
				return null;
			}

			_initFunnelTypes();
			int currentIndex = _newUserFunnelTypes.IndexOf(eventData.Action);

			if (currentIndex < 0) {
				return null;
			}

			string lastSeenEvent = UnityEngine.PlayerPrefs.GetString(_PP_KEY_NEW_USER_FUNNEL, null);
			// With nothing stored, or a stored action no longer in the list, lastSeenIndex is -1,
			// so the first funnel step goes out with nothing before it.
			int lastSeenIndex = lastSeenEvent == null ? -1 : _newUserFunnelTypes.IndexOf(lastSeenEvent);

			if (lastSeenIndex >= currentIndex) {
				return null;
			}

			if (_newUserFunnelPreviousTypesToSend == null) {
				_newUserFunnelPreviousTypesToSend = new List<string>();
			}

			_newUserFunnelPreviousTypesToSend.Clear();
			int index = lastSeenIndex;
			if (index == currentIndex - 1) {
				return _newUserFunnelPreviousTypesToSend;
			}

			// Example: last seen index 1 and current index 4 give the actions at indices 2 and 3;
			// last seen 2 and current 3 return the empty list above.
			for (index = lastSeenIndex + 1; index < currentIndex; index++) {
				_newUserFunnelPreviousTypesToSend.Add(_newUserFunnelTypes[index]);
			}

			return _newUserFunnelPreviousTypesToSend;
		}

		public override void Dispose ()
		{
			// Drops all registered senders, so later events reach none until AddSender is called
			// again.
			_analyticsSenders.Clear();
			base.Dispose ();
		}

		private Dictionary<AnalyticsSenderType, IAnalyticsSender> _analyticsSenders;
		private List< IAnalyticsSender > _tmpSenders;
	}
}
