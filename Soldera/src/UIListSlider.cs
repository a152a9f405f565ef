/*
 * Cycles through a list of strings with left and right buttons. The current entry shows as a
 * sprite name, label text, or both, depending on which components the Value child carries. Every
 * change goes through ApplyValue, which updates the display and then reports value, index and step
 * to OnChangeValue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIListSlider : MonoBehaviour
{
	private Transform root;

	private Transform valueTransform;
	private UILabel valueLabel;
	private UISprite valueSprite;

	public delegate void Callback(UIListSlider listSlider, string value, int index, int distance);
	public Callback OnChangeValue;

	/// <summary>
	/// Stays -1 until Load receives a non-empty list.
	/// </summary>
	private int selectedIndex = -1;
	private IList<string> list = new List<string>();

	//----------------------------------------------
	// Unity API
	//----------------------------------------------
	
	/// <summary>
	/// MonoBehavior Awake()
	/// </summary>
	public void Awake()
	{
		root = this.gameObject.transform;

		valueTransform = root.FindChild("Value");
		valueLabel = valueTransform.GetComponent<UILabel>();
		if (valueLabel != null)
		{
			valueLabel.text = string.Empty;
		}
		valueSprite = valueTransform.GetComponent<UISprite>();
	}
	
	/// <summary>
	/// MonoBehavior Start()
	/// </summary>
	public void Start()
	{
	}

	public void Load(IList<string> list)
	{
		this.list = list;
		// A null or empty list leaves the selection and display unchanged.
		if (this.list == null || this.list.Count == 0)
		{
			return;
		}
		
		selectedIndex = 0;
		ApplyValue(list[selectedIndex], 0);
	}
	
	private void ApplyValue(string value, int distance)
	{
		if (valueSprite != null)
		{
			valueSprite.spriteName = value;
		}

		if (valueLabel != null)
		{
			valueLabel.text = value;
		}

		if (OnChangeValue != null)
		{
			// The reported value comes from GetSelectedValue, which prefers the sprite name over
			// the label text.
			OnChangeValue(this, GetSelectedValue(), GetSelectedIndex(), distance);
		}
	}

	public int GetSelectedIndex()
	{
		return selectedIndex;
	}
	
	/// <summary>
	/// The index must lie within the list, because it is used without clamping or wrapping.
	/// </summary>
	public void SetSelectIndex(int index)
	{
		selectedIndex = index;
		ApplyValue(list[selectedIndex], 0);
	}
	
	public string GetSelectedValue()
	{
		if (valueSprite != null)
		{
			return valueSprite.spriteName;
		}
		else if (valueLabel != null)
		{
			return valueLabel.text;
		}
		
		return null;
	}

	public void SetColorSprite(Color color)
	{
		valueSprite.color = color;
	}
	
	public void OnMoveValue(int distance)
	{
		if (list == null || list.Count == 0)
		{
			return;
		}

		int index = selectedIndex + distance;
		// An out-of-range index jumps to the opposite end rather than wrapping by the step size.
		// With 5 items, index 0 and distance -1 give 4, while index 3 and distance 3 give 0.
		if (index < 0)
		{
			index = list.Count - 1;
		}
		else if (index > list.Count - 1)
		{
			index = 0;
		}

		selectedIndex = index;

		ApplyValue(list[selectedIndex], distance);
	}

	//----------------------------------------------
	// Listeners
	//----------------------------------------------
	public void OnTouchLeftButton(Transform button)
	{
		OnMoveValue(-1);
	}

	public void OnTouchRightButton(Transform button)
	{
		OnMoveValue(1);
	}

	public void OnDestroy()
	{
		list = null;
	}
}
