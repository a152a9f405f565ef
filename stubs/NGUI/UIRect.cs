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
			sides[i] = transform.TransformPoint(sides[i]);
			if (relativeTo != null) sides[i] = relativeTo.InverseTransformPoint(sides[i]);
		}
		return sides;
	}
}
