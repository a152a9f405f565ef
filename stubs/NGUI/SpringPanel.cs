// Stand-in for the NGUI kit: SpringPanel springs an object (a scroll view) to a local position
// over the engine's frames.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	private Vector3 mTarget;
	private float mStrength;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.mTarget = pos;
		sp.mStrength = strength;
		sp.enabled = true;
		return sp;
	}

	public void Update()
	{
		Vector3 current = transform.localPosition;
		Vector3 next = Vector3.Lerp(current, mTarget, 1f - Mathf.Exp(-mStrength * Time.deltaTime));
		if ((next - mTarget).magnitude < 0.01f)
		{
			next = mTarget;
			enabled = false;
		}
		UIScrollView scrollView = GetComponent<UIScrollView>();
		if (scrollView != null) scrollView.MoveTo(next);
		else transform.localPosition = next;
	}
}
