/*
 * Dimmed backdrop behind a popup. Awake moves it under the NGUI root and prepares an idle alpha
 * tween on its Background child. Show fades it in over 0.2 s, Hide fades it out over 0.1 s, and
 * the end of the fade-out destroys the object. A touch on it is passed to the Popup on its parent
 * transform.
 */
using System;
using System.Linq;
using UnityEngine;
using Com.NordeVo.Localization;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Faction;
using Analytics;
using HQ;
using SOLDERA.Loader;
using SOLDERA.HQ;
using SOLDERA.Utility;

namespace SOLDERA.UI
{
	public class PopupBackground : MonoBehaviour
	{
		private Transform root;
		private Transform background;
		private TweenAlpha tweenAlpha;

		/// <summary>
		/// Left unassigned, so it is 0 and the background starts fully transparent.
		/// </summary>
		private float ALPHA_BEGIN;
		private float ALPHA_END = 1F;
		private float TWEEN_FORWARD_DURATION = 0.2F;
		private float TWEEN_REVERSE_DURATION = 0.1F;
		private UITweener.Method TWEEN_METHOD;

		public PopupBackground()
		{
		}

		public void Awake()
		{
			root = this.gameObject.transform;
			root.parent = NGUIUtility.GetInstance().GetRoot().transform;
			root.localScale = Vector3.one;
			background = root.FindChild("Background");

			tweenAlpha = background.gameObject.AddComponent<TweenAlpha>();
			tweenAlpha.from = this.ALPHA_BEGIN;
			tweenAlpha.to = this.ALPHA_END;
			tweenAlpha.method = this.TWEEN_METHOD;
			tweenAlpha.AddOnFinished(OnCompleteTween);
			tweenAlpha.StopAllCoroutines();
			// Disabled right after setup so the tween stays idle until Show or Hide plays it.
			tweenAlpha.enabled = false;

			background.GetComponent<UIWidget>().alpha = this.ALPHA_BEGIN;
		}

		public void OnCompleteTween()
		{
			// Only the end of a reverse play destroys the backdrop; finishing the fade-in leaves
			// it in place.
			if (tweenAlpha.direction == AnimationOrTween.Direction.Reverse)
			{
				Dispose();
			}
		}

		public virtual void Show()
		{
			tweenAlpha.duration = TWEEN_FORWARD_DURATION;
			tweenAlpha.PlayForward();
		}

		public virtual void Hide()
		{
			tweenAlpha.duration = TWEEN_REVERSE_DURATION;
			tweenAlpha.PlayReverse();
		}

		public virtual void Dispose()
		{
			GameObject.Destroy(this.gameObject);
		}

		public void OnTouch(Transform transform)
		{
			// When the parent has no Popup component, the touch is ignored.
			Popup popup = this.gameObject.transform.parent.GetComponent<Popup>();
			if (popup != null)
				popup.OnBackground(popup);
		}
	}
}
