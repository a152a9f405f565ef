// Stand-in for the NGUI kit: UITweener moves a value from `from` to `to` over the engine's frames
// (Update, Time.deltaTime) and runs onFinished when it reaches its end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		BounceIn,
	}

	public Method method = Method.Linear;
	public AnimationCurve animationCurve;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public int tweenGroup;

	private List<EventDelegate> mOnFinished = new List<EventDelegate>();
	private float mFactor;
	private bool mForward = true;
	private bool mStarted;
	private float mDelayLeft;

	public AnimationOrTween.Direction direction
	{
		get { return mForward ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse; }
	}

	public void Update()
	{
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= Time.deltaTime;
			return;
		}
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
		Sample();
		if (mForward ? mFactor >= 1f : mFactor <= 0f)
		{
			enabled = false;
			EventDelegate.Execute(mOnFinished);
		}
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	private void Play(bool forward)
	{
		mForward = forward;
		if (!enabled)
		{
			mStarted = false;
			enabled = true;
		}
	}

	/// <summary>
	/// Back to the start of the current direction, with the value applied.
	/// </summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		Sample();
	}

	public void SetOnFinished(EventDelegate.Callback del)
	{
		mOnFinished.Clear();
		AddOnFinished(new EventDelegate(del));
	}

	public void AddOnFinished(EventDelegate.Callback del)
	{
		AddOnFinished(new EventDelegate(del));
	}

	public void AddOnFinished(EventDelegate del)
	{
		if (!mOnFinished.Contains(del)) mOnFinished.Add(del);
	}

	public void RemoveOnFinished(EventDelegate del)
	{
		mOnFinished.Remove(del);
	}

	private void Sample()
	{
		float t = method == Method.BounceIn ? 1f - BounceOut(1f - mFactor) : mFactor;
		if (animationCurve != null) t = animationCurve.Evaluate(t);
		OnUpdate(t);
	}

	private static float BounceOut(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	/// <summary>
	/// Applies the eased position t (0 = from, 1 = to) to the tweened value.
	/// </summary>
	internal abstract void OnUpdate(float t);
}
