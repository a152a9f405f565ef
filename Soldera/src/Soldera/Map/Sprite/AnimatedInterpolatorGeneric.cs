using UnityEngine;

namespace SOLDERA.Map.Sprite {
/// <summary>
/// Signature of the callback invoked once when an animation finishes; it takes no arguments.
/// </summary>
public delegate void InterpolationEndedCallback();

/// <summary>
/// A animated interpolator goes to a specific target value in a given time (or instantly if 0 time is given).
///
/// Provides properties to know the current value (updated automatically), to know when the target is reached (and if is at an extreme state),
/// to know the elapsed time since the assignment, etc. 
/// </summary>
/// <typeparam name="T">The type of the value animated (e.g. float, Vector2)</typeparam>
public abstract class AnimatedInterpolatorGeneric<T> : IAnimatedInterpolatorGeneric, IAnimatedInterpolator<T>
{
    protected AnimationCurve interpolator = null;
    protected float currentCoefficient = 0;
	private bool usedMode = false;
	public InterpolationEndedCallback interpolationEndedCallback;
	private bool isPaused = false;
	private float pauseTime = 0.0f;
	private float savedStartTime = 0.0f;
	private bool delayedIsAnimatedEnd = false;
	
	protected AnimatedInterpolatorGeneric() { }

    /// <summary>
    /// Start, target and current value all begin equal, so the interpolator reads as settled until
    /// a target is set.
    /// </summary>
    protected AnimatedInterpolatorGeneric(T initialValue) {
		T init = initialValue;
		targetValue = init;	
		startValue = init;
		value = init;
    }
	
    /// <summary>
    /// The Interpolation Mode of the AnimatedInterpolator (Linear or Ease In - Out)
    /// (value is "Custom" if the AnimationCurve is used instead of the Mode)
    /// </summary>
    public AnimatedInterpolationMode mode { get; protected set; }
	
    /// <summary>
    /// The value of the AnimatedInterpolator at the Time.time of the frame
    /// </summary>
    public T value { get; private set; }

    /// <summary>
    /// The initial value when target was set.
    /// </summary>
    public T startValue { get; private set; }

    /// <summary>
    /// The final value.
    /// </summary>
    public T targetValue { get; private set; }
	
	/// <summary>
	/// The starting time of animation read from AnimatedInterpolatorManager.Timer 
    /// According to AnimatedInterpolatorManager.Timer (Time.time or in some cases Environment.TickCount / 1000)
	/// </summary>
	public float startTime { get; private set; }

	/// <summary>
	/// The ending time of animation read from Time object,according to AnimatedInterpolatorManager.Timer (Time.time or in some cases Environment.TickCount / 1000).
	/// Equal to "startTime" if the interpolation isn't started.
	/// </summary>
	public float endTime { get; private set; }

	/// <summary>
	/// The duration set (in seconds).
	/// </summary>
	public float duration { get; private set; }

	/// <summary>
	/// The elapsed animation time (in seconds) evaluated in the current frame according to "Value".
	/// </summary>
	public float time {
        get { return(normalizedTime * duration); }
	}

    /// <summary>
	/// The normalized time (0 to 1) evaluated in the current frame according to "Value".
	/// </summary>
	public float normalizedTime { get; protected set; }

    /// <summary>
	/// Is true when the current AnimatedInterpolatorManager.Timer is past "endTime". Is false in other cases.
	/// </summary>
	public bool isOverTime {
        get { return(AnimatedInterpolatorManager.Timer > endTime); }
    }

    /// <summary>
    /// Is true while an animation started by setTarget is running.
    /// Becomes false in the updateCurrentValue call following the end of the animation.
    /// </summary>
    public bool isAnimated { get; private set; }

    /// <summary>
    /// When true the output value won't be less or greater than the StartValue and Targetvalue
    /// </summary>
	public bool clampOutput {get; set;}
	
	/// <summary>
    /// Set the target instantly.
	/// </summary>
	public virtual void setTarget (T targetValue)
	{
		// Warning: forward to setTarget(targetValue, 0, 0, null)
		setTarget(targetValue, 0.0f, 0.0f, null);
	}
	
	/// <summary>
	/// Set the target.
	/// The parameter time determines the duration of animation and the mode used (with default EaseInOut)
	/// </summary>
	public virtual void setTarget (T targetValue, float time)
	{
		// Warning: forward to setTarget(targetValue, time, 0f, AnimatedInterpolatorMode.EaseInOut);
		setTarget(targetValue, time, 0.0f, AnimatedInterpolationMode.EaseInOut);
	}

    /// <summary>
    /// Set the target used the specific mode and interpolator. If delay > 0 the "Value" will be the same of "StartValue"(initial value) until delay
    /// is elapsed from time of call. During animation the value will be recalculated using time and the mode assigned.
    /// duration of animation is "time"
    /// </summary>
	public virtual void setTarget (T targetValue, float time, AnimatedInterpolationMode mode)
	{
        // Warning: forward to new setTarget(targetValue, time, 0f, mode);
        setTarget(targetValue, time, 0.0f, mode);
	}
	
	/// <summary>
	/// Set the target with the interpolator of the given mode (easeInOut if Custom is given).
	/// </summary>
	public virtual void setTarget (T targetValue, float time, float delay, AnimatedInterpolationMode mode)
	{
		// An instant request is applied here, but execution still falls through and schedules a
		// zero-length animation with the mode's curve.
		if (time == 0f && delay == 0f) {
            setTarget(targetValue, 0.0f, 0.0f, null);
		}
		if (mode == AnimatedInterpolationMode.Custom) {
			Debug.Log ("WARNING: setTarget cannot be set with Mode.Custom.\nSetting to default mode (" + AnimatedInterpolationMode.EaseInOut.ToString() + ")");
			mode = AnimatedInterpolationMode.EaseInOut;
		}
		this.mode = mode;
		
		// if mode.custom isn't setted before than setTarget
		usedMode = true;
		
		switch(this.mode) {
			case AnimatedInterpolationMode.Linear:
				setTarget(targetValue, time, delay, AnimationCurve.Linear(0, 0, 1, 1));
				break;
			case AnimatedInterpolationMode.Bounce:
				// Bounce rises to the target at half time and returns to the start, so the value
				// ends where it began.
				setTarget(targetValue, time, delay, new AnimationCurve(
					new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f)
				));
				break;
			default:
				setTarget(targetValue, time, delay, AnimationCurve.EaseInOut (0, 0, 1, 1));
				break;
		}
	}

	/// <summary>
	/// Set the target using the animation curve provided.
	/// </summary>
	public virtual void setTarget (T targetValue, float time, float delay, AnimationCurve animationCurve)
	{
		// Only the zero-time, zero-delay branch sets value directly; it also settles startValue and
		// targetValue, and leaves endTime and registration untouched.
		this.duration = time;
		if (time == 0f && delay == 0f)
		{
			this.startValue = targetValue;
			this.targetValue = targetValue;
			this.value = targetValue;
		}
		else
		{
			// Starting from the current value lets a retarget during a running animation continue
			// smoothly from where it is.
			this.startValue = value;
			this.targetValue = targetValue;
			// The delay shifts the start forward; until then normalisedTime clamps to 0, so the
			// value stays at startValue. Example: Timer 10, delay 1, time 2 gives start 11 and end
			// 13.
			this.startTime = AnimatedInterpolatorManager.Timer + delay;
			this.endTime = this.startTime + time;
			
			// A curve passed directly marks the mode Custom; the flag is consumed here so the next
			// direct curve call is Custom again.
			if (!usedMode) mode = AnimatedInterpolationMode.Custom;
			else usedMode = false;
		
			this.interpolator = animationCurve;
			isAnimated = true;
			delayedIsAnimatedEnd = false;
			AnimatedInterpolatorManager.registerAnimatedInterpolator(this);
	 	}
	}

	/// <summary>
	/// Gets or sets whether the interpolation is paused. Can be used (for instance) to suspend the interpolation behaviour
	/// when the game is paused (e.g. animaton on the menu). If the interpolation is paused its value won t ' be automatically updated anymore.
	/// "startTime" is updated accordingly.
	/// </summary>
	/// <value><c>true</c> if is paused; otherwise, <c>false</c>.</value>
	public bool IsPaused {
		get {return isPaused;}
		set {
			if (isPaused == value) {return ;}
			isPaused = value;
			if (isPaused) {
				pauseTime = AnimatedInterpolatorManager.Timer;
			} else {
				// Shifting startTime by the paused span resumes at the same progress. Example:
				// paused at 5, resumed at 8, start 4 becomes 7.
				startTime += AnimatedInterpolatorManager.Timer - pauseTime;
				endTime = startTime + duration;
			}
		}
	}

	/// <summary>
	/// Updates the interpolated animated value at the current time and the Interpolator/AnimationCurve.
	/// Look for the "Value" property to get the current requested animated value.
	/// </summary>
	public void updateCurrentValue() {
		if (isPaused)
			return;
		
		// While paused the value is not recomputed, so it freezes at its last evaluation.
		value = evaluateAt(AnimatedInterpolatorManager.Timer);
		
		// The end is reported one update after time runs out, so the frame that reaches the final
		// value still sees isAnimated true.
		if (delayedIsAnimatedEnd) {
			delayedIsAnimatedEnd = false;
			isAnimated = false;			
			if (interpolationEndedCallback != null)
				interpolationEndedCallback();
		}
		
		if (isAnimated && isOverTime)
			delayedIsAnimatedEnd = true;
	}
	
	/// <summary>
    /// Restore startTime to 0, targetValue = Value = startValue.
	/// </summary>
	public void reset() {
		// Only the times and values change; the curve, isAnimated and the manager registration are
		// kept.
		startTime = 0;
		T init = startValue;
		targetValue = init;	
		value = init;
	} 

	/// <summary>
	/// Updates and returns the interpolated animated value at the current time and the Interpolator/AnimationCurve.
	/// It does the same of updateCurrentValue() calling it and then returning Value property.
	/// </summary>
	public virtual T updateAndGetCurrentValue() {
		updateCurrentValue();
		return value;
	}

    /// <summary>
    /// Evaluate the current value using the "interpolator" (animationCurve) using the time as input.
    /// </summary>
    /// <returns>
    /// OVERRIDE WITH AN OUTPUT.
    /// Return the value at the specified time.
    /// </returns>
    /// <param name='time'>
    /// The time at which the value is evaluated.
    /// </param>
    public virtual T evaluateAt (float time)
	{
        // OVERRIDE
		return targetValue;
	}

    /// <summary>
    /// Internal usage, could be used to calculate the coefficient for the interpolation using the time.
    /// </summary>
    /// <returns>
    /// Return a normalized value (from 0 to 1)
    /// </returns>
    protected float normalisedTime(float time) {
        // A zero duration yields 0 rather than dividing by zero, so the curve is evaluated at its
        // start.
        return (duration > 0f ? Mathf.Clamp01( (time - startTime) / duration ) : 0f);
    }
} // class AnimatedInterpolatorGeneric
} // namespace
