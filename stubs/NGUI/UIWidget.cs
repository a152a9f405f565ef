// Stand-in for the NGUI kit: UIWidget keeps colour, alpha, size, pivot and depth for the game to
// read back; it draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		Left,
		Top,
		Center,
		Bottom,
	}

	/// <summary>
	/// Local addition: a floor for depth that NGUIUtility sets; int.MinValue turns it off.
	/// </summary>
	public int minDepth = int.MinValue;

	public Pivot pivot = Pivot.Center;
	public int width = 100;
	public int height = 100;

	private Color mColor = Color.white;
	private int mDepth;
	private Material mMaterial;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth
	{
		get { return Mathf.Max(mDepth, minDepth); }
		set { mDepth = value; }
	}

	public virtual Material material
	{
		get { return mMaterial; }
		set { mMaterial = value; }
	}

	/// <summary>
	/// Corners bottom-left, top-left, top-right, bottom-right in world space.
	/// </summary>
	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] sides = GetSides(null);
			return new Vector3[] {
				new Vector3(sides[0].x, sides[3].y, sides[0].z),
				new Vector3(sides[0].x, sides[1].y, sides[0].z),
				new Vector3(sides[2].x, sides[1].y, sides[0].z),
				new Vector3(sides[2].x, sides[3].y, sides[0].z),
			};
		}
	}

	public Vector3[] GetSides(Transform relativeTo)
	{
		float x0 = -width * (pivot == Pivot.Left ? 0f : 0.5f);
		float y0 = -height * (pivot == Pivot.Top ? 1f : pivot == Pivot.Bottom ? 0f : 0.5f);
		return SidesOf(x0, y0, x0 + width, y0 + height, relativeTo);
	}

	/// <summary>
	/// Draw order: the panel's depth first, then the widget's.
	/// </summary>
	public static int FullCompareFunc(UIWidget left, UIWidget right)
	{
		UIPanel leftPanel = left.GetComponentInParent<UIPanel>();
		UIPanel rightPanel = right.GetComponentInParent<UIPanel>();
		int byPanel = (leftPanel == null ? 0 : leftPanel.depth).CompareTo(rightPanel == null ? 0 : rightPanel.depth);
		return byPanel != 0 ? byPanel : left.depth.CompareTo(right.depth);
	}
}
