// Stand-in for the NGUI kit: TweenAlpha tweens the alpha of the widget on its object.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	internal override void OnUpdate(float t)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = from * (1f - t) + to * t;
	}
}
