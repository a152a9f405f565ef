using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;

using SOLDERA.Timer;
using SOLDERA.Map;
using SOLDERA.Utility;


using System;

/// <summary>
/// Countdown badge for a territory under nest attack. It behaves like the boss badge but also
/// exposes a "Range" label, which callers fill in themselves.
/// </summary>
public class TerritoryNestAttackCountdown : MonoBehaviour
{
    // UI

    private Transform root;
    private ITerritory territory;
    private Countdown countdown;
    private UILabel rangeLabel;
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
    /// Defaults to 0, so tweeners in group 0 make up the shake and tweeners in group 1 make up the
    /// hide.
    /// </summary>
    private int TWEEN_GROUP_SHAKE;

    // Dates
    private IDateProvider dates;

    /// <summary>
    /// Initialization method called when TerritoryNestAttackCountdown is instantiated.
    /// </summary>
    public void Awake()
    {
        // Root
        root = this.gameObject.transform;
        // Both child lookups assume "Range" and "Timer" exist under the root. If either is
        // missing, Awake throws.
        rangeLabel = NGUIUtility.GetInstance().Find(root, "Range").GetComponentInChildren<UILabel>();
        countdownLabel = NGUIUtility.GetInstance().Find(root, "Timer").GetComponentInChildren<UILabel>();

        // The tweener set is fixed here. Tweeners added to the hierarchy later play no part in
        // shake or hide.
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

        // Territory and its Enemy must not be null. When the countdown is null, no listeners are
        // attached and the timer label is left unchanged.
        countdown = territory.Enemy.EnemyCountdown;
        if (countdown != null)
        {
            countdown.AddEventListener("EVENT_STARTED", this.OnCountdownStarted);
            countdown.AddEventListener("EVENT_ENDED", this.OnCountdownEnded);
            countdown.AddTickListener(this.OnCountdownTick, TickInterval.SECOND_1);

            // Running the handlers directly sets the label text now, rather than after the first
            // one-second tick.
            OnCountdownStarted(countdown);
            OnCountdownTick(countdown);
        }
    }

    /// <summary>
    /// Gets the range label.
    /// </summary>
    /// <returns>The range label.</returns>
    public UILabel GetRangeLabel()
    {
        return rangeLabel;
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
        // All tweeners are disabled and their coroutines stopped before the shake group plays, so
        // any hide in progress is cancelled.
        for (var i = 0; i < tweeners.Length; ++i)
        {
            UITweener item = tweeners[i];
            item.enabled = false;
            item.StopAllCoroutines();
            if (item.tweenGroup == TWEEN_GROUP_SHAKE)
            {
                if (forward)
                {
                    // The completion delegate goes only on the first shake tweener met. That keeps
                    // the handler from running once per tweener.
                    if (onShakeForwardComplete == null)
                    {
                        onShakeForwardComplete = new EventDelegate(OnShakeForwardComplete);
                        item.AddOnFinished(onShakeForwardComplete);
                    }

                    item.PlayForward();
                }
                else
                {
                    if (onShakeBackwardComplete == null)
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
        for (var i = 0; i < tweeners.Length; ++i)
        {
            UITweener item = tweeners[i];
            if (item.tweenGroup == TWEEN_GROUP_SHAKE)
            {
                item.RemoveOnFinished(onShakeForwardComplete);
            }
        }

        // Reset to null so a later forward shake attaches a new delegate.
        onShakeForwardComplete = null;

        if (OnShakeMiddle != null)
        {
            OnShakeMiddle();
        }

        // After the midpoint callback, the same tweens play backward to bring the badge back to
        // its resting pose.
        Shake(false);
    }

    /// <summary>
    /// Raises the shake backward complete event.
    /// </summary>
    private void OnShakeBackwardComplete()
    {
        for (var i = 0; i < tweeners.Length; ++i)
        {
            UITweener item = tweeners[i];
            if (item.tweenGroup == TWEEN_GROUP_SHAKE)
            {
                item.RemoveOnFinished(onShakeBackwardComplete);
            }
        }

        onShakeBackwardComplete = null;

        if (OnShakeOver != null)
        {
            OnShakeOver();
        }
    }

    /// <summary>
    /// Hide this instance.
    /// </summary>
    public void Hide()
    {
        for (var i = 0; i < tweeners.Length; ++i)
        {
            UITweener item = tweeners[i];
            item.enabled = false;
            item.StopAllCoroutines();
            if (item.tweenGroup == TWEEN_GROUP_HIDE)
            {
                // Only the first hide tweener gets the completion delegate, so OnHideOver fires
                // once.
                if (onHideComplete == null)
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
        for (var i = 0; i < tweeners.Length; ++i)
        {
            UITweener item = tweeners[i];
            if (item.tweenGroup == TWEEN_GROUP_HIDE)
            {
                item.RemoveOnFinished(onHideComplete);
            }
        }

        // Cleared so that a later Hide call can attach the callback again.
        onHideComplete = null;

        if (OnHideOver != null)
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
        // Called by the countdown's "EVENT_ENDED" event. Owners react through OnCountdownOver.
        if (OnCountdownOver != null)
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

    /// <summary>
    /// Detaches this badge from the current countdown, if any.
    /// </summary>
    private void RemoveCountdownListeners()
    {
        if (countdown != null)
        {
            countdown.RemoveEventListener("EVENT_STARTED", this.OnCountdownStarted);
            countdown.RemoveEventListener("EVENT_ENDED", this.OnCountdownEnded);
            countdown.RemoveTickListener(this.OnCountdownTick);
            countdown = null;
        }
    }
}
