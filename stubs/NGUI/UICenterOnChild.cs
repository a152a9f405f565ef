// Stand-in for the NGUI kit: UICenterOnChild springs its scroll view so a child sits at the
// panel's centre, and reports that child through onCenter.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;

	public void CenterOn(Transform target)
	{
		UIScrollView scrollView = GetComponentInParent<UIScrollView>();
		if (target == null || scrollView == null) return;
		Transform view = scrollView.transform;
		UIPanel panel = scrollView.panel;
		Vector3 center = panel != null ? (Vector3)panel.clipOffset : Vector3.zero;
		Vector3 offset = view.InverseTransformPoint(target.position) - center;
		if (scrollView.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
		else offset.x = 0f;
		offset.z = 0f;
		SpringPanel.Begin(view.gameObject, view.localPosition - Vector3.Scale(offset, view.localScale), springStrength);
		if (onCenter != null) onCenter(target.gameObject);
	}
}
