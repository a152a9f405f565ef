/*
 * Sets up the scroll view on this object for one direction and keeps its content in place. Awake
 * sets the pivot and movement, adds a UIAlignContent, and hooks drag, momentum and flexible panel
 * events that spring a vertical list back into place. Refresh only raises a flag. Update applies
 * that flag at most once per frame by aligning the content, adjusting the view for the direction
 * and resetting its position, and raises the flag again when the child count changes.
 */
using UnityEngine;

public class UIScrollViewExtension : MonoBehaviour {

	public enum Direction {
		Vertical,
		Horizontal
	}
	public Direction direction = Direction.Horizontal;
	public float offset = 10.0f;
	Transform root;
	UIScrollView scrollView;
	UIAlignContent alignContent;
	int lastChildCount;
	bool isRefresh;

	public void Awake() {
		root = this.gameObject.transform;
		scrollView = root.GetComponent<UIScrollView>();
		// Assigning with = replaces any handlers already on these scroll view delegates.
		scrollView.onDragFinished = onScrollViewDragComplete;
		scrollView.onStoppedMoving = onScrollViewDragComplete;
		scrollView.onMomentumMove = onScrollViewDragComplete;
		scrollView.ResetPosition();
		// Only the direct children present at this point are hooked; flexible panels added later
		// are not.
		foreach (Transform child in scrollView.transform) {
			UIFlexiblePanel panelFlexible = child.GetComponent<UIFlexiblePanel>();
			if (panelFlexible != null) {
				panelFlexible.OnDidExpand = OnFlexiblePanelExpand;
				panelFlexible.OnDidCollapse = OnFlexiblePanelCollapse;
			}
		}
		alignContent = this.gameObject.AddComponent<UIAlignContent>();
		// Pivot, movement and alignment are chosen here only. OnHorizontalScrollView and
		// OnVerticalScrollView read direction again on each call.
		if (direction == Direction.Vertical) {
			alignContent.align = UIAlignContent.Alignment.VerticallyTop;
			scrollView.contentPivot = UIWidget.Pivot.Top;
			scrollView.movement = UIScrollView.Movement.Vertical;
			scrollView.disableDragIfFits = false;
		} else {
			alignContent.align = UIAlignContent.Alignment.HorizontallyLeft;
			scrollView.contentPivot = UIWidget.Pivot.Left;
			scrollView.movement = UIScrollView.Movement.Horizontal;
			scrollView.disableDragIfFits = true;
		}
		alignContent.offset = offset;
		alignContent.centerHorizontally = true;
		alignContent.centerVertically = true;
	}

	public void OnEnable() {
		Refresh();
	}

	public void Refresh() {
		isRefresh = true;
	}

	/// <summary>
	/// Does nothing until Refresh has set the flag, or while Awake has not yet added the align
	/// component.
	/// </summary>
	private void OnRefresh() {
		if (!isRefresh) {
			return;
		}
		if (alignContent == null) {
			return;
		}
		alignContent.Align();
		OnVerticalScrollView();
		OnHorizontalScrollView();
		scrollView.ResetPosition();
		isRefresh = false;
	}

	public void Start() {
		Refresh();
	}

	public SOLDERA.Primitive.Boundary GetBoundary() {
		return SOLDERA.Utility.NGUIUtility.GetInstance().GetPanelBoundary(root);
	}

	/// <summary>
	/// Assumes the children are ordered along the layout: top and left come from the first child,
	/// bottom and right from the last. With no children, the result is an empty boundary.
	/// </summary>
	public SOLDERA.Primitive.Boundary GetChildrenBoundary() {
		if (scrollView.transform.childCount == 0) {
			return SOLDERA.Primitive.Boundary.Zero();
		}
		Transform firstChild = scrollView.transform.GetChild(0);
		SOLDERA.Primitive.Boundary firstChildBoundary = SOLDERA.Utility.NGUIUtility.GetInstance().GetWidgetBoundary(firstChild, root.parent);
		Transform lastChild = scrollView.transform.GetChild(scrollView.transform.childCount - 1);
		SOLDERA.Primitive.Boundary lastChildBoundary = SOLDERA.Utility.NGUIUtility.GetInstance().GetWidgetBoundary(lastChild, root.parent);
		SOLDERA.Primitive.Boundary result = SOLDERA.Primitive.Boundary.Zero();
		result.top = firstChildBoundary.top;
		result.bottom = lastChildBoundary.bottom;
		result.left = firstChildBoundary.left;
		result.right = lastChildBoundary.right;
		return result;
	}

	/// <summary>
	/// OnRefresh runs before the count check, so a change in child count is applied on the next
	/// frame.
	/// </summary>
	public void Update() {
		OnRefresh();
		if (lastChildCount != root.childCount) {
			Refresh();
			lastChildCount = root.childCount;
		}
	}

	private void OnFlexiblePanelExpand(UIFlexiblePanel flexiblePanel) {
		OnVerticalScrollView();
	}

	private void OnFlexiblePanelCollapse(UIFlexiblePanel flexiblePanel) {
		OnVerticalScrollView();
	}

	private void onScrollViewDragComplete() {
		OnVerticalScrollView();
	}

	/// <summary>
	/// Content that fits within the panel's width is centered; wider content starts at the left
	/// edge.
	/// </summary>
	private void OnHorizontalScrollView() {
		if (direction != Direction.Horizontal) {
			return;
		}
		SOLDERA.Primitive.Boundary panelBoundary = SOLDERA.Utility.NGUIUtility.GetInstance().GetPanelBoundary(root);
		SOLDERA.Primitive.Boundary childrenBoundary = GetChildrenBoundary();
		if (childrenBoundary.GetSize().width <= panelBoundary.GetSize().width) {
			scrollView.contentPivot = UIWidget.Pivot.Center;
			scrollView.ResetPosition();
		} else {
			scrollView.contentPivot = UIWidget.Pivot.Left;
			scrollView.ResetPosition();
		}
	}

	/// <summary>
	/// Applies the same rule as the list container's Refresh to the children's bounds. Shorter
	/// content is aligned to the top; otherwise a top gap is closed before a bottom gap. With the
	/// panel top at 250 and the children's top at 230, top is 20, so the view moves up 20 and then
	/// 4 more.
	/// </summary>
	private void OnVerticalScrollView() {
		if (direction != Direction.Vertical) {
			return;
		}
		Vector3 localPosition = scrollView.transform.localPosition;
		SOLDERA.Primitive.Boundary panelBoundary = SOLDERA.Utility.NGUIUtility.GetInstance().GetPanelBoundary(root);
		SOLDERA.Primitive.Boundary childrenBoundary = GetChildrenBoundary();
		float top = panelBoundary.top - childrenBoundary.top;
		float bottom = panelBoundary.bottom - childrenBoundary.bottom;
		if (childrenBoundary.GetSize().height < panelBoundary.GetSize().height) {
			localPosition.y += top;
		} else {
			if (top >= 0.0f) {
				localPosition.y += top;
			} else if (bottom <= 0.0f) {
				localPosition.y += bottom;
			}
		}
		localPosition.y += 4.0f; // Revise
		SpringPanel.Begin(scrollView.gameObject, localPosition, 8f);
	}

}
