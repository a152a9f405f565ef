/*
 * Gives an object a short pulse: NGUI's TweenScale grows it from 1 to scale and back again. Bump
 * can also publish a BumpEvent through the plugin's front dispatcher. Awake builds the tween once
 * from scale and duration, so later edits to these have no effect. OnComplete chains the forward
 * run into a reverse run and then disables the tween.
 */
using UnityEngine;
using System;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core;

/// <summary>
/// Bumper effect.
/// </summary>
public class UIBumper : MonoBehaviour
{
    /// <summary>
    /// Effect setting.
    /// </summary>
    public Vector3 scale = new Vector3(1.2f, 1.2f);
    public float duration = 0.1f;

    private TweenScale tweenScale;
    private EventDelegate onComplete;
    private Plugin plugin;
    private BumpEvent bumpEvt;

    #region MonoBehaviour

    public void Awake()
    {
        plugin = Plugin.Instance;
        // One event object is reused, and its PlaySound flag is overwritten on each dispatch.
        bumpEvt = new BumpEvent();

        // Using NGUI tweening control.
        tweenScale = gameObject.AddComponent<TweenScale>();
        tweenScale.from = Vector3.one;
        tweenScale.to = scale;
        tweenScale.duration = duration;
        onComplete = new EventDelegate(OnComplete);
        tweenScale.AddOnFinished(onComplete);

        Reset();
    }

    public void Start()
    {
    }

    public void Update()
    {
    }

    #endregion

    #region Callback function

    public void OnComplete()
    {
        // Finishing forward starts the way back; finishing in reverse stops the tween, which ends
        // one bump.
        if (tweenScale.direction == AnimationOrTween.Direction.Forward)
        {
            tweenScale.PlayReverse();
        }
        else if (tweenScale.direction == AnimationOrTween.Direction.Reverse)
        {
            Reset();
        }
    }

    #endregion

    #region Main function

    private void Reset()
    {
        tweenScale.StopAllCoroutines();
        tweenScale.enabled = false;
    }

    public void Bump() 
    {
        Bump(false);
    }

    public void Bump(bool isDispatchToController, bool playSound = true)
    {
        // Bumping mid-pulse stops the current run first, so the new pulse starts forward.
        Reset();
        tweenScale.enabled = true;
        tweenScale.PlayForward();

        // Dispatches only when asked to and when the plugin and its dispatcher exist; the
        // parameterless overload never dispatches.
        if (isDispatchToController && plugin != null && plugin.FrontDispatcher != null)
        {
            bumpEvt.PlaySound = playSound;
            plugin.FrontDispatcher.DispatchEvent(BumpEvent.EVT_CMD_BUMPER_BUMP, bumpEvt);
        }
    }

    #endregion

    #region Disposable

    public void OnDestroy()
    {
        bumpEvt = null;
        tweenScale.RemoveOnFinished(onComplete);
    }

    #endregion
}

/// <summary>
/// Carries the PlaySound choice from Bump to handlers of EVT_CMD_BUMPER_BUMP.
/// </summary>
public class BumpEvent : IEventData
{
    public const string EVT_CMD_BUMPER_BUMP = "EVT_CMD_BUMPER_BUMP";

    public bool PlaySound;
}
