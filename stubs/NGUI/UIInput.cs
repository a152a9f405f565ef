// Stand-in for the NGUI kit: UIInput writes its value into the label it sits on (or under) and
// reports selection changes; no keyboard is read.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum OnReturnKey
	{
		Submit,
	}

	public delegate char OnValidate(string text, int charIndex, char addedChar);

	public int characterLimit;
	public OnReturnKey onReturnKey;
	public OnValidate onValidate;
	public string defaultText;

	/// <summary>
	/// Local addition: called with this input when it gains or loses the focus.
	/// </summary>
	public System.Action<UIInput> OnSelection;
	public System.Action<UIInput> OnDeselection;

	private bool mSelected;

	public string value
	{
		set
		{
			UILabel label = Label();
			if (label != null) label.text = value;
		}
	}

	public bool isSelected
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			mSelected = value;
			if (value && OnSelection != null) OnSelection(this);
			if (!value && OnDeselection != null) OnDeselection(this);
		}
	}

	public void RemoveFocus()
	{
		isSelected = false;
	}

	private UILabel Label()
	{
		UILabel label = GetComponent<UILabel>();
		return label != null ? label : GetComponentInChildren<UILabel>();
	}
}
