/*
 * Keeps this widget docked against one side of its parent. At Awake and again every frame, it
 * reads both boundaries through NGUIUtility and sets the local position so the widget sits just
 * outside the chosen parent edge, separated by offset and centered on the other axis.
 */
using UnityEngine;

namespace SOLDERA.UI {
	
public class UIWidgetTail : MonoBehaviour {
	
	public enum TailType {
		Top,
		Bottom,
		Left,
		Right
	};
	
	private Transform root;
	public TailType tail = TailType.Right;
	public float offset = 10.0f;
	
	// Use this for initialization
	public void Awake () {
		root = gameObject.transform;
		Tail();
	}
	
	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		Tail();
	}
	
	public void Tail() {
		Vector3 	vTmp 	= Vector3.zero;
		Primitive.Boundary childBoundary 	= SOLDERA.Utility.NGUIUtility.GetInstance().GetWidgetBoundary(root, root);
		Primitive.Boundary parentBoundary 	= SOLDERA.Utility.NGUIUtility.GetInstance().GetWidgetBoundary(root.parent, root.parent);
		
		// Right example: parent right 100, child left -20 and offset 10 give x = 120 + 10 = 130,
		// which puts the child's left edge 10 units past the parent's right edge.
		if (tail == TailType.Right) {
			vTmp.x = (parentBoundary.right - childBoundary.left) + offset;
			vTmp.y = ((parentBoundary.top + parentBoundary.bottom) / 2.0f) - ((childBoundary.top + childBoundary.bottom) / 2.0f);
		} else if (tail == TailType.Left) {
			vTmp.x = (parentBoundary.left - childBoundary.right) - offset;
			vTmp.y = ((parentBoundary.top + parentBoundary.bottom) / 2.0f) - ((childBoundary.top + childBoundary.bottom) / 2.0f);
		} else if (tail == TailType.Top) {
			vTmp.x = ((parentBoundary.left + parentBoundary.right) / 2.0f) - ((childBoundary.left + childBoundary.right) / 2.0f);
			vTmp.y = (parentBoundary.top - childBoundary.bottom) + offset;
		} else if (tail == TailType.Bottom) {
			vTmp.x = ((parentBoundary.left + parentBoundary.right) / 2.0f) - ((childBoundary.left + childBoundary.right) / 2.0f);
			vTmp.y = (parentBoundary.bottom - childBoundary.top) - offset;
		}
		
		root.localPosition = vTmp;
	}
}
}
