/*
 * At start, walks this object's hierarchy depth-first and sets each UIWidget's depth to its
 * nesting level: 0 for this object, 1 for children, 2 for grandchildren.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class NGUI_DepthFixer : MonoBehaviour
{
	void Start()
	{
		setNguiDepth(transform, 0);
	}
	
	private void setNguiDepth(Transform t, int depth)
	{
		UIWidget widget = t.GetComponent<UIWidget>();
		if (widget) {
			widget.depth = depth;
		}
		
		for (int i = 0; i < t.childCount; i++) {
			setNguiDepth(t.GetChild(i), depth + 1);
		}
	}
}
