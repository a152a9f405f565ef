// Stand-in for the NGUI kit: UIRect, the base of widgets and panels, with its four anchors.
// Nothing is laid out or drawn: the anchors keep what the game sets on them.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public int absolute;

		public void Set(Transform target, float relative, float absolute)
		{
			this.target = target;
			this.absolute = (int)Mathf.Floor(absolute + 0.5f);
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();

	/// <summary>
	/// Local point of t to world space, through the position and scale of each parent (the UI is
	/// not rotated).
	/// </summary>
	internal static Vector3 ToWorld(Transform t, Vector3 point)
	{
		for (; t != null; t = t.parent)
		{
			point = Vector3.Scale(point, t.localScale) + t.localPosition;
		}
		return point;
	}

	/// <summary>
	/// World point to the local space of t; null t leaves it in world space.
	/// </summary>
	internal static Vector3 ToLocal(Transform t, Vector3 point)
	{
		if (t == null) return point;
		point = ToLocal(t.parent, point) - t.localPosition;
		Vector3 scale = t.localScale;
		return new Vector3(point.x / scale.x, point.y / scale.y, point.z / scale.z);
	}

	/// <summary>
	/// Mid-points of the left, top, right and bottom sides of the local rectangle, in the space of
	/// relativeTo (world space when it is null).
	/// </summary>
	internal Vector3[] SidesOf(float x0, float y0, float x1, float y1, Transform relativeTo)
	{
		float cx = (x0 + x1) * 0.5f;
		float cy = (y0 + y1) * 0.5f;
		Vector3[] sides = { new Vector3(x0, cy), new Vector3(cx, y1), new Vector3(x1, cy), new Vector3(cx, y0) };
		for (int i = 0; i < sides.Length; i++)
		{
			sides[i] = ToLocal(relativeTo, ToWorld(transform, sides[i]));
		}
		return sides;
	}
}
