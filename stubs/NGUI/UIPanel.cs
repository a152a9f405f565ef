// Stand-in for the NGUI kit: UIPanel keeps depth, sorting order and clip offset; it draws nothing.
using UnityEngine;

public class UIPanel : UIRect
{
	public int depth;
	public int sortingOrder;
	public Vector2 clipOffset = Vector2.zero;

	/// <summary>
	/// No clip region comes from a prefab here, so a panel spans the screen in the units of its
	/// UIRoot.
	/// </summary>
	public float width
	{
		get { return height * Screen.width / Screen.height; }
	}

	public float height
	{
		get
		{
			UIRoot root = GetComponentInParent<UIRoot>();
			return root != null ? root.activeHeight : Screen.height;
		}
	}

	public Vector3[] GetSides(Transform relativeTo)
	{
		float x0 = clipOffset.x - width * 0.5f;
		float y0 = clipOffset.y - height * 0.5f;
		return SidesOf(x0, y0, x0 + width, y0 + height, relativeTo);
	}
}
