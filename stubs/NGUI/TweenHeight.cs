// Stand-in for the NGUI kit: TweenHeight tweens the height of the widget on its object.
using UnityEngine;

public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;

	internal override void OnUpdate(float t)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.height = (int)Mathf.Round(from * (1f - t) + to * t);
	}
}
