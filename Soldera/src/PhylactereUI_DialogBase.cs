/*
 * Base for dialog bubbles: exposes the bubble's label, maps its pivot to Top or Bottom, and leaves
 * text refresh and dismissal to subclasses.
 */
using UnityEngine;

public abstract class PhylactereUI_DialogBase : MonoBehaviour
{
	public enum Pivot
	{
		Top,
		Bottom
	}

	public UILabel phylactereLabel { get; protected set; }

	public Pivot CurrentPivot
	{
		// Any label pivot other than Bottom reads back as Top.
		get { return (phylactereLabel.pivot == UIWidget.Pivot.Bottom) ? Pivot.Bottom : Pivot.Top; }
		set { phylactereLabel.pivot = (value == Pivot.Bottom) ? UIWidget.Pivot.Bottom : UIWidget.Pivot.Top; }
	}

	public abstract void RefreshText(string text, bool bump = true, bool disappear = true);

	public abstract void Dismiss();
}
