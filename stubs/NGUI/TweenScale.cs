// Stand-in for the NGUI kit: TweenScale tweens the local scale of its object.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	internal override void OnUpdate(float t)
	{
		transform.localScale = from * (1f - t) + to * t;
	}
}
