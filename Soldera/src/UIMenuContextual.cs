/*
 * Drives a contextual menu whose children slide in and out while the root fades. Children are
 * wrapped as UIMenuContextualItem when they appear under the root, and each item's completion
 * callbacks report back here. Show and Hide start the fade plus one slide for each active item.
 * Further calls are then refused until the fade timer and every item are done. Only then is
 * OnDidAppear or OnDidDisappear raised, chosen by the fade direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMenuContextual : MonoBehaviour {
	public delegate void MenuContextualCallback(UIMenuContextual menu);
	private Transform root;
	private UIWidget rootWidget;
	private UIAlignContent alignContent;

	public UIMenuContextual.MenuContextualCallback OnWillAppear;
	public UIMenuContextual.MenuContextualCallback OnDidAppear;
	public UIMenuContextual.MenuContextualCallback OnWillDisappear;
	public UIMenuContextual.MenuContextualCallback OnDidDisappear;

	public UIAlignContent.Alignment align = UIAlignContent.Alignment.HorizontallyCenter;
	public float offset = 10f;
	public float tweenAlphaDuration = 0.05f;
	public float tweenPositionDuration = 0.05f;
	public float tweenPositionOffsetDuration = 0.05f;

	/// <summary>
	/// When true, completion is timed with Invoke for the tween duration; when false, the tweens'
	/// OnFinished event is used instead. The items read this switch too.
	/// </summary>
	public static bool TWEEN_CALLBACK_INVOKE = true;

	private bool isAnimating = false;
	/// <summary>
	/// Stays true from Show or Hide until OnCallbacks has raised the final callback, so IsAnimating
	/// also covers the gap between the fade ending and the last item finishing.
	/// </summary>
	private bool isInvokeCallbacks = false;

	private TweenAlpha tweenAlpha;
	private EventDelegate onCompleteAnimation;

	private List<Transform> children = new List<Transform>();
	private List<UIMenuContextualItem> items = new List<UIMenuContextualItem>();

	private object data;

	public void Awake() {
		this.root = this.gameObject.transform;
		this.rootWidget = this.root.GetComponent<UIWidget>();

		this.alignContent = this.gameObject.AddComponent<UIAlignContent>();
		this.alignContent.centerVertically = false;
		this.alignContent.align = this.align;
		this.alignContent.offset = this.offset;
		// Registers the children already present; children added later arrive through the same
		// method, which Unity calls when the list of children changes.
		this.OnTransformChildrenChanged();

		this.tweenAlpha = this.gameObject.AddComponent<TweenAlpha>();
		this.tweenAlpha.enabled = false;
		if(!TWEEN_CALLBACK_INVOKE) {
			this.onCompleteAnimation = new EventDelegate(this.OnCompleteTween);
			this.tweenAlpha.AddOnFinished(this.onCompleteAnimation);
		}

		this.Reset(false);
	}

	public void Start() {
	}

	public void Reset() {
		this.Reset(true);
	}

	/// <summary>
	/// Returns the menu to hidden and idle without raising callbacks: alpha is set to 0, the fade
	/// is rewound to run from 0 to 1 with zero duration, and any pending completion timer is
	/// cancelled.
	/// </summary>
	private void Reset(bool shouldResetChildren) {
		if(shouldResetChildren && null != this.root) {
			foreach(var i in this.items) {
				i.Reset();
			}
		}

		this.data = null;
		this.isAnimating = false;
		this.isInvokeCallbacks = false;

		if(null != this.tweenAlpha) {
			this.tweenAlpha.ignoreTimeScale = true;
			this.tweenAlpha.duration = 0f;
			this.tweenAlpha.to = 1f;
			this.tweenAlpha.from = 0f;
			this.tweenAlpha.StopAllCoroutines();
			if(TWEEN_CALLBACK_INVOKE) {
				this.CancelInvoke("OnCompleteTween");
			}
		}

		this.rootWidget.alpha = 0f;
		this.isAnimating = false;
		// With reset true, Hide only realigns the content; it plays no tween and raises nothing.
		this.Hide(true);
	}

	public object GetData() {
		return this.data;
	}

	public void SetData(object data) {
		this.data = data;
	}

	public void Update () {
	}

	public void OnTransformChildrenChanged() {
		foreach(Transform child in this.root) {
			// The children list keeps a child from being wrapped twice.
			if(this.children.Contains(child)) {
				continue;
			}

			var item = child.gameObject.AddComponent<UIMenuContextualItem>();
			item.OnWillAppear = this.OnWillAppearItem;
			item.OnDidAppear = this.OnDidAppearItem;
			item.OnWillDisappear = this.OnWillDisappearItem;
			item.OnDidDisappear = this.OnDidDisappearItem;
			this.items.Add(item);
			this.children.Add(child);
		}
	}

	public bool IsAnimating() {
		return this.isAnimating || this.IsChildrenAnimating() || this.isInvokeCallbacks;
	}

	public bool IsChildrenAnimating() {
		foreach(var i in this.items) {
			if(i.gameObject.activeSelf && i.IsAnimating()) {
				return true;
			}
		}

		return false;
	}

	public void Show() {
		if(this.IsAnimating()) {
			return;
		}

		if(null != this.OnWillAppear) {
			this.OnWillAppear(this);
		}

		this.alignContent.Align();
		// Reverse flips the stored list in place, so the item order alternates on each Show, and
		// Hide walks whatever order the last Show left.
		this.items.Reverse();
		float delay = this.tweenPositionDuration;
		foreach(var i in this.items) {
			if(i.gameObject.activeSelf) {
				// The value passed becomes the item's slide duration: with the defaults, active
				// items get 0.10, 0.15 and 0.20 seconds, so they settle one after another.
				i.Show(delay += this.tweenPositionOffsetDuration);
			}
		}

		this.tweenAlpha.duration = this.tweenAlphaDuration;
		this.isAnimating = true;
		this.isInvokeCallbacks = true;
		this.tweenAlpha.PlayForward();
		if(TWEEN_CALLBACK_INVOKE) {
			this.CancelInvoke("OnCompleteTween");
			this.Invoke("OnCompleteTween", this.tweenAlphaDuration);
		}
	}

	public void Hide() {
		this.Hide(false);
	}

	private void Hide(bool reset) {
		if(this.IsAnimating()) {
			return;
		}

		if(!reset && null != this.OnWillDisappear) {
			this.OnWillDisappear(this);
		}

		this.alignContent.Align();
		float delay = this.tweenPositionDuration;
		if(!reset) {
			foreach(var i in this.items) {
				if(i.gameObject.activeSelf) {
					i.Hide(delay += this.tweenPositionOffsetDuration);
				}
			}
		}

		this.tweenAlpha.duration = this.tweenAlphaDuration;
		if(!reset) {
			this.isAnimating = true;
			this.isInvokeCallbacks = true;
			this.tweenAlpha.PlayReverse();
			if(TWEEN_CALLBACK_INVOKE) {
				this.CancelInvoke("OnCompleteTween");
				this.Invoke("OnCompleteTween", this.tweenAlphaDuration);
			}
		}
	}

	private void OnCompleteTween() {
		this.isAnimating = false;
		this.OnCallbacks();
	}

	private void OnWillAppearItem(UIMenuContextualItem item) {
	}

	private void OnDidAppearItem(UIMenuContextualItem item) {
		this.OnCallbacks();
	}

	private void OnWillDisappearItem(UIMenuContextualItem item) {
	}

	private void OnDidDisappearItem(UIMenuContextualItem item) {
		this.OnCallbacks();
	}

	private void OnCallbacks() {
		// Each finishing item and the fade timer call this; only the last one to finish gets past
		// this check and raises the callback.
		if(this.isAnimating || this.IsChildrenAnimating()) {
			return;
		}

		this.isInvokeCallbacks = false;
		if(tweenAlpha.direction == AnimationOrTween.Direction.Forward) {
			if(null != this.OnDidAppear) {
				this.OnDidAppear(this);
			}
		} else if(tweenAlpha.direction == AnimationOrTween.Direction.Reverse) {
			if(null != this.OnDidDisappear) {
				this.OnDidDisappear(this);
			}
		}
	}

	public void OnDestroy() {
		this.items.Clear();
		this.children.Clear();

		if(TWEEN_CALLBACK_INVOKE) {
			this.CancelInvoke("OnCompleteTween");
		} else {
			this.tweenAlpha.RemoveOnFinished(this.onCompleteAnimation);
		}
	}
}
