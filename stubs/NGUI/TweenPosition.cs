// Stand-in for the NGUI kit: TweenPosition tweens the local position of its object.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	internal override void OnUpdate(float t)
	{
		transform.localPosition = from * (1f - t) + to * t;
	}
}
