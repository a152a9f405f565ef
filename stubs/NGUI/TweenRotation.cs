// Stand-in for the NGUI kit: TweenRotation tweens the local Euler angles of its object.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	internal override void OnUpdate(float t)
	{
		transform.localEulerAngles = from * (1f - t) + to * t;
	}
}
