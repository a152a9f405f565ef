/*
 * Drives menu selection through UICenterOnChild on the same object. Centering is turned off while
 * dragging and restored with its saved spring strength afterwards. The index of the centered child
 * is recorded, and next or previous centers a neighbour, clamped to the ends of the list.
 */
using UnityEngine;

public class UIScrollViewMenu : MonoBehaviour {

	Transform root;
	UIScrollView scrollView;
	UICenterOnChild centerOnChild;
	UIAlignContent alignContent;
	Transform selectedItem;
	float springStrength;
	/// <summary>
	/// Stays at -1 until a child has been centered.
	/// </summary>
	int selectedItemIndex = -1;

	public void Awake() {
		root = this.gameObject.transform;
		centerOnChild = root.GetComponent<UICenterOnChild>();
		springStrength = centerOnChild.springStrength;
		centerOnChild.onCenter += OnSelectItem;
		scrollView = root.GetComponent<UIScrollView>();
		alignContent = root.GetComponent<UIAlignContent>();
		scrollView.onDragStarted += OnDragStarted;
		scrollView.onDragFinished += OnDragFinished;
	}

	public void Start() {

	}

	public void OnDragStarted() {
		centerOnChild.enabled = false;
		centerOnChild.springStrength = 0.0f;
	}

	public void OnDragFinished() {
		centerOnChild.enabled = true;
		centerOnChild.springStrength = springStrength;
	}

	/// <summary>
	/// Looks up UICenterOnChild on this object or a parent at call time, rather than using the one
	/// found in Awake.
	/// </summary>
	public void Select(Transform transform) {
		UICenterOnChild centerOnChild = root.GetComponentInParent<UICenterOnChild>();
		if (centerOnChild != null) {
			centerOnChild.CenterOn(transform);
		}
	}

	/// <summary>
	/// Records the centered object and its position among root's children. If the object is not a
	/// direct child, the index keeps its old value.
	/// </summary>
	void OnSelectItem(GameObject gameObject) {
		selectedItem = gameObject.transform;
		for (int i = 0; i < root.childCount; i++) {
			Transform child = root.GetChild(i);
			if (child == selectedItem) {
				selectedItemIndex = i;
				break;
			}
		}
	}

	public Transform GetSelectedItem() {
		return this.selectedItem;
	}

	public void SelectNextItem() {
		if (root.childCount == 0) {
			return;
		}
		// The field itself is increased without a limit; only the local copy is clamped. With five
		// children and index 4, the field becomes 5 and child 4 is centered again. From -1, the
		// first call centers child 0.
		int selectItemIndex = selectedItemIndex += 1;
		if (selectItemIndex > root.childCount - 1) {
			selectItemIndex = root.childCount - 1;
		}
		Transform item = root.GetChild(selectItemIndex);
		centerOnChild.CenterOn(item);
	}

	public void SelectPreviousItem() {
		if (root.childCount == 0) {
			return;
		}
		// Likewise, from index 0 the field becomes -1 while child 0 is centered.
		int selectItemIndex = selectedItemIndex -= 1;
		if (selectItemIndex < 0) {
			selectItemIndex = 0;
		}
		Transform item = root.GetChild(selectItemIndex);
		centerOnChild.CenterOn(item);
	}

	/// <summary>
	/// Realigns the content on every frame.
	/// </summary>
	public void Update() {
		alignContent.Align();
	}

	public void OnDestroy() {

	}

}
