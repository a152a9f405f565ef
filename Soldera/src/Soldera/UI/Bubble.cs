/*
 * Base for NGUI popup bubbles that slide and fade in from below the screen, then slide and fade
 * back out. On Awake each bubble takes the next depth from BubbleManager, registers with it and is
 * parented under the map UI root. Neutralize must then run to fetch the tween components and park
 * the bubble hidden, before Show or Hide can work. Show and Hide play the same position and alpha
 * tweens forward or in reverse and tell every BubbleManager listener before the move;
 * OnCompleteTween tells them after the move and then either destroys or deactivates the bubble.
 * OnDestroy sends the final disappear notice and unregisters the bubble.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using SOLDERA.Map;
using SOLDERA.Map.Managers;
using SOLDERA.Map.UI;
using SOLDERA.Primitive;
using SOLDERA.Tutorial;
using SOLDERA.Utility;
using Prime31;

namespace SOLDERA.UI
{
	public class Bubble : MonoBehaviour
	{
		public delegate void TweenCallback();

		public Transform container;
		public Transform content;

		private object data = null;

		private TweenPosition tweenPosition;
		private TweenAlpha tweenAlpha;
		/// <summary>
		/// Scaled by 1.5 in Neutralize, so the bubble starts 48 units below the screen's bottom
		/// boundary.
		/// </summary>
		private float POINTER_HEIGHT = 32;

		private bool isAppeared = false;
		private bool isDestroying = false;

		private ILocalizer _localizer;
		private ITutorialLinearProvider _tutoLinearProvider;

		private bool disposeOnHide = true;

		/// <summary>
		/// Fetched lazily from Plugin on first use and cleared in Dispose.
		/// </summary>
		private ILocalizer localizer
		{
			get
			{
				if (_localizer == null)
				{
					_localizer = Plugin.Instance.GetGameActor<ILocalizer>();
				}
				return _localizer;
			}
		}

		private ITutorialLinearProvider tutoLinearProvider
		{
			get
			{
				if (_tutoLinearProvider == null)
				{
					_tutoLinearProvider = Plugin.Instance.GetGameActor<ITutorialLinearProvider>();
				}
				return _tutoLinearProvider;
			}
		}

		public virtual void Awake ()
		{
			UIPanel panel = GetComponent<UIPanel>();

			panel.depth = BubbleManager.GetInstance().GetNextBubbleDepth();
			NGUITools.BringForward(panel.gameObject);

			BubbleManager.GetInstance().AddBubble(this);

			Transform uiRoot = MapManagerProvider.MapUIManagers.GetComponent<MapUI>().UiRoot.transform;
			// The scale is reset to one after reparenting under the UI root.
			NGUIUtility.GetInstance().RelateParentChild(uiRoot, gameObject.transform);

			gameObject.transform.localScale = Vector3.one;
		}

		public virtual void Update()
		{
			if (Input.GetKeyDown (KeyCode.Escape)) 
			{
				// While the linear tutorial is unfinished, Escape asks whether to quit instead of
				// closing the bubble, using localized texts with English fallbacks.
				if (tutoLinearProvider != null && !tutoLinearProvider.LinearIsComplete)
				{
					if (localizer != null)
					{
						EtceteraAndroidManager.alertButtonClickedEvent += onAlertTouch;
						EtceteraAndroid.showAlert(localizer.GetLocalizedText("POPUP_QUIT_ZZ_TITLE", "QUIT ZOMBIE ZONE"),
							localizer.GetLocalizedText("LABEL_QUIT_ZZ", "Do you really want to quit Zombie Zone?"),
							localizer.GetLocalizedText("BUTTON_YES", "YES"),
							localizer.GetLocalizedText("BUTTON_NO", "NO"));
					}
					return;
				}

				Hide();
			}
		}

		private void onAlertTouch(string button)
		{
			if (localizer == null) { return; }

			// The pressed button's label is compared with the localized yes text; on a match, the
			// Android activity is sent to the background rather than finished.
			if (button.CompareTo(localizer.GetLocalizedText("BUTTON_YES")) == 0)
			{
				using (AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
				{
					activity.Call<bool>("moveTaskToBack", true);
				}
			}

			// Removed after either answer, matching the subscription made in Update.
			EtceteraAndroidManager.alertButtonClickedEvent -= onAlertTouch;
		}

		public void Neutralize()
		{
			tweenAlpha = container.GetComponent<TweenAlpha> ();
			tweenAlpha.enabled = false;

			tweenPosition = container.GetComponent<TweenPosition> ();
			// The position tween runs from below the screen (from) up to the bubble's current
			// layout position (to): forward plays the appear, reverse plays the hide.
			tweenPosition.to = container.localPosition;

			Boundary boundary = NGUIUtility.GetInstance().GetScreenBoundary();
			float bottom = (boundary.bottom - POINTER_HEIGHT * 1.5f);
			
			Vector3 from = container.localPosition;
			from.y = bottom;
			tweenPosition.from = from;
			tweenPosition.StopAllCoroutines();
			tweenPosition.enabled = false;
			// OnCompleteTween runs each time the position tween finishes, in either direction.
			tweenPosition.AddOnFinished(new EventDelegate.Callback(OnCompleteTween));
			
			container.localPosition = from;
			
			gameObject.SetActive (false);
		}

		public virtual object GetData()
		{
			return data;
		}

		public virtual void SetData(object data)
		{
			this.data = data;
		}

		public bool IsAppeared()
		{
			return isAppeared;
		}

		public bool IsDestroying()
		{
			return isDestroying;
		}

		public virtual void Load()
		{

		}

		public void Show()
		{
			// Ignored while already appearing; a bubble that is hiding can be turned back into
			// showing.
			if (tweenPosition.enabled && tweenPosition.direction == AnimationOrTween.Direction.Forward)
			{
				return;
			}

			List<IBubbleListener> listeners = BubbleManager.GetInstance().GetListeners();
			
			// One failing listener stops the remaining ones from being notified, but the animation
			// still plays.
			try
			{
				foreach (IBubbleListener listener in listeners)
				{
					listener.OnWillAppearBubble(this);
				}
			}
			catch (Exception e)
			{
				Debug.Log ("Bubble - Exception - Show - " + e.Message);
			}

			gameObject.SetActive(true);

			tweenPosition.enabled = true;
			tweenPosition.PlayForward ();
			tweenAlpha.enabled = true;
			tweenAlpha.PlayForward ();
		}

		public void Hide()
		{
			// A null tween means Neutralize has not run, so there is nothing to hide.
			if (tweenPosition == null || (tweenPosition.enabled && tweenPosition.direction == AnimationOrTween.Direction.Reverse))
			{
				return;
			}

			tweenPosition.enabled = true;
			tweenAlpha.enabled = true;

			List<IBubbleListener> listeners = BubbleManager.GetInstance().GetListeners();

			try
			{
				foreach (IBubbleListener listener in listeners)
				{
					listener.OnWillDisappearBubble(this);
				}
			}
			catch (Exception e)
			{
				Debug.Log ("Bubble - Exception - Hide - " + e.Message);
			}

			tweenPosition.PlayReverse();
			tweenAlpha.PlayReverse();
		}
		
		public void OnCompleteTween()
		{
			List<IBubbleListener> listeners = BubbleManager.GetInstance().GetListeners();
			
			// The direction tells which play just finished: Forward completes Show, Reverse
			// completes Hide.
			if (tweenPosition.direction == AnimationOrTween.Direction.Forward)
			{
				isAppeared = true;
				
				try
				{
					foreach (IBubbleListener listener in listeners)
					{
						listener.OnDidAppearBubble(this);
					}
				}
				catch (Exception e)
				{
					Debug.Log("Bubble - Exception - OnCompleteTween - " + e.Message);
				}
			}
			else if (tweenPosition.direction == AnimationOrTween.Direction.Reverse)
			{
				isAppeared = false;

				if (disposeOnHide)
				{
					// In this branch, listeners learn of the disappearance from OnDestroy rather
					// than here.
					Dispose();
				}
				else
				{
					try
					{
						foreach (IBubbleListener listener in listeners)
						{
							listener.OnDidDisappearBubble(this);
						}
					}
					catch (Exception e)
					{
						Debug.Log("Bubble - Exception - OnCompleteTween - " + e.Message);
					}

					gameObject.SetActive (false);
				}
			}
		}

		public virtual void Dispose()
		{
			_localizer = null;
			_tutoLinearProvider = null;

			isDestroying = true;

			// IMPORTANT - Les StopAllCoroutines doivent se faire pendant les UDPATES, et pas pendant les DESTROY !!!
			// Cela explique pourquoi on fait les StopAllCoroutines avant Destroy().

			tweenPosition.StopAllCoroutines();
			tweenAlpha.StopAllCoroutines();

			// Unity's Destroy takes effect later in the frame, so the bubble is moved under
			// NGUIUtility's temporary parent straight away.
			gameObject.transform.parent = NGUIUtility.GetInstance().GetTemporary();
			Destroy(gameObject);
		}
		
		public virtual void OnDestroy()
		{
			List<IBubbleListener> listeners = BubbleManager.GetInstance().GetListeners();

			try
			{
				foreach (IBubbleListener listener in listeners)
				{
					listener.OnDidDisappearBubble(this);
				}
			}
			catch (Exception e)
			{
				Debug.Log ("Bubble - Exception - OnDestroy - " + e.Message);
			}

			// Unregisters from BubbleManager only after the listeners have been told.
			BubbleManager.GetInstance().RemoveBubble(this);
		}
	}
}
