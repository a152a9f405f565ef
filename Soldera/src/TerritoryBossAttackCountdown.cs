using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;

using SOLDERA.Timer;
using SOLDERA.Map;
using SOLDERA.Utility;



/// <summary>
/// Countdown badge shown over a territory under boss attack. It mirrors the territory enemy's
/// countdown in a label and plays NGUI tween groups for shaking and hiding.
/// </summary>
public class TerritoryBossAttackCountdown : MonoBehaviour
{
	// UI
	
	private Transform root;
	private ITerritory territory;
	private Countdown countdown;
	private UILabel countdownLabel;
	
	public delegate void Callback();
	public Callback OnHideOver;
	public Callback OnShakeMiddle;
	public Callback OnShakeOver;
	public Callback OnCountdownOver;
	
	private EventDelegate onHideComplete;
	private EventDelegate onShakeForwardComplete;
	private EventDelegate onShakeBackwardComplete;
	
	private UITweener[] tweeners;
	private int TWEEN_GROUP_HIDE = 1;
	/// <summary>
	/// Left at its default of 0, so every tweener with tweenGroup 0 counts as part of the shake.
	/// Tweeners in group 1 make up the hide.
	/// </summary>
	private int TWEEN_GROUP_SHAKE;
	
	// Dates
	private IDateProvider dates;
	
	/// <summary>
	/// Initialization method called when TerritoryBossAttackCountdown is instantiated.
	/// </summary>
	public void Awake()
	{
		// Root
		root = this.gameObject.transform;
		countdownLabel = NGUIUtility.GetInstance().Find(root, "Timer").GetComponentInChildren<UILabel>();
		
		// Collected once in Awake, so tweeners added under the root later are never shaken or
		// hidden.
		tweeners = root.GetComponentsInChildren<UITweener>();
		
		// Dates
		dates = Plugin.Instance.GetGameActor<IDateProvider>();
		
		MapTimerVisibilityManager.Register(gameObject);
	}
	
	/// <summary>
	/// Called on the frame when a script is enabled just before any of the Update methods are called the first time.
	/// </summary>
	public void Start()
	{
	}

	/// <summary>
	/// Gets the territory.
	/// </summary>
	/// <returns>The territory.</returns>
	public ITerritory GetTerritory()
	{
		return territory;
	}
	
	/// <summary>
	/// Sets the territory.
	/// </summary>
	/// <param name="territory">Territory.</param>
	public void SetTerritory(ITerritory territory)
	{
		this.territory = territory;
		
		// Assumes territory and territory.Enemy are non-null. When there is no countdown, no
		// listeners are added and the label keeps whatever text it had.
		countdown = territory.Enemy.EnemyCountdown;
		Debug.Log("Boss SetTerritory");
		if(countdown != null)
		{
			countdown.AddEventListener("EVENT_STARTED", this.OnCountdownStarted);
			countdown.AddEventListener("EVENT_ENDED", this.OnCountdownEnded);
			countdown.AddTickListener(this.OnCountdownTick, TickInterval.SECOND_1);
			
			// The listeners only fire on later changes, so both handlers are run once by hand.
			// This fills the label straight away instead of waiting up to a second for the first
			// tick.
			OnCountdownStarted(countdown);
			OnCountdownTick(countdown);
		}
	}

	/// <summary>
	/// Removes the listeners added to the current countdown, if any.
	/// </summary>
	private void RemoveCountdownListeners()
	{
		if(countdown != null)
		{
			countdown.RemoveEventListener("EVENT_STARTED", this.OnCountdownStarted);
			countdown.RemoveEventListener("EVENT_ENDED", this.OnCountdownEnded);
			countdown.RemoveTickListener(this.OnCountdownTick);
			countdown = null;
		}
	}

	/// <summary>
	/// Gets the countdown label.
	/// </summary>
	/// <returns>The countdown label.</returns>
	public UILabel GetCountdownLabel()
	{
		return countdownLabel;
	}
	
	/// <summary>
	/// Starts shaking.
	/// </summary>
	public void Shake()
	{
		Shake(true);
	}
	
	/// <summary>
	/// Shake the specified forward.
	/// </summary>
	/// <param name="forward">If set to <c>true</c> forward.</param>
	private void Shake(bool forward)
	{
		// Every tweener is stopped, whatever its group, so a shake cuts off a running hide and the
		// reverse is true as well.
		for(var i = 0; i < tweeners.Length; ++i)
		{
			UITweener item = tweeners[i];
			item.enabled = false;
			item.StopAllCoroutines();
			if(item.tweenGroup == TWEEN_GROUP_SHAKE)
			{
				if(forward)
				{
					// One delegate is shared by all shake tweeners, but it is only attached to the
					// first one found. The callback therefore fires once, when that tweener
					// finishes.
					if(onShakeForwardComplete == null)
					{
						onShakeForwardComplete = new EventDelegate(OnShakeForwardComplete);
						item.AddOnFinished(onShakeForwardComplete);
					}
					
					item.PlayForward();
				}
				else
				{
					if(onShakeBackwardComplete == null)
					{
						onShakeBackwardComplete = new EventDelegate(OnShakeBackwardComplete);
						item.AddOnFinished(onShakeBackwardComplete);
					}
					
					item.PlayReverse();
				}
			}
		}
	}
	
	/// <summary>
	/// Raises the shake forward complete event.
	/// </summary>
	private void OnShakeForwardComplete()
	{
		for(var i = 0; i < tweeners.Length; ++i)
		{
			UITweener item = tweeners[i];
			if(item.tweenGroup == TWEEN_GROUP_SHAKE)
			{
				item.RemoveOnFinished(onShakeForwardComplete);
			}
		}
		
		// Clearing the field lets the next forward shake create and attach a fresh delegate.
		onShakeForwardComplete = null;
		
		if(OnShakeMiddle != null)
		{
			OnShakeMiddle();
		}
		
		// The shake is a round trip. Forward ends, OnShakeMiddle runs, then the same tweens play
		// in reverse, and OnShakeOver follows when the reverse ends.
		Shake(false);
	}
	
	/// <summary>
	/// Raises the shake backward complete event.
	/// </summary>
	private void OnShakeBackwardComplete()
	{
		for(var i = 0; i < tweeners.Length; ++i)
		{
			UITweener item = tweeners[i];
			if (item.tweenGroup == TWEEN_GROUP_SHAKE)
			{
				item.RemoveOnFinished(onShakeBackwardComplete);
			}
		}
		
		onShakeBackwardComplete = null;
		
		if(OnShakeOver != null)
		{
			OnShakeOver();
		}
	}
	
	/// <summary>
	/// Hide this instance.
	/// </summary>
	public void Hide()
	{
		for(var i = 0; i < tweeners.Length; ++i)
		{
			UITweener item = tweeners[i];
			item.enabled = false;
			item.StopAllCoroutines();
			if(item.tweenGroup == TWEEN_GROUP_HIDE)
			{
				// As with the shake, only the first hide-group tweener carries the completion
				// callback.
				if(onHideComplete == null)
				{
					onHideComplete = new EventDelegate(OnHideComplete);
					item.AddOnFinished(onHideComplete);
				}
				item.PlayForward();
			}
		}
	}
	
	/// <summary>
	/// Raises the hide complete event.
	/// </summary>
	private void OnHideComplete()
	{
		for(var i = 0; i < tweeners.Length; ++i)
		{
			UITweener item = tweeners[i];
			if(item.tweenGroup == TWEEN_GROUP_HIDE)
			{
				item.RemoveOnFinished(onHideComplete);
			}
		}
		
		onHideComplete = null;
		
		if(OnHideOver != null)
		{
			OnHideOver();
		}
	}
	
	/// <summary>
	/// Raises the countdown started event.
	/// </summary>
	/// <param name="target">Target.</param>
	private void OnCountdownStarted(IEventDispatcher target)
	{
	}
	
	/// <summary>
	/// Raises the countdown ended event.
	/// </summary>
	/// <param name="target">Target.</param>
	private void OnCountdownEnded(IEventDispatcher target)
	{
		if(OnCountdownOver != null)
		{
			OnCountdownOver();
		}
	}
	
	/// <summary>
	/// Raises the countdown tick event.
	/// </summary>
	/// <param name="countdown">Countdown.</param>
	private void OnCountdownTick(Countdown countdown)
	{
		// Runs once a second for as long as the countdown's listeners stay registered.
		countdownLabel.text = dates.GetTimeSpanToLocalizedString(countdown.GetTimeSpanToEnd());
	}
	
	/// <summary>
	/// Called every frame.
	/// </summary>
	public void Update()
	{
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	public void OnDestroy()
	{
		RemoveCountdownListeners();
	}
}
