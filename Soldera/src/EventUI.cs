/*
 * Drives an events button on the map. It shows or hides itself, a countdown label and a count
 * badge based on the state of a webview events provider. Awake finds the child widgets and
 * subscribes three provider events to Load, UpdateCountdownState and UpdateEventCount. It then
 * runs each of them once, so the display matches the current state before any event fires. A
 * countdown taken from the provider updates the label once a second until it ends or is replaced.
 * Touching the button opens the events popup unless the map UI is disabled.
 */
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Managers;
using SOLDERA.Map.UI;
using SOLDERA.UI;
using SOLDERA.Timer;
using SOLDERA.WebView;
using SOLDERA.Map.Location;
using UnityEngine;
using System;
using GameSettings;

public class EventUI : MonoBehaviour
{
	private Com.NordeVo.Core.Plugin plugin;
	private MapUI				mapUI;
	private UILabel timeText;
	private Transform eventButtonNotification;
	private UILabel eventButtonNotificationCount;
	private GameObject countdownContainer;
	private Countdown countdown;

	/// <summary>
	/// These public fields let a provider be assigned directly. When one is left null, the matching
	/// property below fetches it from the plugin on first use and caches it, and it keeps asking
	/// the plugin on each access for as long as that lookup returns null.
	/// </summary>
	public IWebviewEventsProvider 			__webviewProvider;
	public ICountdownProvider				__countdownProvider;
	public IGameSettingsProvider			__gameSettingsProvider;
	public IDateProvider					__dateProvider;

	private IWebviewEventsProvider 		_webviewProvider		{ get { return __webviewProvider 		?? ( __webviewProvider 		= plugin.GetGameActor<IWebviewEventsProvider>()); }}
	private ICountdownProvider 			_countdownProvider		{ get { return __countdownProvider	 	?? ( __countdownProvider	= plugin.GetGameActor<ICountdownProvider>()); }}
	private IGameSettingsProvider		_gameSettingsProvider	{ get { return __gameSettingsProvider	?? ( __gameSettingsProvider	= plugin.GetGameActor<IGameSettingsProvider>()); }}
	private IDateProvider				_dateProvider			{ get { return __dateProvider			?? ( __dateProvider			= plugin.GetGameActor<IDateProvider>()); }}

	private void Awake()
	{
		plugin = Com.NordeVo.Core.Plugin.Instance;
		mapUI = MapManagerProvider.MapUIManager;
		// Expects a child named "Time" holding a UILabel, and a child "Notification" that has a
		// "Label" child with a UILabel; if either is missing, these lookups return null and the
		// following lines throw.
		countdownContainer = this.transform.FindChild("Time").gameObject;
		timeText = countdownContainer.transform.GetComponentInChildren<UILabel>();
		timeText.text = string.Empty;
		eventButtonNotification = this.transform.FindChild("Notification");
		eventButtonNotificationCount = eventButtonNotification.FindChild("Label").GetComponent<UILabel>();

		if(_webviewProvider != null)
		{
			_webviewProvider.AddEventListener("EVT_EVENTS_LOADING_STATE_CHANGED", Load);
			_webviewProvider.AddEventListener("EVT_EVENTS_COUNTDOWN_STATE_CHANGED", UpdateCountdownState);
			_webviewProvider.AddEventListener("EVT_EVENTS_COUNT_CHANGED", UpdateEventCount);
		}

		// Update Display 
		Load();
		UpdateCountdownState();
		UpdateEventCount();
	}

	/// <summary>
	/// Load the event button, display content if events are availables else hide it
	/// </summary>
	private void Load()
	{
		if(_webviewProvider != null)
		{
			// Three states are handled: UNKNOWN hides the button, HAS_EVENTS shows it, and
			// NO_EVENT shows it unless the game settings ask to hide it. NO_EVENT also hides it
			// when no settings provider is found; any other state leaves visibility unchanged.
			if( _webviewProvider.LoadingState == WebviewEventsLoadingState.UNKNOWN )
			{
				this.gameObject.SetActive(false);
				return;
			}

			if( _webviewProvider.LoadingState == WebviewEventsLoadingState.HAS_EVENTS )
			{
				this.gameObject.SetActive(true);
				return;
			}

			if( _webviewProvider.LoadingState == WebviewEventsLoadingState.NO_EVENT )
			{
				if(_gameSettingsProvider != null)
					this.gameObject.SetActive(!_gameSettingsProvider.DontShowEventButtonWithoutEvent);
				else
					this.gameObject.SetActive(false);
			}
		}
	}

	public void OnEnable()
	{
		// Re-reads the map UI manager each time the button is enabled, so OnTouch checks the
		// manager that exists at that point.
		mapUI = MapManagerProvider.MapUIManager;
	}

	/// <summary>
	/// Handle Event Countdown
	/// </summary>
	private void UpdateCountdownState()
	{
		if(_webviewProvider != null)
		{
			if( _webviewProvider.CountdownState == WebviewEventsCoundownState.HAS_COUNTDOWN )
			{
				countdownContainer.SetActive(true);
				// The previous countdown is unsubscribed before it is replaced, so the label is
				// never ticked by two countdowns at once.
				if(countdown != null)
				{
					countdown.RemoveTickListener(OnUpdateCountdown);
					countdown.RemoveEventListener("EVENT_ENDED", OnCountdownEnded);
				}

				countdown = _webviewProvider.EventCountdown;
				countdown.AddTickListener(OnUpdateCountdown, TickInterval.SECOND_1);
				// The "EVENT_ENDED" listener is added on every countdown state change after the
				// previous countdown's one is removed.
				countdown.AddEventListener("EVENT_ENDED", OnCountdownEnded);
			}
			else
			{
				timeText.text = string.Empty;
				if(countdown != null)
					countdown.RemoveTickListener(OnUpdateCountdown);
				
				countdownContainer.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Handle count display in the Events Button
	/// </summary>
	private void UpdateEventCount()
	{
		if(_webviewProvider != null)
		{
			// A count of 3 shows the badge with "3"; a count of zero or below hides the badge and
			// clears its text.
			if(_webviewProvider.EventsCount > 0)
			{
				eventButtonNotification.gameObject.SetActive(true);
				eventButtonNotificationCount.text = _webviewProvider.EventsCount.ToString();
			}
			else
			{
				eventButtonNotification.gameObject.SetActive(false);
				eventButtonNotificationCount.text = string.Empty;
			}
		}
	}

	private void OnCountdownEnded()
	{
		timeText.text = string.Empty;

		if(countdown != null)
			countdown.RemoveTickListener(OnUpdateCountdown);
	}

	/// <summary>
	/// Update the countdown label
	/// </summary>
	/// <param name="countdown">Countdown.</param>
	private void OnUpdateCountdown(Countdown countdown)
	{
		// Remaining time is truncated to whole seconds before formatting, so 90.7 seconds becomes
		// 90. The parameter shadows the countdown field and is the countdown that ticked.
		TimeSpan timer = DateUtils.GetSecondsToTimeSpan((int)countdown.GetTimeSpanToEnd().TotalSeconds);
		timeText.text = _dateProvider.GetTimeSpanToLocalizedString(timer).ToString();
	}

	/// <summary>
	/// Opens the event list
	/// </summary>
	public void OnTouch() 
	{
		// A missing map UI does not block the touch; only an existing map UI with EnableMapUI
		// false does.
		if(mapUI != null && !mapUI.EnableMapUI) return;

		PopupManager.GetInstance().CreatePopupEvents();
	}

	private void OnDestroy()
	{
		mapUI = null;

		if(_webviewProvider != null)
		{
			// Mirrors the three subscriptions made in Awake so the provider stops calling into a
			// destroyed component.
			_webviewProvider.RemoveEventListener("EVT_EVENTS_LOADING_STATE_CHANGED", Load);
			_webviewProvider.RemoveEventListener("EVT_EVENTS_COUNTDOWN_STATE_CHANGED", UpdateCountdownState);
			_webviewProvider.RemoveEventListener("EVT_EVENTS_COUNT_CHANGED", UpdateEventCount);
		}

		if(countdown != null)
		{
			_webviewProvider.EventCountdown.RemoveTickListener(OnUpdateCountdown);
			countdown.RemoveEventListener("EVENT_ENDED", OnCountdownEnded);
			countdown = null;
		}

		plugin = null;
	}
}
