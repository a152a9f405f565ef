/*
 * Base NGUI popup that registers itself with PopupManager, animates in and out with scale and
 * alpha tweens, and destroys itself once the hide animation ends. Awake gets the next panel depth,
 * adds the popup to the manager's list and reparents it under the NGUI root. It also leaves the
 * container shrunk and transparent. Show and Hide run the tweens forward or in reverse and
 * schedule OnCompleteTween after the matching duration. OnCompleteTween reads both tween
 * directions to fire OnDidShow, or OnDidHide followed by Dispose. Escape is handled only by the
 * popup at the end of the manager's list, and OnDestroy removes the popup from that list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SOLDERA.Sound;
using SOLDERA.Tutorial;
using SOLDERA.Utility;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using Prime31;

namespace SOLDERA.UI
{
  public class Popup : MonoBehaviour
  {
    public enum Category
    {
      Default,
      CommRoom,
      Account,
      Result,
    }

    public delegate void Callback(Popup popup);

    private Transform root;
    public Transform container;
    public Transform content;

    /// <summary>
    /// When true, OnCompleteTween returns at once, so a finished hide leaves the object alive and
    /// fires neither OnDidShow nor OnDidHide.
    /// </summary>
    private bool noDestroyOnHide = false;

    public Category category = Category.Default;

    public bool isBringAboveTutorial = false; //이 팝업이 튜토리얼 팝업보다 위에 떠야하는지
    public bool isCloseOnEnterBackground = false; //홈 버튼으로 인해 백그라운드로 갈때 이 팝업이 닫혀야하는지

    public Callback OnBackground = null;
    public Callback OnDidShow = null;
    public Callback OnDidHide = null;

    /// <summary>
    /// Opaque payload that this class only stores and returns through GetData and SetData.
    /// </summary>
    private object data;

    private TweenScale tweenScale;
    private TweenAlpha tweenAlpha;

    /// <summary>
    /// Start and end values for the container's scale and alpha; Awake also applies the BEGIN
    /// values so the popup stays invisible until Show.
    /// </summary>
    private Vector3 SCALE_BEGIN = new Vector3(0.8f, 0.8f);
    private Vector3 SCALE_END = new Vector3(1.0f, 1.0f);
    private float ALPHA_BEGIN = 0.0f;
    private float ALPHA_END = 1.0f;
    /// <summary>
    /// Show and Hide copy these into both tweens' durations and use the same value as the delay for
    /// the OnCompleteTween timer.
    /// </summary>
    private float TWEEN_FORWARD_DURATION = 0.25f;
    private float TWEEN_REVERSE_DURATION = 0.20f;
    private UITweener.Method TWEEN_METHOD = UITweener.Method.Linear;

    public bool showBackground = true;

    /// <summary>
    /// Set on the first Dispose call so that later calls, whether from the tween finish callback or
    /// the timer, return without destroying twice.
    /// </summary>
    private bool isDisposing = false;

    /// <summary>
    /// Awake sets both to true, so the open or close sound can only be silenced by changing them
    /// after Awake runs.
    /// </summary>
    public bool NeedPlayOpenSound { get; set; }
    public bool NeedPlayCloseSound { get; set; }

    public bool NoDestroyOnHide
    {
      get
      {
        return noDestroyOnHide;
      }
      set
      {
        this.noDestroyOnHide = value;
      }
    }

    private ILocalizer _localizer;
    /// <summary>
    /// Resolved lazily from the plugin on first use and cleared in Dispose, so the next access
    /// looks it up again.
    /// </summary>
    private ILocalizer localizer
    {
      get
      {
        if (_localizer == null)
        {
          _localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<ILocalizer>();
        }
        return _localizer;
      }
    }

    private ITutorialLinearProvider _tutoLinearProvider;
    private ITutorialLinearProvider tutoLinearProvider
    {
      get
      {
        if (_tutoLinearProvider == null)
        {
          _tutoLinearProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<ITutorialLinearProvider>();
        }
        return _tutoLinearProvider;
      }
    }

    /// MonoBehaviour
    public virtual void Awake()
    {
      this.root = this.gameObject.transform;

      UIPanel panel = GetComponent<UIPanel>();
      // The panel depth is requested from the manager before this popup joins the list that
      // IsOnTop reads.
      panel.depth = PopupManager.GetInstance().GetNextPopupDepth();

      PopupManager.GetInstance().AddPopup(this);

      // Reparenting under the NGUI root with unit local scale places the popup in the UI hierarchy
      // whatever parent it was created under.
      this.root.parent = NGUIUtility.GetInstance().GetRoot().transform;
      this.root.localScale = Vector3.one;

      //모든 Popup은 scale과 fade tween이 기본적으로 달려있기 때문에
      //설정을 할 필요없이 바로 사용할 수 있다
      tweenScale = container.gameObject.AddComponent<TweenScale>();
      tweenScale.from = SCALE_BEGIN;
      tweenScale.to = SCALE_END;
      tweenScale.method = TWEEN_METHOD;
      // The tweens are stopped and disabled right after being added, so nothing plays until Show
      // or Hide calls PlayForward or PlayReverse.
      tweenScale.StopAllCoroutines();
      tweenScale.enabled = false;
      // OnCompleteTween is hooked to the scale tween only; Show and Hide give the alpha tween the
      // same duration.
      tweenScale.AddOnFinished(OnCompleteTween);
      // The curve starts at 0, reaches 1.2 halfway through and ends at 1, shaping the scale tween
      // instead of a straight line.
      tweenScale.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0, 0, 1), new Keyframe(0.5f, 1.2f, 0.5f, 0.5f), new Keyframe(1, 1, 1, 0) });

      tweenAlpha = container.gameObject.AddComponent<TweenAlpha>();
      tweenAlpha.from = ALPHA_BEGIN;
      tweenAlpha.to = ALPHA_END;
      tweenAlpha.method = UITweener.Method.Linear;
      tweenAlpha.StopAllCoroutines();
      tweenAlpha.enabled = false;

      // Starting shrunk and fully transparent keeps the popup invisible until Show plays the
      // tweens forward; the container must carry a UIWidget.
      container.localScale = SCALE_BEGIN;
      container.GetComponent<UIWidget>().alpha = ALPHA_BEGIN;

      NeedPlayOpenSound = true;
      NeedPlayCloseSound = true;
    }

    public Category GetCategory()
    {
      return this.category;
    }

    public void SetCategory(Category category)
    {
      this.category = category;
    }

    public virtual int GetDepth()
    {
      UIPanel panel = GetComponent<UIPanel>();
      return panel.depth;
    }

    public virtual object GetData()
    {
      return this.data;
    }

    public virtual void SetData(object data)
    {
      this.data = data;
    }

    /// <summary>
    /// The last entry of the manager's list counts as the top popup, and an empty list means no
    /// popup is on top.
    /// </summary>
    public bool IsOnTop()
    {
      if (PopupManager.GetInstance().GetPopups().Count == 0)
        return false;

      IList<Popup> popups = PopupManager.GetInstance().GetPopups();
      Popup popup = popups[popups.Count - 1];
      return popup == this;
    }

    /// PRIVATES
    public virtual void Update()
    {
      // Only the top popup reacts to Escape, so one press closes at most one popup.
      if (Input.GetKeyDown(KeyCode.Escape) && IsOnTop())
      {
        // While the linear tutorial is unfinished, the popup stays open and a native Android quit
        // dialog is shown instead; onAlertTouch is subscribed here to receive the button press.
        if (tutoLinearProvider != null && !(tutoLinearProvider.LinearIsComplete) && localizer != null) //튜토리얼 진행 중일 시
        {
          //팝업 닫지 않음
          EtceteraAndroidManager.alertButtonClickedEvent += onAlertTouch;
          EtceteraAndroid.showAlert(localizer.GetLocalizedText("POPUP_QUIT_ZZ_TITLE", "QUIT ZOMBIE ZONE"), localizer.GetLocalizedText("LABEL_QUIT_ZZ", "Do you really want to quit Zombie Zone?"), localizer.GetLocalizedText("BUTTON_YES", "YES"), localizer.GetLocalizedText("BUTTON_NO", "NO"));
          return;
        }
        else if (BubbleManager.GetInstance().GetBubbles() != null && BubbleManager.GetInstance().GetBubbles().Count > 0)
        {
          //백버튼 먹통
          return;
        }
        else if (UIContextualBubble.Instance != null && UIContextualBubble.Instance.gameObject.activeSelf)
        {
          //백버튼 먹통
          return;
        }
        else
        {
          Hide(); //일반 적인 경우
        }
      }
    }


    private void onAlertTouch(string button)
    {
      if (localizer != null)
      {
        // The pressed button's text is compared with the localized YES label. On a match the
        // current Android activity is sent to the background with moveTaskToBack(true) rather than
        // closed.
        if (button.CompareTo(localizer.GetLocalizedText("BUTTON_YES")) == 0)
        {
          using (AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
          {
            activity.Call<Boolean>("moveTaskToBack", true);
          }
        }
        EtceteraAndroidManager.alertButtonClickedEvent -= onAlertTouch;
      }
    }

    public bool IsShowBackground()
    {
      return showBackground;
    }

    /// EVENTS
    public void OnCompleteTween()
    {
      if (noDestroyOnHide)
        return;

      // Both tweens forward means the show animation has ended. Both reversed means the hide has
      // ended, which fires OnDidHide and then destroys the popup.
      if (tweenScale.direction == AnimationOrTween.Direction.Forward && tweenAlpha.direction == AnimationOrTween.Direction.Forward && OnDidShow != null)
        OnDidShow(this);

      if (tweenScale.direction == AnimationOrTween.Direction.Reverse && tweenAlpha.direction == AnimationOrTween.Direction.Reverse)
      {
        if (OnDidHide != null)
          OnDidHide(this);

        Dispose();
      }
    }

    /// PUBLICS : INTERFACE
    public virtual void Load()
    {
    }

    public virtual void Show()
    {
      // Contextual bubbles are hidden and the Load hook runs before the animation starts, so
      // subclasses fill their content first.
      UIContextualBubble.HideAllContextualBubbles();
      this.Load();

      if (NeedPlayOpenSound)
      {
        SoundFxManager.Instance.PlaySound(SoundIds.OPEN_POPUP_DEFAULT);
      }

      tweenScale.duration = TWEEN_FORWARD_DURATION;
      tweenAlpha.duration = TWEEN_FORWARD_DURATION;
      tweenScale.PlayForward();
      tweenAlpha.PlayForward();

      // The timer also calls OnCompleteTween after the duration, alongside the scale tween's
      // finish callback. Cancelling first keeps only one call pending when Show and Hide follow
      // each other quickly.
      CancelInvoke("OnCompleteTween");
      Invoke("OnCompleteTween", TWEEN_FORWARD_DURATION);
    }

    public virtual void Hide()
    {
      if (NeedPlayCloseSound)
      {
        SoundFxManager.Instance.PlaySound(SoundIds.CLOSE_POPUP_DEFAULT);
      }

      tweenScale.duration = TWEEN_REVERSE_DURATION;
      tweenAlpha.duration = TWEEN_REVERSE_DURATION;
      tweenScale.PlayReverse();
      tweenAlpha.PlayReverse();

      CancelInvoke("OnCompleteTween");
      Invoke("OnCompleteTween", TWEEN_REVERSE_DURATION);
    }

    public virtual void Dispose()
    {
      if (isDisposing == true)
        return;

      isDisposing = true;
      CancelInvoke("OnCompleteTween");
      if (null != this.gameObject)
      {
        this._localizer = null;
        this._tutoLinearProvider = null;
        // Moving the object under the temporary parent takes it out of the NGUI root at once,
        // since GameObject.Destroy only removes it at the end of the frame.
        this.gameObject.transform.parent = NGUIUtility.GetInstance().GetTemporary();
        GameObject.Destroy(this.gameObject);
      }
    }

    public virtual void OnDestroy()
    {
      // Leaving the manager's list lets IsOnTop on the remaining popups treat the next entry as
      // the top one.
      this.OnBackground = null;

      PopupManager.GetInstance().RemovePopup(this);

      CancelInvoke("OnCompleteTween");
    }
  }
}
