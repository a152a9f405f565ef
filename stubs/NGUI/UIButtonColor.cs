// Stand-in for the NGUI kit: UIButtonColor tints the widget of its object by state (at once: the
// colour is state, not a drawing).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Pressed,
		Disabled,
	}

	public Color hover = Color.white;
	public Color pressed = Color.gray;
	public float duration = 0.2f;

	internal State mState = State.Normal;
	private Color mDefaultColor;
	private Color mDisabledColor = Color.gray;
	private bool mColorInit;

	/// <summary>
	/// The colour for the normal state; it starts as the widget's own colour.
	/// </summary>
	public Color defaultColor
	{
		get { InitColor(); return mDefaultColor; }
		set { InitColor(); mDefaultColor = value; ApplyColor(); }
	}

	public Color disabledColor
	{
		get { return mDisabledColor; }
		set { mDisabledColor = value; ApplyColor(); }
	}

	private void InitColor()
	{
		if (mColorInit) return;
		mColorInit = true;
		UIWidget widget = GetComponent<UIWidget>();
		mDefaultColor = widget != null ? widget.color : Color.white;
	}

	internal void ApplyColor()
	{
		InitColor();
		UIWidget widget = GetComponent<UIWidget>();
		if (widget == null) return;
		widget.color = mState == State.Pressed ? pressed : mState == State.Disabled ? mDisabledColor : mDefaultColor;
	}
}
