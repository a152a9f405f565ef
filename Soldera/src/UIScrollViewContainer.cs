/*
 * Shows a long vertical list inside an NGUI scroll view but creates row objects only for rows near
 * the visible area. Load lays out every item once, storing each row's size, gap, index and data
 * under its local position, and sizes the root widget to the whole list. When the scroll view
 * moves, Update runs OnCheck. OnCheck first re-stacks the rows with their real widget sizes
 * through OnRevise, then asks the child provider for rows entering the view and pools or destroys
 * rows leaving it. Push and Pull insert or remove an item, reload, and shift the view so the rows
 * on screen stay put, then Refresh springs the content back inside the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIScrollViewContainer : MonoBehaviour {

	public delegate void CallbackChild (SOLDERA.Map.UIScrollViewContainerChild child);
	public CallbackChild OnChildAppear;
	public CallbackChild OnChildDisappear;
	/// <summary>
	/// Holds the scroll view position seen by the last OnCheck. Setting all three parts to
	/// float.MinValue marks it stale, so the next Update runs OnCheck again.
	/// </summary>
	Vector3 lastLocalPositionScrollView = Vector3.zero;
	/// <summary>
	/// All six maps are keyed by a row's local position from Load. x and z stay 0, and y drops by
	/// each row's height plus gap, so the first row sits at 0. visibleChilds and visibleWidgets
	/// hold only rows that currently have a game object.
	/// </summary>
	IDictionary<Vector3, SOLDERA.Map.UIScrollViewContainerChild> visibleChilds = new Dictionary<Vector3, SOLDERA.Map.UIScrollViewContainerChild>();
	IDictionary<Vector3, SOLDERA.Primitive.Size> widgetSizes = new Dictionary<Vector3, SOLDERA.Primitive.Size>();
	IDictionary<Vector3, int> widgetOffsets = new Dictionary<Vector3, int>();
	IDictionary<Vector3, int> widgetIndexs = new Dictionary<Vector3, int>();
	IDictionary<Vector3, object> widgetDatas = new Dictionary<Vector3, object>();
	IDictionary<Vector3, UIWidget> visibleWidgets = new Dictionary<Vector3, UIWidget>();
	/// <summary>
	/// Caps how many items Load and OnRevise lay out; 0 or less means there is no cap.
	/// </summary>
	public int maxChildCount;
	Transform root;
	UIWidget rootWidget;
	UIScrollView scrollView;
	IList<object> dataList;
	UIScrollViewContainerChildProvider childProvider;
	/// <summary>
	/// Margin used by Push: the view is shifted only when the content top is more than this far
	/// above the panel top.
	/// </summary>
	int SCROLLVIEW_TOP_OFFSET = 10;
	/// <summary>
	/// Scratch values; OnRevise and Load reset them at the start of each call.
	/// </summary>
	SOLDERA.Primitive.Size reviseContentSize = SOLDERA.Primitive.Size.Zero ();
	Vector3 reviseChildPosition = Vector3.zero;
	SOLDERA.Primitive.Size reviseDifferenceSize = SOLDERA.Primitive.Size.Zero ();
	SOLDERA.Primitive.Size loadContentSize = SOLDERA.Primitive.Size.Zero ();
	Vector3 loadChildPosition = Vector3.zero;

	/// <summary>
	/// Needs a UIWidget on this object and a UIScrollView on it or a parent. The top pivot makes
	/// the content grow downward from y 0, which matches the negative y of the row keys.
	/// </summary>
	public void Awake () {
		root = this.gameObject.transform;
		rootWidget = root.GetComponent<UIWidget> ();
		rootWidget.pivot = UIWidget.Pivot.Top;
		scrollView = root.GetComponentInParent<UIScrollView> ();
		lastLocalPositionScrollView = scrollView.transform.localPosition;
	}

	/// <summary>
	/// Copies the visible rows into a new list, so changing the result does not touch the
	/// container.
	/// </summary>
	public IList<SOLDERA.Map.UIScrollViewContainerChild> GetVisibleChilds() {
		IList<SOLDERA.Map.UIScrollViewContainerChild> items = new List<SOLDERA.Map.UIScrollViewContainerChild> ();
		using (IEnumerator<SOLDERA.Map.UIScrollViewContainerChild> enumerator = visibleChilds.Values.GetEnumerator() as IEnumerator<SOLDERA.Map.UIScrollViewContainerChild>) {
			while (enumerator.MoveNext()) {
				items.Add (enumerator.Current);
			}
		}
		return items;
	}

	public UIScrollViewContainerChildProvider GetChildrenProvider() {
		return childProvider;
	}

	public void SetChildrenProvider(UIScrollViewContainerChildProvider childrenProvider) {
		childProvider = childrenProvider;
	}

	/// <summary>
	/// Unload runs first, so a null list, a missing provider or a missing scroll view leaves the
	/// container empty. dataList keeps a reference to the caller's list, which Push and Pull later
	/// change in place.
	/// </summary>
	public void Load(IList<object> list) {
		Unload ();
		dataList = list;
		if (dataList == null || childProvider == null || scrollView == null) {
			return;
		}
		loadContentSize.width = 0.0f;
		loadContentSize.height = 0.0f;
		loadChildPosition.x = 0.0f;
		loadChildPosition.y = 0.0f;
		loadChildPosition.z = 0.0f;
		for (int i = 0; i < dataList.Count; i++) {
			if (maxChildCount > 0 && i > maxChildCount - 1) {
				break;
			}
			object data = dataList [i];
			SOLDERA.Primitive.Size widgetSize = childProvider.GetChildSize (data, i);
			int widgetOffset = childProvider.GetChildOffset (data, i);
			loadContentSize.height += widgetSize.height;
			// Gaps count only for rows between the first and the last. Three rows of height 100
			// and gap 10 give 100 + 110 + 100 = 310.
			if (i > 0 && i < dataList.Count - 1) {
				loadContentSize.height += widgetOffset;
			}
			if (widgetSize.width > loadContentSize.width) {
				loadContentSize.width = widgetSize.width;
			}
			Vector3 childKey = new Vector3 (loadChildPosition.x, loadChildPosition.y, loadChildPosition.z);
			widgetDatas [childKey] = data;
			widgetSizes [childKey] = widgetSize;
			widgetOffsets [childKey] = widgetOffset;
			widgetIndexs [childKey] = i;
			// The next row starts below this one and its gap; with height 100 and gap 10, the keys
			// go 0, -110, -220.
			loadChildPosition.y -= (widgetSize.height + widgetOffset);
		}
		if (loadContentSize.width > 0.0f) {
			rootWidget.width = (int)loadContentSize.width;
		}
		if (loadContentSize.height > 0.0f) {
			rootWidget.height = (int)loadContentSize.height;
		}
		// ResetPosition moves the view back to its start, which is why Push and Pull restore their
		// saved positions after calling Load.
		scrollView.ResetPosition ();
		scrollView.UpdateScrollbars(true);
		lastLocalPositionScrollView.x = float.MinValue;
		lastLocalPositionScrollView.y = float.MinValue;
		lastLocalPositionScrollView.z = float.MinValue;
	}

	/// <summary>
	/// Re-stacks the rows from y 0 using each shown widget's actual size, or the provider's size
	/// for rows without a widget. It moves shown widgets to their new spots and resizes the root
	/// widget, and if the root size changed, Refresh springs the content back into the panel.
	/// </summary>
	public void OnRevise() {
		if (widgetDatas == null || widgetDatas.Keys.Count == 0) {
			return;
		}
		// Rows are taken in the dictionary's enumeration order, and each is placed under the one
		// before it.
		IEnumerator<Vector3> keys = widgetDatas.Keys.GetEnumerator ();
		reviseContentSize.width = 0.0f;
		reviseContentSize.height = 0.0f;
		reviseChildPosition.x = 0.0f;
		reviseChildPosition.y = 0.0f;
		reviseChildPosition.z = 0.0f;
		int count = 0;
		while (keys.MoveNext ()) {

			if (maxChildCount > 0 && count > maxChildCount - 1) {
				break;
			}
			Vector3 childKey = keys.Current;
			SOLDERA.Primitive.Size widgetSize = widgetSizes [childKey];
			int widgetOffset = widgetOffsets [childKey];
			int widgetIndex = widgetIndexs [childKey];
			object data = widgetDatas [childKey];
			SOLDERA.Primitive.Size visibleWidgetSize = childProvider.GetChildSize (data, widgetIndex);
			UIWidget widget = null;
			if (visibleWidgets.ContainsKey(childKey)) {
				widget = visibleWidgets[childKey];
			}
			widgetSize.width = widget != null ? widget.width : visibleWidgetSize.width;
			widgetSize.height = widget != null ? widget.height : visibleWidgetSize.height;
			// childKey is a local copy here, so it only carries the new position to the widget;
			// the dictionary keys stay as Load made them.
			childKey.x = reviseChildPosition.x;
			childKey.y = reviseChildPosition.y;
			childKey.z = reviseChildPosition.z;
			if (widget != null) {
				widget.transform.localPosition = childKey;
			}
			reviseChildPosition.y -= (widgetSize.height + widgetOffset);
			reviseContentSize.height += widgetSize.height;
			// Here every row but the last adds its gap. Three rows of height 100 and gap 10 give
			// 100 + 10 + 100 + 10 + 100 = 320.
			if (count < widgetDatas.Keys.Count - 1) {
				reviseContentSize.height += widgetOffset;
			}
			if (widgetSize.width > reviseContentSize.width) {
				reviseContentSize.width = widgetSize.width;
			}
			count++;

		}
		reviseDifferenceSize.width = 0.0f;
		reviseDifferenceSize.height = 0.0f;
		// The differences are taken before the root is resized, so they compare the old size with
		// the new one.
		reviseDifferenceSize.width = rootWidget.width - reviseContentSize.width;
		reviseDifferenceSize.height = rootWidget.height - reviseContentSize.height;
		if (reviseContentSize.width > 0.0f) {
			rootWidget.width = (int)reviseContentSize.width;
		}
		if (reviseContentSize.height > 0.0f) {
			rootWidget.height = (int)reviseContentSize.height;
		}
		if (reviseDifferenceSize.width != 0.0f || reviseDifferenceSize.height != 0.0f) {
			Refresh ();
		}
	}

	/// <summary>
	/// Clears all layout data and row objects, and marks the scroll position stale.
	/// </summary>
	public void Unload() {
		widgetSizes.Clear ();
		widgetOffsets.Clear ();
		widgetDatas.Clear ();
		widgetIndexs.Clear ();
		visibleChilds.Clear ();
		visibleWidgets.Clear ();
		// Each pass takes child 0, so the loop ends only if each pass also takes that child out of
		// root. The reparent does this before Destroy, which Unity defers to the end of the frame,
		// and Push has to do the same.
		while (root != null && root.childCount > 0) {
			Transform children = root.GetChild(0);
			SOLDERA.Utility.PoolUtilityObject poolObject = children.GetComponent<SOLDERA.Utility.PoolUtilityObject>();
			if (poolObject != null) {
				poolObject.Push();
			} else {
				children.parent = SOLDERA.Utility.NGUIUtility.GetInstance().GetTemporary();
				GameObject.Destroy (children.gameObject);
			}
		}
		lastLocalPositionScrollView.x = float.MinValue;
		lastLocalPositionScrollView.y = float.MinValue;
		lastLocalPositionScrollView.z = float.MinValue;
	}

	/// <summary>
	/// Inserts an item at the top of the list and reloads. If the list was scrolled down, the view
	/// is moved by the new row's height and gap so the rows on screen stay where they were.
	/// </summary>
	public void Push(object data) {
		if (dataList == null || childProvider == null || scrollView == null) {
			return;
		}
		SOLDERA.Primitive.Boundary panelBoundary = SOLDERA.Utility.NGUIUtility.GetInstance ().GetPanelBoundary (scrollView.transform, scrollView.transform.parent);
		SOLDERA.Primitive.Boundary widgetBoundary = SOLDERA.Utility.NGUIUtility.GetInstance().GetWidgetBoundary(root, scrollView.transform.parent);
		Vector3 localPositionScrollView = scrollView.transform.localPosition;
		Vector2 scrollViewClipOffset = scrollView.panel.clipOffset;
		// Measured before Load, because Load resets the scroll view. The value is true when the
		// content top is more than 10 units above the panel top, that is, when the list is
		// scrolled down.
		bool moveScrollView = widgetBoundary.top > panelBoundary.top + SCROLLVIEW_TOP_OFFSET;
		// Index 0 is asked for because the item becomes the first row.
		SOLDERA.Primitive.Size childSize = childProvider.GetChildSize (data, 0);
		int childOffset = childProvider.GetChildOffset (data, 0);
		// dataList is the list that was passed to Load, so the caller's list gains the item too.
		dataList.Insert (0, data);
		Load (dataList);
		if (moveScrollView) {
			// Restores the position saved before Load, shifted by one row so the old content stays
			// on screen. A row of height 80 and gap 10 lowers the clip offset by 90 and raises the
			// transform by 90.
			scrollViewClipOffset.y -= (childSize.height + childOffset);
			scrollView.panel.clipOffset = scrollViewClipOffset;
			localPositionScrollView.y += (childSize.height + childOffset);
			scrollView.transform.localPosition = localPositionScrollView;
		}
		// After 0.1 seconds, Refresh springs the content back inside the panel if it left a gap.
		Invoke ("Refresh", 0.1f);
		lastLocalPositionScrollView.x = float.MinValue;
		lastLocalPositionScrollView.y = float.MinValue;
		lastLocalPositionScrollView.z = float.MinValue;
	}

	/// <summary>
	/// Picks the visible row with the highest y, which is the topmost one on screen. It skips the
	/// row that matches data by reference or by provider id, and returns float.MinValue in all
	/// parts when no other row is visible.
	/// </summary>
	Vector3 GetTrackChildPosition(object data) {
		IEnumerator<Vector3> positions = visibleChilds.Keys.GetEnumerator ();
		Vector3 result = new Vector3 (float.MinValue, float.MinValue, float.MinValue);
		while (positions.MoveNext ()) {
			Vector3 position = positions.Current;
			SOLDERA.Map.UIScrollViewContainerChild child = visibleChilds [position];
			if (child.GetData () == data || child.GetID () == childProvider.GetChildID (data, int.MinValue)) {
				continue;
			}
			// The first candidate is taken as it is; later ones replace it only if they are
			// higher.
			if (result.x == float.MinValue && result.y == float.MinValue && result.z == float.MinValue) {
				result = position;
				continue;
			}
			if (position.y > result.y) {
				result = position;
			}
		}
		return result;
	}

	/// <summary>
	/// Finds the first row whose data is the same object as data or has the same provider id. If
	/// none matches, it returns the float.MinValue marker.
	/// </summary>
	Vector3 GetRemoveChildPosition(object data) {
		IEnumerator<Vector3> positions = widgetDatas.Keys.GetEnumerator ();
		while (positions.MoveNext ()) {
			Vector3 position = positions.Current;
			object _data = widgetDatas [position];
			if (_data == data || childProvider.GetChildID (_data, int.MinValue) == childProvider.GetChildID (data, int.MinValue)) {
				return position;
			}
		}
		return new Vector3 (float.MinValue, float.MinValue, float.MinValue);
	}

	/// <summary>
	/// Removes an item while keeping the anchored row on screen: when the removed row was above it,
	/// the view moves back by that row's height and gap.
	/// </summary>
	public void Pull(object data) {
		if (dataList == null || childProvider == null || scrollView == null) {
			return;
		}
		Vector3 removePosition = GetRemoveChildPosition(data);
		if (removePosition.x == float.MinValue && removePosition.y == float.MinValue && removePosition.z == float.MinValue) {
			return;
		}
		Vector3 trackPosition = GetTrackChildPosition(data);
		// No other row is visible, so the item is removed and the list is reloaded at its reset
		// position.
		if (trackPosition.x == float.MinValue && trackPosition.y == float.MinValue && trackPosition.z == float.MinValue) {
			object _removeData = widgetDatas[removePosition];
			dataList.Remove(_removeData);
			Load(dataList);
			return;
		}
		Vector3 localPositionScrollView = scrollView.transform.localPosition;
		Vector2 scrollViewClipOffset = scrollView.panel.clipOffset;
		object removeData = widgetDatas[removePosition];
		int removeIndex = widgetIndexs[removePosition];
		int trackIndex = widgetIndexs[trackPosition];
		SOLDERA.Primitive.Size widgetSize = childProvider.GetChildSize (removeData, removeIndex);
		int widgetOffset = childProvider.GetChildOffset (removeData, removeIndex);
		// The tracked row is the topmost visible row other than the one being removed. Only a
		// removal above it changes what is on screen.
		if (removeIndex < trackIndex) {
			dataList.Remove(removeData);
			Load(dataList);
			// A removed row of height 60 and gap 10 raises the clip offset by 70 and lowers the
			// transform by 70, so the tracked row stays on screen.
			scrollViewClipOffset.y += (widgetSize.height + widgetOffset);
			scrollView.panel.clipOffset = scrollViewClipOffset;
			// Load resets the scroll view: the position is restored, moved with the clip offset.
			localPositionScrollView.y -= (widgetSize.height + widgetOffset);
			scrollView.transform.localPosition = localPositionScrollView;
		} else if (removeIndex > trackIndex) {
			dataList.Remove(removeData);
			Load(dataList);
			scrollView.panel.clipOffset = scrollViewClipOffset;
			scrollView.transform.localPosition = localPositionScrollView;
		} else {
			Debug.LogError("UIScrollViewContainer - Something is wrong");
		}
		Invoke ("Refresh", 0.1f);
		lastLocalPositionScrollView.x = float.MinValue;
		lastLocalPositionScrollView.y = float.MinValue;
		lastLocalPositionScrollView.z = float.MinValue;
	}

	/// <summary>
	/// Marks the scroll position stale, so the next Update runs OnCheck even without any scrolling.
	/// </summary>
	public void Check() {
		lastLocalPositionScrollView.x = float.MinValue;
		lastLocalPositionScrollView.y = float.MinValue;
		lastLocalPositionScrollView.z = float.MinValue;
	}

	/// <summary>
	/// Works out the visible band in the content's own y values, creates rows that overlap it and
	/// releases rows that have left it.
	/// </summary>
	void OnCheck() {
		if (dataList == null || childProvider == null || scrollView == null) {
			return;
		}
		OnRevise ();
		SOLDERA.Primitive.Boundary panelBoundary = SOLDERA.Utility.NGUIUtility.GetInstance ().GetPanelBoundary (scrollView.transform, scrollView.transform.parent);
		SOLDERA.Primitive.Boundary widgetBoundary = SOLDERA.Utility.NGUIUtility.GetInstance ().GetWidgetBoundary (root, scrollView.transform.parent);
		// With the content top 200 above the panel top and a panel 500 high, top is -200 and
		// bottom is -700. Rows with keys between these values are on screen.
		float top = panelBoundary.top - widgetBoundary.top;
		float bottom = top - panelBoundary.GetSize ().height;
		IEnumerator<Vector3> keys = widgetDatas.Keys.GetEnumerator();
		while (keys.MoveNext()) {
			Vector3 childKey = keys.Current;
			SOLDERA.Primitive.Size widgetSize = widgetSizes[childKey];
			int widgetOffset = widgetOffsets[childKey];
			int widgetIndex = widgetIndexs[childKey];
			object data = widgetDatas[childKey];
			UIWidget widget = null;
			if (visibleWidgets.ContainsKey(childKey)) {
				widget = visibleWidgets[childKey];
			}
			float widgetHeight = widget != null ? widget.height : widgetSize.height;
			// A row spans from its key down by its height, widened by its gap on both sides. A row
			// at key -150 with height 100 and gap 10 overlaps the band -700 to -200, because -260
			// <= -200 and -140 >= -700.
			if (childKey.y - widgetHeight - widgetOffset <= top && childKey.y + widgetOffset >= bottom) {
				if (visibleChilds.Keys.Contains(childKey)) {
					continue;
				}
				// The provider supplies the object. It is kept inactive while it is reparented and
				// placed, and is switched on only once it sits at its key.
				Transform child = childProvider.GetChildTransform(data, widgetIndex);
				child.gameObject.SetActive(false);
				child.parent = root;
				UIWidget childWidget = child.GetComponent<UIWidget>();
				childWidget.pivot = UIWidget.Pivot.Top;
				child.localScale = Vector3.one;
				child.localPosition = childKey;
				child.gameObject.SetActive(true);
				SOLDERA.Primitive.Size visibleWidgetSize = childProvider.GetChildSize(data, widgetIndex);
				// The provider's size overrides the widget's own size only when it is positive.
				if (visibleWidgetSize.width > 0.0f) {
					childWidget.width = (int)visibleWidgetSize.width;
				}
				if (visibleWidgetSize.height > 0.0f) {
					childWidget.height = (int)visibleWidgetSize.height;
				}
				SOLDERA.Map.UIScrollViewContainerChild visibleChild = child.GetComponent<SOLDERA.Map.UIScrollViewContainerChild>();
				if (visibleChild == null) {
					visibleChild = child.gameObject.AddComponent<SOLDERA.Map.UIScrollViewContainerChild>();
				}
				// The row is registered before its data, index and id are set, and before the
				// provider's OnChildAppear is called.
				visibleChilds[childKey] = visibleChild;
				visibleWidgets[childKey] = childWidget;
				visibleChild.SetData(data);
				visibleChild.SetIndex(widgetIndex);
				visibleChild.SetID(childProvider.GetChildID(data, widgetIndex));
				if (childProvider != null) {
					childProvider.OnChildAppear(visibleChild, widgetIndex);
				}
				continue;
			}
			// A row outside the band that still has an object is unregistered first. It is then
			// reported through OnChildDisappear, cleared, and pooled or destroyed.
			if (visibleChilds.Keys.Contains(childKey)) {
				SOLDERA.Map.UIScrollViewContainerChild child = visibleChilds[childKey];
				visibleChilds.Remove(childKey);
				visibleWidgets.Remove(childKey);
				if (childProvider != null) {
					childProvider.OnChildDisappear(child, widgetIndex);
				}
				child.Reset ();
				SOLDERA.Utility.PoolUtilityObject poolObject = child.GetComponent<SOLDERA.Utility.PoolUtilityObject> ();
				if (poolObject != null) {
					poolObject.Push ();
				} else {
					child.transform.parent = SOLDERA.Utility.NGUIUtility.GetInstance ().GetTemporary ();
					GameObject.Destroy (child.gameObject);
				}
				continue;
			}
		}
	}

	/// <summary>
	/// Springs the scroll view so the content leaves no gap. Content shorter than the panel is
	/// aligned to the top; otherwise a gap at the top is closed first, and only failing that a gap
	/// at the bottom. With the panel top at 250 and the content top at 230, top is 20, so the view
	/// moves up 20.
	/// </summary>
	void Refresh() {
		Vector3 localPositionScrollView = scrollView.transform.localPosition;
		SOLDERA.Primitive.Boundary panelBoundary = SOLDERA.Utility.NGUIUtility.GetInstance().GetPanelBoundary(scrollView.transform, scrollView.transform.parent);
		SOLDERA.Primitive.Boundary widgetBoundary = SOLDERA.Utility.NGUIUtility.GetInstance().GetWidgetBoundary(root, scrollView.transform.parent);
		if (widgetBoundary.top < panelBoundary.top || widgetBoundary.bottom > panelBoundary.bottom) {
			float top = panelBoundary.top - widgetBoundary.top;
			float bottom = panelBoundary.bottom - widgetBoundary.bottom;
			if (widgetBoundary.GetSize ().height < panelBoundary.GetSize ().height) {
				localPositionScrollView.y += top;
			} else {
				if (top >= 0.0f) {
					localPositionScrollView.y += top;
				} else if (bottom <= 0.0f) {
					localPositionScrollView.y += bottom;
				}
			}
			SpringPanel.Begin(scrollView.gameObject, localPositionScrollView, 8f);
		}
	}

	/// <summary>
	/// OnCheck runs only on frames where the scroll view moved or its last position was marked
	/// stale.
	/// </summary>
	public void Update() {
		Vector3 localPositionScrollView = scrollView.transform.localPosition;
		if (localPositionScrollView.x != lastLocalPositionScrollView.x || localPositionScrollView.y != lastLocalPositionScrollView.y || localPositionScrollView.z != lastLocalPositionScrollView.z) {
			OnCheck();
			lastLocalPositionScrollView.x = localPositionScrollView.x;
			lastLocalPositionScrollView.y = localPositionScrollView.y;
			lastLocalPositionScrollView.z = localPositionScrollView.z;
		}
	}

	/// <summary>
	/// The maps are set to null after this, so the container cannot be loaded again.
	/// </summary>
	public void OnDestroy() {
		Unload ();
		widgetSizes.Clear ();
		widgetSizes = null;
		widgetOffsets.Clear ();
		widgetOffsets = null;
		widgetDatas.Clear ();
		widgetDatas = null;
		widgetIndexs.Clear ();
		widgetIndexs = null;
		visibleChilds.Clear ();
		visibleChilds = null;
		visibleWidgets.Clear ();
		visibleWidgets = null;
	}

}
