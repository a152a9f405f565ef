/*
 * Lays out the active children of an NGUI container in a row or column with a fixed gap. The group
 * is anchored left, right or center, or top, bottom or center, within the container's bounds. It
 * can also play a staggered scale-and-fade intro on those children. Each child receives a
 * UIAlignContentChild helper that re-aligns the parent whenever the child starts, is enabled or is
 * disabled, so showing or hiding a child reflows the rest. Alignment is skipped while the intro
 * runs. The intro ends either when the last child's fade finishes or when a timed Invoke fires,
 * and a guard makes sure it ends only once.
 */
using UnityEngine;
using SOLDERA.Primitive;
using SOLDERA.Utility;

public class UIAlignContent : MonoBehaviour {

	Transform root;

	public enum Alignment {
		VerticallyTop 					= 0,
		VerticallyBottom 				= 1,
		VerticallyCenter				= 2,
		HorizontallyLeft 				= 3,
		HorizontallyRight 				= 4,
		HorizontallyCenter				= 5
	}
	public Alignment align 				= Alignment.HorizontallyCenter;
	public float 	 offset				= 10f;

	public bool		 centerVertically 	= true;
	public bool 	 centerHorizontally	= true;

	public float	 animationDelay		= 0.3f;
	public float 	 unitAnimationDelay = 0.25f;
	public float	 unitAnimationDuration = 0.25f;

	public UITweener.Method unitAnimationAlphaMethod;
	public float 	 unitAnimationAlphaFrom = 0f;
	public float 	 unitAnimationAlphaTo = 1f;

	public UITweener.Method unitAnimationScaleMethod = UITweener.Method.BounceIn;
	public Vector3	 unitAnimationScaleFrom = new Vector3(4, 4, 4);
	public Vector3	 unitAnimationScaleTo = new Vector3(1, 1, 1);

	bool 			 isAnimating = false;

	public delegate void Callback(UIAlignContent alignContent);

	public Callback OnAnimationBegan;
	public Callback OnAnimationEnded;

	EventDelegate	 onAnimationOver;

	/// <summary>
	/// Attached to each child at runtime. It finds and caches the nearest UIAlignContent from its
	/// parent upward. It re-runs that layout and marks its labels changed so their text is redrawn.
	/// </summary>
	public class UIAlignContentChild : MonoBehaviour {
		Transform root;

		UIAlignContent alignContent;

		UILabel[] 					labels;

		public void Awake () {
			root = gameObject.transform;
		}

		public void Start () {
			Align();
		}

		public void OnEnable() {
			Align ();
		}

		public void OnDisable() {
			Align ();
		}

		public void Align() {
			Transform parent = root.parent;

			if (parent == null) {
				return;
			}

			if (alignContent == null) {
				alignContent = parent.GetComponentInParent<UIAlignContent>();
			}

			if (alignContent != null) {
				alignContent.Align();
			}

			if (labels == null) {
				labels = root.GetComponentsInChildren<UILabel>();
			}

			if (labels != null) {
				for (int i = 0; i < labels.Length; i++) {
					labels[i].MarkAsChanged();
				}
			}
		}
	}

	// Use this for initialization
	public void Awake () {
		root = gameObject.transform;

		onAnimationOver = new EventDelegate(OnAnimationOver);

		OnCheckChildren();
	}

	public void Start () {
		OnCheckChildren();
	}

	void OnCheckChildren() {
		// Does nothing while inactive or when there are no children, and skips the alignment as
		// well.
		if (!NGUITools.GetActive(this) || root == null || root.childCount == 0) {
			return;
		}

		// Only direct children get the helper; deeper descendants do not.
		foreach (Transform child in root) {
			UIAlignContentChild alignChild = child.GetComponent<UIAlignContentChild>();

			if (alignChild == null) {
				child.gameObject.AddComponent<UIAlignContentChild>();
			}
		}

		Align();
	}

	/// <summary>
	/// Unity calls this when children are added or removed. New children get a helper and the
	/// layout reflows.
	/// </summary>
	public void OnTransformChildrenChanged() {
		OnCheckChildren();
	}

	/// <summary>
	/// Sums the widths and the heights of the active children, with offset between each pair. For
	/// widths 50, 60 and 40 with offset 10, the width is 170. Both axes are summed, but only the
	/// one that matches the alignment is used.
	/// </summary>
	public Size GetContentSize () {

		Size size = Size.Zero();

		int step = 0;
		for (int i = 0; i < root.childCount; i++) {
			Transform tf = root.GetChild(i);

			if (!tf.gameObject.activeSelf) {
				continue;
			}

			if (step > 0) {
				size.width += offset;
				size.height += offset;
			}

			Size childWidgetSize = NGUIUtility.GetInstance().GetWidgetSize(tf);

			size.width += childWidgetSize.width;
			size.height += childWidgetSize.height;

			step ++;
		}

		return size;
	}

	void OnAlignContent() {

		Vector3 firstPosition = Vector3.zero;

		Size contentSize = GetContentSize();

		Boundary rootBoundary = NGUIUtility.GetInstance().GetWidgetBoundary(root, root);

		// Base on setting, set first local position for content
		// By default, center the content
		if (align == Alignment.HorizontallyLeft) {
			firstPosition.x = rootBoundary.left;
			firstPosition.y = 0;
		}

		else if (align == Alignment.HorizontallyRight) {
			firstPosition.x = rootBoundary.right - contentSize.width;
			firstPosition.y = 0;
		}

		else if (align == Alignment.HorizontallyCenter) {
			firstPosition.x = (rootBoundary.left + rootBoundary.right) / 2 - contentSize.width / 2;
			firstPosition.y = 0;
		}

		else if (align == Alignment.VerticallyTop) {
			firstPosition.x = 0;
			firstPosition.y = rootBoundary.top;
		}

		else if (align == Alignment.VerticallyBottom) {
			firstPosition.x = 0;
			// Bottom alignment starts the column at bottom plus the content height, so stepping
			// downward ends at the bottom edge.
			firstPosition.y = rootBoundary.bottom + contentSize.height;
		}

		else if (align == Alignment.VerticallyCenter) {
			firstPosition.x = 0;
			firstPosition.y = (rootBoundary.top + rootBoundary.bottom) / 2 + contentSize.height / 2;
		}

		for (int i = 0; i < root.childCount; i++) {
			Transform tf = root.GetChild(i);

			if (!tf.gameObject.activeSelf) {
				continue;
			}

			Size childContentSize = NGUIUtility.GetInstance().GetWidgetSize(tf);

			Boundary childContentBoundary = NGUIUtility.GetInstance().GetWidgetBoundary(tf, tf);

			Vector3 targetPosition = Vector3.zero;

			if (align == Alignment.VerticallyTop || align == Alignment.VerticallyBottom || align == Alignment.VerticallyCenter) {
				// Subtracting the child's own top or left boundary puts that edge, not the child's
				// pivot, on the cursor.
				targetPosition.y = firstPosition.y - childContentBoundary.top;
			} else {
				targetPosition.x = firstPosition.x - childContentBoundary.left;
			}

			// Turning off either centering flag keeps that axis at the child's current local
			// position.
			if (!centerVertically) {
				targetPosition.y = tf.localPosition.y; 
			}

			if (!centerHorizontally) {
				targetPosition.x = tf.localPosition.x; 
			}

			tf.localPosition = targetPosition;

			if (align == Alignment.VerticallyTop || align == Alignment.VerticallyBottom || align == Alignment.VerticallyCenter) {
				// The cursor advances by the child's size plus offset. In the example above, the
				// second child starts at -85 + 50 + 10 = -25.
				firstPosition.y -= childContentSize.height + offset;
			} else {
				firstPosition.x += childContentSize.width + offset;
			}
		}
	}

	public void OnEnable () {
		OnCheckChildren();
	}

	public void Align() {

		// Layout is frozen while the intro runs, so children are not moved in the middle of a
		// tween.
		if (isAnimating || !NGUITools.GetActive(this) || root == null || root.childCount == 0) {
			return;
		}

		OnAlignContent();
	}

	public bool IsAnimating() {
		return isAnimating;
	}

	/// <summary>
	/// Sets every active child widget to the starting alpha, so the children stay hidden until
	/// Animate plays.
	/// </summary>
	void OnPrepareAnimation () {
		// Get all widgets in side this sheet
		// And try to prepare for animation
		for (int i = 0; i < root.childCount; i++) {
			Transform tf = root.GetChild(i);

			if (!tf.gameObject.activeSelf) {
				continue;
			}

			UIWidget widget = tf.GetComponent<UIWidget>();

			if (widget == null) {
				continue;
			}

			widget.alpha = unitAnimationAlphaFrom;
		}
	}

	public void PrepareAnimation () {

		if (isAnimating || !NGUITools.GetActive(this) || root == null || root.childCount == 0) {
			return;
		}

		Align();

		OnPrepareAnimation();
	}

	public void OnAnimate () {

		isAnimating = true;

		// Each animated child starts one unitAnimationDuration after the one before it. With the
		// defaults, the delays are 0.3, 0.55, 0.8 and so on.
		float acceleratedDelay = animationDelay;

		for (int i = 0; i < root.childCount; i++) {
			Transform tf = root.GetChild (i);

			if (!tf.gameObject.activeSelf) {
				continue;
			}

			UIWidget widget = tf.GetComponent<UIWidget>();

			if (widget == null) {
				continue;
			}

			TweenScale scale = tf.gameObject.GetComponent<TweenScale>();

			if (scale == null) {
				scale = tf.gameObject.AddComponent<TweenScale>();
			}

			// Both tweens are disabled before they are reconfigured, so they restart from the new
			// from values when PlayForward runs.
			scale.enabled = false;

			tf.localScale = unitAnimationScaleFrom;

			scale.from = unitAnimationScaleFrom;
			scale.to = unitAnimationScaleTo;
			scale.method = unitAnimationScaleMethod;

			TweenAlpha alpha = tf.gameObject.GetComponent<TweenAlpha>();

			if (alpha == null) {
				alpha = tf.gameObject.AddComponent<TweenAlpha>();
			}

			alpha.enabled = false;

			widget.alpha = unitAnimationAlphaFrom;

			alpha.from = unitAnimationAlphaFrom;
			alpha.to = unitAnimationAlphaTo;
			alpha.method = unitAnimationAlphaMethod;

			scale.delay = acceleratedDelay;
			scale.duration = unitAnimationDuration;

			alpha.delay = acceleratedDelay;
			alpha.duration = unitAnimationDuration;

			alpha.RemoveOnFinished(onAnimationOver);

			// Only the child at the last index gets the finish hook. If that child is skipped, the
			// Invoke below still ends the animation.
			if (i == root.childCount - 1) {
				alpha.AddOnFinished(new EventDelegate.Callback(OnAnimationOver));
			}

			scale.PlayForward();
			alpha.PlayForward();

			acceleratedDelay += unitAnimationDuration;
		}

		if (OnAnimationBegan != null) {
			OnAnimationBegan(this);
		}

		CancelInvoke("OnAnimationOver");
		// A fallback end time at the final accumulated delay. Any earlier pending call is
		// cancelled first.
		Invoke("OnAnimationOver", acceleratedDelay);
	}

	void OnAnimationOver () {
		// Both the tween hook and the Invoke can reach this method. The guard makes
		// OnAnimationEnded fire once.
		if (!isAnimating) {
			return;
		}
		
		isAnimating = false;
		
		if (OnAnimationEnded != null) {
			OnAnimationEnded(this);
		}
	}

	public void Animate() {
		if (isAnimating || !NGUITools.GetActive(this) || root == null || root.childCount == 0) {
			return;
		}

		Align();

		OnAnimate();
	}

	public void OnDestroy () {
		// Cancelling here keeps a pending end call from firing on a destroyed component.
		CancelInvoke("OnAnimationOver");
	}
}
