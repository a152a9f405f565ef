/*
 * Slides one menu item vertically between its rest position and a spot below its parent, using a
 * TweenPosition added in Awake. Show plays the tween forward and Hide plays it in reverse, and
 * further calls are ignored while one runs. On completion, timed by Invoke or by the tween's
 * finished event, OnDidAppear or OnDidDisappear fires according to the tween direction.
 */
using UnityEngine;

public class UIMenuContextualItem : MonoBehaviour {
	public delegate void MenuContextualItemCallback(UIMenuContextualItem item);
	private Transform root;

	public UIMenuContextualItem.MenuContextualItemCallback OnWillAppear;
	public UIMenuContextualItem.MenuContextualItemCallback OnDidAppear;
	public UIMenuContextualItem.MenuContextualItemCallback OnWillDisappear;
	public UIMenuContextualItem.MenuContextualItemCallback OnDidDisappear;

	private TweenPosition tweenPosition;
	private bool isAnimating = false;
	private EventDelegate onCompleteAnimation;

	private Vector3 toPosition = Vector3.zero;
	private Vector3 fromPosition = Vector3.zero;

	public void Awake() {
		this.root = this.gameObject.transform;

		this.tweenPosition = this.gameObject.AddComponent<TweenPosition>();
		this.tweenPosition.enabled = false;
		if(!UIMenuContextual.TWEEN_CALLBACK_INVOKE) {
			this.onCompleteAnimation = new EventDelegate(this.OnCompleteTween);
			this.tweenPosition.AddOnFinished(this.onCompleteAnimation);
		}

		// The position at Awake is taken as the shown position; Show and Hide later animate only y
		// around it.
		this.toPosition = this.root.localPosition;
		this.fromPosition = this.root.localPosition;
		// Places the hidden spot just below the parent's lower edge: a parent 200 high and an item
		// 40 high give -100 - 20 - 20 = -140.
		this.fromPosition.y = -(((Transform)this.root.parent).GetComponent<UIWidget>().height / 2) - (this.root.GetComponent<UIWidget>().height / 2) - 20f;

		this.Reset();
	}

	public void Start() {
	}

	public void Reset() {
		this.isAnimating = false;
		this.tweenPosition.ignoreTimeScale = true;
		this.tweenPosition.duration = 0f;
		this.tweenPosition.to = this.toPosition;
		this.tweenPosition.from = this.fromPosition;
		this.tweenPosition.StopAllCoroutines();
		if(UIMenuContextual.TWEEN_CALLBACK_INVOKE) {
			this.CancelInvoke("OnCompleteTween");
		}

		// Snaps to the hidden spot at once; the following Hide with reset true only updates the
		// tween's ends and starts nothing.
		this.root.localPosition = this.fromPosition;
		this.isAnimating = false;
		this.Hide(0f, true);
	}

	public void Update () {
	}

	public void Show() {
		this.Show(0.5f);
	}

	public void Show(float tweenPositionDuration) {
		if(this.IsAnimating()) {
			return;
		}

		if(null != this.OnWillAppear) {
			this.OnWillAppear(this);
		}

		// Copying the current x into both ends keeps any horizontal placement made by the menu's
		// alignment, so only y moves.
		Vector3 to = this.tweenPosition.to;
		to.x = this.root.localPosition.x;
		this.tweenPosition.to = to;
		Vector3 from = this.tweenPosition.from;
		from.x = this.root.localPosition.x;
		this.tweenPosition.from = from;
		this.tweenPosition.duration = tweenPositionDuration;

		// Starting from the hidden spot means a Show always slides the whole way up, wherever the
		// item was.
		this.root.localPosition = this.tweenPosition.from;
		this.isAnimating = true;
		this.tweenPosition.PlayForward();
		if(UIMenuContextual.TWEEN_CALLBACK_INVOKE) {
			this.CancelInvoke("OnCompleteTween");
			this.Invoke("OnCompleteTween", tweenPositionDuration);
		}
	}

	public void Hide() {
		this.Hide(0.5f, false);
	}

	public void Hide(float tweenPositionDuration) {
		this.Hide(tweenPositionDuration, false);
	}

	private void Hide(float tweenPositionDuration, bool reset) {
		if(this.IsAnimating()) {
			return;
		}

		if(!reset && null != this.OnWillDisappear) {
			this.OnWillDisappear(this);
		}

		Vector3 to = this.tweenPosition.to;
		to.x = this.root.localPosition.x;
		this.tweenPosition.to = to;
		Vector3 from = this.tweenPosition.from;
		from.x = this.root.localPosition.x;
		this.tweenPosition.from = from;
		this.tweenPosition.duration = tweenPositionDuration;

		// With reset true nothing plays and isAnimating stays false, so no completion callback
		// follows.
		if(!reset) {
			this.isAnimating = true;
			this.tweenPosition.PlayReverse();
			if(UIMenuContextual.TWEEN_CALLBACK_INVOKE) {
				this.CancelInvoke("OnCompleteTween");
				this.Invoke("OnCompleteTween", tweenPositionDuration);
			}
		}
	}

	public bool IsAnimating() {
		return this.isAnimating;
	}

	private void OnCompleteTween() {
		this.isAnimating = false;
		if(tweenPosition.direction == AnimationOrTween.Direction.Forward) {
			if(null != this.OnDidAppear) {
				this.OnDidAppear(this);
			}
		} else if(tweenPosition.direction == AnimationOrTween.Direction.Reverse) {
			if(null != this.OnDidDisappear) {
				this.OnDidDisappear(this);
			}
		}
	}

	public void OnDestroy() {
		if(UIMenuContextual.TWEEN_CALLBACK_INVOKE) {
			this.CancelInvoke("OnCompleteTween");
		} else {
			this.tweenPosition.RemoveOnFinished(this.onCompleteAnimation);
		}
	}
}
